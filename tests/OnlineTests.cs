/*
 * End-to-end tests of the online roulette table against a live game server. Each test drives the
 * game only through the player's inputs: clicks, taps, drags, keys, sliders and pauses sent
 * through EngineHost, with frames or timed advances between them. It then reads the results back
 * from the scene, from the game's singletons, from PlayerPrefs and, for chips, from the server
 * itself. Login, StartOnline and WaitForTable are the shared openings; Bet, Tap and Press add the
 * frames that each input needs before an assert. The friends test keeps its first Friend in a
 * field so that Dispose can close it. Dispose also resets the game's socket before Harness resets
 * the engine.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Xunit;

/// <summary>
/// The online table against the game server stand-in (ROULETTE_SERVER), started from the main menu as a
/// player does: guest login, a mode, MenuPlayButton (or the friends / tournament screens).
/// </summary>
public class OnlineTests : Harness
{
    static NumbersColliderScript Table => NumbersColliderScript.instance;
    static InGameUiManager Ui => InGameUiManager.instance;
    static Player Seat(int i) => Find("Players/Player" + (i + 1)).GetComponent<Player>();
    static GameObject Place(string name) => Table.transform.Find(name).gameObject;
    /// <summary>
    /// Reads the total shown in the bottom bar rather than the table's model, so the asserts check
    /// what the player sees.
    /// </summary>
    static long Chips => long.Parse(Text("Canvas/In_Game/BOTTOM/TotalAmount"));
    static string BetText => Text("Canvas/In_Game/BOTTOM/BetAmount");
    /// <summary>
    /// Indexes PopUps by the Screens value cast to int, so each Screens value must sit at its own
    /// slot in that array.
    /// </summary>
    static bool Popup(Screens s) => Ui.PopUps[(int)s].activeSelf;

    void Login()
    {
        StartMenu();
        Click("Canvas/LoginPannal/LoginmenuLogin");
        // Waits for both the session token and the chip criteria from the web API before the menu
        // is driven any further.
        Until(() => Gm.Token != "" && WebServices.instance.GetChipsCriterias() != null);
        // The daily reward panel is handled only when it is showing; it is claimed and then waited
        // out until it closes.
        if (Active("Canvas/DailyReward_Panal"))
        {
            Click("Canvas/DailyReward_Panal/Claim");
            Until(() => !Active("Canvas/DailyReward_Panal"));
        }
        Click("Canvas/Tutorial_Panal/SkipTutorial");
    }

    /// <summary>Online multiplayer from the menu until the table is loaded, the user seated and the timer running.</summary>
    void StartOnline()
    {
        Login();
        Click("Canvas/MainMenuPannal/OnlinePlay");
        Click("Canvas/Tablepanel/TableSelection/MenuPlayButton");
        WaitForTable();
    }

    void WaitForTable()
    {
        // Allows up to 40 seconds for three things: the table's UI to exist, the countdown to run
        // and seat 0 to be the user.
        Until(() => Ui != null && Timer.instance.IsTimeRunning() && Seat(0).isMe, 40);
        // The chip carousel settles on its first chip within a second and a half; chips are picked after it.
        EngineHost.Advance(1.6f);
    }

    /// <summary>A click, then a frame: buttons in a popup just opened wire themselves in Start.</summary>
    static void Press(string path)
    {
        Click(path);
        EngineHost.Frame(0.02f);
    }

    void Chip(int value) => Click("Canvas/In_Game/BOTTOM/Chips/" + value);

    void Tap(GameObject go)
    {
        // Two frames follow the tap so that its effect is in place before the caller reads the
        // table.
        EngineHost.Tap(EngineHost.ScreenPointOf(go));
        EngineHost.Frame(0.02f);
        EngineHost.Frame(0.02f);
    }

    /// <summary>Taps a place; a first tap with the table down only raises it (camera path), as on the phone.</summary>
    void Bet(string place)
    {
        // A timer of 2 or less is handled as the table being down. Above 0 it is first given 2.5 s
        // to finish, then the raising tap gets 1.5 s for the camera path, and only the second tap
        // bets. With a timer of 1, for example: advance 2.5 s, tap, advance 1.5 s, tap. With a
        // timer above 2, the single tap bets at once.
        if (CameraContoller.Instance.TimerForTableGotoBack <= 2)
        {
            if (CameraContoller.Instance.TimerForTableGotoBack > 0)
                EngineHost.Advance(2.5f);
            Tap(Place(place));
            EngineHost.Advance(1.5f);
        }
        Tap(Place(place));
    }

    /// <summary>
    /// Adds up the user's amount over every chip entry on that place; a place without the user's
    /// chips gives 0.
    /// </summary>
    int MyAmount(string place) => Table.allChips.Where(c => c.number == Place(place)).Sum(c => c.myAmount);

    public override void Dispose()
    {
        // The socket is reset before base.Dispose resets the engine, while the controller still
        // exists; friend is set only by the friends test.
        if (SocketController.instance != null)
            SocketController.instance.ResetConnection();
        friend?.Dispose();
        base.Dispose();
    }

    [Fact]
    public void MatchStartSeatsPlayersAndRunsTimer()
    {
        StartOnline();
        Assert.Equal("Online_Game_Scene", SceneManager.GetActiveScene().name);
        Assert.Equal(Gm.USER_ID.ToString(), Seat(0).playerData.id);
        Assert.Equal(Gm.UserName, Find("Players/Player1/Name").GetComponent<TextMesh>().text);
        Assert.Equal(Seat(0).playerData.availableCoin, Chips);
        Assert.Equal(Chips, Table.availableChips);
        Assert.True(OnlinePlayersManager.instance.GetPlayerCount() >= 2);
        for (int i = 1; i < OnlinePlayersManager.instance.GetPlayerCount(); i++)
            Assert.False(string.IsNullOrEmpty(Seat(i).playerData.name));
        Assert.False(Popup(Screens.LOADING));
        // The first countdown is expected between 25 and 40 seconds.
        Assert.InRange(Timer.instance.currentCounter, 25, 40);
        Assert.True(Timer.instance.EndTimer());
        int before = Timer.instance.currentCounter;
        // Three seconds of game time take exactly 3 off the counter, for example 33 down to 30.
        EngineHost.Advance(3);
        Assert.Equal(before - 3, Timer.instance.currentCounter);
    }

    [Fact]
    public void TapPlacesChipAndSeatShowsProfile()
    {
        StartOnline();
        long chips = Chips;
        Chip(10);
        Bet("17");
        Assert.Equal(10, MyAmount("17"));
        Assert.Equal(chips - 10, Chips);
        Assert.Equal("10", BetText);
        // The place's label is its first child's first child, and it shows the amount on that
        // place.
        Assert.Equal("10", Place("17").transform.GetChild(0).GetChild(0).GetComponent<TextMesh>().text);
        // A corner bet on four numbers counts on its own place; the bottom total becomes 10 + 10 =
        // 20.
        Bet("1_2_4_5");
        Assert.Equal(10, MyAmount("1_2_4_5"));
        Assert.Equal("20", BetText);
        // A press held on a place keeps placing the chip (every 0.05 s after 0.2 s) until it is let go.
        var held = EngineHost.ScreenPointOf(Place("18"));
        // The press starts and ends on the same point, so it is a hold on place 18 and not a move.
        EngineHost.Drag(held, held, 10);
        EngineHost.Advance(0.6f);
        Assert.True(MyAmount("18") > 10);
        // Chips drop by the two taps (20) and by whatever the hold placed on 18.
        Assert.Equal(chips - 20 - MyAmount("18"), Chips);

        // Tapping another seat's picture opens the profile popup, filled with that player's name.
        Tap(Find("Players/Player2/Profile_Picture"));
        Assert.True(Popup(Screens.PROFILE));
        Assert.Equal(Seat(1).playerData.name, Text("Canvas/PROFILE/Center/InnerCenter/UserName"));
    }

    [Fact]
    public void InsufficientChipsRefused()
    {
        StartOnline();
        Chip(500);
        int k = 1;
        // Places 500 on 1, 2, 3 and so on while 500 is still there. From 2300 chips, for example,
        // bets go on 1 to 4 and leave 300, and the bet on 5 is the refused one.
        while (Chips >= 500)
            Bet("" + k++);
        long chips = Chips;
        Bet("" + k);
        Assert.Equal(chips, Chips);
        Assert.Equal(0, MyAmount("" + k));
        Assert.True(Popup(Screens.MESSAGE));
        Assert.Equal("Insufficient chips.", Text("Canvas/MESSAGE/Desc"));
    }

    [Fact]
    public void OthersChipsAppearAndToggle()
    {
        StartOnline();
        // Waits up to 35 s for a place that holds other players' chips, none of the user's, and
        // whose chip is visible.
        Until(() => Table.allChips.Any(c => c.onlinePlayersAmount > 0 && c.myAmount == 0 && c.chip.activeSelf), 35);
        var theirs = Table.allChips.First(c => c.onlinePlayersAmount > 0 && c.myAmount == 0);
        // With none of the user's chips on it, the label shows the place's total.
        Assert.Equal("" + theirs.totalAmount, theirs.textMesh.text);

        // EyeActive hides the other players' chips and brings up EyeDeactive; one frame passes
        // before EyeDeactive shows them again.
        Click("Canvas/In_Game/EyeActive");
        Assert.False(NumbersColliderScript.isShowOtherPlayersChips);
        Assert.False(theirs.chip.activeSelf);
        Assert.True(Active("Canvas/In_Game/EyeDeactive"));
        EngineHost.Frame(0.02f);
        Click("Canvas/In_Game/EyeDeactive");
        Assert.True(NumbersColliderScript.isShowOtherPlayersChips);
        Assert.True(theirs.chip.activeSelf);
    }

    /// <summary>
    /// One full round: 10 on red and 10 on 00, the countdown's end submits them, the server's number spins the
    /// wheel with the camera path, the end screen shows what they won or lost and the server's chips, the history
    /// lists the number; the rematch starts the next round, where the previous bet is replayed.
    /// </summary>
    [Fact]
    public void RoundPaysBetsAndRematches()
    {
        StartOnline();
        long start = Chips;
        Chip(10);
        Bet("red");
        Bet("00");
        // Advancing past the remaining time plus 0.2 s ends the countdown. The bet lock popup
        // shows and the final bet has been sent.
        EngineHost.Advance(Timer.instance.GetCurrentTime() + 0.2f);
        Assert.True(Popup(Screens.BET_LOCK));
        Assert.True(Table.IsFinalBetSent());
        // The ball mesh turning on marks the spin of the server's number; the wheel then holds
        // that number, and the camera path plays.
        Until(() => WheelController.Instance.ballMesh.enabled);
        string number = WheelController.Instance.currentNumber;
        Assert.True(CameraContoller.Instance.pathCamera[0].GetComponent<CPC_CameraPath>().IsPlaying());
        Assert.StartsWith("#" + number, PlayerPrefs.GetString("Online_WinNumber"));

        // 12.5 s of game time, then up to 20 real seconds for the result popup.
        EngineHost.Advance(12.5f);
        Until(() => Popup(Screens.WIN) || Popup(Screens.LOSE), 20);
        // Red pays 1 to 1, a straight 35 to 1; the screen shows the winnings, or the stakes lost.
        int win = (Reds.Contains(number) ? 10 : 0) + (number == "00" ? 350 : 0);
        // On 3, for example: red wins 10 and the 10 on 00 is lost, so the WIN popup shows 10 and
        // chips end at start. On 00: win 350, lost 10, chips start + 340. On a black number: win
        // 0, LOSE shows 20, chips start - 20.
        int lost = 20 - (Reds.Contains(number) ? 10 : 0) - (number == "00" ? 10 : 0);
        Assert.Equal(win > 0, Popup(Screens.WIN));
        Assert.Equal("" + (win > 0 ? win : lost), win > 0 ? Text("Canvas/WIN/Image (4)/txtamount") : Text("Canvas/LOSE/Bar/Amount"));
        Assert.Equal(start + win - lost, Chips);
        // After the spin the pawn sits exactly on the pocket of the drawn number.
        Assert.Equal(WheelController.Instance.pocketsParent.Find(number).position, WheelController.Instance.Pawn.transform.position);
        var history = Find("Canvas/In_Game/History").transform;
        Assert.Contains(history.Cast<Transform>(), h => h.GetComponentsInChildren<Text>().Any(t => t.text == number));

        // Waits for the next round's countdown, with both result popups closed.
        Until(() => Timer.instance.IsTimeRunning() && !Popup(Screens.WIN) && !Popup(Screens.LOSE), 20);
        EngineHost.Advance(1);
        long chips = Chips;
        // After two clicks, 1.5 s apart, the previous bet is there once: 10 on each place and 20
        // off the chips.
        Click("Canvas/In_Game/BOTTOM/PreviousBet");
        EngineHost.Advance(1.5f);
        Click("Canvas/In_Game/BOTTOM/PreviousBet");
        Assert.Equal(10, MyAmount("red"));
        Assert.Equal(10, MyAmount("00"));
        Assert.Equal(chips - 20, Chips);
    }

    [Fact]
    public void BetToolsKeepChipsAndTotal()
    {
        StartOnline();
        long start = Chips;
        Chip(10);
        Bet("5");
        Bet("6");
        // Undo takes back the last chip, the one on 6; the total and chips show only the 10 on 5.
        Click("Canvas/In_Game/BOTTOM/Undo");
        Assert.Equal(0, MyAmount("6"));
        Assert.Equal("10", BetText);
        Assert.Equal(start - 10, Chips);

        // DoubleUp doubles the bet still on the table: 5 goes from 10 to 20.
        Click("Canvas/In_Game/BOTTOM/DoubleUp");
        Assert.Equal(20, MyAmount("5"));
        Assert.Equal(start - 20, Chips);

        // CancelSpecificBet toggles remove mode on and, clicked again, off. In remove mode a tap
        // clears the user's chips from that place and refunds them.
        Click("Canvas/In_Game/BOTTOM/CancelSpecificBet");
        Assert.True(Table.IsChipsRemoveOptionActive());
        Tap(Place("5"));
        Assert.Equal(0, MyAmount("5"));
        Assert.Equal(start, Chips);
        Click("Canvas/In_Game/BOTTOM/CancelSpecificBet");
        Assert.False(Table.IsChipsRemoveOptionActive());

        Bet("7");
        Bet("8");
        Assert.Equal(start - 20, Chips);
        // Undo passes over a place cleared in remove mode and takes back the chip placed before it.
        Click("Canvas/In_Game/BOTTOM/CancelSpecificBet");
        Tap(Place("8"));
        Click("Canvas/In_Game/BOTTOM/CancelSpecificBet");
        Click("Canvas/In_Game/BOTTOM/Undo");
        Assert.Equal(0, MyAmount("7"));
        Assert.Equal(start, Chips);
        // A place shared with another player keeps only their chips, labelled with their amount.
        Until(() => Table.allChips.Any(c => c.onlinePlayersAmount > 0 && c.myAmount == 0), 25);
        var shared = Table.allChips.First(c => c.onlinePlayersAmount > 0 && c.myAmount == 0);
        Bet(shared.number.name);
        // CancelAllBet clears the user's chips from every place, the shared one included, and the
        // bottom total drops to 0.
        Click("Canvas/In_Game/BOTTOM/CancelAllBet");
        Assert.Equal(0, MyAmount("7") + MyAmount("8") + shared.myAmount);
        Assert.Equal(start, Chips);
        Assert.Equal("0", BetText);
        Assert.Equal("" + shared.onlinePlayersAmount, shared.textMesh.text);

        // Doubling needs only the added amount in the chips: a bet of over a third of them still doubles.
        Chip(500);
        // The loop bets until the chips fall below twice the table's bet. From 3000 chips, for
        // example, bets on 1, 2 and 3 make 1500 with 1500 left. Doubling then adds 1500, for a bet
        // of 3000 and 0 chips left, which equals start - 2 * bet.
        for (int k = 1; Chips >= 2 * Table.betAmount; k++)
            Bet("" + k);
        long bet = Table.betAmount;
        Click("Canvas/In_Game/BOTTOM/DoubleUp");
        Assert.Equal(2 * bet, Table.betAmount);
        Assert.Equal(start - 2 * bet, Chips);
    }

    [Fact]
    public void PopupsAndLeaveTable()
    {
        StartOnline();
        Press("Canvas/In_Game/Setting");
        Assert.True(Popup(Screens.SETTING));
        // Sound is AllSound[1] and music AllSound[0]; the sound level is also stored in
        // PlayerPrefs as SoundVolume.
        EngineHost.Slide("Canvas/SETTING/Sound", 0.3f);
        EngineHost.Slide("Canvas/SETTING/Music", 0.4f);
        Assert.Equal(0.3f, SoundController.Instance.AllSound[1].volume);
        Assert.Equal(0.4f, SoundController.Instance.AllSound[0].volume);
        Assert.Equal(0.3f, PlayerPrefs.GetFloat("SoundVolume"));
        // Escape closes the setting popup.
        EngineHost.PressKey(KeyCode.Escape);
        EngineHost.Frame(0.02f);
        Assert.False(Popup(Screens.SETTING));

        Press("Canvas/In_Game/Profile");
        Assert.True(Popup(Screens.PROFILE));
        Assert.Equal(Gm.UserName, Text("Canvas/PROFILE/Center/InnerCenter/UserName"));
        Assert.Equal("" + Table.availableChips, Text("Canvas/PROFILE/Center/InnerCenter/CoinInpute"));
        // The open profile popup pauses all audio, and closing it resumes it.
        Assert.True(AudioListener.pause);
        Press("Canvas/PROFILE/Close");
        Assert.False(Popup(Screens.PROFILE));
        Assert.False(AudioListener.pause);

        long chips = Chips;
        Press("Canvas/In_Game/Store");
        // The purchase adds nothing, so the chips after a second are the same.
        Press("Canvas/STORE/Pack0");
        EngineHost.Advance(1);
        Assert.Equal(chips, Chips);
        Press("Canvas/STORE/FreeCoins");
        // Each ad button records where the rewarded video was asked from: 3 for the store, 2 for
        // the table's WatchAds.
        Assert.Equal(3, IronSourceIntegration.SharedInstance.CheckRewardComesFrom);
        Press("Canvas/STORE/Close");
        Assert.False(Popup(Screens.STORE));

        // The screenshot popup pauses audio; Share resumes it and records the first share in
        // PlayerPrefs.
        Press("Canvas/In_Game/Screenshot");
        Assert.True(AudioListener.pause);
        Assert.True(Popup(Screens.SHAREWITHSCRENSHOT));
        Press("Canvas/SHAREWITHSCRENSHOT/Share");
        Assert.False(AudioListener.pause);
        Assert.Equal(1, PlayerPrefs.GetInt("CallFirsttimeShare"));
        Press("Canvas/In_Game/WatchAds");
        Assert.Equal(2, IronSourceIntegration.SharedInstance.CheckRewardComesFrom);

        // A round lost on a straight number (or, rarely, won), then a spin: the win goes onto the chips the round left.
        Chip(10);
        Bet("17");
        // A share refused once the bets close still lets the audio that the screenshot paused play again.
        Press("Canvas/In_Game/Screenshot");
        EngineHost.Advance(Timer.instance.GetCurrentTime() + 0.2f);
        Press("Canvas/SHAREWITHSCRENSHOT/Share");
        Assert.False(AudioListener.pause);
        Until(() => WheelController.Instance.ballMesh.enabled);
        Until(() => Popup(Screens.WIN) || Popup(Screens.LOSE), 30);
        // The chips the server holds after the round must match the ones shown.
        long left = ServerChips();
        Assert.Equal(left, Chips);
        Press("Canvas/In_Game/SpinWheel");
        Until(() => Popup(Screens.SPINWHEEL));
        Assert.False(Popup(Screens.LOADING));
        // The wheel's first segment is expected to read 50 once it is filled.
        Assert.Equal("50", Text("Canvas/SPINWHEEL/Wheel/Segment0"));
        EngineHost.Frame(0.02f);
        Press("Canvas/SPINWHEEL/Spin");
        Until(() => Text("Canvas/SPINWHEEL/Result") != "");
        // The result reads "You won N"; N is added both on the server and on screen.
        long won = long.Parse(Text("Canvas/SPINWHEEL/Result").Replace("You won ", ""));
        Assert.Equal(left + won, ServerChips());
        Assert.Equal(left + won, Chips);
        Press("Canvas/SPINWHEEL/Close");
        Assert.False(Popup(Screens.SPINWHEEL));

        // Home asks first: No closes the popup, and Yes shows loading and returns to MainMenu
        // within 4 seconds.
        Press("Canvas/In_Game/Home");
        Assert.True(Popup(Screens.LEAVE_TABLE));
        Press("Canvas/LEAVE_TABLE/No");
        Assert.False(Popup(Screens.LEAVE_TABLE));
        Press("Canvas/In_Game/Home");
        Press("Canvas/LEAVE_TABLE/Yes");
        Assert.True(Popup(Screens.LOADING));
        Until(() => SceneManager.GetActiveScene().name == "MainMenu" && MainMenuController.Instance != null, 4);
    }

    [Fact]
    public void PauseResumeSyncsBettingThenSpin()
    {
        StartOnline();
        Chip(10);
        Bet("9");
        // Advances 15 s of game time while the server's round runs in real time.
        EngineHost.Advance(15);
        int behind = Timer.instance.currentCounter;
        EngineHost.Pause(true);
        Assert.True(Popup(Screens.LOADING));
        EngineHost.Pause(false);
        Until(() => !Popup(Screens.LOADING));
        // The countdown resynced on resume is expected at least 10 above the value read before the
        // pause, and no higher than 40. The 9 bet is kept, not yet sent, and the bottom bar is
        // still showing.
        Assert.InRange(Timer.instance.currentCounter, behind + 10, 40);
        Assert.Equal(10, MyAmount("9"));
        Assert.False(Table.IsFinalBetSent());
        Assert.True(Active("Canvas/In_Game/BOTTOM"));

        EngineHost.Advance(Timer.instance.GetCurrentTime() + 0.2f);
        Until(() => WheelController.Instance.ballMesh.enabled);
        string number = WheelController.Instance.currentNumber;
        EngineHost.Pause(true);
        // Pausing during the spin hides the ball. On resume the closed round is restored with the
        // same number and the bottom bar hidden. The camera stands above 30 in height.
        Assert.False(WheelController.Instance.ballMesh.enabled);
        EngineHost.Pause(false);
        Until(() => !Popup(Screens.LOADING), 10);
        Assert.True(Popup(Screens.BET_LOCK));
        Assert.False(Active("Canvas/In_Game/BOTTOM"));
        Assert.True(Timer.instance.IsTimeOver());
        Assert.True(WheelController.Instance.ballMesh.enabled);
        Assert.Equal(number, WheelController.Instance.currentNumber);
        Assert.True(Camera.main.transform.position.y > 30);

        // A server that never answers the rematch: the resends keep the first timeout, which ends the table.
        Until(() => Popup(Screens.WIN) || Popup(Screens.LOSE), 30);
        // After disconnecting, 30 s of game time bring the timeout message.
        SocketController.instance.Disconnect();
        EngineHost.Advance(30);
        Assert.Equal("Connection time out", Text("Canvas/MESSAGE_ENDTOURNAMENT/msg"));
    }

    [Fact]
    public void FriendLeavingDisconnectsSeatAndEndsFriendsTable()
    {
        Login();
        Click("Canvas/MainMenuPannal/PlayWithFriends");
        Click("Canvas/Tablepanel/TableSelection/MenuPlayButton");
        Click("Canvas/PlayWithFriends_Pannal/SelectRoomPWF_Pannal/CreateButtonInSelectroom");
        Until(() => Active("Canvas/PlayWithFriends_Pannal/PrivateRoomPWF_Pannal"));
        // The room code from the socket controller is the code shown on the private room panel.
        string code = SocketController.instance.ROOM_ID;
        Assert.Equal("Room Code: " + code, Text("Canvas/PlayWithFriends_Pannal/PrivateRoomPWF_Pannal/CenterBg/Panel/Image/RomCode"));
        Click("Canvas/PlayWithFriends_Pannal/PrivateRoomPWF_Pannal/JoinButtonInPrivateroom");
        friend = new Friend();
        // The friend joins the room through its own socket with the code, as a second phone would.
        friend.Emit("join-room", new { userId = friend.Id, roomId = code });
        WaitForTable();
        Until(() => OnlinePlayersManager.instance.GetPlayerCount() == 2 && !Popup(Screens.LOADING), 15);
        Assert.Equal("" + friend.Id, Seat(1).playerData.id);
        Assert.False(Seat(1).IsUserLeft());

        // The friend's disconnect event ends the table. The seat is marked as left and shows its
        // invite button, and one player is counted.
        friend.Emit("disconnect-pwf", new { userId = friend.Id });
        Until(() => Popup(Screens.MESSAGE_ENDTOURNAMENT));
        Assert.StartsWith("Opponent has left", Text("Canvas/MESSAGE_ENDTOURNAMENT/msg"));
        Assert.True(Seat(1).IsUserLeft());
        Assert.True(Find("Players/Player2/Invite_Button").activeSelf);
        Assert.Equal(1, OnlinePlayersManager.instance.GetPlayerCount());

        // A newcomer's profile seats the newcomer, and not again the player who left.
        using var second = new Friend();
        second.Emit("join-room", new { userId = second.Id, roomId = code });
        Until(() => OnlinePlayersManager.instance.GetPlayerCount() == 2);
        Assert.Equal("" + second.Id, Seat(1).playerData.id);
        Assert.Null(OnlinePlayersManager.instance.getPlayer("" + friend.Id));

        // Paused through the end of the spin: the status sync closes the reconnect screen and unmutes.
        Chip(10);
        Bet("red");
        EngineHost.Advance(Timer.instance.GetCurrentTime() + 0.2f);
        // The second player submits an empty bet list for this match.
        second.Emit("submit-bet", new { matchId = SocketController.instance.MATCH_ID, bets = new object[0] });
        Until(() => WheelController.Instance.ballMesh.enabled);
        EngineHost.Pause(true);
        // Sleeps 20.5 real seconds while paused, so the server's spin ends during the pause.
        System.Threading.Thread.Sleep(20500);
        EngineHost.Pause(false);
        Until(() => !Popup(Screens.LOADING), 5);
        Assert.False(AudioListener.pause);

        // Quitting the app tells the table at once.
        EngineHost.Quit();
        // Waits up to 5 s for the second player to hear left-play-with-friends carrying the user's
        // id.
        Assert.True(System.Threading.SpinWait.SpinUntil(() => second.Heard.Any(h => h.Contains("left-play-with-friends") && h.Contains("\"userId\":" + Gm.USER_ID)), 5000));
    }

    /// <summary>
    /// The three-round Daily Cup against bots: the table maximum holds in round 1, each round closes on the bet
    /// and the next one starts on its own, and the summary names the winner or the user's position.
    /// </summary>
    [Fact]
    public void TournamentRoundsEndInSummary()
    {
        Login();
        Click("Canvas/MainMenuPannal/tournamenntpanel");
        Click("Canvas/Tablepanel/TableSelection/MenuPlayButton");
        var list = Find("Canvas/Tournamentpanel/SelectTournamnets_Pannal/Tournament_Parents").transform;
        // The tournament list fills in from the server, so the test waits for a first entry and
        // then invokes its click directly.
        Until(() => list.childCount > 0);
        list.GetChild(0).GetComponent<Button>().onClick.Invoke();
        Click("Canvas/Tournamentpanel/TournamnetDetail_Pannal/tournament_PlayButton");
        WaitForTable();
        Assert.Equal(500, Table.maxBetAmount);
        Chip(100);
        for (int i = 0; i < 6; i++)
            Bet("black");
        Assert.Equal(500, MyAmount("black"));

        for (int round = 1; round <= 3; round++)
        {
            // The match id is kept so the next round can be told apart by a new id.
            string match = SocketController.instance.MATCH_ID;
            if (round > 1)
            {
                Chip(10);
                Bet("red");
            }
            EngineHost.Advance(Timer.instance.GetCurrentTime() + 0.2f);
            Until(() => WheelController.Instance.ballMesh.enabled);
            // The spin runs in real time, as the server's round does: the round's result shows before the next one starts.
            Until(() => Popup(Screens.WIN) || Popup(Screens.LOSE), 30);
            // Black and red pay 1 to 1, so either popup shows the stake: 500 in round 1 and 10
            // after.
            Assert.Equal(round == 1 ? "500" : "10", (Popup(Screens.WIN) ? Ui.winPopAmount1 : Ui.losePopUpAmount).text);
            // Goes on when a new match's countdown runs, or when the summary shows after the last
            // round.
            Until(() => (Timer.instance.IsTimeRunning() && SocketController.instance.MATCH_ID != match) || Popup(Screens.TOURNAMENT_SUMMARY), 20);
            if (round < 3)
                WaitForTable();
        }
        Until(() => Popup(Screens.TOURNAMENT_SUMMARY), 20);
        var rows = Find("Canvas/TOURNAMENT_SUMMARY/CenterBg/Panel/Bg").transform;
        var names = rows.Cast<Transform>().Select(r => r.Find("PlayerNameInpute").GetComponent<Text>().text).ToList();
        // The user's position in the summary is its row index plus one; row 0 is the winner.
        int me = names.IndexOf(Gm.UserName);
        string details = Text("Canvas/TOURNAMENT_SUMMARY/CenterBg/Panel/Tournamnets_Details");
        if (me == 0)
            Assert.Equal("Your win " + Text("Canvas/TOURNAMENT_SUMMARY/CenterBg/Panel/Bg/Row1/Total Chips"), details);
        else
            Assert.Equal("You lose.Your tournament position is " + (me + 1), details);

        // The user's row is found over the whole summary: two rows, then five after a player left the table.
        var others = OnlinePlayersManager.instance.onlinePlayersDetails.Select(d => d.id).Where(id => id != "" + Gm.USER_ID).ToList();
        // Builds a summary with the given ids plus the user last, all at 0 chips, and returns the
        // details text it produces. With one other player that gives position 2; the user's row is
        // always last.
        string Summary(IEnumerable<string> ids)
        {
            OnlinePlayersManager.instance.ShowTournamnets_Summary("[{\"body\":[" + string.Join(",", ids.Append("" + Gm.USER_ID)
                .Select(id => "{\"userId\":" + id + ",\"username\":\"P\",\"winChips\":0}")) + "]}]");
            return Text("Canvas/TOURNAMENT_SUMMARY/CenterBg/Panel/Tournamnets_Details");
        }
        Assert.Equal("You lose.Your tournament position is 2", Summary(others.Take(1)));
        // After onUserLeft removes the first other player, all the remaining others plus the user
        // fill five rows, and the user is found at position 5.
        OnlinePlayersManager.instance.onUserLeft("[{\"body\":{\"userId\":" + others[0] + "}}]");
        Assert.Equal("You lose.Your tournament position is 5", Summary(others));
    }

    /// <summary>
    /// Set only by the friends test and disposed in Dispose, so the first friend is closed even
    /// when an assert fails.
    /// </summary>
    Friend friend;

    /// <summary>A second player: an account of its own on the web API and a bare socket.io client.</summary>
    sealed class Friend : IDisposable
    {
        readonly SocketIOClient.SocketIO io;
        public readonly int Id;
        public readonly System.Collections.Concurrent.ConcurrentQueue<string> Heard = new System.Collections.Concurrent.ConcurrentQueue<string>();

        public Friend()
        {
            string server = Environment.GetEnvironmentVariable("ROULETTE_SERVER");
            using var http = new System.Net.Http.HttpClient();
            // A new email for each Friend, so every run registers a new account.
            string json = "{\"email\":\"friend" + Guid.NewGuid().ToString("N") + "\",\"password\":\"pw\",\"username\":\"Friend\"}";
            string reply = http.PostAsync(server + "/roulette_virtual//MobileApi/Mobileapi/registration",
                new System.Net.Http.StringContent(json, System.Text.Encoding.UTF8, "application/json")).Result.Content.ReadAsStringAsync().Result;
            Id = (int)Newtonsoft.Json.Linq.JObject.Parse(reply)["resultObject"]["id"];
            io = new SocketIOClient.SocketIO(new Uri(server), new SocketIOClient.SocketIOOptions { Transport = SocketIOClient.Common.TransportProtocol.WebSocket });
            // Every event the friend hears is queued as raw text, which the friends test searches.
            io.OnAny((name, ctx) => { Heard.Enqueue(ctx.RawText); return System.Threading.Tasks.Task.CompletedTask; });
            // Connecting waits at most 5 seconds; Emit likewise waits at most 5 seconds for each
            // send.
            io.ConnectAsync().Wait(5000);
        }

        public void Emit(string ev, object data) => io.EmitAsync(ev, new object[] { data }).Wait(5000);

        public void Dispose()
        {
            io.DisconnectAsync().Wait(2000);
            io.Dispose();
        }
    }

    /// <summary>
    /// The eighteen red numbers of the roulette layout; 0 and 00 are in neither colour, so a red
    /// bet on them is lost.
    /// </summary>
    static readonly string[] Reds = { "1", "3", "5", "7", "9", "12", "14", "16", "18", "19", "21", "23", "25", "27", "30", "32", "34", "36" };
}
