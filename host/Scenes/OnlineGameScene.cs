/*
 * Builds the online game scene entirely in code from Build, which runs its parts in a fixed order.
 * The static ui field is set from the Canvas before BuildHud and BuildPopUps, which store their
 * texts, buttons and popups in it. Build later finds "In_Game" for the timer, so that lookup
 * depends on BuildHud having run. ChipValues feeds, in the same order, the chip prefabs handed to
 * both collider tables, the HUD chip buttons and the scroller's entries. The grid helpers X, Y,
 * Column and Row give each table bet its own collider box, whose name lists the numbers it covers.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using static SceneKit;

/// <summary>
/// The Online_Game_Scene (online, play with friends, tournament): InGameUiManager on "Canvas" with its PopUps at
/// the Screens / ALL_PAGE_POPUPS indices and the ButtonScript buttons; the visual table ("Tables"); the SINGLE and
/// DOUBLE collider tables (NumbersColliderScript, one place per server bet name, '/' written '_'); five Player
/// seats ("Players"); "Main Camera" with CameraContoller, its four CPC_CameraPath paths and five wheel angles;
/// Timer; WheelController ("Wheel"); the chip and history prefabs ("Prefabs").
/// Layout: the camera looks along +z from z = -10; the table lies in z = 0 with
/// the numbers on a 1.2 x 1.0 grid, splits/corners/streets/lines on the cells' edges, so every place has its own
/// box and a tap at its screen point hits it. The wheel stands apart at y = 40.
/// </summary>
public static class OnlineGameScene
{
    /// <summary>
    /// The chip denominations in display order; an entry's position becomes its scroller tag and
    /// its index in the prefab array, so adding or reordering values changes both.
    /// </summary>
    static readonly int[] ChipValues = { 1, 5, 10, 25, 50, 100, 500, 1000 };
    /// <summary>
    /// The red numbers of the layout; black_numbers takes every other number from 1 to 36, so 0 and
    /// 00 belong to neither.
    /// </summary>
    static readonly int[] Reds = { 1, 3, 5, 7, 9, 12, 14, 16, 18, 19, 21, 23, 25, 27, 30, 32, 34, 36 };
    /// <summary>
    /// The camera's rest point, also used for camDownPos and as the end of every path that returns
    /// to the table.
    /// </summary>
    static readonly Vector3 CamPos = new Vector3(0, 0, -10);
    /// <summary>
    /// The raised view used by BottomToTop and TopToBottom: 2 units nearer the table and half a
    /// unit higher than CamPos.
    /// </summary>
    static readonly Vector3 CamTopPos = new Vector3(0, 0.5f, -8);
    /// <summary>
    /// The camera angles and the wheel paths are offsets from this point, 12 units in front of the
    /// wheel along -z.
    /// </summary>
    static readonly Vector3 WheelPos = new Vector3(0, 40, 0);

    /// <summary>
    /// Set once in Build; BuildHud, BuildPopUps and Pop read it, so calling any of them before
    /// Build throws a NullReferenceException.
    /// </summary>
    static InGameUiManager ui;

    public static void Build()
    {
        // Templates for Instantiate, kept out of the scene's play (inactive root).
        var prefabs = Obj("Prefabs", null, false);
        // One template per ChipValues entry, at the same index, shared by both collider tables.
        var chipPrefabs = ChipValues.Select(v => ChipPrefab(v, prefabs)).ToArray();

        BuildCamera();
        // Assigned before BuildHud and BuildPopUps, which fill this manager's fields.
        ui = Add<InGameUiManager>("Canvas");
        BuildHud(ui.gameObject, prefabs);
        BuildPopUps(ui.gameObject);

        ui.tableParent = Obj("Tables").transform;
        var table = Obj("Table_0", ui.tableParent.gameObject);
        Obj("DubbleZero", table);
        Obj("SingleZero", table);
        // Both tables are always built; NumbersColliderScript reads SINGLE or DOUBLE from the
        // object's name.
        BuildBettingTable("DOUBLE_ZERO_TABLE", true, chipPrefabs);
        BuildBettingTable("SINGLE_ZERO_TABLE", false, chipPrefabs);

        var players = Obj("Players");
        ui.PlayersParentTransform = players.transform;
        // Seats at x = -6, -3, 0, 3, 6 and y = 3.6, above the table's top row of numbers at y =
        // 1.5.
        for (int i = 0; i < 5; i++)
            Seat("Player" + (i + 1), players, new Vector3(-6 + 3 * i, 3.6f, 0));

        var timer = Add<Timer>("Timer");
        // "In_Game" exists only after BuildHud, so this line must stay after that call.
        timer.timerText = Label("TimerText", Find(ui.gameObject, "In_Game"));

        BuildWheel();
    }

    /// <summary>
    /// Transform.Find takes a slash-separated path and returns null when nothing matches, so a
    /// wrong path throws here rather than returning null.
    /// </summary>
    static GameObject Find(GameObject root, string path) => root.transform.Find(path).gameObject;

    /// <summary>
    /// Makes a child at localPos with a BoxCollider of the given size on the named layer and
    /// returns its T; for T = Transform that is the object's own transform, and for MeshRenderer a
    /// new renderer is added.
    /// </summary>
    static T Box<T>(string name, GameObject parent, Vector3 localPos, Vector3 size, string layer) where T : Component
    {
        var go = Obj(name, parent);
        go.transform.localPosition = localPos;
        var box = go.AddComponent<BoxCollider>();
        box.size = size;
        go.layer = LayerMask.NameToLayer(layer);
        return go.GetComponent<T>() ?? go.AddComponent<T>();
    }

    /// <summary>
    /// A chip template: a renderer with its own Standard material and a 1x1 texture named "chip"
    /// plus the value, a Text label showing the value, and an inactive RemoveOption child.
    /// </summary>
    static GameObject ChipPrefab(int value, GameObject parent)
    {
        var chip = Obj("Chip_" + value, parent);
        chip.AddComponent<MeshRenderer>().sharedMaterial = new Material(Shader.Find("Standard")) { mainTexture = new Texture2D(1, 1) { name = "chip" + value } };
        Add<TextMesh>("Text", chip).text = "" + value;
        Obj("RemoveOption", chip, false);
        return chip;
    }

    /// <summary>
    /// A UI button whose ButtonScript carries the given event; every button here that sends a
    /// BUTTON_EVENT is made through this.
    /// </summary>
    static Button Event(string name, GameObject parent, BUTTON_EVENT e)
    {
        var b = Button(name, parent);
        b.gameObject.AddComponent<ButtonScript>().buttonEvent = e;
        return b;
    }

    // ---------------------------------------------------------------- camera and wheel

    static void BuildCamera()
    {
        var cam = Add<Camera>("Main Camera");
        cam.gameObject.tag = "MainCamera";
        cam.transform.position = CamPos;
        var cc = cam.gameObject.AddComponent<CameraContoller>();
        cc.mainCam = cam.gameObject;
        cc.MoveCameraSpeed = 1;
        // camDownPos is a separate object placed at CamPos, so moving the camera later leaves it
        // where it is.
        cc.camDownPos = Obj("CamDownPos").transform;
        cc.camDownPos.position = CamPos;

        cc.CameraParent = Obj("CameraParent");
        // Five angles at x = -4, -2, 0, 2, 4 from the wheel, 2 below it and 12 in front: world
        // (-4, 38, -12) to (4, 38, -12).
        for (int i = 0; i < 5; i++)
            Obj("Angle" + (i + 1), cc.CameraParent).transform.position = WheelPos + new Vector3(-4 + 2 * i, -2, -12);

        var paths = Obj("CameraPaths");
        // The four paths in this order; each pair runs between the same two points in opposite
        // directions, so code indexing pathCamera depends on this order.
        cc.pathCamera = new[]
        {
            Path("BottomToWheel", paths, cam.gameObject, CamPos, WheelPos + new Vector3(0, 0, -12)),
            Path("WheelToBottom", paths, cam.gameObject, WheelPos + new Vector3(0, 0, -12), CamPos),
            Path("BottomToTop", paths, cam.gameObject, CamPos, CamTopPos),
            Path("TopToBottom", paths, cam.gameObject, CamTopPos, CamPos),
        };
    }

    /// <summary>
    /// A CPC_CameraPath with two child points, From and To, set to world positions once they exist.
    /// </summary>
    static GameObject Path(string name, GameObject parent, GameObject cam, Vector3 from, Vector3 to)
    {
        var path = Add<CPC_CameraPath>(name, parent);
        path.selectedCamera = cam.GetComponent<Camera>();
        path.points = new List<Transform> { Obj("From", path.gameObject).transform, Obj("To", path.gameObject).transform };
        path.points[0].position = from;
        path.points[1].position = to;
        return path.gameObject;
    }

    static void BuildWheel()
    {
        var wc = Add<WheelController>("Wheel");
        wc.transform.position = WheelPos;
        var model = Obj("WheelModel", wc.gameObject);
        wc.wheel = model.transform;
        var pockets = Obj("Pockets", model);
        wc.pocketsParent = pockets.transform;
        // The 38 pocket names in wheel order, each laid on a circle of radius 3 in the wheel
        // model's plane.
        string[] order = { "0", "28", "9", "26", "30", "11", "7", "20", "32", "17", "5", "22", "34", "15", "3", "24", "36", "13", "1",
            "00", "27", "10", "25", "29", "12", "8", "19", "31", "18", "6", "21", "33", "16", "4", "23", "35", "14", "2" };
        for (int i = 0; i < order.Length; i++)
        {
            // Equal steps of 2π/38: "00" at index 19 gets angle π, so it lies at (-3, 0, 0),
            // opposite "0" at (3, 0, 0).
            float angle = i * Mathf.PI * 2 / order.Length;
            Obj(order[i], pockets).transform.localPosition = new Vector3(Mathf.Cos(angle) * 3, Mathf.Sin(angle) * 3, 0);
        }
        var ball = Obj("Ball", wc.gameObject);
        // The ball starts 4 above the wheel's centre, outside the pocket ring of radius 3.
        ball.transform.localPosition = new Vector3(0, 4, 0);
        wc.Pawn = ball;
        wc.ballMesh = ball.AddComponent<MeshRenderer>();
    }

    // ---------------------------------------------------------------- HUD

    static void BuildHud(GameObject canvas, GameObject prefabs)
    {
        // Named "In_Game" because Build looks it up by that path for the timer text.
        var inGame = Obj("In_Game", canvas);
        var bottom = Obj("BOTTOM", inGame);
        ui.totalAmountText = Label("TotalAmount", bottom);
        ui.betAmountText = Label("BetAmount", bottom);
        ui.previousButtonImage = Event("PreviousBet", bottom, BUTTON_EVENT.PREVIOUS_BET).GetComponent<Image>();
        // Sprites come in pairs: the normal one goes on the image now, and the other is stored for
        // the manager to swap in.
        ui.previousButtonImage.sprite = Blank("PreviousBetNormal");
        ui.previousButtonDisableSprite = Blank("PreviousBetDisabled");
        ui.cancelSpecificButtonImage = Event("CancelSpecificBet", bottom, BUTTON_EVENT.CANCEL_SPECIFIC_BET).GetComponent<Image>();
        ui.cancelSpecificButtonImage.sprite = Blank("CancelSpecificNormal");
        ui.cancelSpecificButtonActiveSprite = Blank("CancelSpecificActive");
        Event("CancelAllBet", bottom, BUTTON_EVENT.CANCEL_ALL_BET);
        Event("Undo", bottom, BUTTON_EVENT.UNDO);
        Event("DoubleUp", bottom, BUTTON_EVENT.DOUBLE_UP);

        // The chip row: a tap selects the chip (selectChips); the Scroller carousel centres one the same way.
        var chips = Obj("Chips", bottom);
        ui.chipsParent = chips.transform;
        foreach (int v in ChipValues)
        {
            var chip = Button("" + v, chips);
            // chip is declared inside the loop, so each listener selects its own button.
            chip.onClick.AddListener(() => ui.selectChips(chip.gameObject));
        }
        BuildScroller(bottom);

        // Both eye buttons send the same toggle event; the manager keeps both objects.
        ui.activeEyeButton = Event("EyeActive", inGame, BUTTON_EVENT.TOGGLE_OPPONENT_CHIPS).gameObject;
        ui.deactiveEyebutton = Event("EyeDeactive", inGame, BUTTON_EVENT.TOGGLE_OPPONENT_CHIPS).gameObject;
        Event("Home", inGame, BUTTON_EVENT.HOME);
        Event("Setting", inGame, BUTTON_EVENT.GOTO_SETTING);
        Event("Profile", inGame, BUTTON_EVENT.ON_PROFILE);
        Event("Store", inGame, BUTTON_EVENT.ON_STORE);
        Event("SpinWheel", inGame, BUTTON_EVENT.ON_SPINWHEEL);
        Event("Screenshot", inGame, BUTTON_EVENT.TAKESCREENSHOTANDSHARE);
        Event("WatchAds", inGame, BUTTON_EVENT.WATCHADS_GAMEPLAY);
        ui.Ingame_ProfilePic = Add<Image>("ProfilePic", inGame);

        ui.historyPanelParantPrefab_2D = Obj("History", inGame);
        // The history entry template lives under the inactive Prefabs root, with a RectTransform
        // and three coloured labels.
        var item = Obj("HistoryItem", prefabs);
        item.AddComponent<RectTransform>();
        Label("RedText", item);
        Label("BlackText", item);
        Label("GreenText", item);
        ui.historyPanelPrefab_2D = item;

        var winBar = Obj("WinNumberBar", inGame);
        // The win bar's Animation and its number label are stored together for the manager.
        ui.ShowNumberAnim = winBar.AddComponent<Animation>();
        ui.show_WinNumber = Label("Number", winBar);
    }

    static void BuildScroller(GameObject bottom)
    {
        // ChipRow returns the scroller whose two rows are filled below, with one entry per chip
        // value in each row.
        var scroller = ChipRow(bottom);
        for (int i = 0; i < ChipValues.Length; i++)
        {
            var chip = Add<RectTransform>("" + ChipValues[i], scroller.objectToScroll.gameObject);
            // The tag carries the chip's index in ChipValues as text: the 25 chip is tagged "3".
            chip.gameObject.tag = "" + i;
            chip.gameObject.AddComponent<RawImage>();
            Label("Text", chip.gameObject, "" + ChipValues[i]);
            // chip is declared inside the loop, so each button moves the scroller to its own
            // entry.
            chip.gameObject.AddComponent<Button>().onClick.AddListener(() => scroller.MoveAtSelectedChips(chip));
            // The faded row behind (Init adds more copies when over four chips are allowed).
            var back = Add<RawImage>("" + ChipValues[i], scroller.backgroundObjectToScroll.gameObject);
            back.gameObject.AddComponent<RectTransform>();
            Label("Text", back.gameObject, "" + ChipValues[i]);
        }
    }

    // ---------------------------------------------------------------- popups

    static void BuildPopUps(GameObject canvas)
    {
        // One slot per value up to the largest in either enum, so PopUps can be indexed by a
        // Screens or an ALL_PAGE_POPUPS value: if the largest were 25, there would be 26 slots.
        int count = Enum.GetValues(typeof(Screens)).Cast<int>().Concat(Enum.GetValues(typeof(ALL_PAGE_POPUPS)).Cast<int>()).Max() + 1;
        ui.PopUps = new GameObject[count];
        // Screens fill their slots first; an ALL_PAGE_POPUPS member gets a new object only when
        // its slot is still empty, so where two members share a value the Screens object is kept.
        foreach (Screens s in Enum.GetValues(typeof(Screens)))
            ui.PopUps[(int)s] = Obj(s.ToString(), canvas, false);
        foreach (ALL_PAGE_POPUPS p in Enum.GetValues(typeof(ALL_PAGE_POPUPS)))
            if (ui.PopUps[(int)p] == null)
                ui.PopUps[(int)p] = Obj(p.ToString(), canvas, false);
        // Any value neither enum uses still gets an inactive "PopUp" plus index object, so no slot
        // is null when Pop or the manager reads it.
        for (int i = 0; i < count; i++)
            if (ui.PopUps[i] == null)
                ui.PopUps[i] = Obj("PopUp" + i, canvas, false);

        Label("Text", Pop(Screens.LOADING), "Loading...");
        Label("Desc", Pop(Screens.MESSAGE));
        Button("Ok", Pop(Screens.MESSAGE));
        Label("txtamount", Obj("Image (4)", Pop(Screens.WIN)));
        Label("Amount", Obj("Bar", Pop(Screens.LOSE)));
        Label("msg", Pop(Screens.MESSAGE_ENDTOURNAMENT));
        Event("Ok", Pop(Screens.MESSAGE_ENDTOURNAMENT), BUTTON_EVENT.GOTO_MENU);

        // Yes on the leave-table popup goes to the menu; No sends OFF_HOMESCREEN.
        Event("Yes", Pop(Screens.LEAVE_TABLE), BUTTON_EVENT.GOTO_MENU);
        Event("No", Pop(Screens.LEAVE_TABLE), BUTTON_EVENT.OFF_HOMESCREEN);

        var setting = Pop(Screens.SETTING);
        ui.sound_VolumeControl_Slider = Add<Slider>("Sound", setting);
        // The sliders call AdjustSound and AdjustMusic directly with each new value, without going
        // through ButtonScript.
        ui.sound_VolumeControl_Slider.onValueChanged.AddListener(ui.AdjustSound);
        ui.music_VolumeControl_Slider = Add<Slider>("Music", setting);
        ui.music_VolumeControl_Slider.onValueChanged.AddListener(ui.AdjustMusic);
        Event("Close", setting, BUTTON_EVENT.OFF_SETTING);

        // The profile's labels sit under Center/InnerCenter, and the picture under
        // UserBorder/User.
        var profile = Obj("InnerCenter", Obj("Center", Pop(Screens.PROFILE)));
        Add<Image>("userImg", Obj("User", Obj("UserBorder", profile)));
        Label("UserIdInpute", profile);
        Label("CoinInpute", profile);
        Label("UserName", profile);
        Event("Close", Pop(Screens.PROFILE), BUTTON_EVENT.OFF_PROFILE);

        var share = Pop(Screens.SHAREWITHSCRENSHOT);
        Add<Image>("ScreenShot", Obj("InnerCenter", Obj("Center", share)));
        Event("Share", share, BUTTON_EVENT.SHARE_SHAREWITHSCRENSHOT);
        Event("Close", share, BUTTON_EVENT.OFF_SHAREWITHSCRENSHOT);

        var store = Pop(Screens.STORE);
        for (int i = 0; i < 4; i++)
        {
            // A copy per iteration: otherwise the lambdas would share i and all four would call
            // CallInapp_purchase(4) after the loop ends; with the copy, Pack0 to Pack3 pass 0 to
            // 3.
            int pack = i;
            Button("Pack" + i, store, () => ui.CallInapp_purchase(pack));
        }
        Event("FreeCoins", store, BUTTON_EVENT.WATCHADS_STORE);
        Event("Close", store, BUTTON_EVENT.OFF_STORE);

        // The wheel lives in the popup; its SpinWheel sits on an active object so that it is SpinWheel.Instance from the start.
        var spin = Pop(Screens.SPINWHEEL);
        var wheel = Add<SpinWheel>("SpinWheelController", canvas);
        wheel.wheel = Obj("Wheel", spin).transform;
        // Eight labels, Segment0 to Segment7, made children of the wheel's transform so they turn
        // with it.
        wheel.segmentTexts = Enumerable.Range(0, 8).Select(i => Label("Segment" + i, wheel.wheel.gameObject)).ToArray();
        wheel.resultText = Label("Result", spin);
        // The Spin button calls SpinWheel.Spin directly; WatchAd and Close go through ButtonScript
        // events.
        Button("Spin", spin, wheel.Spin);
        Event("WatchAd", spin, BUTTON_EVENT.WATCHADS_SPINWHEEL);
        Event("Close", spin, BUTTON_EVENT.OFF_SPINWHEEL);

        var panel = Obj("Panel", Obj("CenterBg", Pop(Screens.TOURNAMENT_SUMMARY)));
        Label("Tournamnets_Details", panel);
        var rows = Obj("Bg", panel);
        // Five result rows, one per seat, each with a name, a chip total and a picture.
        for (int i = 0; i < 5; i++)
        {
            var row = Obj("Row" + (i + 1), rows);
            Label("PlayerNameInpute", row);
            Label("Total Chips", row);
            Add<Image>("Pic", Obj("ProfilePic", row));
        }
        Event("Ok", Pop(Screens.TOURNAMENT_SUMMARY), BUTTON_EVENT.GOTO_MENU);
    }

    /// <summary>
    /// Valid only after BuildPopUps has filled ui.PopUps.
    /// </summary>
    static GameObject Pop(Screens s) => ui.PopUps[(int)s];

    // ---------------------------------------------------------------- seats

    static void Seat(string name, GameObject parent, Vector3 pos)
    {
        // Seat layout: the chip start point 0.8 below, the name 0.8 above, the picture at the
        // centre and the invite button one unit to the right.
        var seat = Obj(name, parent);
        seat.transform.position = pos;
        Obj("Chip_Initial_Pos", seat).transform.localPosition = new Vector3(0, -0.8f, 0);
        Add<TextMesh>("Name", seat).transform.localPosition = new Vector3(0, 0.8f, 0);
        Obj("Double_Up", seat);
        Obj("Previous_Bet", seat);
        // The picture and the invite button are the seat's tap targets, on the "PlayerDeta" and
        // "InviteButton" layers; the picture gets its own Standard material.
        var picture = Box<MeshRenderer>("Profile_Picture", seat, Vector3.zero, new Vector3(1, 1, 0.2f), "PlayerDeta");
        picture.sharedMaterial = new Material(Shader.Find("Standard"));
        Box<Transform>("Invite_Button", seat, new Vector3(1, 0, 0), new Vector3(0.6f, 0.6f, 0.2f), "InviteButton");
        // Player is added last, after all its children exist.
        seat.AddComponent<Player>();
    }

    // ---------------------------------------------------------------- betting tables

    static float X(int column) => -6.6f + 1.2f * column;
    /// <summary>
    /// Columns are 1.2 apart from X(0) = -6.6, so X(11) = 6.6 and X(12) = 7.8 holds the column
    /// bets; rows lie at y = -0.5, 0.5 and 1.5.
    /// </summary>
    static float Y(int row) => -0.5f + row;
    /// <summary>
    /// Number n sits in column (n - 1) / 3 and row (n - 1) % 3, row 0 being the row of 1: 17 is
    /// column 5, row 1, so its box is at (-0.6, 0.5).
    /// </summary>
    static int Column(int n) => (n - 1) / 3;
    static int Row(int n) => (n - 1) % 3;

    /// <summary>
    /// One table's places as children of a NumbersColliderScript object (its name says SINGLE or DOUBLE, which
    /// Awake reads). Names are the server's bet names with '/' written '_' ("17", "1_2", "1_2_4_5", "1_2_3",
    /// "1_2_3_4_5_6"); the outside places carry the tags sendFinalBets reads.
    /// </summary>
    static void BuildBettingTable(string name, bool doubleZero, GameObject[] chipPrefabs)
    {
        var ncs = Add<NumbersColliderScript>(name);
        ncs.chipsPrefab = chipPrefabs;
        var go = ncs.gameObject;
        // The straight-up places keyed by number, used for the outside lists built at the end.
        var numbers = new Dictionary<int, GameObject>();
        var small = new Vector3(0.3f, 0.3f, 0.2f);

        // Number boxes are 0.8 x 0.6 inside 1.2 x 1.0 cells, leaving the gaps where the edge
        // places sit.
        for (int n = 1; n <= 36; n++)
            numbers[n] = Place(go, "" + n, X(Column(n)), Y(Row(n)), new Vector3(0.8f, 0.6f, 0.2f));
        for (int n = 1; n <= 36; n++)
        {
            // A split with the number above, on the cell's top edge: 17_18 at (-0.6, 1.0). Row 2
            // has no number above.
            if (Row(n) < 2)
                Place(go, n + "_" + (n + 1), X(Column(n)), Y(Row(n)) + 0.5f, new Vector3(0.8f, 0.3f, 0.2f));
            // A split with the next column, on the cell's right edge; 34 to 36 are the last column
            // and have none.
            if (n <= 33)
                Place(go, n + "_" + (n + 3), X(Column(n)) + 0.6f, Y(Row(n)), new Vector3(0.3f, 0.6f, 0.2f));
            // A corner at the point four cells share: 1_2_4_5 at (-6.0, 0.0).
            if (Row(n) < 2 && n <= 33)
                Place(go, n + "_" + (n + 1) + "_" + (n + 3) + "_" + (n + 4), X(Column(n)) + 0.6f, Y(Row(n)) + 0.5f, small);
            // One street per column, keyed by its row-0 number and placed half a unit below the
            // bottom cell edge: 1_2_3 at (-6.6, -1.0).
            if (Row(n) == 0)
                Place(go, n + "_" + (n + 1) + "_" + (n + 2), X(Column(n)), Y(0) - 0.5f, new Vector3(0.8f, 0.3f, 0.2f));
            // A six-line over two streets, on their shared edge; n ≤ 31 keeps n + 5 within 36, so
            // 31_32_33_34_35_36 is the last.
            if (Row(n) == 0 && n <= 31)
                Place(go, string.Join("_", Enumerable.Range(n, 6)), X(Column(n)) + 0.6f, Y(0) - 0.5f, small);
        }
        // The zero column: zx = -7.8 is a full column left of 1, and zs = -7.2 is its edge with
        // the first column.
        float zx = X(0) - 1.2f, zs = X(0) - 0.6f;
        if (doubleZero)
        {
            // 0 and 00 are each 0.9 tall, spanning y -0.7 to 0.2 and 0.8 to 1.7, with 0_00 in the
            // gap at 0.5; 0_2 and 00_2 share number 2's row edge at 0.3 and 0.7.
            Place(go, "0", zx, -0.25f, new Vector3(0.8f, 0.9f, 0.2f));
            Place(go, "00", zx, 1.25f, new Vector3(0.8f, 0.9f, 0.2f));
            Place(go, "0_00", zx, 0.5f, small);
            Place(go, "0_1", zs, Y(0), small);
            Place(go, "0_2", zs, Y(1) - 0.2f, small);
            Place(go, "00_2", zs, Y(1) + 0.2f, small);
            Place(go, "00_3", zs, Y(2), small);
        }
        else
        {
            // On the single-zero table one 2.6-tall 0 spans all three rows, and its trios sit on
            // the row boundaries at y = 0 and 1.
            Place(go, "0", zx, Y(1), new Vector3(0.8f, 2.6f, 0.2f));
            Place(go, "0_1", zs, Y(0), small);
            Place(go, "0_2", zs, Y(1), small);
            Place(go, "0_3", zs, Y(2), small);
            Place(go, "0_1_2", zs, Y(0) + 0.5f, small);
            Place(go, "0_2_3", zs, Y(1) + 0.5f, small);
        }

        // Columns at the rows' ends, as the server counts them: first_special is 1, 4 … 34 (the row of 1), third_special
        // 3, 6 … 36. Each lights the list named the other way round (ActiveAllClickeffect), so the lists are filled so.
        Place(go, "first_special", X(12), Y(0), new Vector3(0.8f, 0.6f, 0.2f), "2TO1");
        Place(go, "second_special", X(12), Y(1), new Vector3(0.8f, 0.6f, 0.2f), "2TO1Center");
        Place(go, "third_special", X(12), Y(2), new Vector3(0.8f, 0.6f, 0.2f), "2TO1Bottom");
        string[] dozens = { "first_dozens", "second_dozens", "third_dozens" };
        string[] dozenTags = { "FirstTwelve", "SecondTwelve", "ThirdTwelve" };
        for (int k = 0; k < 3; k++)
            Place(go, dozens[k], -4.8f + 4.8f * k, -2f, new Vector3(4.6f, 0.6f, 0.2f), dozenTags[k]);
        string[] evens = { "low_number", "even", "red", "black", "odd", "high_number" };
        for (int j = 0; j < 6; j++)
            Place(go, evens[j], -6f + 2.4f * j, -3f, new Vector3(2.2f, 0.6f, 0.2f), j == 0 ? "OneToEighteen" : j == 5 ? "NinteenToThirtySix" : "Untagged");

        // Filters the straight-up places by their number.
        IEnumerable<GameObject> Where(Func<int, bool> f) => numbers.Where(p => f(p.Key)).Select(p => p.Value);
        ncs.first_special_numbers = Where(n => n % 3 == 0).ToList();
        ncs.second_special_numbers = Where(n => n % 3 == 2).ToList();
        ncs.third_special_numbers = Where(n => n % 3 == 1).ToList();
        ncs.even_numbers = Where(n => n % 2 == 0).ToList();
        ncs.odd_numbers = Where(n => n % 2 == 1).ToList();
        ncs.low_number_numbers = Where(n => n <= 18).ToList();
        ncs.high_number_numbers = Where(n => n >= 19).ToList();
        ncs.first_dozens_numbers = Where(n => n <= 12).ToList();
        ncs.second_dozens_numbers = Where(n => n > 12 && n <= 24).ToList();
        ncs.third_dozens_numbers = Where(n => n > 24).ToList();
        ncs.red_numbers = Where(n => Reds.Contains(n)).ToList();
        // Black is the complement of Reds within 1 to 36; 0 and 00 are not in the dictionary, so
        // they land in no list.
        ncs.black_numbers = Where(n => !Reds.Contains(n)).ToList();
    }

    /// <summary>
    /// A table place: a hidden renderer and a collider on the "ChipsCollider" layer, with the tag
    /// defaulting to "Untagged".
    /// </summary>
    static GameObject Place(GameObject table, string name, float x, float y, Vector3 size, string tag = "Untagged")
    {
        var place = Box<MeshRenderer>(name, table, new Vector3(x, y, 0), size, "ChipsCollider");
        // The renderer stays off, so the place is invisible until something enables it.
        place.enabled = false;
        place.gameObject.tag = tag;
        return place.gameObject;
    }
}
