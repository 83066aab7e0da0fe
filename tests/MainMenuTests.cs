/*
 * Drives the MainMenu scene and its account screens through clicks, typed text, keys and simulated
 * time. Most tests begin with one of three entries: StartMenu alone, OtpLogin for an instant login
 * with no server round trip, or GuestLogin for a server login. LoggedIn waits for the server's
 * reply. Restart reopens the game on the same PlayerPrefs file, so a test can check what persists
 * across launches. Logged captures what the game prints to the console, for actions whose only
 * visible effect is a log line.
 */
using UnityEngine;
using UnityEngine.UI;
using Xunit;

/// <summary>The main menu's account screens through the scene the host builds.</summary>
public class MainMenuTests : Harness
{
    static MainMenuController Menu => MainMenuController.Instance;

    /// <summary>What the stand-ins log (to the console) while action runs.</summary>
    static string Logged(System.Action action)
    {
        // Console output goes to a StringWriter for the action's duration. The finally block
        // restores the old writer even when an assertion in the action throws.
        var log = new System.IO.StringWriter();
        var console = System.Console.Out;
        System.Console.SetOut(log);
        try
        {
            action();
        }
        finally
        {
            System.Console.SetOut(console);
        }
        return log.ToString();
    }

    /// <summary>Opens the main menu without a server (OTP login).</summary>
    void OtpLogin()
    {
        StartMenu();
        // Any non-empty OTP opens the menu. "1" is enough.
        EngineHost.TypeText("Canvas/LoginPannal/OtpNumber", "1");
        Click("Canvas/LoginPannal/LoginmenuOTPLogin");
    }

    /// <summary>Registers (or logs in) this device's guest through the login panel.</summary>
    void GuestLogin()
    {
        StartMenu();
        // No details are typed; the login uses whatever guest identity the device has.
        Click("Canvas/LoginPannal/LoginmenuLogin");
        LoggedIn();
    }

    /// <summary>Waits for the login reply's main menu, closing the daily reward it may offer.</summary>
    void LoggedIn()
    {
        // The daily reward may come up in place of the main menu. The loading panel must also be
        // gone before the reply counts as handled.
        Until(() => (Active("Canvas/MainMenuPannal") || Active("Canvas/DailyReward_Panal")) && !Active("Canvas/loadingPannal"));
        if (Active("Canvas/DailyReward_Panal"))
            Key(KeyCode.Escape);
        Assert.True(Active("Canvas/MainMenuPannal"));
    }

    /// <summary>Quits and starts again on the same PlayerPrefs file.</summary>
    void Restart()
    {
        // Reset would drop the prefs path, so it is saved first and restored before loading.
        string prefs = EngineHost.PrefsPath;
        EngineHost.Quit();
        EngineHost.Reset();
        EngineHost.PrefsPath = prefs;
        Load("MainMenu");
    }

    [Fact]
    public void StartShowsLoadingThenLoginWithoutSession()
    {
        Load("MainMenu");
        Assert.True(Active("Canvas/loadingPannal"));
        Assert.Equal("Loading...", Text("Canvas/loadingPannal/Text"));
        // The loading panel stays up for at least 0.6 seconds, then gives way to login when no
        // session is stored.
        EngineHost.Advance(0.6f);
        Assert.True(Active("Canvas/LoginPannal"));
        Assert.False(Active("Canvas/loadingPannal"));

        var kept = Gm;
        Load("MainMenu");
        // A second load keeps the same game manager and does not duplicate the SoundController
        // root.
        Assert.Same(kept, Gm);
        Assert.Single(EngineHost.Roots, r => r.name == "SoundController");
    }

    [Fact]
    public void StoredSessionLogsInSilently()
    {
        GuestLogin();
        string name = Gm.UserName;
        Restart();
        EngineHost.Advance(0.6f);
        // With a stored session the loading panel stays up and login never shows while the silent
        // login runs.
        Assert.True(Active("Canvas/loadingPannal"));
        Assert.False(Active("Canvas/LoginPannal"));
        LoggedIn();
        Assert.Equal(name, Text("Canvas/MainMenuPannal/UserName"));
    }

    [Fact]
    public void GuestLoginShowsNameAndPoints()
    {
        GuestLogin();
        Assert.True(Gm.USER_ID > 0);
        Assert.False(Active("Canvas/LoginPannal"));
        Assert.Equal(Gm.UserName, Text("Canvas/MainMenuPannal/UserName"));
        Assert.Equal(Gm.GamePoints, Text("Canvas/MainMenuPannal/Points"));
        Assert.NotEqual("", Gm.UserName);
    }

    [Fact]
    public void RefusedLoginShowsServerMessage()
    {
        StartMenu();
        // A non-zero USER_ID with wrong credentials makes the login go to the server, whose
        // refusal text is shown.
        Gm.USER_ID = 1;
        Gm.Email = "nobody@example.com";
        Gm.Password = "wrong";
        Click("Canvas/LoginPannal/LoginmenuLogin");
        Until(() => Active("Canvas/ShowMessageScreen"));
        Assert.Equal("User not found", Text("Canvas/ShowMessageScreen/Description"));
        Assert.True(Active("Canvas/LoginPannal"));
        Assert.False(Active("Canvas/MainMenuPannal"));
    }

    [Fact]
    public void OtpLoginNeedsOtpThenOpensMainMenu()
    {
        StartMenu();
        Click("Canvas/LoginPannal/LoginmenuOTPLogin");
        // An empty OTP fails at once with a message, and allReadyLogin stays 0.
        Assert.True(Active("Canvas/ShowMessageScreen"));
        Assert.Equal("Enter All Details", Text("Canvas/ShowMessageScreen/Description"));
        Assert.Equal(0, PlayerPrefs.GetInt("allReadyLogin"));

        EngineHost.TypeText("Canvas/LoginPannal/OtpNumber", "4711");
        Click("Canvas/LoginPannal/LoginmenuOTPLogin");
        Assert.Equal("4711", PlayerPrefs.GetString("Otp"));
        // OTP login needs no reply: the OTP is stored, the flag is set and the main menu opens in
        // the same click.
        Assert.Equal(1, PlayerPrefs.GetInt("allReadyLogin"));
        Assert.True(Active("Canvas/MainMenuPannal"));
        Assert.False(Active("Canvas/LoginPannal"));
    }

    [Fact]
    public void MessageOkRetriesLoginForKnownUser()
    {
        GuestLogin();
        Menu.DetactiveAllPannal();
        Menu.LoginPannal.SetActive(true);
        Menu.ONShowMesasageSceen("Error", "Try again");
        Assert.Equal("Error", Text("Canvas/ShowMessageScreen/Title"));
        Assert.Equal("Try again", Text("Canvas/ShowMessageScreen/Description"));
        // Ok on an error message retries login for a user already known, so loading shows and then
        // the main menu.
        Click("Canvas/ShowMessageScreen/MessageOkButton");
        Assert.False(Active("Canvas/ShowMessageScreen"));
        Assert.True(Active("Canvas/loadingPannal"));
        LoggedIn();
    }

    [Fact]
    public void NetPopUpDropsTheMessage()
    {
        StartMenu();
        Gm.isClickNetPopUp = true;
        // With the flag set, the message is dropped and the flag is cleared, leaving the previous
        // description.
        Menu.ONShowMesasageSceen("Error", "dropped");
        EngineHost.Advance(0.6f);
        Assert.False(Active("Canvas/ShowMessageScreen"));
        Assert.False(Gm.isClickNetPopUp);
        Assert.NotEqual("dropped", Text("Canvas/ShowMessageScreen/Description"));
    }

    [Fact]
    public void LogoutReturnsToLoginAndClearsProfile()
    {
        GuestLogin();
        Click("Canvas/MainMenuPannal/profile");
        Click("Canvas/ProfilePannal/logout");
        Until(() => Active("Canvas/LoginPannal") && !Active("Canvas/loadingPannal"));
        // Logout clears the profile's name field and the login flag.
        Assert.Equal("", Find("Canvas/ProfilePannal/Name").GetComponent<InputField>().text);
        Assert.Equal(0, PlayerPrefs.GetInt("allReadyLogin"));
    }

    [Fact]
    public void SignOutForgetsTheSession()
    {
        OtpLogin();
        // A non-zero id set here makes its reset to 0 observable.
        Gm.USER_ID = 9;
        Click("Canvas/MainMenuPannal/profile");
        Click("Canvas/ProfilePannal/CallSignOut");
        EngineHost.Advance(0.6f);
        Assert.True(Active("Canvas/LoginPannal"));
        Assert.Equal(0, Gm.USER_ID);
        Assert.Equal(0, PlayerPrefs.GetInt("allReadyLogin"));
        Restart();
        // After sign-out, a relaunch shows login rather than logging in silently.
        EngineHost.Advance(0.6f);
        Assert.True(Active("Canvas/LoginPannal"));
    }

    [Fact]
    public void ProfileShowsAndSavesName()
    {
        GuestLogin();
        Click("Canvas/MainMenuPannal/profile");
        Assert.Equal(Gm.UserName, Find("Canvas/ProfilePannal/Name").GetComponent<InputField>().text);
        Assert.Equal(Gm.USER_ID.ToString(), Text("Canvas/ProfilePannal/Id"));
        Assert.Equal(Gm.GamePoints, Text("Canvas/ProfilePannal/Points"));
        Assert.Equal(Gm.GamePoints_Gold, Text("Canvas/ProfilePannal/Gold"));

        // TickCount modulo 10000 keeps the name short and usually different from the last run's.
        string name = "Player" + System.Environment.TickCount % 10000;
        EngineHost.TypeText("Canvas/ProfilePannal/Name", name);
        Click("Canvas/ProfilePannal/UpdateProfile");
        // The new name shows only after the server accepts the update.
        Until(() => Text("Canvas/MainMenuPannal/UserName") == name);
        Assert.Equal(name, Gm.UserName);
    }

    [Fact]
    public void UnlinkedAccountOffersLinkInsteadOfSignOut()
    {
        OtpLogin();
        // With AccountType "2" the profile hides sign-out and offers the two link buttons.
        Gm.AccountType = "2";
        Click("Canvas/MainMenuPannal/profile");
        Assert.False(Active("Canvas/ProfilePannal/CallSignOut"));
        Assert.True(Active("Canvas/ProfilePannal/FbLogin"));
        Assert.True(Active("Canvas/ProfilePannal/GoogleLogin"));
    }

    [Fact]
    public void VolumesApplyAndSurviveRestart()
    {
        OtpLogin();
        Click("Canvas/MainMenuPannal/MenuSettingButton");
        EngineHost.Slide("Canvas/SettingMenuPannal/SoundPanel/SoundSlider", 0.3f);
        EngineHost.Slide("Canvas/SettingMenuPannal/SoundPanel/MusicSlider", 0.6f);
        var sounds = SoundController.Instance.AllSound;
        // The music slider sets AllSound[0]. The sound slider sets every other entry.
        Assert.Equal(0.6f, sounds[0].volume);
        for (int i = 1; i < sounds.Length; i++)
            Assert.Equal(0.3f, sounds[i].volume);
        Load("MainMenu");
        // Volumes hold through a scene reload and, after Restart, the sliders read the saved
        // values back.
        Assert.Equal(0.6f, sounds[0].volume);

        Restart();
        EngineHost.Frame(0.02f);
        sounds = SoundController.Instance.AllSound;
        Assert.Equal(0.6f, sounds[0].volume);
        Assert.Equal(0.3f, sounds[1].volume);
        Assert.Equal(0.3f, Menu.sound_VolumeControl_Slider.value);
    }

    [Fact]
    public void SettingTabsRulesAndSwipe()
    {
        OtpLogin();
        Click("Canvas/MainMenuPannal/MenuSettingButton");
        Click("Canvas/SettingMenuPannal/Panel/Rules/Button");
        Assert.False(Active("Canvas/SettingMenuPannal/SoundPanel"));
        Assert.True(Active("Canvas/SettingMenuPannal/RulesPanel"));
        Assert.Same(Menu.OnRules, Find("Canvas/SettingMenuPannal/Panel/Rules/Button").GetComponent<Image>().sprite);
        Click("Canvas/SettingMenuPannal/RulesPanel/American");
        Assert.Same(Menu.European_table_Rule, Find("Canvas/SettingMenuPannal/RulesPanel/Panel/Image").GetComponent<Image>().sprite);
        Click("Canvas/SettingMenuPannal/RulesPanel/European");
        Assert.Same(Menu.American_table_Rule, Find("Canvas/SettingMenuPannal/RulesPanel/Panel/Image").GetComponent<Image>().sprite);
        Click("Canvas/SettingMenuPannal/Panel/Sound/Button");
        Assert.True(Active("Canvas/SettingMenuPannal/SoundPanel"));
        Assert.False(Active("Canvas/SettingMenuPannal/RulesPanel"));

        var bar = Menu.SettingTable_Scrollbar.horizontalScrollbar;
        bar.value = 0.52f;
        // The bar snaps values near 0.5 and 1, while 0.4 is left where it is set.
        Assert.Equal(0.5f, bar.value);
        bar.value = 0.4f;
        Assert.Equal(0.4f, bar.value);
        bar.value = 0.93f;
        Assert.Equal(1f, bar.value);
    }

    [Fact]
    public void EscapeWalksTheBackChain()
    {
        StartMenu();
        // From the login screen, Escape opens the quit prompt and a second Escape closes it.
        Key(KeyCode.Escape);
        Assert.True(Active("Canvas/QuitMenuPannal"));
        Key(KeyCode.Escape);
        Assert.False(Active("Canvas/QuitMenuPannal"));

        Menu.DetactiveAllPannal();
        Menu.MainMenuPannal.SetActive(true);
        Click("Canvas/MainMenuPannal/MenuSettingButton");
        Menu.ONShowMesasageSceen("Message", "x");
        // Escape closes the topmost screen first: the message, then settings, and only then the
        // quit prompt opens.
        Key(KeyCode.Escape);
        Assert.False(Active("Canvas/ShowMessageScreen"));
        Assert.True(Active("Canvas/SettingMenuPannal"));
        Key(KeyCode.Escape);
        Assert.False(Active("Canvas/SettingMenuPannal"));
        // Opening the quit prompt from the main menu asks for an interstitial, and the log shows
        // none was available.
        Assert.Contains("no interstitial", Logged(() => Key(KeyCode.Escape)));
        Assert.True(Active("Canvas/QuitMenuPannal"));
        Click("Canvas/QuitMenuPannal/QutiMenuNo");
        Assert.False(Active("Canvas/QuitMenuPannal"));
        Assert.True(Active("Canvas/MainMenuPannal"));
        Click("Canvas/MainMenuPannal/MainMenuQuit");
        Click("Canvas/QuitMenuPannal/QutiMenuYes");
        // Yes only requests the quit, which the host records.
        Assert.True(EngineHost.QuitRequested);
    }

    [Fact]
    public void MenuButtonsReachTheStandIns()
    {
        OtpLogin();
        Menu.SpinPanel.SetActive(true);
        string log = Logged(() =>
        {
            Click("Canvas/MainMenuPannal/GetCoin");
            // GetCoin records 2 as the reward's source. The spin-wheel button asks from 1, as the
            // log shows.
            Assert.Equal(2, IronSourceIntegration.SharedInstance.CheckRewardComesFrom);
            Click("Canvas/SpinPanel/WatchAdButtonInSpinWheel");
            Click("Canvas/MainMenuPannal/Share");
            Click("Canvas/MainMenuPannal/Leaderboard");
        });
        // Share also stores that the first share happened.
        Assert.Equal(1, PlayerPrefs.GetInt("CallFirsttimeShare"));
        Assert.Contains("IronSource: no rewarded video available (asked from 1)", log);
        Assert.Contains("would share the game from the main menu", log);
        Assert.Contains("leaderboard not shown", log);
    }

    [Fact]
    public void LobbyScreens()
    {
        StartMenu();
        var lobby = Find("Lobby").GetComponent<UiManagerNew>();
        Click("Lobby/StorePanelBtn");
        for (int i = 0; i < lobby.AllPanels.Length; i++)
            Assert.Equal(i == 11, lobby.AllPanels[i].activeSelf);
        Click("Lobby/CloseBtn");
        Assert.True(lobby.AllPanels[0].activeSelf);

        Click("PropertyScreens/Openart");
        Assert.True(Active("PropertyScreens/BlackPropertyScreen/artScreen"));
        Assert.False(Active("PropertyScreens/BlackPropertyScreen/gadgetScreen"));
        Click("PropertyScreens/BlackPropertyScreen/artScreen/Icon");
        Assert.True(Active("PropertyScreens/SelectedPropertyIconScreen/art"));
        Assert.Equal("Item", Text("PropertyScreens/SelectedPropertyIconScreen/art/darkBg/txtheading"));
        Assert.Equal("Detail 4", Text("PropertyScreens/SelectedPropertyIconScreen/art/darkBg/txtfourth/txtproduction"));
        Click("PropertyScreens/ShowDailyBonus");
        Assert.True(Active("PropertyScreens/DailyBonusScreen"));
        Click("PropertyScreens/Trophies");
        Assert.True(Active("PropertyScreens/AllScreenContainer_InProfile/Trophies"));
        Assert.False(Active("PropertyScreens/AllScreenContainer_InProfile/InfoBg"));
        Click("PropertyScreens/GadgetIconScreen/Close");
        Assert.False(Active("PropertyScreens/GadgetIconScreen"));

        // The details script's mobile number field is the login panel's LoginID field.
        Assert.Same(Find("Canvas/LoginPannal/LoginID").GetComponent<InputField>(), UserAllDetails_Script.detailInstance.mobileNumber);

        var bar = Find("Canvas/LoadingBar").GetComponent<Loading_Script>();
        // The loading bar is still cooling down at 1.9 seconds, and by 2.5 seconds it is full and
        // finished.
        EngineHost.Advance(1.9f);
        Assert.True(bar.coolingDown);
        EngineHost.Advance(0.6f);
        Assert.Equal(1f, bar.cooldown.fillAmount);
        Assert.False(bar.coolingDown);
    }
}
