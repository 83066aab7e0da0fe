/*
 * Builds the MainMenu scene in code. Build first makes the cross-scene singletons, then the camera
 * and the Canvas holding MainMenuController. The controller goes into the static mmc, which every
 * later Build* helper fills with panels, texts, inputs and sprites, so mmc must be assigned before
 * they run. Most buttons are made by Case and call mmc.ButtonClick with their own name; the rest
 * bind straight to a controller method. The lobby and property screens hang off their own roots
 * with UiManagerNew and ScreenContainer, and BuildWeb runs last, after everything else exists.
 */
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using static SceneKit;

/// <summary>
/// The MainMenu scene: the objects that live across scenes (made once, kept on reload), MainMenuController on
/// "Canvas" with its panels under their field names, UiManagerNew ("Lobby"), ScreenContainer and
/// PropertySelectedIconScreen ("PropertyScreens"). Buttons named as MainMenuController.ButtonClick's cases call
/// it with their name. BuildWeb (MainMenuScene.Web.cs) adds what WebServices, CameraScroller, Playerselection
/// and SpinWheel need.
/// </summary>
public static partial class MainMenuScene
{
    /// <summary>
    /// Shared by all Build* helpers, and read again by every Case button at click time, since its
    /// lambda reads the field rather than a copy.
    /// </summary>
    static MainMenuController mmc;

    public static void Build()
    {
        BuildPersistent();
        var cam = Add<Camera>("Main Camera");
        cam.gameObject.tag = "MainCamera";
        cam.gameObject.AddComponent<AudioListener>();

        var canvas = Obj("Canvas");
        mmc = canvas.AddComponent<MainMenuController>();
        BuildMenuPanels(canvas);
        BuildLoginPanels(canvas);
        BuildSettings(canvas);
        BuildTablePanels(canvas);
        BuildLobby();
        BuildPropertyScreens();
        BuildWeb();
    }

    /// <summary>
    /// A partial method with no body in this part; if no other part of the class implements it, the
    /// call in Build is removed and does nothing.
    /// </summary>
    static partial void BuildWeb();

    /// <summary>A button named as a ButtonClick case, calling it with its name.</summary>
    static Button Case(string name, GameObject parent) => Button(name, parent, () => mmc.ButtonClick(name));

    /// <summary>
    /// Panels default to inactive; true is passed only for the one child a group should show first.
    /// </summary>
    static GameObject Panel(string name, GameObject parent, bool active = false) => Obj(name, parent, active);

    /// <summary>Makes a DontDestroyOnLoad object with a T unless one is alive; returns the new one (null when kept).</summary>
    static T Keep<T>(T existing, string name) where T : Component
    {
        // A live instance means this is a reload: nothing is made, and null tells the caller to
        // skip setting up a new object.
        if (existing != null)
            return null;
        var c = Add<T>(name);
        // DontDestroyOnLoad keeps the object when another scene loads, which is why a second Build
        // must not make a duplicate.
        Object.DontDestroyOnLoad(c.gameObject);
        return c;
    }

    /// <summary>The objects that live across scenes; a reload of MainMenu keeps the ones already made.</summary>
    static void BuildPersistent()
    {
        Keep(GameState.Instance, "GameState");
        Keep(GameManeger.SharedInstance, "GameManeger");
        Keep(WebServices.instance, "WebServices");
        // Only a freshly made SoundController is set up here; a kept one is left as it is.
        var sound = Keep(SoundController.Instance, "SoundController");
        if (sound != null)
        {
            // Nine AudioSource children make up AllSound in this fixed order, so any index into
            // AllSound depends on the order of these names.
            sound.AllSound = new[] { "Music", "Click", "Chip", "Win", "NoMoreBet", "PlaceYourBet", "LastCall", "Ball", "WinNumber" }
                .Select(n => Add<AudioSource>(n, sound.gameObject)).ToArray();
            // Index i loads Sounds/0 to Sounds/36, and index 37 loads Sounds/00, matching the
            // 37-for-00 numbering. A missing file leaves a null entry, since Resources.Load
            // returns null.
            sound.WinNumberClips = Enumerable.Range(0, 38).Select(i => Resources.Load<AudioClip>("Sounds/" + (i == 37 ? "00" : i.ToString()))).ToArray();
        }
        Keep(SocketController.instance, "SocketController");
        Keep(OnlineGameManager.instance, "OnlineGameManager");
        var players = Keep(OnlinePlayersManager.instance, "OnlinePlayersManager");
        if (players != null)
            players.defaultPlayerSprite = Blank("DefaultPlayer");
        Keep(ConnectionManager.instace, "ConnectionManager");
        Keep(IronSourceIntegration.SharedInstance, "IronSourceIntegration");
        Keep(InAppIntegration.SharedInstance, "InAppIntegration");
        Keep(GooglePlayIntegration.SharedInstance, "GooglePlayIntegration");
        Keep(NativeFunctionalityIntegration.SharedInstance, "NativeFunctionalityIntegration");
    }

    static void BuildMenuPanels(GameObject canvas)
    {
        var menu = mmc.MainMenuPannal = Panel("MainMenuPannal", canvas);
        mmc.MainMenuUserName = Label("UserName", menu);
        mmc.txtPoints = Label("Points", menu);
        // Each string is both the button object's name and the case passed to ButtonClick.
        foreach (string name in new[] { "profile", "MenuSettingButton", "StorePanel", "SpinPanel", "TransictionHistoryButton",
            "PointTransferButton", "tablepanel", "Live", "OnlinePlay", "PlayWithFriends", "tournamenntpanel", "Leaderboard",
            "Achievement", "GetCoin", "Share", "invite_friend1", "invite_friend2", "friendpanel", "MainMenuQuit" })
            Case(name, menu);

        var quit = mmc.QuitMenuPannal = Panel("QuitMenuPannal", canvas);
        Case("QutiMenuYes", quit);
        Case("QutiMenuNo", quit);

        var loading = mmc.loadingPannal = Panel("loadingPannal", canvas);
        Label("Text", loading, "Loading...");
        // The start's loading bar, filling in waitTime seconds.
        var bar = Add<Loading_Script>("LoadingBar", canvas);
        bar.cooldown = Add<Image>("Cooldown", bar.gameObject);
        bar.cooldown.fillAmount = 0;
        bar.coolingDown = true;

        var message = mmc.ShowMessageScreen = Panel("ShowMessageScreen", canvas);
        mmc.ShowMessage_tital = Label("Title", message);
        mmc.ShowMessage_Description = Label("Description", message);
        Case("MessageOkButton", message);

        var profile = mmc.ProfilePannal = Panel("ProfilePannal", canvas);
        mmc.UserP_Name = Input("Name", profile);
        mmc.UserP_ID = Label("Id", profile);
        mmc.UserP_Email = Label("Email", profile);
        mmc.UserP_Mob = Label("Mobile", profile);
        mmc.UserP_Point = Label("Points", profile);
        mmc.User_GoldPoint = Label("Gold", profile);
        Button("UpdateProfile", profile, mmc.CallUpdateUserProfile);
        // CallSignOut goes through ButtonClick, while FbLogin and GoogleLogin get no listener
        // here; only their GameObjects are stored on the controller.
        mmc.SignOutButtonInProfile = Case("CallSignOut", profile).gameObject;
        mmc.FbLoginButtonInProfile = Button("FbLogin", profile).gameObject;
        mmc.GoogleButtonInProfile = Button("GoogleLogin", profile).gameObject;
        Case("logout", profile);
        Case("CloseButtonInProfile", profile);

        var store = mmc.StorePanel = Panel("StorePanel", canvas);
        var center = Obj("CenterScreen", store);
        var chips = Panel("Chips_Pannal", center, true);
        for (int i = 0; i < 4; i++)
        {
            // Copying i into pack gives each lambda its own value. A for loop shares one i across
            // iterations, so without the copy every pack button would call CallInapp_purchase(4).
            int pack = i;
            Button("Pack" + i, chips, () => mmc.CallInapp_purchase(pack));
        }
        // Chips_Pannal starts active and Gold_Pannal inactive, so the chips view shows first. The
        // Coin and Gold tab buttons call OffCoinShop and ONCoinShop.
        var gold = Panel("Gold_Pannal", center);
        Button("Free_coin", gold, () => mmc.StoreSelectionButton("Free_coin"));
        Button("Button", Obj("Coin", store), mmc.OffCoinShop);
        Button("Button", Obj("Gold", store), mmc.ONCoinShop);
        Button("Back", store, mmc.BackButtonCodeHandel);
        mmc.OnChip = Blank("OnChip");
        mmc.OffChip = Blank("OffChip");
        mmc.OnGold = Blank("OnGold");
        mmc.OffGold = Blank("OffGold");

        mmc.SpinPanel = Panel("SpinPanel", canvas);
        Case("WatchAdButtonInSpinWheel", mmc.SpinPanel);
        Button("Back", mmc.SpinPanel, mmc.BackButtonCodeHandel);

        // Over the main menu, so CloseButtonInHistory (DetactiveAllPannal) closes it with the menu.
        var history = mmc.transictionHistoryPanel = Panel("transictionHistoryPanel", menu);
        mmc.HistoryPrefabParent = Obj("HistoryPrefabParent", history);
        Button("HistroyNextButton", history, mmc.HistroyNextButton);
        Button("HistroyPreviousButton", history, mmc.HistroyPreviousButton);
        Case("CloseButtonInHistory", history);

        // The received and sent top-ups and redeem requests (refreshButton, RecievTopUp, RejectTopUp).
        var topUps = mmc.ShowHistoryPanel = Panel("ShowHistoryPanel", canvas);
        // HistoryButton sits on the main menu but only activates the top-ups panel; it does not
        // hide the menu.
        Button("HistoryButton", menu, () => topUps.SetActive(true));
        mmc.parnt_redeemHistory = Obj("RedeemHistory", topUps);
        mmc.TransferAbleScrollRect = Add<ScrollRect>("TransferableScroll", topUps);
        mmc.parnt_TransferableredeemHistory = Obj("Content", mmc.TransferAbleScrollRect.gameObject);
        mmc.parnt_RecievableredeemHistory = Obj("RecievableHistory", topUps);
        Case("MenuRefreshButton", topUps);
        Button("RecievTopUp", topUps, mmc.RecievTopUp);
        Button("RejectTopUp", topUps, mmc.RejectTopUp);
        // Close hides both history panels and shows the main menu again in one click.
        Button("Close", topUps, () => { topUps.SetActive(false); history.SetActive(false); mmc.MainMenuPannal.SetActive(true); });

        var transfer = mmc.PointtablePopup = Panel("PointtablePopup", canvas);
        mmc._AccountNumber = Input("AccountNumber", transfer);
        mmc._Pin = Input("Pin", transfer);
        mmc._Amount = Input("Amount", transfer);
        Case("PointTableTransfer", transfer);
        Case("PointTableClose", transfer);

        mmc.Invite_Friendpanel1 = Panel("Invite_Friendpanel1", canvas);
        mmc.Invite_Friendpanel2 = Panel("Invite_Friendpanel2", canvas);
        mmc.Friendpanel = Panel("Friendpanel", canvas);

        var reward = mmc.DailyReward_Panal = Panel("DailyReward_Panal", canvas);
        // Nested Panel/Panel holds the day title and amount, each a Text child under its own
        // holder.
        var inner = Obj("Panel", Obj("Panel", reward));
        Label("Text", Obj("daytittle", inner));
        Label("Text", Obj("Amount", inner));
        Button("Claim", reward, mmc.ClaimDailyReward);
        mmc.claimDaiBonusParticle = Panel("Particle", reward);
        mmc.claimDaiBonus_Old_Chip_Icon = Obj("ChipIcon", reward);
        mmc.claimDaiBonus_Old_Chip_Icon.AddComponent<Animator>().enabled = false;
    }

    static void BuildLoginPanels(GameObject canvas)
    {
        var login = mmc.LoginPannal = Panel("LoginPannal", canvas);
        var fields = login.AddComponent<UserAllDetails_Script>();
        // Chained assignment: UserAllDetails_Script and the controller hold the very same two
        // InputFields, so text typed there is seen by both.
        fields.mobileNumber = mmc.LoginID = Input("LoginID", login);
        fields.passWord = mmc.LoginPassword = Input("LoginPassword", login);
        mmc.OtpNumber = Input("OtpNumber", login);
        Case("LoginmenuLogin", login);
        Case("LoginmenuOTPLogin", login);
        mmc.LoginPannalSighinPopup = Panel("SighinPopup", login);

        var tutorial = mmc.Tutorial_Panal = Panel("Tutorial_Panal", canvas);
        Button("SkipTutorial", tutorial, mmc.SkipTutorial);
    }

    static void BuildSettings(GameObject canvas)
    {
        var settings = mmc.SettingMenuPannal = Panel("SettingMenuPannal", canvas);
        var tabs = Obj("Panel", settings);
        // SettingScreenBtn gets 0 for Sound, 1 for Rules and 2 for closing the tabs; settingPanels
        // below is built in that same order, sound then rules.
        Button("Button", Obj("Sound", tabs), () => mmc.SettingScreenBtn(0));
        Button("Button", Obj("Rules", tabs), () => mmc.SettingScreenBtn(1));
        Button("CloseTabs", tabs, () => mmc.SettingScreenBtn(2));
        Case("CloseButtonInsetting", settings);
        mmc.OnSound = Blank("OnSound");
        mmc.OffSound = Blank("OffSound");
        mmc.OnRules = Blank("OnRules");
        mmc.OffRules = Blank("OffRules");

        // Sound is the settings panel active at start; Rules starts inactive.
        var sound = Panel("SoundPanel", settings, true);
        mmc.sound_VolumeControl_Slider = Add<Slider>("SoundSlider", sound);
        // Each slider calls its adjust method on every value change, passing the new value.
        mmc.sound_VolumeControl_Slider.onValueChanged.AddListener(mmc.AdjustSound);
        mmc.music_VolumeControl_Slider = Add<Slider>("MusicSlider", sound);
        mmc.music_VolumeControl_Slider.onValueChanged.AddListener(mmc.AdjustMusic);

        var rules = Panel("RulesPanel", settings);
        mmc.settingPanels = new[] { sound, rules };
        mmc.RulesScreen_ONTable = Blank("RulesScreen_ONTable");
        mmc.RulesScreen_OFFTable = Blank("RulesScreen_OFFTable");
        mmc.American_table_Rule = Blank("American_table_Rule");
        mmc.European_table_Rule = Blank("European_table_Rule");
        // Both table buttons call the same ONOFFRulesTableSelection. American starts with the On
        // sprite and European with the Off one, and the rules image starts on the American rules.
        Button("American", rules, mmc.ONOFFRulesTableSelection).GetComponent<Image>().sprite = mmc.RulesScreen_ONTable;
        Button("European", rules, mmc.ONOFFRulesTableSelection).GetComponent<Image>().sprite = mmc.RulesScreen_OFFTable;
        var textScroll = Add<ScrollRect>("Panel", rules);
        textScroll.verticalScrollbar = Add<Scrollbar>("Scrollbar", textScroll.gameObject);
        Add<Image>("Image", textScroll.gameObject).sprite = mmc.American_table_Rule;

        // The tables' page view; letting go of a swipe snaps it to the nearest page (HandleSwipe).
        mmc.SettingTable_Scrollbar = Add<ScrollRect>("TableScroll", settings);
        mmc.SettingTable_Scrollbar.horizontalScrollbar = Add<Scrollbar>("Scrollbar", mmc.SettingTable_Scrollbar.gameObject);
        // HandleSwipe runs on every scrollbar value change; the value itself is dropped.
        mmc.SettingTable_Scrollbar.horizontalScrollbar.onValueChanged.AddListener(v => mmc.HandleSwipe());
    }

    static void BuildTablePanels(GameObject canvas)
    {
        var table = mmc.Tablepanel = Panel("Tablepanel", canvas);
        var selection = Panel("TableSelection", table, true);
        // The Shop button passes ShopButtonInTableSelection, not its own name, to ButtonClick, and
        // carries a Text child.
        Label("Text", Button("Shop", selection, () => mmc.ButtonClick("ShopButtonInTableSelection")).gameObject);
        Case("ViewButtonInTableSelection", selection);
        // The single- and double-zero buttons are stored on the controller next to the Active and
        // DeActive sprite pairs below.
        mmc.SingleTableButton = Case("singleZerotableselect", selection);
        mmc.DubbleTableButton = Case("dubbleZerotableselect", selection);
        mmc.SingleTableActive = Blank("SingleTableActive");
        mmc.SingleTableDeActive = Blank("SingleTableDeActive");
        mmc.DubbleTableActive = Blank("DubbleTableActive");
        mmc.DubbleTableDeActive = Blank("DubbleTableDeActive");
        Case("MenuPlayButton", selection);
        mmc.HandInTableSelection = Panel("Hand", selection);
        Button("Back", selection, mmc.BackButtonCodeHandel);
        // ViewTable and PurchesTable are inactive sub-panels, each with its own Back button;
        // InsufficientChips is an empty inactive panel.
        Button("Back", Panel("ViewTable", table), mmc.BackButtonCodeHandel);
        Button("Back", Panel("PurchesTable", table), mmc.BackButtonCodeHandel);
        Panel("InsufficientChips", table);

        var tournaments = mmc.Tournamentpanel = Panel("Tournamentpanel", canvas);
        // Tournament selection starts shown and the detail panel hidden.
        mmc.SelectTournamnets_Pannal = Panel("SelectTournamnets_Pannal", tournaments, true);
        var detail = mmc.TournamnetDetail_Pannal = Panel("TournamnetDetail_Pannal", tournaments);
        var fields = Obj("Panel", Obj("CenterBg", detail));
        // Six Text labels named after the detail fields sit under CenterBg/Panel.
        foreach (string name in new[] { "EntryFee_Inpute", "MinimumBet_Inpute", "MaximumBet_Inpute", "ChipsAllow_Inpute", "NumOfRounds_Inpute", "Id" })
            Label(name, fields);
        Case("tournament_PlayButton", detail);
        Button("Back", tournaments, mmc.BackButtonCodeHandel);

        var friends = mmc.PlayWithFriends_Pannal = Panel("PlayWithFriends_Pannal", canvas);
        var select = mmc.SelectRoomPWF_Pannal = Panel("SelectRoomPWF_Pannal", friends);
        Case("CreateButtonInSelectroom", select);
        Case("JoinButtonInSelectroom", select);
        var room = mmc.PrivateRoomPWF_Pannal = Panel("PrivateRoomPWF_Pannal", friends);
        // The room code label sits at CenterBg/Panel/Image/RomCode inside the private room panel.
        Label("RomCode", Obj("Image", Obj("Panel", Obj("CenterBg", room))));
        Case("JoinButtonInPrivateroom", room);
        Case("ShareButtonInPrivateroom", room);
        var join = mmc.JoinRoomPWF_Pannal = Panel("JoinRoomPWF_Pannal", friends);
        mmc.EnterRoomIdForJoinRoom = Input("RoomCode", join);
        Case("JoinButtonInJoinroom", join);
        Button("Back", friends, mmc.BackButtonCodeHandel);
    }

    /// <summary>UiManagerNew's lobby: twelve panels, each button showing exactly one.</summary>
    static void BuildLobby()
    {
        var lobby = Obj("Lobby");
        var ui = lobby.AddComponent<UiManagerNew>();
        string[] names = { "LoginPanel", "Panel1", "InvitePanelTwo", "Panel3", "FriendsPanel", "DailyBonusPanel",
            "SettingPanel", "SignInPanel", "Panel8", "Panel9", "SignInOptionPanel", "StorePanel" };
        // Panels are created inactive in this exact order, so AllPanels indexes 0 to 11 follow the
        // names array, LoginPanel first and StorePanel last.
        ui.AllPanels = names.Select(n => Panel(n, lobby)).ToArray();
        Button("LoginPanelBtn", lobby, ui.LoginPanel);
        Button("FriendsPanelBtn", lobby, ui.FriendsPanelBtn);
        Button("StorePanelBtn", lobby, ui.StorePanelBtn);
        Button("SignInPanelBtn", lobby, ui.SignInPanelBtn);
        Button("SettingPanelBtn", lobby, ui.SettingPanelBtn);
        Button("SignInPanelOptionBtn", lobby, ui.SignInPanelOptionBtn);
        Button("DailyBonusPanelBtn", lobby, ui.DailyBonusPanelBtn);
        Button("invitePanelTwoBtn", lobby, ui.invitePanelTwoBtn);
        Button("CloseOnSignInOptionBtn", lobby, ui.CloseOnSignInOptionBtn);
        Button("CloseBtn", lobby, ui.CloseBtn);
        Button("PlayBtn", lobby, ui.PlayBtn);
    }

    /// <summary>ScreenContainer's property categories, detail cards, profile tabs and daily bonus; PropertySelectedIconScreen.</summary>
    static void BuildPropertyScreens()
    {
        var root = Obj("PropertyScreens");
        var sc = root.AddComponent<ScreenContainer>();
        sc.DailyBonusScreen = Panel("DailyBonusScreen", root);
        // One method toggles the daily bonus screen: true from ShowDailyBonus, false from its
        // Close button.
        Button("ShowDailyBonus", root, () => sc.ShowDailyBonus(true));
        Button("Close", sc.DailyBonusScreen, () => sc.ShowDailyBonus(false));

        var black = sc.BlackPropertyScreen = Panel("BlackPropertyScreen", root);
        var icon = sc.selectedIcon = Add<Image>("SelectedIcon", black);
        icon.sprite = Blank("PropertyIcon");
        var details = icon.gameObject.AddComponent<IconsDetailsScript>();
        // IconsDetailsScript gets fixed strings for the item name and its six detail rows.
        details.Item_Name = "Item";
        details.first_details = "Detail 1";
        details.second_details = "Detail 2";
        details.third_details = "Detail 3";
        details.fourth_details = "Detail 4";
        details.fifth_details = "Detail 5";
        details.six_details = "Detail 6";
        // Each category: its panel (opened by name, "treasures" for the treasure panel) with an icon opening its card.
        string[] categories = { "gadget", "art", "bike", "motorbike", "cars", "boats", "treasure", "estate" };
        // ToArray runs the Select at once, so all eight panels and their buttons exist before the
        // screen fields are set. c is the lambda's parameter, so each button captures its own
        // category.
        var screens = categories.Select(c =>
        {
            var screen = Panel(c + "Screen", black);
            Button("Icon", screen, () => sc.showDetails_SelectedGadget(c));
            // The open button maps treasure to treasures, while the icon button above passes
            // treasure unchanged.
            Button("Open" + c, root, () => sc.ShowOnlinePropertyScreen(c == "treasure" ? "treasures" : c));
            return screen;
        }).ToArray();
        // screens keeps the categories order: index 0 is gadget and index 7 is estate.
        sc.GadgetScreen = screens[0];
        sc.ArtScreen = screens[1];
        sc.BikeScreen = screens[2];
        sc.MotorBikeScreen = screens[3];
        sc.CarsScreen = screens[4];
        sc.BoatsScreen = screens[5];
        sc.TreasureScreen = screens[6];
        sc.EstateScreen = screens[7];
        Button("Close", black, sc.DeactivateAllPropertyScreen);

        var cards = sc.SelectedPropertyIconScreen = Obj("SelectedPropertyIconScreen", root);
        // Each row names a holder and the label under it, split at the slash. Rows three to six
        // reuse the label name txtproduction under different holders.
        string[] rows = { "txtfirst/txtpowerSource", "txtsecond/txtchargeTime", "txtthird/txtproduction",
            "txtfourth/txtproduction", "txtfifth/txtproduction", "txtsix/txtproduction" };
        foreach (string c in categories)
        {
            // One card per category: an inactive panel named by the bare category, such as gadget,
            // under SelectedPropertyIconScreen.
            var bg = Obj("darkBg", Panel(c, cards));
            Add<Image>("IconImage", bg);
            Label("txtheading", bg);
            foreach (string row in rows)
                Label(row.Split('/')[1], Obj(row.Split('/')[0], bg));
            Button("Close", bg, sc.hideDetails_SelectedGadget);
        }

        var profile = sc.AllScreenContainer_InProfile = Obj("AllScreenContainer_InProfile", root);
        // Info's panel starts active and the other four inactive. Each tab button passes its tab
        // name, captured fresh on every foreach iteration.
        foreach (var (tab, child) in new[] { ("Info", "InfoBg"), ("Achievement", "AllAchievement"), ("Property", "AllProperty"),
            ("Collection", "AllCollection"), ("Trophies", "Trophies") })
        {
            Panel(child, profile, tab == "Info");
            Button(tab, root, () => sc.ShowPlayerPofile_SelectedScreen(tab));
        }

        var gadgetIcon = root.AddComponent<PropertySelectedIconScreen>();
        // GadgetIconScreen starts active, unlike the other property panels.
        gadgetIcon.GadgetIconScreen = Panel("GadgetIconScreen", root, true);
        Button("Close", gadgetIcon.GadgetIconScreen, gadgetIcon.hideDetails_SelectedGadget);
    }
}
