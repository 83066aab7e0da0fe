/*
 * Builds the GamePlay scene in code. Build makes the camera and its two stops, then calls
 * BuildBoard, BuildChips, BuildWheel and BuildCanvas in that fixed order, and each one wires the
 * objects it makes into one shared UiManager. The order matters because later steps read what
 * earlier ones stored. BuildChips reads ui.allPlaces_colliders and BuildWheel extends
 * ui.DoubleZeroObjects, both set by BuildBoard. BuildWheel also finds the occludeLights that Build
 * put on the camera. Board places are invisible box colliders laid out on a grid from RowZ and
 * CellW, and private component fields are filled through reflection by SetPrivate.
 */
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;
using static SceneKit;

/// <summary>
/// The GamePlay scene (single player and live). "Main Camera" looks down on the board (x-z plane), moving between
/// "TablePositions/BottomPos" (wheel and board) and "TopPos" (board). "Board" holds every place NumberSelectOnBoard
/// reads: "Numbers/N/N" (tag ChipPlace, under a holder named by the number), "Inside/a_b.." (splits and corners tagged
/// by their block "1To5"…, streets and six-lines tagged BlockSelection) and "Outside/…" (columns, dozens, halves,
/// colours, even/odd, tagged and named as NumberSelectOnBoard and the server read them). "Wheel" carries the pockets
/// (index n the pocket of n), their gates and the wheel scripts; "BallSpawner/Ball" the ball. "Canvas" holds
/// UiManager's panels, texts and bet buttons, the chip Scroller, the UiTouchControl number buttons and
/// "TableButtons" (TableButtonHandles with its panels).
/// </summary>
public static class GamePlayScene
{
    /// <summary>
    /// Chip denominations, shared by the 3D chip templates in BuildChips and the screen chip row in
    /// BuildScroller. Each value needs a public NumberSelectOnBoard field named Chip_ plus the
    /// value; otherwise the field lookup in BuildChips returns null and SetValue throws.
    /// </summary>
    static readonly int[] ChipValues = { 1, 5, 10, 25, 50, 100, 250, 500, 1000, 2000, 5000 };
    /// <summary>
    /// Board grid in world units: cells are CellW wide along x and CellH deep along z. Row 0 sits
    /// at z = Top, and rows count toward negative z.
    /// </summary>
    const float CellW = 1f, CellH = 0.6f, Top = 3.6f;

    /// <summary>
    /// Z of board row r: row 0 is at 3.6, row 11 (34 to 36) at 3.6 - 11 * 0.6 = -3.0, and row 12,
    /// used for the column bets, at -3.6.
    /// </summary>
    static float RowZ(int r) => Top - r * CellH;

    /// <summary>
    /// Sets a non-public instance field by name through reflection. GetField returns null when the
    /// runtime type has no such field, so a misspelt name ends in a NullReferenceException rather
    /// than being skipped.
    /// </summary>
    static void SetPrivate(object target, string field, object value) =>
        target.GetType().GetField(field, BindingFlags.NonPublic | BindingFlags.Instance).SetValue(target, value);

    public static void Build()
    {
        Add<EventSystem>("EventSystem");
        var cam = Add<Camera>("Main Camera");
        cam.gameObject.tag = "MainCamera";
        // Rotating 90 degrees about x points the camera straight down the y axis onto the board's
        // x-z plane.
        cam.transform.rotation = Quaternion.Euler(90, 0, 0);
        cam.transform.position = new Vector3(0, 10, 3);
        cam.gameObject.AddComponent<occludeLights>();
        var positions = Obj("TablePositions");

        var ui = Add<UiManager>("UiManager");
        ui.TableCamera = cam.transform;
        ui.TopPos = Obj("TopPos", positions).transform;
        ui.TopPos.position = new Vector3(0, 10, 0);
        ui.BottomPos = Obj("BottomPos", positions).transform;
        // BottomPos copies the camera's start (0, 10, 3), so the camera begins at the
        // wheel-and-board stop; TopPos at (0, 10, 0) is centred over the board alone.
        ui.BottomPos.position = cam.transform.position;

        // BuildBoard must run before BuildChips and BuildWheel. It sets ui.allPlaces_colliders,
        // which BuildChips hands to NumberSelectOnBoard, and ui.DoubleZeroObjects, which
        // BuildWheel concatenates onto and would throw on if it were still null.
        var board = BuildBoard(ui);
        BuildChips(board, ui);
        BuildWheel(ui);
        BuildCanvas(ui);
    }

    /// <summary>
    /// Makes one betting place: an invisible, 0.02-high box collider of w by h lying on the board
    /// plane at (x, 0, z), carrying a ChipPlaceObject. Every tag passed in must exist in the
    /// project's tag list, since Unity throws when an undefined tag is assigned.
    /// </summary>
    static GameObject Place(string name, string tag, GameObject parent, float x, float z, float w, float h)
    {
        var go = Obj(name, parent);
        go.tag = tag;
        go.transform.position = new Vector3(x, 0, z);
        go.AddComponent<BoxCollider>().size = new Vector3(w, 0.02f, h);
        go.AddComponent<MeshRenderer>().enabled = false;
        go.AddComponent<ChipPlaceObject>();
        return go;
    }

    static GameObject BuildBoard(UiManager ui)
    {
        var board = Obj("Board");
        var all = new List<GameObject>();

        // Straight-up numbers: index n is number n, 37 is "00".
        var numbersRoot = Obj("Numbers", board);
        var numbers = new GameObject[38];
        // Numbers 1 to 36 fill three columns, with x = ((n - 1) % 3 - 1) * CellW and row (n - 1) /
        // 3. So 1, 2 and 3 land at x -1, 0 and 1 on row 0, and 36 at x 1, z -3.0. 0 and 00 sit
        // side by side above row 0 at z 4.3, x -0.75 and 0.75, each wider than a cell.
        for (int n = 0; n < 38; n++)
        {
            string name = n == 37 ? "00" : n.ToString();
            // Each place is nested under a holder of the same name, which gives the Numbers/N/N
            // path; the holder of 00 is what DoubleZeroObjects receives below.
            var holder = Obj(name, numbersRoot);
            if (n == 0 || n == 37)
                numbers[n] = Place(name, "ChipPlace", holder, n == 0 ? -0.75f : 0.75f, Top + 0.7f, 1.2f, 0.5f);
            else
                numbers[n] = Place(name, "ChipPlace", holder, ((n - 1) % 3 - 1) * CellW, RowZ((n - 1) / 3), 0.6f, 0.35f);
        }
        // allPlaces_colliders keeps this index order, so element 37 is the 00 place.
        ui.allPlaces_colliders = numbers;
        ui.DoubleZeroObjects = new[] { numbers[37].transform.parent.gameObject };
        all.AddRange(numbers);

        // Splits and corners, tagged by the corner block "aTob" they sit in; streets and six-lines are BlockSelection.
        var inside = Obj("Inside", board);
        // Rows 0 to 10 each get nine places: two horizontal splits, a street, three vertical
        // splits, two corners and a six-line. Row 11 has no row below, so it stops after its
        // splits and street, giving 11 * 9 + 3 = 102 inside places.
        for (int r = 0; r < 12; r++)
        {
            float z = RowZ(r);
            for (int c = 0; c < 2; c++)
            {
                int n = 3 * r + c + 1;
                // A split is tagged by the four-number block below it, e.g. 1_2 in 1To5 and 2_3 in
                // 2To6. The last row has no block below, so 34_35 takes the block above, 31To35.
                string tag = r < 11 ? n + "To" + (n + 4) : (n - 3) + "To" + (n + 1);
                all.Add(Place(n + "_" + (n + 1), tag, inside, c - 0.5f, z, 0.3f, 0.3f));
            }
            // Streets sit left of the number grid at x -1.65, beyond the cell at x -1, and are
            // named by their three numbers, 1_2_3 on row 0.
            all.Add(Place((3 * r + 1) + "_" + (3 * r + 2) + "_" + (3 * r + 3), "BlockSelection", inside, -1.65f, z, 0.2f, 0.3f));
            if (r == 11)
                continue;
            for (int c = 0; c < 3; c++)
            {
                int n = 3 * r + c + 1;
                // Vertical splits lie half a row below, between n and n + 3. The right-hand column
                // has no block starting at n, so 3_6 takes the block to its left, 2To6.
                string tag = c < 2 ? n + "To" + (n + 4) : (n - 1) + "To" + (n + 3);
                all.Add(Place(n + "_" + (n + 3), tag, inside, c - 1f, z - CellH / 2, 0.5f, 0.2f));
            }
            for (int c = 0; c < 2; c++)
            {
                int n = 3 * r + c + 1;
                // Corners sit where four cells meet, e.g. 1_2_4_5 on row 0, tagged with the block
                // made of those same four numbers.
                all.Add(Place(n + "_" + (n + 1) + "_" + (n + 3) + "_" + (n + 4), n + "To" + (n + 4), inside, c - 0.5f, z - CellH / 2, 0.3f, 0.2f));
            }
            // Six-lines join two streets, 3r+1 through 3r+6 (1_2_3_4_5_6 for row 0), at the same x
            // as the streets and half a row lower.
            all.Add(Place(string.Join("_", Enumerable.Range(3 * r + 1, 6)), "BlockSelection", inside, -1.65f, z - CellH / 2, 0.2f, 0.2f));
        }

        // Outside places: columns under the last row, dozens and the even-money places to the left.
        var outside = Obj("Outside", board);
        // selectionCollider_3 is the whole Outside holder, not one place.
        ui.selectionCollider_3 = outside.transform;
        string[] columns = { "2TO1Bottom", "2TO1Center", "2TO1" };
        for (int c = 0; c < 3; c++)
            all.Add(Place(columns[c], columns[c], outside, c - 1f, RowZ(12), 0.8f, 0.4f));
        string[] dozens = { "FirstTwelve", "SecondTwelve", "ThirdTwelve" };
        for (int d = 0; d < 3; d++)
            all.Add(Place(dozens[d], dozens[d], outside, -2.2f, RowZ(4 * d) - 1.5f * CellH, 0.5f, 2.3f));
        string[] evens = { "OneToEighteen", "Even", "Red", "Black", "Odd", "NinteenToThirtySix" };
        for (int k = 0; k < 6; k++)
            all.Add(Place(evens[k], evens[k], outside, -3f, RowZ(2 * k) - CellH / 2, 0.5f, 1.1f));

        // allChipsCount gets every place in creation order: 38 straight-ups, 102 inside and 12
        // outside, 152 in all.
        ui.allChipsCount = all.ToArray();
        return board;
    }

    /// <summary>NumberSelectOnBoard with its chip templates: child 0 the ring cancel specific shows, child 1 the value.</summary>
    static void BuildChips(GameObject board, UiManager ui)
    {
        var nsb = Add<NumberSelectOnBoard>("NumberSelectOnBoard");
        var templates = Obj("ChipTemplates");
        // Templates are parked at y -50, well below the board plane, and each chip sits at the
        // holder's origin.
        templates.transform.position = new Vector3(0, -50, 0);
        foreach (int v in ChipValues)
        {
            var chip = Obj("Chip_" + v, templates);
            chip.transform.localPosition = Vector3.zero;
            chip.AddComponent<MeshRenderer>();
            // Creation order fixes the child indices the summary relies on: the inactive Ring is
            // child 0 and the Value text is child 1.
            Obj("Ring", chip, false).AddComponent<MeshRenderer>();
            Add<TextMesh>("Value", chip).text = v.ToString();
            // The lookup uses the default public-instance binding, so a missing Chip_ field gives
            // null and a NullReferenceException here.
            typeof(NumberSelectOnBoard).GetField("Chip_" + v).SetValue(nsb, chip);
        }
        nsb.SelectedEffect = Obj("SelectedEffect", templates);
        // SelectedEffectObj receives the very array instance stored in ui.allPlaces_colliders, the
        // 38 straight-up places.
        nsb.SelectedEffectObj = ui.allPlaces_colliders;
    }

    static void BuildWheel(UiManager ui)
    {
        // Layer 2 is Unity's built-in Ignore Raycast layer. The ball, pockets, gates, rings,
        // stopers and detector all go on it, so raycasts using the default layer mask pass through
        // them.
        const int IgnoreRaycast = 2;
        var spawner = Add<BallSpawner>("BallSpawner");
        var ball = Obj("Ball", spawner.gameObject);
        ball.tag = "Ball";
        ball.layer = IgnoreRaycast;
        ball.AddComponent<SphereCollider>().radius = 0.05f;
        var rb = ball.AddComponent<Rigidbody>();
        spawner.ball = ball;

        var wheel = Obj("Wheel");
        // The wheel stands at z 10, beyond the board's far edge near z 4.3, so its colliders never
        // overlap the board places.
        wheel.transform.position = new Vector3(0, 0, 10);
        wheel.AddComponent<RotateObject>().turnSpeed = 60;
        ui.BallParent = wheel.transform;

        var pockets = Obj("Pockets", wheel);
        var gates = Obj("Gates", wheel);
        ui.all_WinNumbers = new GameObject[38];
        ui.AllGates = new VerticleBallGate[38];
        for (int n = 0; n < 38; n++)
        {
            string name = n == 37 ? "00" : n.ToString();
            // Pocket n sits at angle n * 2π / 38 around the wheel centre at radius 1.3, with its
            // gate on the same bearing at 1.45. For example, n = 19 gives angle π, so pocket 19 is
            // at local (0, 0, -1.3) and gate 19 at (0, 0, -1.45).
            float angle = n * Mathf.PI * 2 / 38;
            var at = new Vector3(Mathf.Sin(angle), 0, Mathf.Cos(angle));
            var pocket = Obj(name, pockets);
            pocket.layer = IgnoreRaycast;
            pocket.transform.localPosition = at * 1.3f;
            pocket.AddComponent<BoxCollider>().isTrigger = true;
            var box = pocket.AddComponent<WheelBoxNumber>();
            box.myBall = ball;
            // all_WinNumbers and AllGates are indexed by number like the board array, with 37
            // standing for 00.
            ui.all_WinNumbers[n] = pocket;
            var gate = Obj(name, gates);
            gate.layer = IgnoreRaycast;
            gate.transform.localPosition = at * 1.45f;
            gate.AddComponent<BoxCollider>();
            ui.AllGates[n] = gate.AddComponent<VerticleBallGate>();
        }
        // After this line DoubleZeroObjects holds two objects: the board's 00 holder first, then
        // the wheel's 00 pocket.
        ui.DoubleZeroObjects = ui.DoubleZeroObjects.Concat(new[] { ui.all_WinNumbers[37] }).ToArray();

        var ring = Obj("Ring", wheel);
        ring.layer = IgnoreRaycast;
        var force = ui.ringForce = ring.AddComponent<RightForceOnBall>();
        // ringMesh is private, so the ring's MeshCollider is handed to RightForceOnBall through
        // reflection.
        SetPrivate(force, "ringMesh", ring.AddComponent<MeshCollider>());
        force.ringCollision = new Vector3(0, 0, 50);
        var numberRing = Obj("NumberRing", wheel);
        numberRing.layer = IgnoreRaycast;
        numberRing.AddComponent<MeshCollider>();
        ui.numberWheel = numberRing.AddComponent<NumberWheel>();
        ui.numberWheel.jumpOnWheelNumber = new Vector3(0, 0.5f, 0);
        var stopers = Obj("Stopers", wheel);
        ui.stopers = stopers.AddComponent<ParentOfStoper>();
        // Eight stopers, Stoper1 to Stoper8, each a MeshCollider on the ignore layer, kept in that
        // order in AllStopers.
        ui.stopers.AllStopers = Enumerable.Range(1, 8).Select(i =>
        {
            var s = Obj("Stoper" + i, stopers);
            s.layer = IgnoreRaycast;
            return s.AddComponent<MeshCollider>();
        }).ToArray();
        var detector = Obj("Detector", wheel);
        detector.layer = IgnoreRaycast;
        detector.AddComponent<BoxCollider>().isTrigger = true;
        ui.detectNumber = detector.AddComponent<DetectNumberOnWheel>();
        Add<RotateNewObj>("Turret", wheel).turnSpeed = 90;
        var lights = Obj("Lights");
        lights.AddComponent<RotatorScript>();
        // The light joins the Lights list of the occludeLights component that Build added to the
        // camera.
        ui.TableCamera.GetComponent<occludeLights>().Lights.Add(lights.AddComponent<Light>());
        var particles = Obj("WinParticles", wheel);
        particles.transform.localPosition = new Vector3(0, 1, 0);
        particles.AddComponent<ParticleSystem>();
        var orbit = particles.AddComponent<ParticleAnimation>();
        orbit.target = wheel.transform;
        orbit.speed = 90;
        // Samplee is bound to the ball's Rigidbody and transform, with the wheel transform as its
        // centre.
        var sample = Add<Samplee>("Samplee");
        sample.rb = rb;
        sample.middle = wheel.transform;
        sample.childTransform = ball.transform;
        sample.direction = Vector3.forward;
        sample.speed = 500;
    }

    static void BuildCanvas(UiManager ui)
    {
        var canvas = Obj("Canvas");
        // The false argument creates every screen panel inactive.
        ui.ProfilePannal = Obj("ProfilePannal", canvas, false);
        ui.SettingMenuPannal = Obj("SettingMenuPannal", canvas, false);
        ui.ShareScrenshotScren = Obj("ShareScrenshotScren", canvas, false);
        ui.ShowHomeMenuMessage = Obj("ShowHomeMenuMessage", canvas, false);
        ui.SpinWheelScreen = Obj("SpinWheelScreen", canvas, false);
        ui.StoreScreen = Obj("StoreScreen", canvas, false);
        ui.loadingPannal = Obj("loadingPannal", canvas, false);
        Label("Text", ui.loadingPannal, "Loading...");
        ui.newLoadingScreen = Obj("newLoadingScreen", canvas, false);
        ui.Tutorial_Panal = Obj("Tutorial_Panal", canvas, false);
        // SkipTutorial lives inside the inactive tutorial panel, so it can only be clicked once
        // that panel is shown.
        Button("SkipTutorial", ui.Tutorial_Panal, ui.SkipTutorial);
        var message = ui.ShowMessageScreen = Obj("ShowMessageScreen", canvas, false);
        ui.Message_Title = Label("Title", message);
        ui.Message_Description = Label("Description", message);
        Button("Ok", message, ui.MessageOkButton);

        var top = Obj("Top", canvas);
        ui.UserPointsText = Label("Points", top);
        ui.TotalBettingText = Label("TotalBet", top);
        ui.CounterText = Label("Counter", top);
        ui.WinNumberText = Label("WinNumber", top);
        Add<RectTransform>("ColorWheel", top).gameObject.AddComponent<RotateColorWheel>().MoveDirection = new Vector3(0, 0, -90);

        var bottom = Obj("Bottom", canvas);
        Button("Undo", bottom, ui.UndoButton);
        Button("DoubleBet", bottom, ui.DoubleBetButton);
        Button("Rebet", bottom, ui.RebetButton);
        var cancel = Button("CancelSpecific", bottom, ui.Cancle_SpecificBet);
        // CrossSign is an inactive child of the CancelSpecific button.
        ui.CrossSign = Obj("CrossSign", cancel.gameObject, false);
        Button("CancelAll", bottom, ui.CancelAllButton);
        Button("Spin", bottom, ui.ConfirmBetButton);
        BuildScroller(bottom);

        // The 2D board's number buttons: each named by its number.
        var numberButtons = Obj("NumberButtons", canvas);
        // Only 1 to 36 get 2D buttons; 0 and 00 have none here. Each button's click goes to the
        // UiTouchControl on the same object.
        for (int n = 1; n <= 36; n++)
        {
            var go = Obj(n.ToString(), numberButtons);
            go.AddComponent<SpriteRenderer>();
            var touch = go.AddComponent<UiTouchControl>();
            go.AddComponent<Button>().onClick.AddListener(touch.TouchOnUiButton);
        }

        BuildTableButtons(canvas);
    }

    /// <summary>The chip row at the screen's bottom; each chip named and tagged by its value.</summary>
    static void BuildScroller(GameObject bottom)
    {
        var scroller = ChipRow(bottom);
        foreach (int v in ChipValues)
        {
            // Chips go under the Scroller's objectToScroll, named and tagged by their value, so
            // every value in ChipValues needs a tag of exactly that string.
            var chip = Add<RectTransform>(v.ToString(), scroller.objectToScroll.gameObject);
            chip.gameObject.tag = v.ToString();
            chip.gameObject.AddComponent<RawImage>();
            Label("Text", chip.gameObject, v.ToString());
            // The tapped chip (a copy made by the Scroller included) is the one the event system selected.
            chip.gameObject.AddComponent<Button>().onClick.AddListener(() =>
                scroller.MoveAtSelectedChips(EventSystem.current.currentSelectedGameObject.GetComponent<RectTransform>()));
        }
    }

    static void BuildTableButtons(GameObject canvas)
    {
        var root = Obj("TableButtons", canvas);
        var tbh = root.AddComponent<TableButtonHandles>();
        // These fields are private, so reflection fills each with the Blank result for its own
        // field name.
        foreach (var field in new[] { "Store_sprite", "Disabled_Srpite", "Free_sprite", "GoldSprite", "TopEnabled", "TopDisabled" })
            SetPrivate(tbh, field, Blank(field));
        // B makes a button whose click goes to the shared HandleButtons listener. It returns the
        // GameObject so callers can parent children to it, such as the Stand up label.
        GameObject B(string name, GameObject parent) => Button(name, parent, tbh.HandleButtons).gameObject;

        B("Chat_btn", root);
        B("Btn4", root);
        B("Drop_btn", root);
        B("Menu_btn", root);
        B("Store_btn", root);
        Label("Standup_text", B("StandUp_btn", root), "Stand up");
        B("Chat_window_panel", root);
        Obj("Drop_down", root);

        var menu = Obj("Menu_panel", root);
        B("Leave_table_btn", menu);
        B("Invite_friends_btn", menu);
        B("Settings_btn", menu);
        var leave = Obj("LeaveTable_confirm", root);
        B("Leave_close_btn", leave);
        B("leave_No_btn", leave);
        B("leave_yes_btn", leave);
        B("Invite_close_btn", Obj("Invite_frineds_panel", root));

        var friends = Obj("Friends_Panel", root);
        B("Friends_Fr_btn", friends);
        B("Search_Fr_btn", friends);
        B("Friends_Close_btn", friends);
        Obj("Main_Panel_Friends", friends);
        Obj("Search_Fr_Panel", friends);
        // Friends_btn is the one root button not routed through HandleButtons: it activates the
        // friends panel directly.
        Button("Friends_btn", root, () => friends.SetActive(true));

        var settings = Obj("Settings_panel", root);
        B("Setting_close_btn", settings);
        B("General_pan_btn", settings);
        B("Notification_set_btn", settings);
        Obj("Main_Panel_Settings", settings);
        Obj("Notification_setting_panel", settings);

        var store = Obj("Store_Panel", root);
        B("Black_panel_Store", store);
        B("Store_Close_btn", store);
        B("Store_chips_Btn", store);
        B("Store_Gold_Btn", store);
        B("Store_Term_btn", store);
        var chips = Obj("Chips_Panel", store);
        // Six chip buttons, then six chip panels, listed in matching order.
        foreach (var name in new[] { "Free_Chips_btn", "TwoM_Chip_Btn", "TenM_Chip_Btn", "ThirtM_Chip_Btn", "oneTwoM_Chip_Btn", "ThreFivM_Chip_Btn" })
            B(name, chips);
        foreach (var name in new[] { "Free_panel", "TwoM_Panel", "TenM_Panel", "ThirtM_Panel", "OneTwoM_Panel", "ThreFivM_Panel" })
            Obj(name, chips);
        var gold = Obj("Gold_Panel", store);
        // Six gold buttons, then six gold panels, listed in matching order.
        foreach (var name in new[] { "twen_Coin_btn", "TwoHM_Coin_Btn", "OneK_Coin_Btn", "TwoK_Coin_Btn", "FiveK_Coin_Btn", "TwelveK_Coin_Btn" })
            B(name, gold);
        foreach (var name in new[] { "TwenCoin_Panel", "TwoH_panel", "OneK_Panel", "TwoK_Panel", "FiveK_panel", "TwelK_Panel" })
            Obj(name, gold);
    }
}
