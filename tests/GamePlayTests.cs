/*
 * Drives the GamePlay scene with taps, clicks, drags and simulated time, then reads the table's
 * state from UiManager, NumberSelectOnBoard and the scene's objects. Every test starts with Table,
 * which signs in a fresh user, sets the mode and loads the scene. Raise must come before any chip
 * lands, because the first board tap only lifts the camera. Helpers read a place's chip label,
 * stack count and lit numbers by fixed hierarchy paths. Expected recomputes what the table should
 * pay, so a round can be checked whatever number is drawn.
 */
using System;
using System.Linq;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Xunit;

/// <summary>
/// The single player and live table through the GamePlay scene the host builds, entered as the menu
/// leaves it: a user signed in on the game server stand-in (ROULETTE_SERVER; it also gives the chips criteria)
/// and the mode set.
/// </summary>
public class GamePlayTests : Harness
{
    /// <summary>
    /// Evaluated on every access rather than cached, so after a Load these return whatever the
    /// singletons hold at that moment.
    /// </summary>
    static UiManager Ui => UiManager.SharedInstance;
    static NumberSelectOnBoard Nsb => NumberSelectOnBoard.NumberIns;
    /// <summary>
    /// The red pockets. They are used to check the Red place's highlight and to compute what a Red
    /// bet returns.
    /// </summary>
    static readonly int[] Red = { 1, 3, 5, 7, 9, 12, 14, 16, 18, 19, 21, 23, 25, 27, 30, 32, 34, 36 };

    /// <summary>
    /// Shared setup for every test. Nothing is placed on the board, and the camera is still in its
    /// bottom position.
    /// </summary>
    void Table(GStates mode, string points = null)
    {
        StartMenu();
        // The first 12 hex digits of a GUID's "N" form make the address unique, so each run
        // registers a new account instead of meeting one left by an earlier run.
        WebServices.instance.Register(false, "g" + Guid.NewGuid().ToString("N").Substring(0, 12) + "@example.com", "pw", true);
        // Load waits on nothing, so both the sign-in token and the chips criteria must already be
        // present before the scene starts.
        Until(() => Gm.Token != "" && WebServices.instance.GetChipsCriterias() != null);
        // The mode, the tutorial flag and the points are all set before Load, so they are already
        // in place when the scene starts.
        GameState.Instance.CURRENT_STATE = mode;
        Gm.IsTutorialComplite = 1;
        if (points != null)
            Gm.GamePoints = points;
        Load("GamePlay");
        // Two simulated seconds let the scene's start-up finish before the first tap.
        EngineHost.Advance(2f);
    }

    static void Tap(string path)
    {
        // Taps at the object's screen position, so whatever is drawn in front of it gets the hit.
        // The short advance lets the tap be handled before the test reads any state.
        EngineHost.Tap(EngineHost.ScreenPointOf(Find(path)));
        EngineHost.Advance(0.1f);
    }

    /// <summary>The first tap on the board raises the table.</summary>
    static void Raise()
    {
        // On a lowered table this tap places no chip; it only starts the camera's rise. One
        // simulated second is enough for the camera to reach the top.
        Tap("Board/Numbers/17/17");
        EngineHost.Advance(1f);
        Assert.True(Ui.isTopPos);
    }

    /// <summary>A tap on a chip of the row: the row brings it one slot nearer the centre.</summary>
    static void TapChip(string value)
    {
        // Taps the object directly rather than a screen point. The two seconds cover the row's
        // slide to its new position.
        EngineHost.TapObject(Find("Canvas/Bottom/Scroller/Content/" + value));
        EngineHost.Advance(2f);
    }

    /// <summary>The chip of the row nearest its centre.</summary>
    static string Centred()
    {
        var scroller = Find("Canvas/Bottom/Scroller").transform;
        // Sorts the scroller's children by horizontal distance from the scroller's own position
        // and returns the nearest one's tag, not its name.
        return scroller.GetComponent<Scroller>().childObject.OrderBy(c => Mathf.Abs(c.position.x - scroller.position.x)).First().tag;
    }

    /// <summary>
    /// A place's first child is its chip stack, and the stack's second child carries the TextMesh
    /// with the stack's total.
    /// </summary>
    static string Label(string place) => Find(place).transform.GetChild(0).GetChild(1).GetComponent<TextMesh>().text;
    /// <summary>
    /// Repeated bets on a place add to one stack rather than adding children (two taps on 17 still
    /// count 1), so this is 0 or 1.
    /// </summary>
    static int Chips(string place) => Find(place).transform.childCount;
    /// <summary>
    /// SelectedEffectObj is indexed by pocket number, and its renderer being enabled is what "lit"
    /// means here.
    /// </summary>
    static bool Lit(int n) => Nsb.SelectedEffectObj[n].GetComponent<MeshRenderer>().enabled;

    /// <summary>What the bets return on number: 36 / covered times the stake of each place covering it.</summary>
    static int Expected(string number, params (int stake, int[] covered)[] bets) =>
        bets.Where(b => b.covered.Select(n => n.ToString()).Contains(number)).Sum(b => b.stake * 36 / b.covered.Length);

    /// <summary>
    /// For example, Range(1, 12) gives 1 to 12, the numbers of the first dozen.
    /// </summary>
    static int[] Range(int from, int count) => Enumerable.Range(from, count).ToArray();

    [Fact]
    public void ScrollerKeepsModeChipsAndCentredChipIsPlaced()
    {
        Table(GStates.SINGLE_PLAYER);
        // The row also holds copies whose names contain "Clone". Only the original chips are
        // compared with the six values.
        var values = Find("Canvas/Bottom/Scroller/Content").transform.Cast<Transform>().Select(t => t.name).Where(n => !n.Contains("Clone"));
        Assert.Equal(new[] { "1", "5", "10", "25", "50", "100" }, values);
        // Before any input, the leftmost chip "1" is the one placed.
        Assert.Equal("1", Nsb.getSelectChipUi);

        TapChip("5");
        Assert.Equal("5", Nsb.getSelectChipUi);
        TapChip("10");
        TapChip("25");
        Assert.Equal("25", Nsb.getSelectChipUi);
        // A chip two slots away moves the row one slot, and the chip then centred is the one placed.
        TapChip("100");
        // From "25", the chip "100" lies beyond "50". One slot of movement leaves "50" in the
        // centre.
        Assert.Equal("50", Nsb.getSelectChipUi);

        // A drag along the row and a fling back move the chips; the chip left in the centre is the one placed.
        var row = Find("Canvas/Bottom/Scroller/Content").transform;
        float x = row.position.x;
        // Ten steps of 200 pixels to the left form a slow drag. Five seconds let the row settle on
        // a slot.
        EngineHost.Drag(new Vector3(620, 120), new Vector3(420, 120), 10);
        EngineHost.Advance(5f);
        Assert.NotEqual(x, row.position.x);
        string dragged = Centred();
        Assert.NotEqual("50", dragged);
        Assert.Equal(dragged, Nsb.getSelectChipUi);
        x = row.position.x;
        // A short two-step move to the right acts as a fling. It must carry the row past the
        // dragged chip for the inequality below to hold.
        EngineHost.Drag(new Vector3(420, 120), new Vector3(480, 120), 2);
        EngineHost.Advance(5f);
        Assert.NotEqual(x, row.position.x);
        Assert.NotEqual(dragged, Centred());
        Assert.Equal(Centred(), Nsb.getSelectChipUi);

        string placed = Centred();
        Raise();
        // The second tap on 17 places a chip of the centred value, because Raise's tap placed
        // nothing.
        Tap("Board/Numbers/17/17");
        Assert.Equal(placed, Label("Board/Numbers/17/17"));

        // Limits leaving four chips or fewer give no background row; the row still starts and the loading panel closes.
        WebServices.instance.GetChipsCriterias().SinglePlayer.MAX_CHIPS_TO_SHOW = 10;
        Load("GamePlay");
        EngineHost.Advance(2f);
        Assert.False(Ui.loadingPannal.activeSelf);
        Assert.Equal("1", Nsb.getSelectChipUi);
    }

    [Fact]
    public void BetsOnEveryKindOfPlaceKeepChipsHighlightsAndTotals()
    {
        Table(GStates.SINGLE_PLAYER);
        Raise();
        // One place of each inside and outside kind, from a single number up to even-money bets,
        // each reached by its path under Board.
        string[] places = { "Numbers/17/17", "Inside/16_17", "Inside/16_19", "Inside/16_17_18", "Inside/13_14_16_17",
            "Inside/13_14_15_16_17_18", "Outside/2TO1", "Outside/2TO1Center", "Outside/2TO1Bottom", "Outside/FirstTwelve",
            "Outside/SecondTwelve", "Outside/ThirdTwelve", "Outside/OneToEighteen", "Outside/NinteenToThirtySix",
            "Outside/Red", "Outside/Black", "Outside/Even", "Outside/Odd" };
        foreach (var place in places)
        {
            Tap("Board/" + place);
            // The default chip is 1, so each new stack shows "1".
            Assert.Equal("1", Label("Board/" + place));
        }
        Tap("Board/Numbers/17/17");
        Assert.Equal("2", Label("Board/Numbers/17/17"));
        Assert.Equal(1, Chips("Board/Numbers/17/17"));
        // Eighteen places plus the second chip on 17 make 19, so the total bet is 19 and the
        // points fall to 4981.
        Assert.Equal(places.Length + 1, Ui.totalBettingAmount);
        Assert.Equal((places.Length + 1).ToString(), Text("Canvas/Top/TotalBet"));
        Assert.Equal((5000 - places.Length - 1).ToString(), Text("Canvas/Top/Points"));

        // While the finger is down the numbers the place covers are lit; lifting it clears them.
        EngineHost.Tap(EngineHost.ScreenPointOf(Find("Board/Inside/13_14_16_17")));
        // The tap's press shows on the first frame and its release on the next, which is when the
        // highlight clears.
        EngineHost.Frame(0.05f);
        Assert.True(new[] { 13, 14, 16, 17 }.All(Lit));
        Assert.False(Lit(15));
        EngineHost.Frame(0.05f);
        Assert.False(Lit(13));
        EngineHost.Tap(EngineHost.ScreenPointOf(Find("Board/Outside/Red")));
        EngineHost.Frame(0.05f);
        // The Red bet lights all 18 red pockets and the Red place's own renderer, but not a black
        // number such as 2.
        Assert.True(Red.All(Lit) && !Lit(2) && Find("Board/Outside/Red").GetComponent<MeshRenderer>().enabled);
        EngineHost.Frame(0.05f);

        // The 2D board's number buttons bet on their number too.
        Click("Canvas/NumberButtons/20");
        Assert.Equal("1", Label("Board/Numbers/20/20"));
    }

    [Fact]
    public void BetRefusedWhenPointsShortOrAtTableMaximum()
    {
        // Starting at 2000 points with chip 100.
        Table(GStates.SINGLE_PLAYER, "2000");
        TapChip("100");
        Raise();
        // Eleven taps on 17, but the label stops at 1000. The eleventh chip is refused at the
        // place's limit.
        for (int i = 0; i < 11; i++)
            Tap("Board/Numbers/17/17");
        Assert.Equal("1000", Label("Board/Numbers/17/17"));
        for (int i = 0; i < 10; i++)
            Tap("Board/Numbers/18/18");
        Assert.Equal("1000", Label("Board/Numbers/18/18"));
        // The 1000 limit refuses silently. The message appears only for a shortage of points.
        Assert.False(Ui.ShowMessageScreen.activeSelf);
        // At this point 2000 points are all on the table, so a bet on 19 has nothing to draw from.
        Tap("Board/Numbers/19/19");
        Assert.Equal(0, Chips("Board/Numbers/19/19"));
        Assert.Equal("Insufficient Chips", Ui.Message_Title.text);
        Assert.Equal(2000, Ui.totalBettingAmount);
    }

    [Fact]
    public void UndoDoubleCancelAndRebet()
    {
        Table(GStates.SINGLE_PLAYER);
        Raise();
        Tap("Board/Numbers/17/17");
        Tap("Board/Numbers/17/17");
        Tap("Board/Outside/Red");
        // Undo removes the most recent chip first: Red, then the second chip on 17.
        Click("Canvas/Bottom/Undo");
        Assert.Equal(0, Chips("Board/Outside/Red"));
        Click("Canvas/Bottom/Undo");
        Assert.Equal("1", Label("Board/Numbers/17/17"));
        Tap("Board/Outside/Red");

        // Double doubles every place: 17 goes from 1 to 2, Red from 1 to 2, and points go from
        // 5000 to 4996.
        Click("Canvas/Bottom/DoubleBet");
        Assert.Equal("2", Label("Board/Numbers/17/17"));
        Assert.Equal("2", Label("Board/Outside/Red"));
        Assert.Equal("4996", Text("Canvas/Top/Points"));
        Click("Canvas/Bottom/Undo");
        // One Undo takes back the whole double, leaving the two chips placed before it.
        Assert.Equal(2, Ui.totalBettingAmount);

        // Cancel specific: chips show their ring, a tap takes one place's chips back.
        Click("Canvas/Bottom/CancelSpecific");
        Assert.True(Find("Canvas/Bottom/CancelSpecific/CrossSign").activeSelf);
        // The ring is the first child of the stack.
        Assert.True(Find("Board/Numbers/17/17").transform.GetChild(0).GetChild(0).gameObject.activeSelf);
        Tap("Board/Numbers/17/17");
        EngineHost.Advance(0.1f);
        Assert.Equal(0, Chips("Board/Numbers/17/17"));
        // Removing one place's chips also ends cancel-specific mode, which the hidden cross shows.
        Assert.True(Ui.isCheck);
        Assert.False(Find("Canvas/Bottom/CancelSpecific/CrossSign").activeSelf);
        Assert.Equal(new[] { "Red" }, Ui.undoChipsNumber_list.Select(p => p.name));
        // Only Red's single chip is still at stake.
        Assert.Equal("4999", Text("Canvas/Top/Points"));

        Click("Canvas/Bottom/CancelAll");
        Assert.Equal(0, Ui.totalBettingAmount);
        Assert.Equal("5000", Text("Canvas/Top/Points"));
        Click("Canvas/Bottom/Rebet");
        // Rebet needs a finished round to copy from. Cancelled bets do not count.
        Assert.Equal("No previous bet found", Ui.Message_Description.text);
        Click("Canvas/ShowMessageScreen/Ok");

        Tap("Board/Outside/Red");
        Tap("Board/Outside/Red");
        Click("Canvas/Bottom/Spin");
        // The spin time plus three seconds covers the ball settling and the result message. Ok
        // must close that message before the next bet.
        EngineHost.Advance(Ui.spinTime + 3);
        Click("Canvas/ShowMessageScreen/Ok");
        Click("Canvas/Bottom/Rebet");
        // Rebet restores the last round's stake of 2 on Red.
        Assert.Equal("2", Label("Board/Outside/Red"));
    }

    [Fact]
    public void SinglePlayerRoundPaysByOddsAndSavesPoints()
    {
        Table(GStates.SINGLE_PLAYER);
        Raise();
        Tap("Board/Numbers/17/17");
        Tap("Board/Outside/Red");
        Tap("Board/Outside/FirstTwelve");
        Click("Canvas/Bottom/Spin");
        // Once the spin is confirmed, the board takes no more bets, so the tap on Odd adds
        // nothing.
        Assert.True(Ui.isConfirmBet);
        Tap("Board/Outside/Odd");
        Assert.Equal(0, Chips("Board/Outside/Odd"));

        EngineHost.Advance(Ui.spinTime + 3);
        string n = Ui.servernumber;
        // Number "00" is stored at index 37, and every other number at its own value.
        var gate = Ui.AllGates[n == "00" ? 37 : int.Parse(n)];
        Assert.False(gate.gameObject.activeSelf);
        // Only the winning pocket's gate opens, letting the ball through.
        Assert.Single(Ui.AllGates, g => !g.gameObject.activeSelf);
        var pocket = Ui.all_WinNumbers[n == "00" ? 37 : int.Parse(n)].transform;
        Assert.Equal(pocket, BallSpawner.ins.ball.transform.parent);
        Assert.Equal(pocket.position, BallSpawner.ins.ball.transform.position);

        int win = Expected(n, (1, new[] { 17 }), (1, Red), (1, Range(1, 12)));
        // Three chips of 1 were staked. For example, if 17 comes up the win is 36, giving 5033.
        Assert.Equal(5000 - 3 + win, Ui.Userpoints);
        Assert.Equal(win > 0 ? "You Win" : "You Lose", Ui.Message_Title.text);
        Assert.Contains("Number " + n, Ui.Message_Description.text);
        Assert.False(Ui.isConfirmBet);
        Assert.Equal(0, Chips("Board/Outside/Red"));
        Assert.Equal((5000 - 3 + win).ToString(), Text("Canvas/Top/Points"));
        // Saving to the server happens after the round, so this waits, with a limit of 5, for the
        // server's balance to match.
        Until(() => ServerChips() == 5000 - 3 + win, 5);
    }

    [Fact]
    public void LiveRoundCountsDownAndTakesTheServersNumber()
    {
        Table(GStates.LIVE);
        // In live mode the table joins a match run by the server. The match id arrives later.
        Until(() => Ui.matchId != null);
        // Under 30 seconds there may not be time to bet, so the test waits out this match first.
        if (Ui.counter < 30)
        {
            // A match another run opened is nearly over: it ends without bets and the next one opens.
            string old = Ui.matchId;
            EngineHost.Advance(Ui.counter + 0.1f);
            Until(() => BallSpawner.ins.ball.transform.parent == Ui.BallParent);
            EngineHost.Advance(Ui.spinTime + 3);
            Click("Canvas/ShowMessageScreen/Ok");
            Until(() => Ui.matchId != old && !Ui.newLoadingScreen.activeSelf);
        }
        string match = Ui.matchId;
        // A fresh match offers 30 to 90 seconds for betting.
        Assert.InRange(Ui.counter, 30, 90);
        Raise();
        Tap("Board/Outside/Red");
        Tap("Board/Numbers/17/17");
        Tap("Board/Numbers/00/00");
        // The counter label shows the remaining time rounded up, so 41.2 seconds shows as "42".
        Assert.Equal(Mathf.CeilToInt(Ui.counter).ToString(), Text("Canvas/Top/Counter"));

        // When the countdown ends, the bets are confirmed without pressing Spin.
        EngineHost.Advance(Ui.counter + 0.1f);
        Assert.True(Ui.isConfirmBet);
        // The ball is released only when it is parented back under BallParent.
        Until(() => BallSpawner.ins.ball.transform.parent == Ui.BallParent);
        EngineHost.Advance(Ui.spinTime + 3);
        string n = Ui.servernumber;
        // The live draw is 0-36, so the bet on 00 is taken and lost.
        int expected = 5000 - 3 + Expected(n, (1, Red), (1, new[] { 17 }));
        Assert.Equal(expected, Ui.Userpoints);
        // In live mode the server balance is already updated when the result is read.
        Assert.Equal(expected, ServerChips());
        Assert.Contains("Number " + n, Ui.Message_Description.text);
        // The confirmation flag is checked only after a new match has opened.
        Until(() => Ui.matchId != match);
        Assert.False(Ui.isConfirmBet);
    }

    [Fact]
    public void TableRisesOnFirstTapAndDropsSixSecondsAfterLastChip()
    {
        Table(GStates.SINGLE_PLAYER);
        var cam = Camera.main.transform;
        // The camera starts at BottomPos.
        Assert.Equal(Ui.BottomPos.position, cam.position);
        Tap("Board/Numbers/17/17");
        Assert.Equal(0, Chips("Board/Numbers/17/17"));
        EngineHost.Advance(1f);
        Assert.True(Ui.isTopPos);
        Assert.Equal(Ui.TopPos.position, cam.position);

        Tap("Board/Numbers/17/17");
        // Chips at 0 and 4 seconds. At 9 seconds, 5 seconds after the last chip, the table is
        // still up; at 10.5 seconds it has dropped.
        EngineHost.Advance(4f);
        Tap("Board/Numbers/17/17");
        EngineHost.Advance(5f);
        Assert.True(Ui.isTopPos);
        EngineHost.Advance(1.5f);
        Assert.False(Ui.isTopPos);
        Assert.Equal(Ui.BottomPos.position, cam.position);

        // A number button raises the table as well.
        Click("Canvas/NumberButtons/8");
        EngineHost.Advance(1f);
        Assert.True(Ui.isTopPos);
    }

    [Fact]
    public void TableButtonsOpenAndClosePanels()
    {
        Table(GStates.SINGLE_PLAYER);
        const string Root = "Canvas/TableButtons/";
        // activeInHierarchy, so a panel under a closed parent also counts as closed.
        bool Open(string path) => Find(Root + path).activeInHierarchy;
        // Passes if no path in the list gives true, meaning every panel starts closed.
        Assert.DoesNotContain(new[] { "Chat_window_panel", "Menu_panel", "Drop_down", "Settings_panel", "Store_Panel", "Friends_Panel",
            "LeaveTable_confirm", "Invite_frineds_panel" }, Open);

        Click(Root + "Chat_btn");
        Assert.True(Open("Chat_window_panel"));
        // Clicking the chat panel itself closes it.
        Click(Root + "Chat_window_panel");
        Assert.False(Open("Chat_window_panel"));

        // One press opens the drop-down and the menu each, and a press on one leaves the other as it is.
        Click(Root + "Drop_btn");
        Click(Root + "Menu_btn");
        Assert.True(Open("Drop_down") && Open("Menu_panel"));
        Click(Root + "Drop_btn");
        Assert.True(!Open("Drop_down") && Open("Menu_panel"));
        Click(Root + "Menu_panel/Settings_btn");
        Assert.True(Open("Settings_panel") && !Open("Menu_panel"));
        Click(Root + "Settings_panel/Notification_set_btn");
        // Each settings tab hides the other tab's main panel.
        Assert.True(Open("Settings_panel/Notification_setting_panel") && !Open("Settings_panel/Main_Panel_Settings"));
        Click(Root + "Settings_panel/Setting_close_btn");
        Assert.False(Open("Settings_panel"));

        Click(Root + "Store_btn");
        // The store opens on the chips tab with its free panel. The sub-buttons below switch
        // panels within one tab.
        Assert.True(Open("Store_Panel/Chips_Panel/Free_panel") && !Open("Store_Panel/Gold_Panel"));
        Click(Root + "Store_Panel/Chips_Panel/TenM_Chip_Btn");
        Assert.True(Open("Store_Panel/Chips_Panel/TenM_Panel") && !Open("Store_Panel/Chips_Panel/Free_panel"));
        Click(Root + "Store_Panel/Store_Gold_Btn");
        Assert.True(Open("Store_Panel/Gold_Panel/TwenCoin_Panel") && !Open("Store_Panel/Chips_Panel"));
        Click(Root + "Store_Panel/Gold_Panel/FiveK_Coin_Btn");
        Assert.True(Open("Store_Panel/Gold_Panel/FiveK_panel") && !Open("Store_Panel/Gold_Panel/TwenCoin_Panel"));
        Click(Root + "Store_Panel/Black_panel_Store");
        Assert.False(Open("Store_Panel"));

        Click(Root + "Menu_btn");
        Click(Root + "Menu_panel/Invite_friends_btn");
        Assert.True(Open("Invite_frineds_panel"));
        Click(Root + "Invite_frineds_panel/Invite_close_btn");
        Click(Root + "StandUp_btn");
        // After standing up, the StandUp button's Button component is disabled.
        Assert.False(Find(Root + "StandUp_btn").GetComponent<Button>().enabled);

        Click(Root + "Friends_btn");
        Click(Root + "Friends_Panel/Search_Fr_btn");
        Assert.True(Open("Friends_Panel/Search_Fr_Panel") && !Open("Friends_Panel/Main_Panel_Friends"));
        Click(Root + "Friends_Panel/Friends_Fr_btn");
        Assert.True(Open("Friends_Panel/Main_Panel_Friends") && !Open("Friends_Panel/Search_Fr_Panel"));
        Click(Root + "Friends_Panel/Friends_Close_btn");
        Assert.False(Open("Friends_Panel"));

        Click(Root + "Menu_btn");
        Click(Root + "Menu_panel/Leave_table_btn");
        Click(Root + "LeaveTable_confirm/leave_No_btn");
        // Answering no closes both the confirmation and the menu behind it.
        Assert.False(Open("LeaveTable_confirm") || Open("Menu_panel"));
        Click(Root + "Menu_btn");
        Click(Root + "Menu_panel/Leave_table_btn");
        Click(Root + "LeaveTable_confirm/leave_yes_btn");
        EngineHost.Advance(0.1f);
        // Answering yes leaves the table and loads MainMenu.
        Assert.Equal("MainMenu", SceneManager.GetActiveScene().name);
    }

    [Fact]
    public void WheelScriptsTurnAndFollowTheBall()
    {
        Table(GStates.SINGLE_PLAYER);
        var wheel = Find("Wheel").transform;
        var lights = Find("Lights").transform;
        var ring = Find("Wheel/Ring").GetComponent<MeshCollider>();
        // The ring's collider stays off until the spin has run for a while.
        Assert.False(ring.enabled);
        float y0 = wheel.eulerAngles.y, turret0 = Find("Wheel/Turret").transform.localEulerAngles.y;
        Vector3 particles0 = Find("Wheel/WinParticles").transform.position;
        EngineHost.Advance(1f);
        // In one second the wheel turns 300 degrees and the turret 270. Mathf.Repeat keeps
        // wrap-around at 360 from breaking the comparison.
        Assert.InRange(Mathf.Repeat(wheel.eulerAngles.y - y0, 360f), 299.9f, 300.1f);
        Assert.InRange(Mathf.Repeat(Find("Wheel/Turret").transform.localEulerAngles.y - turret0, 360f), 269.9f, 270.1f);
        Assert.NotEqual(particles0, Find("Wheel/WinParticles").transform.position);
        var rotator = lights.GetComponent<RotatorScript>();
        Assert.InRange(rotator.counter, 1, 18);
        // The lights stand at minus 19 degrees about z per counter step. For a counter of 3, that
        // is -57.
        Assert.True(Quaternion.Angle(lights.rotation, Quaternion.Euler(0, 0, -19 * rotator.counter)) < 0.1f);
        // Capped at 20 seconds so the test cannot hang if the counter never reaches 0.
        for (int i = 0; i < 20 && rotator.counter != 0; i++)
            EngineHost.Advance(1f);
        Assert.Equal(0, rotator.counter);
        Assert.True(Quaternion.Angle(lights.rotation, Quaternion.identity) < 0.1f);

        // A spin: the ball rides the wheel, the ring pushes it once its collider is on, the number ring makes it jump,
        // the winning gate lets it through and the stoppers let it settle.
        var ball = BallSpawner.ins.ball;
        Raise();
        Tap("Board/Outside/Red");
        Click("Canvas/Bottom/Spin");
        EngineHost.Advance(1f);
        // One second into the spin the ball is carried by the wheel.
        Assert.Equal(wheel, ball.transform.parent);
        EngineHost.Advance(6f);
        // About 7 seconds in, the ring's collider is on and the ball is moving under physics.
        Assert.True(ring.enabled);
        Assert.NotEqual(Vector3.zero, ball.GetComponent<Rigidbody>().velocity);
        EngineHost.Advance(Ui.spinTime - 6);
        Assert.NotEqual(wheel, ball.transform.parent);
        // At the end the ball has left the wheel and every stopper is disabled.
        Assert.All(Find("Wheel/Stopers").GetComponent<ParentOfStoper>().AllStopers, s => Assert.False(s.enabled));

        // Samplee's keys: B sends the ball off again from where it started, A puts the wheel and the ball back.
        EngineHost.PressKey(KeyCode.B);
        EngineHost.Frame(0.02f);
        Assert.Equal(Vector3.zero, ball.GetComponent<Rigidbody>().velocity);
        // B puts the ball back at the origin with zero velocity.
        Assert.True(ball.transform.position.magnitude < 1e-4f);
        // Two physics steps of contact with the number ring give one jump.
        var contact = new Collision { collider = ball.GetComponent<Collider>() };
        // OnCollisionStay is sent twice to count two physics steps. The jump is the velocity set
        // to jumpOnWheelNumber.
        Ui.numberWheel.SendMessage("OnCollisionStay", contact);
        Ui.numberWheel.SendMessage("OnCollisionStay", contact);
        Assert.Equal(Ui.numberWheel.jumpOnWheelNumber, ball.GetComponent<Rigidbody>().velocity);
        EngineHost.PressKey(KeyCode.A);
        EngineHost.Frame(0.02f);
        // A resets the wheel's rotation to identity.
        Assert.True(Quaternion.Angle(wheel.rotation, Quaternion.identity) < 0.1f);

        // The camera's occludeLights turns the lights off beyond 100 units and on again within.
        lights.position += Vector3.forward * 200;
        EngineHost.Frame(0.02f);
        Assert.False(lights.GetComponent<Light>().enabled);
        lights.position -= Vector3.forward * 200;
        EngineHost.Frame(0.02f);
        Assert.True(lights.GetComponent<Light>().enabled);
    }

    [Fact]
    public void Payouts_EachKindOfPlacePays36OverItsNumbers()
    {
        Table(GStates.SINGLE_PLAYER);
        // From "1", tapping "5" and then "10" leaves chip 10 placed, so each case's pay is 10
        // times 36 divided by the numbers covered.
        TapChip("5");
        TapChip("10");
        Raise();
        (string place, string number, int pays)[] cases =
        {
            ("Numbers/17/17", "17", 360), ("Numbers/17/17", "18", 0), ("Numbers/0/0", "0", 360), ("Numbers/00/00", "00", 360),
            ("Inside/16_17", "16", 180), ("Inside/14_17", "17", 180), ("Inside/16_17", "18", 0),
            ("Inside/16_17_18", "18", 120), ("Inside/13_14_16_17", "13", 90), ("Inside/13_14_16_17", "15", 0),
            ("Inside/13_14_15_16_17_18", "15", 60), ("Outside/2TO1Center", "17", 30), ("Outside/2TO1", "17", 0),
            ("Outside/2TO1Bottom", "34", 30), ("Outside/SecondTwelve", "24", 30), ("Outside/ThirdTwelve", "24", 0),
            ("Outside/OneToEighteen", "18", 20), ("Outside/NinteenToThirtySix", "18", 0), ("Outside/Black", "17", 20),
            ("Outside/Red", "17", 0), ("Outside/Odd", "17", 20), ("Outside/Even", "0", 0), ("Outside/Red", "00", 0),
        };
        // Distinct makes each place get exactly one chip, even when it appears in several cases.
        foreach (var place in cases.Select(c => c.place).Distinct())
            Tap("Board/" + place);
        foreach (var (place, number, pays) in cases)
            Assert.True(pays == Ui.PlaceWinAmount(Find("Board/" + place), number), place + " on " + number);
    }
}
