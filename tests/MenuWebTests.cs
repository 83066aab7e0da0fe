/*
 * Drives the main menu scene end to end through UI clicks, key presses and direct WebServices
 * calls, then checks both on-screen texts and the shared Gm state against what the server
 * returned. Each test first reaches a known screen through SignUp or AtMainMenu, which register a
 * fresh account, so no test inherits another's balance, history or daily-reward state. Balances
 * are read before an action and compared after it, so the tests never depend on a fixed starting
 * amount. Friend clients opened by FriendJoins are collected and closed in Dispose before the base
 * harness tears down, so their sockets never outlive a test.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Net.Http;
using System.Text;
using BestHTTP.SocketIO;
using Newtonsoft.Json.Linq;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Xunit;

/// <summary>
/// The main menu's web calls through the scene the host builds, against the game server stand-in
/// (ROULETTE_SERVER, as .ci/run starts it).
/// </summary>
public class MenuWebTests : Harness
{
    static MainMenuController Menu => MainMenuController.Instance;
    /// <summary>
    /// Parsed from Gm.GamePoints on every read, so it always reflects the latest stored balance;
    /// long.Parse throws if that value is not an integer string.
    /// </summary>
    static long Points => long.Parse(Gm.GamePoints);
    /// <summary>
    /// Path of the shared message popup's text; server refusals and confirmations are all checked
    /// through it.
    /// </summary>
    const string Message = "Canvas/ShowMessageScreen/Description";

    /// <summary>
    /// Socket managers of friend clients opened during one test; Dispose closes each of them.
    /// </summary>
    readonly List<SocketManager> friends = new List<SocketManager>();

    static string NewEmail() => "t" + Guid.NewGuid().ToString("N").Substring(0, 12) + "@example.com";

    /// <summary>Starts the menu and signs a new account up through WebServices (the daily reward then shows).</summary>
    string SignUp()
    {
        StartMenu();
        string email = NewEmail();
        WebServices.instance.Register(false, email, "pw", true);
        // Sign-up counts as finished only when the email is stored, the daily reward panel is up
        // and loading is hidden; asserting before all three would race the server reply.
        Until(() => Gm.Email == email && Menu.DailyReward_Panal.activeSelf && !Active("Canvas/loadingPannal"));
        return email;
    }

    /// <summary>Signed up, the daily reward closed and the tutorial skipped: the main menu.</summary>
    void AtMainMenu()
    {
        SignUp();
        // Escape closes the daily reward without claiming it, which leads to the tutorial;
        // skipping that reaches the main menu.
        Key(KeyCode.Escape);
        Click("Canvas/Tutorial_Panal/SkipTutorial");
        Assert.True(Active("Canvas/MainMenuPannal"));
    }

    /// <summary>Another account, made on the server directly (a second player).</summary>
    static int OtherAccount()
    {
        // Registers straight against the server's registration endpoint, so Gm still holds the
        // account signed up through the menu; the blocking .Result calls keep the test
        // synchronous.
        using var http = new HttpClient();
        var body = new StringContent("{\"email\":\"" + NewEmail() + "\",\"password\":\"pw\"}", Encoding.UTF8, "application/json");
        var reply = http.PostAsync(ServerSetting.Apply(WebServices.instance.BaseUrl + "registration"), body).Result;
        // The new account's id is read from resultObject.id in the JSON reply; it is what
        // transfers and room joins use to name that player.
        return (int)JObject.Parse(reply.Content.ReadAsStringAsync().Result)["resultObject"]["id"];
    }

    /// <summary>A friend's client joining a play-with-friends room.</summary>
    void FriendJoins(string code)
    {
        int id = OtherAccount();
        var manager = new SocketManager(new Uri(ServerSetting.Apply("http://www.game-server-one.example:3001/socket.io/")), new SocketOptions());
        // The join-room emit is bound to Connect, so it is sent only once the socket is up; userId
        // is sent as a quoted string alongside the room code.
        manager.Socket.On(SocketIOEventTypes.Connect, (s, p, a) => s.Emit("join-room", "{\"userId\":\"" + id + "\",\"roomId\":\"" + code + "\"}"));
        // Opened after the handler is registered so the Connect event cannot fire before anyone
        // listens for it.
        manager.Open();
        friends.Add(manager);
    }

    /// <summary>
    /// Friend sockets are closed before the base teardown so none stays connected to the server
    /// after the test.
    /// </summary>
    public override void Dispose()
    {
        foreach (var f in friends)
            f.Close();
        base.Dispose();
    }

    [Fact]
    public void StoreTabsBillingAndFreeCoins()
    {
        AtMainMenu();
        long points = Points;
        Click("Canvas/MainMenuPannal/StorePanel");
        Assert.True(Active("Canvas/StorePanel/CenterScreen/Chips_Pannal"));
        // Tapping a chip pack must leave the balance unchanged: user details are fetched again and
        // the shown points must settle back at the value read before.
        Click("Canvas/StorePanel/CenterScreen/Chips_Pannal/Pack0");
        WebServices.instance.GetUserDetails();
        Until(() => Menu.txtPoints.text == points.ToString() && !Active("Canvas/loadingPannal"));
        Assert.Equal(points, Points);

        Click("Canvas/StorePanel/Gold/Button");
        Assert.True(Active("Canvas/StorePanel/CenterScreen/Gold_Pannal"));
        Assert.False(Active("Canvas/StorePanel/CenterScreen/Chips_Pannal"));
        Click("Canvas/StorePanel/CenterScreen/Gold_Pannal/Free_coin");
        // The free-coin button records 3 as the reward source on the IronSource integration.
        Assert.Equal(3, IronSourceIntegration.SharedInstance.CheckRewardComesFrom);
    }

    [Fact]
    public void DailyRewardClaimedOnce()
    {
        SignUp();
        // A fresh account lands on the daily reward first, not on the main menu.
        Assert.False(Active("Canvas/MainMenuPannal"));
        Assert.Equal("DAY 1", Text("Canvas/DailyReward_Panal/Panel/Panel/daytittle/Text"));
        Assert.Equal("100", Text("Canvas/DailyReward_Panal/Panel/Panel/Amount/Text"));
        long points = Points;
        Click("Canvas/DailyReward_Panal/Claim");
        Until(() => Menu.claimDaiBonusParticle.activeSelf);
        // Claiming credits exactly 100, e.g. 5000 before becomes 5100 in both Gm and the points
        // label.
        Assert.Equal(points + 100, Points);
        Assert.Equal((points + 100).ToString(), Menu.txtPoints.text);
        // Three seconds after the claim the reward panel has closed itself and the main menu
        // shows.
        EngineHost.Advance(3f);
        Assert.False(Active("Canvas/DailyReward_Panal"));
        Assert.True(Active("Canvas/MainMenuPannal"));

        // A second claim called directly is refused by the server and the balance stays at the
        // once-credited value.
        Menu.ClaimDailyReward();
        Until(() => Active("Canvas/ShowMessageScreen"));
        Assert.Equal("Daily reward already claimed", Text(Message));
        Assert.Equal(points + 100, Points);
    }

    [Fact]
    public void SpinWheelLandsOnAValueAndCreditsIt()
    {
        AtMainMenu();
        long points = Points;
        Click("Canvas/MainMenuPannal/SpinPanel");
        Until(() => Active("Canvas/SpinPanel"));
        Assert.False(Active("Canvas/loadingPannal"));
        Assert.Equal("50", Text("Canvas/SpinPanel/SpinWheel/Wheel/Segment0"));

        Click("Canvas/SpinPanel/SpinWheel/Spin");
        // One second in, the wheel is still turning, and Escape is ignored while it spins.
        EngineHost.Advance(1f);
        Assert.True(SpinWheel.Instance.spinning);
        Key(KeyCode.Escape);
        Assert.True(Active("Canvas/SpinPanel"));

        // Five seconds after the tap the wheel has stopped and the result text appears.
        EngineHost.Advance(4f);
        Assert.False(SpinWheel.Instance.spinning);
        Until(() => Text("Canvas/SpinPanel/SpinWheel/Result") != "");
        // The result reads like "You won 50"; stripping the prefix leaves 50, which must be one of
        // the wheel's values and be added to the balance.
        long won = long.Parse(Text("Canvas/SpinPanel/SpinWheel/Result").Replace("You won ", ""));
        Assert.Contains(won.ToString(), SpinWheel.Instance.values);
        Assert.Equal(points + won, Points);
        Key(KeyCode.Escape);
        Assert.False(Active("Canvas/SpinPanel"));
        Assert.True(Active("Canvas/MainMenuPannal"));
    }

    [Fact]
    public void TransactionHistoryPages()
    {
        AtMainMenu();
        Transform rows = Menu.HistoryPrefabParent.transform;
        Click("Canvas/MainMenuPannal/TransictionHistoryButton");
        // A new account's first history page holds one row, the 5000 welcome chips, also shown as
        // the earned total.
        Until(() => rows.childCount == 1);
        Assert.Equal("Welcome chips", rows.GetChild(0).Find("Description").GetComponent<Text>().text);
        Assert.Equal("5000", rows.GetChild(0).Find("Amount").GetComponent<Text>().text);
        Assert.Equal("5000", Menu.Earned_Amount.text);
        // Opened again, it lists the page once.
        Click("Canvas/MainMenuPannal/TransictionHistoryButton");
        // RunUntil with a never-true condition simply runs a full second, giving any duplicate
        // load time to add rows.
        EngineHost.RunUntil(() => false, 1f);
        Assert.Equal(1, rows.childCount);

        // Next moves to page 1, which a new account has empty, so the rows are cleared once it
        // loads.
        Click("Canvas/MainMenuPannal/transictionHistoryPanel/HistroyNextButton");
        Assert.Equal(1, Menu.current_page);
        EngineHost.Advance(1f);
        Assert.Equal(0, rows.childCount);
        Click("Canvas/MainMenuPannal/transictionHistoryPanel/CloseButtonInHistory");
        Assert.False(Menu.transictionHistoryPanel.activeInHierarchy);
    }

    [Fact]
    public void PreviousNeverGoesBelowPageZero()
    {
        AtMainMenu();
        Transform rows = Menu.HistoryPrefabParent.transform;
        Click("Canvas/MainMenuPannal/TransictionHistoryButton");
        Until(() => rows.childCount == 1);
        // Previous on page 0 keeps the page at 0 and reloads the same single welcome row.
        Click("Canvas/MainMenuPannal/transictionHistoryPanel/HistroyPreviousButton");
        Assert.Equal(0, Menu.current_page);
        EngineHost.Frame(0.02f);
        Until(() => rows.childCount == 1);
        Assert.Equal("Welcome chips", rows.GetChild(0).Find("Description").GetComponent<Text>().text);
    }

    [Fact]
    public void PointTransfer()
    {
        AtMainMenu();
        int receiver = OtherAccount();
        long points = Points;
        Click("Canvas/MainMenuPannal/PointTransferButton");
        // The receiver's server id goes in the account field; sending 300 takes a 5000 balance to
        // 4700.
        EngineHost.TypeText("Canvas/PointtablePopup/AccountNumber", receiver.ToString());
        EngineHost.TypeText("Canvas/PointtablePopup/Amount", "300");
        Click("Canvas/PointtablePopup/PointTableTransfer");
        Until(() => Text(Message).StartsWith("300 points sent"));
        Assert.Equal(points - 300, Points);
        Assert.Equal((points - 300).ToString(), Menu.txtPoints.text);
    }

    [Fact]
    public void EmptyTransferFieldIsRefused()
    {
        AtMainMenu();
        Click("Canvas/MainMenuPannal/PointTransferButton");
        EngineHost.TypeText("Canvas/PointtablePopup/AccountNumber", "1");
        // With the amount left blank the refusal appears at once, without a server round trip, so
        // no Until is needed.
        Click("Canvas/PointtablePopup/PointTableTransfer");
        Assert.True(Active("Canvas/ShowMessageScreen"));
        Assert.Equal("Field Is Empty!", Text(Message));
    }

    [Fact]
    public void ReceivedTopUpAccepted()
    {
        string receiver = SignUp();
        // The receiver's id is kept because the next registration replaces Gm's signed-in user.
        int receiverId = Gm.USER_ID;
        long points = Points;
        // A second account sends the receiver 250 points through the transfer screen.
        WebServices.instance.Register(false, NewEmail(), "pw", true);
        Until(() => Gm.USER_ID != receiverId && !Active("Canvas/loadingPannal"));
        // Sent by the second account, naming the receiver by id.
        WebServices.instance.RequestRedeemMoney(receiverId.ToString(), "250");
        Until(() => Text(Message).StartsWith("250 points sent"));
        Click("Canvas/ShowMessageScreen/MessageOkButton");
        // Logs back in as the receiver; Escape then closes the daily reward that the login shows.
        WebServices.instance.loginUser(receiver, "pw");
        Until(() => Gm.USER_ID == receiverId && !Active("Canvas/loadingPannal"));
        Key(KeyCode.Escape);

        Click("Canvas/MainMenuPannal/HistoryButton");
        Click("Canvas/ShowHistoryPanel/MenuRefreshButton");
        // Refreshing the history lists the one pending top-up as a row under the transferable
        // redeem parent.
        Until(() => WebServices.instance.ElementRecevierItemList.Count == 1);
        GameObject row = WebServices.instance.ElementRecevierItemList[0];
        Assert.Equal(Menu.parnt_TransferableredeemHistory.transform, row.transform.parent);
        Assert.Equal("250", row.transform.Find("Amount").GetComponent<Text>().text);
        // Checking the row selects it; accepting then credits 250 and removes it from the pending
        // list.
        row.transform.Find("Check").GetComponent<Button>().onClick.Invoke();
        Click("Canvas/ShowHistoryPanel/RecievTopUp");
        Until(() => Text(Message) == "Top-up request accepted" && WebServices.instance.ElementRecevierItemList.Count == 0);
        Assert.Equal(points + 250, Points);
    }

    [Fact]
    public void TableSelection()
    {
        SignUp();
        // The daily reward is closed but the tutorial is not skipped, so the tutorial gate below
        // still applies.
        Key(KeyCode.Escape);
        Click("Canvas/MainMenuPannal/tablepanel");
        Assert.Equal(GStates.SINGLE_PLAYER, GameState.Instance.CURRENT_STATE);
        Assert.True(Active("Canvas/Tablepanel/TableSelection/Hand"));
        Assert.True(Active("TableSelectionCam"));
        Assert.True(Active("TableSelectionView/TableParent/Table0/DubbleZero"));
        Assert.Equal(Gm.GamePoints, Text("Canvas/Tablepanel/TableSelection/Shop/Text"));
        // Single zero (and the shop) are refused until the tutorial is done; back shows the tutorial again.
        Click("Canvas/Tablepanel/TableSelection/singleZerotableselect");
        Assert.False(Active("TableSelectionView/TableParent/Table0/SingleZero"));
        Key(KeyCode.Escape);
        Click("Canvas/Tutorial_Panal/SkipTutorial");
        Click("Canvas/MainMenuPannal/tablepanel");
        Click("Canvas/Tablepanel/TableSelection/singleZerotableselect");
        Assert.True(Active("TableSelectionView/TableParent/Table0/SingleZero"));
        Assert.False(Active("TableSelectionView/TableParent/Table0/DubbleZero"));
        // The single-zero button shows its active sprite once that table is chosen.
        Assert.Same(Menu.SingleTableActive, Menu.SingleTableButton.GetComponent<Image>().sprite);

        // Viewing a table stops the camera animation; going back to selection starts it again.
        Click("Canvas/Tablepanel/TableSelection/ViewButtonInTableSelection");
        Assert.True(Active("Canvas/Tablepanel/ViewTable"));
        Assert.False(CameraScroller.instance.isCamAnimationRunning);
        Key(KeyCode.Escape);
        Assert.True(Active("Canvas/Tablepanel/TableSelection"));
        Assert.True(CameraScroller.instance.isCamAnimationRunning);

        // The shop opens the store and Escape returns to table selection; the second Escape goes
        // back to the main menu.
        Click("Canvas/Tablepanel/TableSelection/Shop");
        Assert.True(Active("Canvas/StorePanel"));
        Key(KeyCode.Escape);
        Assert.True(Active("Canvas/Tablepanel/TableSelection"));
        Key(KeyCode.Escape);

        // Each mode button sets its game state and opens the same table selection, defaulting to
        // the double-zero table.
        foreach (var (button, mode) in new[] { ("Live", GStates.LIVE), ("OnlinePlay", GStates.ONLINE_MULTIPLAYER),
            ("PlayWithFriends", GStates.PLAY_WITH_FRIENDS), ("tournamenntpanel", GStates.TOURNAMENT) })
        {
            Click("Canvas/MainMenuPannal/" + button);
            Assert.Equal(mode, GameState.Instance.CURRENT_STATE);
            Assert.True(Active("Canvas/Tablepanel/TableSelection"));
            Assert.True(Active("TableSelectionView/TableParent/Table0/DubbleZero"));
            Key(KeyCode.Escape);
        }
    }

    [Fact]
    public void PlayByMode()
    {
        AtMainMenu();
        Click("Canvas/MainMenuPannal/PlayWithFriends");
        Click("Canvas/Tablepanel/TableSelection/MenuPlayButton");
        // Play in friends mode opens room selection and hides the table panel.
        Assert.True(Active("Canvas/PlayWithFriends_Pannal/SelectRoomPWF_Pannal"));
        Assert.False(Active("Canvas/Tablepanel"));
        Key(KeyCode.Escape);

        Click("Canvas/MainMenuPannal/tournamenntpanel");
        Click("Canvas/Tablepanel/TableSelection/MenuPlayButton");
        // Play in tournament mode fetches the list, so the test waits for loading to end.
        Until(() => Active("Canvas/Tournamentpanel/SelectTournamnets_Pannal") && !Active("Canvas/loadingPannal"));
        Key(KeyCode.Escape);

        Click("Canvas/MainMenuPannal/tablepanel");
        Click("Canvas/Tablepanel/TableSelection/MenuPlayButton");
        // Single-player play loads the GamePlay scene within one frame.
        EngineHost.Frame(0.02f);
        Assert.Equal("GamePlay", SceneManager.GetActiveScene().name);
    }

    [Fact]
    public void OnlinePlayStartsMatchmaking()
    {
        AtMainMenu();
        Click("Canvas/MainMenuPannal/OnlinePlay");
        Click("Canvas/Tablepanel/TableSelection/MenuPlayButton");
        // Matchmaking shows its searching text at once, then moves to the online scene once an
        // opponent is found.
        Assert.Equal("Searching for opponent player...", Text("Canvas/loadingPannal/Text"));
        Until(() => SceneManager.GetActiveScene().name == "Online_Game_Scene");
    }

    [Fact]
    public void PlayWithFriendsRoom()
    {
        AtMainMenu();
        Click("Canvas/MainMenuPannal/PlayWithFriends");
        Click("Canvas/Tablepanel/TableSelection/MenuPlayButton");
        Click("Canvas/PlayWithFriends_Pannal/SelectRoomPWF_Pannal/CreateButtonInSelectroom");
        Until(() => Active("Canvas/PlayWithFriends_Pannal/PrivateRoomPWF_Pannal") && !Active("Canvas/loadingPannal"));
        string code = SocketController.instance.ROOM_ID;
        // The room code the server returns is all digits and appears on the private room screen.
        Assert.Matches("^[0-9]+$", code);
        Assert.Equal("Room Code: " + code, Text("Canvas/PlayWithFriends_Pannal/PrivateRoomPWF_Pannal/CenterBg/Panel/Image/RomCode"));

        Click("Canvas/PlayWithFriends_Pannal/PrivateRoomPWF_Pannal/ShareButtonInPrivateroom");
        // Sharing the room code sets Gm.CallFirsttimeShare to 1.
        Assert.Equal(1, Gm.CallFirsttimeShare);

        FriendJoins(code);
        // With a friend joined, the creator's join starts the online game scene.
        Click("Canvas/PlayWithFriends_Pannal/PrivateRoomPWF_Pannal/JoinButtonInPrivateroom");
        Until(() => SceneManager.GetActiveScene().name == "Online_Game_Scene");
    }

    [Fact]
    public void JoinRefusesEmptyUnknownAndFullRooms()
    {
        AtMainMenu();
        Click("Canvas/MainMenuPannal/PlayWithFriends");
        Click("Canvas/Tablepanel/TableSelection/MenuPlayButton");
        Click("Canvas/PlayWithFriends_Pannal/SelectRoomPWF_Pannal/JoinButtonInSelectroom");
        Click("Canvas/PlayWithFriends_Pannal/JoinRoomPWF_Pannal/JoinButtonInJoinroom");
        // An empty code is refused on the client before any request.
        Assert.Equal("Please enter room code.", Text(Message));

        // A code the server does not know is refused with its own message.
        EngineHost.TypeText("Canvas/PlayWithFriends_Pannal/JoinRoomPWF_Pannal/RoomCode", "99999");
        Click("Canvas/PlayWithFriends_Pannal/JoinRoomPWF_Pannal/JoinButtonInJoinroom");
        Until(() => Text(Message) == "Entered room code not found." && !Active("Canvas/loadingPannal"));
        // The refused join's response watch ends with the connection: no time-out follows.
        EngineHost.Advance(22);
        Assert.Equal("Entered room code not found.", Text(Message));

        // Five friends fill a room the user created; joining it then is refused.
        Key(KeyCode.Escape);
        Key(KeyCode.Escape);
        Click("Canvas/PlayWithFriends_Pannal/SelectRoomPWF_Pannal/CreateButtonInSelectroom");
        Until(() => Active("Canvas/PlayWithFriends_Pannal/PrivateRoomPWF_Pannal") && !Active("Canvas/loadingPannal"));
        // Five friends join the same new room; the one-second run lets their joins reach the
        // server.
        for (int i = 0; i < 5; i++)
            FriendJoins(SocketController.instance.ROOM_ID);
        EngineHost.RunUntil(() => false, 1f);
        Click("Canvas/PlayWithFriends_Pannal/PrivateRoomPWF_Pannal/JoinButtonInPrivateroom");
        // The creator's own join is then refused as full, and the menu returns to the main screen.
        Until(() => Text(Message) == "Room is full");
        Assert.True(Active("Canvas/MainMenuPannal"));
    }

    [Fact]
    public void TournamentListDetailAndJoin()
    {
        AtMainMenu();
        Click("Canvas/MainMenuPannal/tournamenntpanel");
        Click("Canvas/Tablepanel/TableSelection/MenuPlayButton");
        Transform list = Menu.Tournament_Parents.transform;
        // The server lists two tournaments, Daily Cup first.
        Until(() => list.childCount == 2 && !Active("Canvas/loadingPannal"));
        Assert.Equal("Daily Cup", list.GetChild(0).Find("Name").GetComponent<Text>().text);

        list.GetChild(0).GetComponent<Button>().onClick.Invoke();
        string detail = "Canvas/Tournamentpanel/TournamnetDetail_Pannal/CenterBg/Panel/";
        Assert.True(Active("Canvas/Tournamentpanel/TournamnetDetail_Pannal"));
        Assert.Equal("100", Text(detail + "EntryFee_Inpute"));
        Assert.Equal("500", Text(detail + "MaximumBet_Inpute"));
        Assert.Equal("3", Text(detail + "NumOfRounds_Inpute"));
        ModeChipsCriterias limits = WebServices.instance.GetChipsCriterias().Tournament;
        // Tournament limits come in the order min chips to show, max chips to show, min bet, max
        // bet; the 500 maximum bet matches the detail screen.
        Assert.Equal(new long[] { 10, 100, 10, 500 }, new[] { limits.MIN_CHIPS_TO_SHOW, limits.MAX_CHIPS_TO_SHOW, limits.MIN_BET, limits.MAX_BET });

        // Playing from the detail screen joins the tournament and opens the online game scene.
        Click("Canvas/Tournamentpanel/TournamnetDetail_Pannal/tournament_PlayButton");
        Until(() => SceneManager.GetActiveScene().name == "Online_Game_Scene");
    }
}
