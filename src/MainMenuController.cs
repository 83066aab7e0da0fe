/*
 * Runs the main menu scene. One MonoBehaviour, reachable through the static Instance, turns UI
 * panels on and off, routes button presses by name through ButtonClick, and passes network work to
 * WebServices and SocketController. On Start it shows the loading overlay and applies the saved
 * volumes. Half a second later it either shows the login panel or logs in again with the stored
 * credentials. The mode buttons set GameState.Instance.CURRENT_STATE, which later decides what the
 * play button does: open a socket, show room selection, fetch tournaments or load the GamePlay
 * scene. The Escape key closes one open panel per press in a fixed priority order, and login,
 * volume and share flags persist through PlayerPrefs.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using UnityEngine.UI;
using UnityEngine.SceneManagement;
using DG.Tweening;

/// <summary>
/// Holds Inspector references to every menu panel and widget. Player data such as name, points,
/// login flags and tutorial state is read from and written to GameManeger.SharedInstance rather
/// than kept here.
/// </summary>
public class MainMenuController : MonoBehaviour
{
	/// <summary>
	/// Assigned in Awake. The last MainMenuController to wake replaces any earlier value.
	/// </summary>
	public static MainMenuController Instance;
	
	/// <summary>
	/// Of these, CO_ParticleEffect drives the particle object and the chip icon. The particles are
	/// shown for the first 1.15 seconds, and the icon's Animator stays enabled for the whole
	/// effect.
	/// </summary>
	public GameObject BefoershareImage,claimDaiBonusParticle,claimDaiBonus_Old_Chip_Icon;
    public GameObject messageScreen;
    Text messageScreenText;

    public GameObject MainMenuPannal;
    public GameObject QuitMenuPannal;
    public GameObject SettingMenuPannal;
    public GameObject ProfilePannal;
    /// <summary>
    /// Has a child named Text that is set to 'Loading...' at Start and to 'Searching for opponent
    /// player...' before matchmaking. ShowLoading only toggles visibility, so the last text written
    /// stays until another caller changes it.
    /// </summary>
    public GameObject loadingPannal;
    public GameObject LoginPannal;
    public GameObject ShowMessageScreen;
    public GameObject ShowHistoryPanel;
    public GameObject transictionHistoryPanel;
    public GameObject StorePanel;
    public GameObject SpinPanel;
    public GameObject Invite_Friendpanel1;
    public GameObject Invite_Friendpanel2;
    public GameObject Friendpanel;
    public GameObject Tablepanel;
    public GameObject Tournamentpanel;
    public GameObject tableSelectionCam;
    public GameObject PlayWithFriends_Pannal;
    public GameObject SelectRoomPWF_Pannal;
    public GameObject PrivateRoomPWF_Pannal;
    public GameObject JoinRoomPWF_Pannal;
    /// <summary>
    /// Read by the JoinButtonInJoinroom case. Any non-empty text is copied into
    /// SocketController.instance.ROOM_ID before the socket is opened.
    /// </summary>
    public InputField EnterRoomIdForJoinRoom;
    public GameObject leftbtn, rightbtn;
    public GameObject PointtablePopup;
    public GameObject LoginPannalSighinPopup;

    public Text ShowMessage_tital;
    public Text ShowMessage_Description;

    public Text MainMenuUserID;
    public Text MainMenugamePoint;

    public Text UserP_Email;
    public Text UserP_ID;
    public Text UserP_Point;
    public Text UserP_Mob;

    public Text txtLoggedId;
    public Text txtPoints;
    public Text MainMenuUserName;
    public Text Earned_Amount;
    public Text Spend_Amount;
    public Text User_GoldPoint;

    public InputField LoginID;
    public InputField LoginPassword;
    public InputField OtpNumber;
    public InputField ForgotPasswordEmailID;
    public InputField UserP_Name;

    public GameObject HistoryPrefabParent;
    public GameObject HistoryPrefab;
    /// <summary>
    /// SettingScreenBtn treats index 0 as the sound page and index 1 as the rules page.
    /// ONOFFRulesTableSelection also finds American, European and Panel children under index 1, so
    /// the array needs at least two entries laid out that way.
    /// </summary>
    public GameObject[] settingPanels;

    public GameObject pref_redeemHistory;
    public GameObject parnt_redeemHistory;
    public GameObject pref_TransferableHistory ;
    public GameObject parnt_TransferableredeemHistory;
    public GameObject pref_RecievableHistory;
    public GameObject parnt_RecievableredeemHistory;
    /// <summary>
    /// HandleSwipe snaps the horizontal scrollbar of the ScrollRect found on this object.
    /// </summary>
    public ScrollRect SettingTable_Scrollbar;

    [Header("Colour Table ")]
    [SerializeField]
    Texture[] _RoomTexture;
    [SerializeField]
    GameObject _RoomModel;
    [SerializeField]
    Sprite[] WinBarColor;
    [SerializeField]
    GameObject _TableCloth;
    [SerializeField]
    Material[] _clothMaterial;
    [Header("SOund and Music")]
    public Slider sound_VolumeControl_Slider;
    public Slider music_VolumeControl_Slider;
    
    public GameObject historyPanelParant_Menu_Prefab_2D;
    public GameObject historyPanel_Menu_Prefab_2D;

    public GameObject[] selectedDots;
    /// <summary>
    /// Zero-based page passed to WebServices.GetAllTransatction. Start resets it to 0, the history
    /// next and previous buttons move it, and the previous button clamps it at zero.
    /// </summary>
    public int current_page;
    public GameObject SelectTournamnets_Pannal, TournamnetDetail_Pannal, Tournament_Parents;//Tournament Pop ups and parents
    public GameObject[] Tournament_Prefab;//Tournament prefabs
    public Sprite SingleTableActive;//Single table active sprite
    public Sprite SingleTableDeActive;//Single table DeActive sprite
    public Sprite DubbleTableActive;//Double table Active sprite
    public Sprite DubbleTableDeActive;//Double table DeActive sprite    
    public Button SingleTableButton;
    public Button DubbleTableButton;
    /// <summary>
    /// Records where the store was opened from: 1 through ShopButtonInTableSelection, 0 through the
    /// StorePanel button. BackButtonCodeHandel reads it to return either to table selection or to
    /// the main menu.
    /// </summary>
    public int IsComeFormLobby;
    public Image Menu_UserPic;
    public Image Profile_UserPic;
    /// <summary>
    /// Holds the last status sent: "2" from RecievTopUp or "3" from RejectTopUp. It is overwritten
    /// before every UpdateTopUpRequest call.
    /// </summary>
    public string StatusOfTopUp;
    public string statusOFRecievedAmmount;
    /// <summary>
    /// On/off sprite pairs for tab buttons. ONOFFRulesTableSelection compares the American tab's
    /// current sprite with RulesScreen_ONTable, so that sprite also records which rules table is
    /// showing.
    /// </summary>
    public Sprite OnChip, OffChip, OnGold, OffGold, OnSound, OffSound, OnRules, OffRules, RulesScreen_ONTable, RulesScreen_OFFTable;
    public Sprite American_table_Rule, European_table_Rule;
    public GameObject Tutorial_Panal;
    public GameObject HandInTableSelection;
    public GameObject DailyReward_Panal;
    public GameObject SignOutButtonInProfile;
    public GameObject FbLoginButtonInProfile;
    public GameObject GoogleButtonInProfile;
    public GameObject MainMenu_WinScren_Panal;
    public GameObject Store_WinScren_Panal;
    ElementRecievedItem _elementRecievItem;
    /// <summary>
    /// Guards ClaimDailyReward. The first claim clears it, and only the end of CO_ParticleEffect
    /// sets it back, so repeated taps while a claim is in progress are ignored.
    /// </summary>
    private bool isPlayOnce_DailyBonus = true;
    public ScrollRect TransferAbleScrollRect;
    public InputField _AccountNumber;
    public InputField _Pin;
    public InputField _Amount;
    public GameObject[] TableArray;
    public int currentTableNo = 0;
    public RectTransform CenterObj;
    public RectTransform RightObj;
    public RectTransform LeftObj;
    public bool is_endAnimatonOfTable = true;

    /// <summary>
    /// Awake runs before any Start in the scene. WaitForSeconds counts scaled time, so timeScale is
    /// set back to 1 to keep the 0.5 s login delay and the reward timings real. Instance is ready
    /// before other objects start. The game state is cleared to NONE, so MenuPlayButton takes its
    /// default branch until a mode button picks a state.
    /// </summary>
    void Awake()
    {
        Time.timeScale = 1.0f;
        QualitySettings.pixelLightCount = 15;
        Instance = this;
        GameState.Instance.CURRENT_STATE = GStates.NONE;
    }
    // Use this for initialization
    void Start()
    {
        // Order matters: the overlay and 'Loading...' label go up first, then GoTOLoginScreen
        // starts. That coroutine waits 0.5 s before deciding, so the volume setup and
        // ShowUserPoints below always run before its login branch.
        LogHandller.WriteIntoFile();
        ShowLoading(true);
        loadingPannal.transform.Find("Text").GetComponent<Text>().text = "Loading...";
        StartCoroutine("GoTOLoginScreen");       
        // Saved volumes are pushed through the sliders and then copied to the audio sources. Index
        // 0 gets the music volume and every later index gets the sound volume, the same split
        // AdjustMusic and AdjustSound use.
        music_VolumeControl_Slider.value = GameManeger.SharedInstance.musicVolume;
        SoundController.Instance.AllSound[0].volume = music_VolumeControl_Slider.value;
        sound_VolumeControl_Slider.value = GameManeger.SharedInstance.soundVolume;
        for (int i = 1; i < SoundController.Instance.AllSound.Length; i++)
        {
            SoundController.Instance.AllSound[i].volume = sound_VolumeControl_Slider.value;
        }
        // Background music starts only after source 0 already has its saved volume.
        SoundController.Instance.PlayBackGroundMusic();
        current_page = 0;
        ShowUserPoints();

        // Table selection starts hidden; the mode buttons in ButtonClick are what open it.
        Tablepanel.SetActive(false);

        // Added for ending socket connection
        CloseSocketConnection();
    }

    /// <summary>
    /// Each integration call in this class first tests the singleton with Unity's object truthiness
    /// check. When that integration object is absent, the call does nothing.
    /// </summary>
    public void showLeaderboard()
    {
        if (GooglePlayIntegration.SharedInstance)
        {
            GooglePlayIntegration.SharedInstance.showLeaderboardComputer();
        }
    }

    /// <summary>
    /// Passes the product number to InAppIntegration.PurchaseProduct as given.
    /// </summary>
    public void CallInapp_purchase(int number)
    {
        if (InAppIntegration.SharedInstance)
        {
            InAppIntegration.SharedInstance.PurchaseProduct(number);
        }
    }

    /// <summary>
    /// Sends the amount currently shown in the reward panel's Amount text, so OnDailyReward_Pannal
    /// must have filled it first. For example, after OnDailyReward_Pannal("3", "500") the claim
    /// request carries "500".
    /// </summary>
    public void ClaimDailyReward()
    {
        if (isPlayOnce_DailyBonus)
        {
            isPlayOnce_DailyBonus = false;
            WebServices.instance.ClaimeRewards(DailyReward_Panal.transform.Find("Panel/Panel/Amount/Text").transform.GetComponent<Text>().text);
        }
    }
    /// <summary>
    /// Started by name so the string-based StopCoroutine call inside the coroutine refers to the
    /// same routine.
    /// </summary>
    public void CallDailyrewardAmimation()
    {
        StartCoroutine("CO_ParticleEffect");
    }
    public IEnumerator CO_ParticleEffect()
    {
        claimDaiBonus_Old_Chip_Icon.GetComponent<Animator>().enabled = true;
        // Playing an empty state name at normalized time 0 on layer 0 restarts the Animator's
        // current state from the beginning, so each claim replays the animation from its start.
        claimDaiBonus_Old_Chip_Icon.GetComponent<Animator>().Play(string.Empty, 0, 0);
        SoundController.Instance.PlayWinSound();
        claimDaiBonusParticle.SetActive(true);
        // Timeline: particles for 1.15 s, then another 1.5 s, so the panel closes and claiming is
        // re-armed about 2.65 s after the start.
        yield return new WaitForSeconds(1.15f);
        claimDaiBonusParticle.SetActive(false);
        yield return new WaitForSeconds(1.5f);
        claimDaiBonus_Old_Chip_Icon.GetComponent<Animator>().enabled = false;
        // This is the only place the claim guard returns to true.
        isPlayOnce_DailyBonus = true;
        DailyReward_Panal.SetActive(false);
        MainMenuPannal.SetActive(true);
        StopCoroutine("CO_ParticleEffect");
    }

    /// <summary>
    /// Delegates entirely to GameManeger.LogOutOnQuit; no panels change here.
    /// </summary>
    public void CallSignOut()
    {
        GameManeger.SharedInstance.LogOutOnQuit();
        
    }
    /// <summary>
    /// Marks the tutorial done with the value 1 in both GameManeger and PlayerPrefs. The explicit
    /// Save writes it at once instead of waiting for quit. Every IsTutorialComplite == 0 check in
    /// this class stops applying after this.
    /// </summary>
    public void SkipTutorial()
    {
        Tutorial_Panal.SetActive(false);
        GameManeger.SharedInstance.IsTutorialComplite = 1;
        PlayerPrefs.SetInt("IsTutorialComplite", GameManeger.SharedInstance.IsTutorialComplite);
        PlayerPrefs.Save();
        MainMenuPannal.SetActive(true);
        SoundController.Instance.PlayClickSound();
    }
    /// <summary>
    /// Called at the end of Start, so whatever connection SocketController holds is reset each time
    /// this menu starts. Skipped when no SocketController exists.
    /// </summary>
    void CloseSocketConnection()
    {
        if (SocketController.instance)
        {
            SocketController.instance.ResetConnection();
        }
    }
    
    public void Share()
    {
        if (NativeFunctionalityIntegration.SharedInstance)
        {
            NativeFunctionalityIntegration.SharedInstance.CallMenuShareButton();
        }
    }

    /// <summary>
    /// Hides both tournament screens, then shows only the list. The back button also uses this to
    /// step from the detail screen to the list.
    /// </summary>
    public void OnSelectTournamnets_Pannal() //Tournament----
    {
        DeactiveTournamnetsScreen();
        SelectTournamnets_Pannal.SetActive(true);
    }

    /// <summary>
    /// Hides the main menu and writes 'DAY ' plus the day and the chip amount into the reward
    /// panel. ClaimDailyReward reads the amount back from the same Text, so the path
    /// Panel/Panel/Amount/Text must match in both places.
    /// </summary>
    public void OnDailyReward_Pannal(string rewardDay, string rewardChips) 
    {
        MainMenuPannal.SetActive(false);
        DailyReward_Panal.SetActive(true);
        DailyReward_Panal.transform.Find("Panel/Panel/daytittle/Text").transform.GetComponent<Text>().text = "DAY " + rewardDay;
        DailyReward_Panal.transform.Find("Panel/Panel/Amount/Text").transform.GetComponent<Text>().text = rewardChips;
    }
    /// <summary>
    /// All six values arrive as strings. They are stored on a new OnlineGameManager.TournamentData,
    /// mirrored into SocketController, shown as labels on the detail panel, and finally passed to
    /// WebServices with the bet limits parsed to long.
    /// </summary>
    public void OnTournamnetDetail_Pannal(string id, string EntryFee, string MinimumBet, string MaximumBet, string ChipsAllow, string NumOfRounds)
    {
        DeactiveTournamnetsScreen();
        TournamnetDetail_Pannal.SetActive(true);






        OnlineGameManager.instance.TournamentData = new TournamentDetails();
        OnlineGameManager.instance.TournamentData.id = id;
        OnlineGameManager.instance.TournamentData.participatingChip = EntryFee;
        OnlineGameManager.instance.TournamentData.chipsAllow = ChipsAllow;
        OnlineGameManager.instance.TournamentData.maximumBet = MaximumBet;
        OnlineGameManager.instance.TournamentData.minimumBet = MinimumBet;
        OnlineGameManager.instance.TournamentData.noOfRounds = NumOfRounds;
        SocketController.instance.NumOfRounds = NumOfRounds;
        SocketController.instance.TOURNAMENT_ID = id;
        // int.Parse throws FormatException for text such as an empty string or '3.5'. By then the
        // panel is visible and TournamentData has been replaced, but the labels and chip criteria
        // below are skipped. '5' sets the counter to 5.
        SocketController.instance.TempCountForRematchinTournamnets = int.Parse(NumOfRounds);
        TournamnetDetail_Pannal.transform.Find("CenterBg/Panel/EntryFee_Inpute").GetComponent<Text>().text = EntryFee;
        TournamnetDetail_Pannal.transform.Find("CenterBg/Panel/MinimumBet_Inpute").GetComponent<Text>().text = MinimumBet;
        TournamnetDetail_Pannal.transform.Find("CenterBg/Panel/MaximumBet_Inpute").GetComponent<Text>().text = MaximumBet;
        TournamnetDetail_Pannal.transform.Find("CenterBg/Panel/ChipsAllow_Inpute").GetComponent<Text>().text = ChipsAllow;
        TournamnetDetail_Pannal.transform.Find("CenterBg/Panel/NumOfRounds_Inpute").GetComponent<Text>().text = NumOfRounds;
        TournamnetDetail_Pannal.transform.Find("CenterBg/Panel/Id").GetComponent<Text>().text = id;

        // long.Parse accepts values beyond int range, such as '5000000000'. A non-numeric bet
        // throws here, after every label has been written.
        WebServices.instance.SetChipsCriteriasForTournament(ChipsAllow, long.Parse(MinimumBet), long.Parse(MaximumBet));//Chips criteria to play tournament
    }

    public void DeactiveTournamnetsScreen()//Tournament----
    {
        SelectTournamnets_Pannal.SetActive(false);
        TournamnetDetail_Pannal.SetActive(false);
    }

    void FixedUpdate()
    {
    }
   /// <summary>
   /// Clears the three redeem history lists. Destroy is deferred to the end of the frame, so
   /// childCount does not shrink during a loop and index i reaches every child. With 3 rows,
   /// children 0, 1 and 2 are each queued once.
   /// </summary>
   public void CheckedValue_1()
    {
        for (int i = 0; i < parnt_redeemHistory.transform.childCount; i++)
        {
            Destroy(parnt_redeemHistory.transform.GetChild(i).transform.gameObject);
        }

        for (int i = 0; i < parnt_TransferableredeemHistory.transform.childCount; i++)
        {
            Destroy(parnt_TransferableredeemHistory.transform.GetChild(i).transform.gameObject);
        }

        for (int i = 0; i < parnt_RecievableredeemHistory.transform.childCount; i++)
        {
            Destroy(parnt_RecievableredeemHistory.transform.GetChild(i).transform.gameObject);
        }
    }
    /// <summary>
    /// Sends status "2" for each list entry whose checked flag is set, one UpdateTopUpRequest per
    /// entry, using that entry's request id. A null list returns at once; an empty list, or one
    /// with nothing checked, sends nothing.
    /// </summary>
    public void RecievTopUp()
    {
        if (WebServices.instance.ElementRecevierItemList == null)
            return;
        for (int i = 0; i < WebServices.instance.ElementRecevierItemList.Count; i++)
        {
            // GetComponent runs on every element, so each element must carry an
            // ElementRecievedItem or this line throws.
            if (WebServices.instance.ElementRecevierItemList[i].GetComponent<ElementRecievedItem>().is_CheckOkayForRecievAndReject)
            {
                StatusOfTopUp = "2";
                WebServices.instance.UpdateTopUpRequest(StatusOfTopUp, WebServices.instance.ElementRecevierItemList[i].GetComponent<ElementRecievedItem>().requestId_ofRecievedItem);
            }
        }
    }

    /// <summary>
    /// Same walk as RecievTopUp but with status "3". With two checked entries, two separate
    /// requests go out and StatusOfTopUp ends as "3".
    /// </summary>
    public void RejectTopUp()
    {
        if (WebServices.instance.ElementRecevierItemList == null)
            return;
        for (int i = 0; i < WebServices.instance.ElementRecevierItemList.Count; i++)
        {
            if (WebServices.instance.ElementRecevierItemList[i].GetComponent<ElementRecievedItem>().is_CheckOkayForRecievAndReject)
            {
                StatusOfTopUp = "3";
                WebServices.instance.UpdateTopUpRequest(StatusOfTopUp, WebServices.instance.ElementRecevierItemList[i].GetComponent<ElementRecievedItem>().requestId_ofRecievedItem);
            }
        }
    }

    IEnumerator CO_RedeemMoney()
    {
        yield return new WaitForSeconds(1.0f);
        StopCoroutine("CO_RedeemMoney");
    }
    public void HistroyNextButton()
    {
        // Clears the shown rows before the page number changes and the fetch is made, so rows from
        // two pages never sit together.
        ResetHistory();
        current_page++;
        WebServices.instance.GetAllTransatction(current_page);
        SoundController.Instance.PlayClickSound();
    }
    public void HistroyPreviousButton()
    {
        ResetHistory();
        current_page--;
        // On page 0 a press still clears the rows and refetches page 0 rather than asking for page
        // -1.
        if (current_page < 0)
        {
            current_page = 0;
        }
        WebServices.instance.GetAllTransatction(current_page);
        SoundController.Instance.PlayClickSound();
    }
    /// <summary>
    /// Same deferred-Destroy pattern as CheckedValue_1: every row under HistoryPrefabParent is
    /// queued and disappears at the end of the frame.
    /// </summary>
    public void ResetHistory()
    {
        for (int i = 0; i < HistoryPrefabParent.transform.childCount; i++)
        {
            Destroy(HistoryPrefabParent.transform.GetChild(i).gameObject);
        }
    }

    /// <summary>
    /// Started by Start and by clearProfileDetails. After 0.5 s it branches on the persisted
    /// allReadyLogin flag. At 0 it shows the login panel, plus its sign-in popup when assigned, and
    /// drops the overlay. Any other value keeps the overlay up and logs in again with the stored
    /// email and password.
    /// </summary>
    IEnumerator GoTOLoginScreen()
    {
        yield return new WaitForSeconds(0.5f);
        if (GameManeger.SharedInstance.allReadyLogin == 0)
        {
            LoginPannal.SetActive(true);
            if(LoginPannalSighinPopup != null)
            {
                LoginPannalSighinPopup.SetActive(true);
            }
            ShowLoading(false);
        }
        else
        {
            ShowLoading(true);
            WebServices.instance.loginUser(GameManeger.SharedInstance.Email, GameManeger.SharedInstance.Password);
        }
        StopCoroutine("GoTOLoginScreen");
        // Runs right after the login request is sent, so it shows what GameManeger already holds,
        // not the server's reply.
        ShowUserPoints();
    }

    public void ONShowMesasageSceen(string Message_tital, string Message_descriptions)
    {
        // When GameManeger.isClickNetPopUp is set, the message passed in is never shown. Instead,
        // the coroutine hides the message screen after 0.5 s and clears the flag, so the next call
        // displays normally.
        if (GameManeger.SharedInstance.isClickNetPopUp)
        {
            StartCoroutine("CO_WaitForNetPopUp");
        }
        else
        {
            ShowMessageScreen.SetActive(true);
            ShowMessage_tital.text = Message_tital;
            ShowMessage_Description.text = Message_descriptions;
        }

    }

    IEnumerator CO_WaitForNetPopUp()
    {
        yield return new WaitForSeconds(0.5f);
        ShowMessageScreen.SetActive(false);
        GameManeger.SharedInstance.isClickNetPopUp = false;
        StopCoroutine("CO_WaitForNetPopUp");
    }

    void Update()
    {
        // Unity also reports the Android back button as Escape, so both routes end in
        // BackButtonCodeHandel.
        if (Input.GetKeyDown(KeyCode.Escape))
        {
            BackButtonCodeHandel();
        }
    }

    /// <summary>
    /// Closes one layer per press. The checks run in priority order and only the first match acts,
    /// so a message or reward panel closes before anything beneath it. Reordering branches changes
    /// which panel wins when several are active. The click at the end plays even when no branch
    /// changed anything.
    /// </summary>
    public void BackButtonCodeHandel()
    {

        if (ShowMessageScreen.activeInHierarchy == true)
        {
            ShowMessageScreen.SetActive(false);
        }
        else if (DailyReward_Panal.activeInHierarchy == true)
        {
            DailyReward_Panal.SetActive(false);
            MainMenuPannal.SetActive(true);
        }
        else if (LoginPannal.activeInHierarchy == true && QuitMenuPannal.activeInHierarchy == false)
        {
            // On the login screen, the first back opens the quit prompt and the second closes it.
            // The main-menu pair further down requires the login panel to be hidden, so the two
            // pairs never overlap.
            QuitMenuPannal.SetActive(true);
        }
        else if (QuitMenuPannal.activeInHierarchy == true && LoginPannal.activeInHierarchy == true)
        {
            QuitMenuPannal.SetActive(false);
        }
        else if (PlayWithFriends_Pannal.activeInHierarchy == true) 
        {
            // From room selection, back returns to the main menu and tears the socket down with
            // SocketController.Destroy. The private and join screens step back to room selection
            // instead.
            if (SelectRoomPWF_Pannal.activeInHierarchy == true) 
            {
                PlayWithFriends_Pannal.SetActive(false);
                MainMenuPannal.SetActive(true);
                SocketController.instance.Destroy();
            }
            else if (PrivateRoomPWF_Pannal.activeInHierarchy == true) 
            {
                DeactiveAllPlayWithFriendScreens();
                SelectRoomPWF_Pannal.SetActive(true);
            }
            else if (JoinRoomPWF_Pannal.activeInHierarchy == true) 
            {
                DeactiveAllPlayWithFriendScreens();
                SelectRoomPWF_Pannal.SetActive(true);
            }
        }
        else if (Tournamentpanel.activeInHierarchy == true)//Tournament Back Button
        {
            // The tournament list returns to the main menu. The detail screen returns to the list.
            if (SelectTournamnets_Pannal.activeInHierarchy == true)
            {
                Tournamentpanel.SetActive(false);
                MainMenuPannal.SetActive(true);
            }
            else if (TournamnetDetail_Pannal.activeInHierarchy == true)
            {
                OnSelectTournamnets_Pannal();
            }
        }
        else if (Tablepanel.activeInHierarchy == true && loadingPannal.activeInHierarchy == false)
        {
            // This branch is skipped while the loading overlay is up. From the table viewer or the
            // purchase screen, back returns to TableSelection and flags the camera animation as
            // running. The insufficient-chips screen is left open. Otherwise table selection
            // closes to the main menu.
            if (Tablepanel.transform.Find("ViewTable").gameObject.activeInHierarchy)
            {
                CameraScroller.instance.isCamAnimationRunning = true;
                CameraScroller.instance.ResetValue();
                Tablepanel.transform.Find("TableSelection").gameObject.SetActive(true);
                Tablepanel.transform.Find("ViewTable").gameObject.SetActive(false);
            }
            else if(Tablepanel.transform.Find("PurchesTable").gameObject.activeInHierarchy)
            {
                CameraScroller.instance.isCamAnimationRunning = true;
                Tablepanel.transform.Find("TableSelection").gameObject.SetActive(true);
                Tablepanel.transform.Find("PurchesTable").gameObject.SetActive(false);
            }
            else if (Tablepanel.transform.Find("InsufficientChips").gameObject.activeInHierarchy)
            {

            }
            else
            {
                CameraScroller.instance.ResetValue();
                Tablepanel.SetActive(false);
                // Leaving table selection before the tutorial is complete reopens the tutorial
                // panel over the main menu.
                if (GameManeger.SharedInstance.IsTutorialComplite == 0)
                {
                    Tutorial_Panal.SetActive(true);
                    MainMenuPannal.SetActive(true);
                }
                else
                {
                    MainMenuPannal.SetActive(true);
                }
            }
        }
        else if (ProfilePannal.activeInHierarchy == true)
        {
            ProfilePannal.SetActive(false);
            MainMenuPannal.SetActive(true);
        }
        else if (SettingMenuPannal.activeInHierarchy == true)
        {
            SettingMenuPannal.SetActive(false);
            MainMenuPannal.SetActive(true);
        }
        else if (StorePanel.activeInHierarchy == true)
        {
            // Returns to where the store was opened: 1 reopens the table panel on its
            // TableSelection child, and 0 returns to the main menu.
            if (IsComeFormLobby == 1)
            {
                StorePanel.SetActive(false);
                Tablepanel.SetActive(true);
                Tablepanel.transform.Find("TableSelection").gameObject.SetActive(true);
            }
            else
            {
                StorePanel.SetActive(false);
                MainMenuPannal.SetActive(true);
            }
        }
        else if(SpinPanel.activeInHierarchy == true)
        {
            // While SpinWheel.Instance.spinning is true, the press only plays the click.
            if (SpinWheel.Instance.spinning==false)
            {
                SpinPanel.SetActive(false);
                MainMenuPannal.SetActive(true);
            }

        }
        else if (MainMenuPannal.activeInHierarchy == true && QuitMenuPannal.activeInHierarchy == false && LoginPannal.activeInHierarchy == false)
        {
            // From the bare main menu, back shows an interstitial when IronSource is present and
            // then opens the quit prompt. The next back matches the following branch and closes
            // it.
            if (IronSourceIntegration.SharedInstance)
            {
                IronSourceIntegration.SharedInstance.ShowInterstitialButtonClicked();
            }
            QuitMenuPannal.SetActive(true);
        }
        else if (QuitMenuPannal.activeInHierarchy == true && LoginPannal.activeInHierarchy == false)
        {
            QuitMenuPannal.SetActive(false);


        }
        SoundController.Instance.PlayClickSound();
    }
    /// <summary>
    /// Stores the effects volume in GameManeger and applies it to every source from index 1 up. It
    /// is queued in PlayerPrefs under 'SoundVolume' with no Save call, so it is written when Unity
    /// next saves PlayerPrefs, such as on a normal quit.
    /// </summary>
    public void AdjustSound(float value)
    {
        GameManeger.SharedInstance.soundVolume = value;
        for (int i = 1; i < SoundController.Instance.AllSound.Length; i++)
        {
            SoundController.Instance.AllSound[i].volume = GameManeger.SharedInstance.soundVolume;
        }
        PlayerPrefs.SetFloat("SoundVolume", GameManeger.SharedInstance.soundVolume);
    }

    /// <summary>
    /// Music counterpart of AdjustSound, queued under 'musicVolume' and likewise written on Unity's
    /// next PlayerPrefs save.
    /// </summary>
    public void AdjustMusic(float value)
    {
        // Only the music source at index 0 changes.
        GameManeger.SharedInstance.musicVolume = value;
        SoundController.Instance.AllSound[0].volume = value;
        PlayerPrefs.SetFloat("musicVolume", value);
    }


    /// <summary>
    /// The single on/off switch for the overlay. Callers set its Text label themselves when they
    /// need a different message.
    /// </summary>
    public void ShowLoading(bool isShow)
    {
        loadingPannal.SetActive(isShow);
    }

    /// <summary>
    /// Requests fresh user details, then queues every transferable history row for deferred
    /// destruction.
    /// </summary>
    public void refreshButton()
    {
        WebServices.instance.GetUserDetails();
        if (parnt_TransferableredeemHistory.transform.childCount > 0)
        {
            for (int i = 0; i < parnt_TransferableredeemHistory.transform.childCount; i++)
            {
                Destroy(parnt_TransferableredeemHistory.transform.GetChild(i).gameObject);
            }
        }
        SoundController.Instance.PlayClickSound();
    }
    /// <summary>
    /// Button clicks screen handling in main meneu screen
    /// </summary>
    /// <param name="ButonName"></param>
    public void ButtonClick(string ButonName)
    {
        // Each button passes its name string, and a name with no case does nothing. Cases that
        // fail the internet check return before the click sound, so an offline press is silent.
        // The mode cases tablepanel, Live, OnlinePlay, tournamenntpanel and PlayWithFriends set
        // CURRENT_STATE, which MenuPlayButton reads later.
        switch (ButonName)
        {

            case "MenuPlayButton":
                // Online matchmaking opens a socket, friends mode opens room selection, tournament
                // fetches the list, and LIVE loads GamePlay. Any other state, such as
                // SINGLE_PLAYER or NONE, loads GamePlay with no internet check.
                if (GameState.Instance.CURRENT_STATE == GStates.ONLINE_MULTIPLAYER)
                {
                    if (Application.internetReachability == NetworkReachability.NotReachable)
                    {
                        ShowLoading(false);
                        ONShowMesasageSceen("Error", "Internet connection not found");
                        return;
                    }

                    ShowLoading(true);
                    loadingPannal.transform.Find("Text").GetComponent<Text>().text = "Searching for opponent player...";
                    // The overlay text is set before DoOpen(false), so it reads the searching
                    // message while the connection is made.
                    SocketController.instance.DoOpen(false);   

                }
                else if (GameState.Instance.CURRENT_STATE == GStates.PLAY_WITH_FRIENDS)
                {
                    if (Application.internetReachability == NetworkReachability.NotReachable)
                    {
                        ShowLoading(false);
                        ONShowMesasageSceen("Error", "Internet connection not found");
                        return;
                    }
                    PlayWithFriends_Pannal.SetActive(true);
                    DeactiveAllPlayWithFriendScreens();
                    SelectRoomPWF_Pannal.SetActive(true);
                    Tablepanel.SetActive(false);
                }
                else if (GameState.Instance.CURRENT_STATE == GStates.TOURNAMENT)
                {
                    if (Application.internetReachability == NetworkReachability.NotReachable)
                    {
                        ShowLoading(false);
                        ONShowMesasageSceen("Error", "Internet connection not found");
                        return;
                    }
                    ShowLoading(true);
                    // Only the tournament fetch starts here, and the overlay is left visible when
                    // this case ends.
                    WebServices.instance.GetAllTournament();//--------Tournament
                    Tablepanel.SetActive(false);
                }
                else if (GameState.Instance.CURRENT_STATE == GStates.LIVE)
                {
                    if (Application.internetReachability == NetworkReachability.NotReachable)
                    {
                        ShowLoading(false);
                        ONShowMesasageSceen("Error", "Internet connection not found");
                        return;
                    }
                    ShowLoading(true);
                    SoundController.Instance.StopPlayBackGroundMusic();
                    SceneManager.LoadScene("GamePlay");
                }
                else 
                {
                    // In the default branch, the tutorial hand pointer is hidden before the scene
                    // load when the tutorial is still incomplete.
                    ShowLoading(true);
                    if (GameManeger.SharedInstance.IsTutorialComplite == 0)
                    {
                        HandInTableSelection.SetActive(false);
                    }
                    SoundController.Instance.StopPlayBackGroundMusic();
                    SceneManager.LoadScene("GamePlay");
                }
                SoundController.Instance.PlayClickSound();
                break;
            case "MenuRefreshButton":
                refreshButton();
                SoundController.Instance.PlayClickSound();
                break;
            case "MenuSettingButton":
                SettingMenuPannal.SetActive(true);
                SoundController.Instance.PlayClickSound();
                break;
            case "profile":
                SoundController.Instance.PlayClickSound();
                ProfilePannal.SetActive(true);
                // AccountType "2" shows the Facebook and Google buttons and hides sign-out. Any
                // other value, including an empty string, shows only sign-out.
                if (GameManeger.SharedInstance.AccountType == "2")
                {
                    SignOutButtonInProfile.SetActive(false);
                    FbLoginButtonInProfile.SetActive(true);
                    GoogleButtonInProfile.SetActive(true);
                }
                else
                {
                    SignOutButtonInProfile.SetActive(true);
                    FbLoginButtonInProfile.SetActive(false);
                    GoogleButtonInProfile.SetActive(false);
                }
                ProfileDetails();
                break;
            case "TransictionHistoryButton":
                transictionHistoryPanel.SetActive(true);
                Transiction_History_Detail();
                SoundController.Instance.PlayClickSound();
                break;
            case "PointTransferButton":
                PointtablePopup.SetActive(true);
                SoundController.Instance.PlayClickSound();
                break;
            case "MainMenuQuit":
                DetactiveAllPannal();
                QuitMenuPannal.SetActive(true);
                SoundController.Instance.PlayClickSound();
                break;
            case "LoginmenuLogin":
                // A positive USER_ID logs in with the stored email and password. Zero or below
                // registers instead, passing SystemInfo.deviceUniqueIdentifier for both of the
                // first two string arguments.
                if (GameManeger.SharedInstance.USER_ID > 0)
                {
                    WebServices.instance.loginUser(GameManeger.SharedInstance.Email, GameManeger.SharedInstance.Password);
                }
                else
                {
                    WebServices.instance.Register(false, SystemInfo.deviceUniqueIdentifier, SystemInfo.deviceUniqueIdentifier, true);
                }
                SoundController.Instance.PlayClickSound();
                break;

            case "LoginmenuOTPLogin":
                // Only emptiness is checked. The OTP goes to GameManeger and PlayerPrefs, and
                // allReadyLogin becomes 1 and is saved, so the next Start logs in automatically
                // through GoTOLoginScreen. The main menu then replaces every other panel.
                if (OtpNumber.text != string.Empty)
                {
                    GameManeger.SharedInstance.Otp = OtpNumber.text;
                    PlayerPrefs.SetString("Otp", OtpNumber.text);
                    GameManeger.SharedInstance.allReadyLogin = 1;
                    PlayerPrefs.SetInt("allReadyLogin", GameManeger.SharedInstance.allReadyLogin);
                    PlayerPrefs.Save();
                    ShowUserPoints();
                    OtpNumber.text = string.Empty;
                    DetactiveAllPannal();
                    MainMenuPannal.SetActive(true);
                }
                else
                {
                    ONShowMesasageSceen("Error", "Enter All Details");
                    OtpNumber.text = string.Empty;
                }
                SoundController.Instance.PlayClickSound();
                break;

            case "MessageOkButton":
                ShowMessageScreen.SetActive(false);
                // With a stored account on the login screen, closing the message retries login.
                // The overlay appears now, and MessageOkButtonLogin runs 0.5 s later through
                // Invoke, which finds the method by its exact name.
                if (GameManeger.SharedInstance.USER_ID > 0 && LoginPannal.activeInHierarchy)
                {
                    ShowLoading(true);
                    Invoke("MessageOkButtonLogin", 0.5f);
                }
                SoundController.Instance.PlayClickSound();
                break;

            case "PointTableClose":
                PointtablePopup.SetActive(false);
                SoundController.Instance.PlayClickSound();
                break;

            case "PointTableTransfer":
                // The message screen is opened before Point_Transfer, so an empty-field message
                // lands on a screen that is already visible.
                ShowMessageScreen.SetActive(true);
                PointtablePopup.SetActive(false);
                Point_Transfer();
                SoundController.Instance.PlayClickSound();
                break;

            // Application.Quit does nothing in the editor, so play there continues and the click
            // still sounds.
            case "QutiMenuYes":
                Application.Quit();
                SoundController.Instance.PlayClickSound();
                break;

            case "QutiMenuNo":
                // On the login screen, No only hides the prompt. Elsewhere it resets to the main
                // menu and calls CameraScroller.onScreenChange with false.
                if (LoginPannal.activeInHierarchy)
                {
                    QuitMenuPannal.SetActive(false);
                }
                else
                {
                    DetactiveAllPannal();
                    MainMenuPannal.SetActive(true);
                    CameraScroller.instance.onScreenChange(false);
                }
                SoundController.Instance.PlayClickSound();
                break;
            case "CloseButtonInProfile":
                DetactiveAllPannal();
                MainMenuPannal.SetActive(true);
                SoundController.Instance.PlayClickSound();
                break;

            case "CloseButtonInsetting":
                DetactiveAllPannal();
                MainMenuPannal.SetActive(true);
                SoundController.Instance.PlayClickSound();
                break;

            // Unlike the other close buttons, this one returns to ShowHistoryPanel rather than the
            // main menu.
            case "CloseButtonInHistory":
                DetactiveAllPannal();
                ShowHistoryPanel.SetActive(true);
                SoundController.Instance.PlayClickSound();
                break;
            // Logs out with the name stored under 'loginName' in PlayerPrefs and leaves the
            // overlay up.
            case "logout":
                ShowLoading(true);
                WebServices.instance.logoutUser(PlayerPrefs.GetString("loginName"));
                SoundController.Instance.PlayClickSound();
                break;
            // IsComeFormLobby = 0 makes back return to the main menu, and OffCoinShop opens the
            // chips page.
            case "StorePanel":
                StorePanel.SetActive(true);
                IsComeFormLobby = 0;
                OffCoinShop();
                SoundController.Instance.PlayClickSound();
                break;
            // The spin panel is not opened here; only the wheel values are requested, behind the
            // overlay.
            case "SpinPanel":
                ShowLoading(true);
                WebServices.instance.GetAllSpinWheelValue();
                SoundController.Instance.PlayClickSound();
                break;
            case "invite_friend1":
                Invite_Friendpanel1.SetActive(true);
                SoundController.Instance.PlayClickSound();
                break;
            case "invite_friend2":
                Invite_Friendpanel2.SetActive(true);
                SoundController.Instance.PlayClickSound();
                break;
            case "friendpanel":
                Friendpanel.SetActive(true);
                SoundController.Instance.PlayClickSound();
                break;
            // Single-player entry. A player still in the tutorial sees the hand pointer over table
            // selection instead of the tutorial panel. Like the other mode cases, it resets the
            // table index and table type to 0, copies GamePoints into the shop label, moves the
            // table parent to the same fixed position, and calls Playerselection.DefoltValueSet.
            case "tablepanel":
                if (GameManeger.SharedInstance.IsTutorialComplite == 0)
                {
                    Tutorial_Panal.SetActive(false);
                    HandInTableSelection.SetActive(true);
                }
                else
                {
                    HandInTableSelection.SetActive(false);
                }
                GameState.Instance.CURRENT_STATE = GStates.SINGLE_PLAYER;
                if (LoginPannalSighinPopup != null)
                {
                    LoginPannalSighinPopup.SetActive(false);
                }
                Tablepanel.SetActive(true);
                GameManeger.SharedInstance.currentTableIndex = 0;
                Tablepanel.transform.Find("TableSelection/Shop/Text").GetComponent<Text>().text = GameManeger.SharedInstance.GamePoints;
                GameManeger.SharedInstance.SelectNumber_SigleZeroDubbleZerotable = 0;
                CameraScroller.instance.SigleZeroDubbleZerotable();
                MainMenuPannal.SetActive(false);
                CameraScroller.instance.onScreenChange(true);
                CameraScroller.instance.tableParent.transform.position = new Vector3(77.88f,30,106.55f);
                Playerselection.Instance.DefoltValueSet();
                SoundController.Instance.PlayClickSound();
                break;
            case "ViewButtonInTableSelection":
                Tablepanel.transform.Find("TableSelection").gameObject.SetActive(false);
                Tablepanel.transform.Find("ViewTable").gameObject.SetActive(true);
                CameraScroller.instance.isCamAnimationRunning = false;
                SoundController.Instance.PlayClickSound();
                break;
            case "ShopButtonInTableSelection":
                // While the tutorial is incomplete, this case and singleZerotableselect break
                // before doing anything, so the player stays on type 0. dubbleZerotableselect has
                // no such guard.
                if (GameManeger.SharedInstance.IsTutorialComplite == 0)
                {
                    break;
                }
                Tablepanel.transform.Find("TableSelection").gameObject.SetActive(true);
                Tablepanel.SetActive(false);
                StorePanel.SetActive(true);
                // Value 1 sends the store's back button to table selection.
                IsComeFormLobby = 1;
                SoundController.Instance.PlayClickSound();
                break;
            case "singleZerotableselect":
                if (GameManeger.SharedInstance.IsTutorialComplite == 0)
                {
                    break;
                }
                // The case names pair value 1 with the single-zero table and 0 with the
                // double-zero table.
                GameManeger.SharedInstance.SelectNumber_SigleZeroDubbleZerotable = 1;
                CameraScroller.instance.SigleZeroDubbleZerotable();
                SoundController.Instance.PlayClickSound();
                break;
            case "dubbleZerotableselect":
                GameManeger.SharedInstance.SelectNumber_SigleZeroDubbleZerotable = 0;
                CameraScroller.instance.SigleZeroDubbleZerotable();
                SoundController.Instance.PlayClickSound();
                break;
            // Same table setup as tablepanel, but with an internet check first and no tutorial
            // pointer handling.
            case "Live":
                if (Application.internetReachability == NetworkReachability.NotReachable)
                {
                    ShowLoading(false);
                    ONShowMesasageSceen("Error", "Internet connection not found");
                    return;
                }
                
                GameState.Instance.CURRENT_STATE = GStates.LIVE;
                if (LoginPannalSighinPopup != null)
                {
                    LoginPannalSighinPopup.SetActive(false);
                }
                Tablepanel.SetActive(true);
                MainMenuPannal.SetActive(false);
                GameManeger.SharedInstance.currentTableIndex = 0;
                Tablepanel.transform.Find("TableSelection/Shop/Text").GetComponent<Text>().text = GameManeger.SharedInstance.GamePoints;
                GameManeger.SharedInstance.SelectNumber_SigleZeroDubbleZerotable = 0;
                CameraScroller.instance.SigleZeroDubbleZerotable();
                CameraScroller.instance.onScreenChange(true);
                CameraScroller.instance.tableParent.transform.position = new Vector3(77.88f, 30, 106.55f);
                Playerselection.Instance.DefoltValueSet();
                SoundController.Instance.PlayClickSound();
                break;
            case "OnlinePlay":
                if (Application.internetReachability == NetworkReachability.NotReachable)
                {
                    ShowLoading(false);
                    ONShowMesasageSceen("Error", "Internet connection not found");
                    return;
                }
                
                // ONLINE_MULTIPLAYER makes MenuPlayButton open the matchmaking socket from table
                // selection.
                GameState.Instance.CURRENT_STATE = GStates.ONLINE_MULTIPLAYER;
                if (LoginPannalSighinPopup != null)
                {
                    LoginPannalSighinPopup.SetActive(false);
                }
                GameManeger.SharedInstance.currentTableIndex = 0;
                Tablepanel.transform.Find("TableSelection/Shop/Text").GetComponent<Text>().text = GameManeger.SharedInstance.GamePoints;
                GameManeger.SharedInstance.SelectNumber_SigleZeroDubbleZerotable = 0;
                CameraScroller.instance.SigleZeroDubbleZerotable();
                Tablepanel.SetActive(true);
                MainMenuPannal.SetActive(false);
                CameraScroller.instance.onScreenChange(true);
                CameraScroller.instance.tableParent.transform.position = new Vector3(77.88f, 30, 106.55f);
                Playerselection.Instance.DefoltValueSet();
                SoundController.Instance.PlayClickSound();
                break;
            // This case and PlayWithFriends leave LoginPannalSighinPopup as it is, unlike
            // tablepanel, Live and OnlinePlay.
            case "tournamenntpanel":
                if (Application.internetReachability == NetworkReachability.NotReachable)
                {
                    ShowLoading(false);
                    ONShowMesasageSceen("Error", "Internet connection not found");
                    return;
                }
                GameState.Instance.CURRENT_STATE = GStates.TOURNAMENT;
                Tablepanel.SetActive(true);
                GameManeger.SharedInstance.currentTableIndex = 0;
                Tablepanel.transform.Find("TableSelection/Shop/Text").GetComponent<Text>().text = GameManeger.SharedInstance.GamePoints;
                GameManeger.SharedInstance.SelectNumber_SigleZeroDubbleZerotable = 0;
                CameraScroller.instance.SigleZeroDubbleZerotable();
                MainMenuPannal.SetActive(false);
                CameraScroller.instance.onScreenChange(true);
                CameraScroller.instance.tableParent.transform.position = new Vector3(77.88f, 30, 106.55f);
                Playerselection.Instance.DefoltValueSet();
                SoundController.Instance.PlayClickSound();
                break;
            // Opens matchmaking for the tournament whose id and round count
            // OnTournamnetDetail_Pannal put into SocketController.
            case "tournament_PlayButton":
                ShowLoading(true);
                loadingPannal.transform.Find("Text").GetComponent<Text>().text = "Searching for opponent player...";
                SocketController.instance.DoOpen(false);
                SoundController.Instance.PlayClickSound();
                break;
            case "PlayWithFriends"://Play with friends
                if (Application.internetReachability == NetworkReachability.NotReachable)
                {
                    ShowLoading(false);
                    ONShowMesasageSceen("Error", "Internet connection not found");
                    return;
                }
                
                GameState.Instance.CURRENT_STATE = GStates.PLAY_WITH_FRIENDS;
                Tablepanel.SetActive(true);
                GameManeger.SharedInstance.currentTableIndex = 0;
                Tablepanel.transform.Find("TableSelection/Shop/Text").GetComponent<Text>().text = GameManeger.SharedInstance.GamePoints;
                GameManeger.SharedInstance.SelectNumber_SigleZeroDubbleZerotable = 0;
                CameraScroller.instance.SigleZeroDubbleZerotable();
                MainMenuPannal.SetActive(false);
                CameraScroller.instance.onScreenChange(true);
                CameraScroller.instance.tableParent.transform.position = new Vector3(77.88f, 30, 106.55f);
                Playerselection.Instance.DefoltValueSet();
                SoundController.Instance.PlayClickSound();
                break;
            // Creating a room opens the socket behind the overlay without rewriting the overlay's
            // text.
            case "CreateButtonInSelectroom"://Play with friends
                if (Application.internetReachability == NetworkReachability.NotReachable)
                {
                    ShowLoading(false);
                    ONShowMesasageSceen("Error", "Internet connection not found");
                    return;
                }
                
                ShowLoading(true);
                SocketController.instance.DoOpen(false);
                SoundController.Instance.PlayClickSound();
                break;
            case "JoinButtonInSelectroom":
                if (Application.internetReachability == NetworkReachability.NotReachable)
                {
                    ShowLoading(false);
                    ONShowMesasageSceen("Error", "Internet connection not found");
                    return;
                }

                DeactiveAllPlayWithFriendScreens();
                JoinRoomPWF_Pannal.SetActive(true);
                SoundController.Instance.PlayClickSound();
                break;//Play with friends


            // Joins with the room id already held in SocketController.ROOM_ID, not with the text
            // field.
            case "JoinButtonInPrivateroom"://Play with friends
                if (Application.internetReachability == NetworkReachability.NotReachable)
                {
                    ShowLoading(false);
                    ONShowMesasageSceen("Error", "Internet connection not found");
                    return;
                }
                
                ShowLoading(true);
                loadingPannal.transform.Find("Text").GetComponent<Text>().text = "Searching for opponent player...";
                SocketController.instance.sendJoinRoomRequestForPlayWithFriend(SocketController.instance.ROOM_ID);
                SoundController.Instance.PlayClickSound();
                break;
            case "ShareButtonInPrivateroom"://Play with friends
                // CallFirsttimeShare becomes 1 once and is queued in PlayerPrefs without Save. The
                // share sheet opens on every press, and this case plays no click.
                if (GameManeger.SharedInstance.CallFirsttimeShare == 0)
                {
                    GameManeger.SharedInstance.CallFirsttimeShare = 1;
                    PlayerPrefs.SetInt("CallFirsttimeShare", GameManeger.SharedInstance.CallFirsttimeShare);
                }
                ShareRoomCodeForPWF();
                break;


            case "JoinButtonInJoinroom"://Play with friends
                if (Application.internetReachability == NetworkReachability.NotReachable)
                {
                    ShowLoading(false);
                    ONShowMesasageSceen("Error", "Internet connection not found");
                    return;
                }
                
                // Only an empty string is rejected, and validateRoomid shows its own message in
                // that case. A code made of spaces passes through.
                if (validateRoomid(EnterRoomIdForJoinRoom.text)) 
                {
                    SocketController.instance.ROOM_ID = EnterRoomIdForJoinRoom.text;
                    ShowLoading(true);
                    loadingPannal.transform.Find("Text").GetComponent<Text>().text = "Searching for opponent player...";
                    SocketController.instance.DoOpen(false);
                }
               
                SoundController.Instance.PlayClickSound();
                break;
            // Each rewarded-video entry point first tags CheckRewardComesFrom: 1 here, 2 for
            // GetCoin and 3 for the store's Free_coin.
            case "WatchAdButtonInSpinWheel":
                SoundController.Instance.PlayClickSound();
                if (IronSourceIntegration.SharedInstance)
                {
                    IronSourceIntegration.SharedInstance.CheckRewardComesFrom = 1;
                    IronSourceIntegration.SharedInstance.ShowRewardedVideoButtonClicked();
                }
                break;
            case "Leaderboard":
                SoundController.Instance.PlayClickSound();
                showLeaderboard();
                break;
            // Only plays the click sound.
            case "Achievement":
                SoundController.Instance.PlayClickSound();
                break;
            case "GetCoin":
                SoundController.Instance.PlayClickSound();
                if (IronSourceIntegration.SharedInstance)
                {
                    IronSourceIntegration.SharedInstance.CheckRewardComesFrom = 2;
                    IronSourceIntegration.SharedInstance.ShowRewardedVideoButtonClicked();
                }
                break;
            case "Share":
                SoundController.Instance.PlayClickSound();
                if (GameManeger.SharedInstance.CallFirsttimeShare == 0)
                {
                    GameManeger.SharedInstance.CallFirsttimeShare = 1;
                    PlayerPrefs.SetInt("CallFirsttimeShare", GameManeger.SharedInstance.CallFirsttimeShare);
                }
                Share();
                break;
            case "CallSignOut":
                SoundController.Instance.PlayClickSound();
                CallSignOut();
                break;
        }
    }

    /// <summary>
    /// Makes the same native call as ShareRoomCodeForPWF.
    /// </summary>
    public void Call_ShareSetting()
    {
        if (NativeFunctionalityIntegration.SharedInstance)
        {
            NativeFunctionalityIntegration.SharedInstance.CallShareroomcodeButton();
        }
    }

    IEnumerator WaitForOffShareBeroreImage()
    {
        yield return new WaitForSeconds(2.0f);

        StopCoroutine("WaitForOffShareBeroreImage");
    }
    /// <summary>
    /// Message screen ok button click functionalities
    /// </summary>
    void MessageOkButtonLogin()
    {
        // Runs through the Invoke in the MessageOkButton case and resends the stored credentials.
        WebServices.instance.loginUser(GameManeger.SharedInstance.Email, GameManeger.SharedInstance.Password);
    }
    public void ShareRoomCodeForPWF()
    {
        if (NativeFunctionalityIntegration.SharedInstance)
        {
            NativeFunctionalityIntegration.SharedInstance.CallShareroomcodeButton();
        }
    }
    /// <summary>
    /// Returns false and shows 'Please enter room code.' only for the empty string. Whitespace or
    /// any other text returns true.
    /// </summary>
    bool validateRoomid(string id) 
    {
        if (id == string.Empty) 
        {
            showMessage("Please enter room code.");
            return false;
        }
        return true;
    }
    /// <summary>
    /// Hides all three friends screens; each caller turns one back on right after.
    /// </summary>
    public void DeactiveAllPlayWithFriendScreens() //Play with friends
    {
        JoinRoomPWF_Pannal.SetActive(false);
        PrivateRoomPWF_Pannal.SetActive(false);
        SelectRoomPWF_Pannal.SetActive(false);
    }
    /// <summary>
    /// Shows the chips page and sets the tabs to chip-on and gold-off; ONCoinShop does the reverse.
    /// Both find children by path, so a renamed child makes Find return null and the next access
    /// throw.
    /// </summary>
    public void OffCoinShop()
    {
        StorePanel.transform.Find("CenterScreen/Chips_Pannal").gameObject.SetActive(true);
        StorePanel.transform.Find("CenterScreen/Gold_Pannal").gameObject.SetActive(false);
        StorePanel.transform.Find("Coin/Button").transform.GetComponent<Image>().sprite = OnChip;
        StorePanel.transform.Find("Gold/Button").transform.GetComponent<Image>().sprite = OffGold;
        SoundController.Instance.PlayClickSound();
    }
    public void ONCoinShop()
    {
        StorePanel.transform.Find("CenterScreen/Gold_Pannal").gameObject.SetActive(true);
        StorePanel.transform.Find("CenterScreen/Chips_Pannal").gameObject.SetActive(false);
        StorePanel.transform.Find("Coin/Button").transform.GetComponent<Image>().sprite = OffChip;
        StorePanel.transform.Find("Gold/Button").transform.GetComponent<Image>().sprite = OnGold;
        SoundController.Instance.PlayClickSound();
    }
    /// <summary>
    /// 0 shows the sound page and 1 the rules page. 2 hides both and sets both tabs off. Any other
    /// index does nothing, not even a click.
    /// </summary>
    public void SettingScreenBtn(int index)
    {
        switch (index)
        {
            case 0:
                settingPanels[0].SetActive(true);
                settingPanels[1].SetActive(false);
                SettingMenuPannal.transform.Find("Panel/Sound/Button").transform.GetComponent<Image>().sprite = OnSound;
                SettingMenuPannal.transform.Find("Panel/Rules/Button").transform.GetComponent<Image>().sprite = OffRules;


                SoundController.Instance.PlayClickSound();
                break;
            case 1:
                settingPanels[0].SetActive(false);
                settingPanels[1].SetActive(true);
                SettingMenuPannal.transform.Find("Panel/Sound/Button").transform.GetComponent<Image>().sprite = OffSound;
                SettingMenuPannal.transform.Find("Panel/Rules/Button").transform.GetComponent<Image>().sprite = OnRules;
                
                SoundController.Instance.PlayClickSound();
                break;
            case 2:
                settingPanels[0].SetActive(false);
                settingPanels[1].SetActive(false);
                SettingMenuPannal.transform.Find("Panel/Sound/Button").transform.GetComponent<Image>().sprite = OffSound;
                SettingMenuPannal.transform.Find("Panel/Rules/Button").transform.GetComponent<Image>().sprite = OffRules;
               
                SoundController.Instance.PlayClickSound();
                break;
            default:
                break;
        }

    }

    public void ONOFFRulesTableSelection()//onof rules table selection plop up
    {
        // The American tab's sprite is the state. If it shows RulesScreen_ONTable, the European
        // rules image and tab take over; otherwise the American ones do. The vertical scrollbar is
        // reset to 1 first, the top end for a default bottom-to-top scrollbar.
        if (settingPanels[1].transform.Find("American").transform.GetComponent<Image>().sprite == RulesScreen_ONTable)
        {
            settingPanels[1].transform.Find("Panel").transform.GetComponent<ScrollRect>().verticalScrollbar.value = 1;
            settingPanels[1].transform.Find("American").transform.GetComponent<Image>().sprite = RulesScreen_OFFTable;
            settingPanels[1].transform.Find("European").transform.GetComponent<Image>().sprite = RulesScreen_ONTable;
            settingPanels[1].transform.Find("Panel/Image").transform.GetComponent<Image>().sprite = European_table_Rule;
        }
        else
        {
            settingPanels[1].transform.Find("Panel").transform.GetComponent<ScrollRect>().verticalScrollbar.value = 1;
            settingPanels[1].transform.Find("American").transform.GetComponent<Image>().sprite = RulesScreen_ONTable;
            settingPanels[1].transform.Find("European").transform.GetComponent<Image>().sprite = RulesScreen_OFFTable;
            settingPanels[1].transform.Find("Panel/Image").transform.GetComponent<Image>().sprite = American_table_Rule;
        }
        SoundController.Instance.PlayClickSound();
    }
    /// <summary>
    /// The null checks let this run in scenes where the name or points label is left unassigned.
    /// GamePoints is already a string and is copied as is.
    /// </summary>
    public void ShowUserPoints()
    {
        if (MainMenuUserName != null)
        {
            MainMenuUserName.text = GameManeger.SharedInstance.UserName;
        }

        if (txtPoints != null)
        {
            txtPoints.text = GameManeger.SharedInstance.GamePoints;
        }
    }
    /// <summary>
    /// Sends the account number and amount as raw strings once both are non-empty; otherwise it
    /// shows 'Field Is Empty!'.
    /// </summary>
    void Point_Transfer() // Input field 20/08
    {
        if (!string.IsNullOrEmpty(_AccountNumber.text) && !string.IsNullOrEmpty(_Amount.text))
        {
            WebServices.instance.RequestRedeemMoney(_AccountNumber.text, _Amount.text);
        }
        else
        {
            ONShowMesasageSceen("Message", "Field Is Empty!");
        }
    }
    /// <summary>
    /// Sends the name typed in UserP_Name with the current GamePoints and the fixed arguments false
    /// and "0".
    /// </summary>
    public void CallUpdateUserProfile()
    {
        WebServices.instance.UpdateUserDetails(GameManeger.SharedInstance.GamePoints, UserP_Name.text, false, "0");
    }
    /// <summary>
    /// Copies GameManeger's name, id, chip and gold values into the profile. The table-selection
    /// shop label is refreshed too, but only while TableSelection is active.
    /// </summary>
    public void ProfileDetails()
    {
        UserP_Name.text = GameManeger.SharedInstance.UserName;
        UserP_ID.text = GameManeger.SharedInstance.USER_ID.ToString();
        UserP_Point.text = GameManeger.SharedInstance.GamePoints;
        User_GoldPoint.text = GameManeger.SharedInstance.GamePoints_Gold;
        if (Tablepanel.transform.Find("TableSelection").gameObject.activeInHierarchy)
        {
            Tablepanel.transform.Find("TableSelection/Shop/Text").GetComponent<Text>().text = GameManeger.SharedInstance.GamePoints;
        }
    }
    /// <summary>
    /// Transiction all history detail fill in this method
    /// </summary>
    void Transiction_History_Detail()
    {
        // Reuses current_page, so reopening history shows the page last viewed rather than page 0.
        ResetHistory();
        WebServices.instance.GetAllTransatction(current_page);
	
    }
    /// <summary>
    /// Clears allReadyLogin, restarts GoTOLoginScreen, and at once closes the profile to the main
    /// menu. 0.5 s later the coroutine reads 0 and shows the login panel. The profile fields are
    /// emptied last so no old values remain.
    /// </summary>
    public void clearProfileDetails()
    {
        GameManeger.SharedInstance.allReadyLogin = 0;
        PlayerPrefs.SetInt("allReadyLogin", GameManeger.SharedInstance.allReadyLogin);
        StartCoroutine("GoTOLoginScreen");
        ButtonClick("CloseButtonInProfile");
        UserP_Name.text = string.Empty;
        UserP_Email.text = string.Empty;
        UserP_ID.text = string.Empty;
        UserP_Point.text = string.Empty;
        UserP_Mob.text = string.Empty;
    }
    public void HandleSwipe()
    {
        // Snaps to 0, 0.25, 0.5, 0.75 or 1 when the value lies in the window at most 0, (0.2,
        // 0.3], (0.45, 0.55], (0.7, 0.8] or above 0.9. Values in the gaps stay where they are. For
        // example, 0.27 becomes 0.25, 0.92 becomes 1, and 0.4 stays 0.4.
        if (SettingTable_Scrollbar.transform.GetComponent<ScrollRect>().horizontalScrollbar.value <= 0)
        {
            SettingTable_Scrollbar.transform.GetComponent<ScrollRect>().horizontalScrollbar.value = 0.00f;


        }
        else if (SettingTable_Scrollbar.transform.GetComponent<ScrollRect>().horizontalScrollbar.value > 0.2 && SettingTable_Scrollbar.transform.GetComponent<ScrollRect>().horizontalScrollbar.value <= 0.3f)
        {
            SettingTable_Scrollbar.transform.GetComponent<ScrollRect>().horizontalScrollbar.value = 0.25f;


        }
        else if(SettingTable_Scrollbar.transform.GetComponent<ScrollRect>().horizontalScrollbar.value > 0.45f && SettingTable_Scrollbar.transform.GetComponent<ScrollRect>().horizontalScrollbar.value <= 0.55f)
        {
            SettingTable_Scrollbar.transform.GetComponent<ScrollRect>().horizontalScrollbar.value = 0.5f;
        }
        else if (SettingTable_Scrollbar.transform.GetComponent<ScrollRect>().horizontalScrollbar.value > 0.7f && SettingTable_Scrollbar.transform.GetComponent<ScrollRect>().horizontalScrollbar.value <= 0.8f)
        {
            SettingTable_Scrollbar.transform.GetComponent<ScrollRect>().horizontalScrollbar.value = 0.75f;
        }
        else if (SettingTable_Scrollbar.transform.GetComponent<ScrollRect>().horizontalScrollbar.value > 0.9f)
        {
            SettingTable_Scrollbar.transform.GetComponent<ScrollRect>().horizontalScrollbar.value = 1f;


        }
     
    }
    /// <summary>
    /// Hides the ten top-level panels listed here. Message, reward, history and tutorial panels are
    /// not touched, so callers close those separately.
    /// </summary>
    public void DetactiveAllPannal()
    {
        QuitMenuPannal.SetActive(false);
        MainMenuPannal.SetActive(false);
        SettingMenuPannal.SetActive(false);
        ProfilePannal.SetActive(false);
        LoginPannal.SetActive(false);
        StorePanel.SetActive(false);
        SpinPanel.SetActive(false);
        Tablepanel.SetActive(false);
        Tournamentpanel.SetActive(false);//Tournament----
        PlayWithFriends_Pannal.SetActive(false);//Play with friends
    }
    /// <summary>
    /// Shows str under the fixed title 'Message', subject to the same isClickNetPopUp skip as
    /// ONShowMesasageSceen.
    /// </summary>
    public void showMessage(string str)
    {
        ONShowMesasageSceen("Message",str);
    }
    public void StoreSelectionButton(string nameofItem)
    {
        switch (nameofItem)
        {
            // Only 'Free_coin' is handled: it tags the reward source as 3 and asks IronSource for
            // a rewarded video when present. Any other name does nothing, not even a click.
            case "Free_coin":
                if (IronSourceIntegration.SharedInstance)
                {
                    IronSourceIntegration.SharedInstance.CheckRewardComesFrom = 3;
                    IronSourceIntegration.SharedInstance.ShowRewardedVideoButtonClicked();
                }
                SoundController.Instance.PlayClickSound();
                break;
        }
    }


}
