/*
 * Runs the in-game table screen: on start it caches popup child references, activates the chosen
 * table layout, spawns the players, applies the saved volumes and registers a connection-lost
 * callback. Popups sit in one array indexed by the Screens enum. Showing and hiding go through
 * togglePopUP, which refuses any change to a screen held in lockedScreens. Buttons are routed
 * through HandleEvents to the betting, sound, ad, share, store and scene-changing collaborators.
 * tempMusic records when this class paused AudioListener, so only the matching close path resumes
 * audio. Leaving the table sends a request and starts a 5-second timer; either that timer or a
 * response loads MainMenu.
 */
using DG.Tweening;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;


/// <summary>
/// controlling the screens (popups)
/// </summary>
public class InGameUiManager : MonoBehaviour
{
    /// <summary>
    /// Set in Awake, so the most recently awakened manager is the one other classes reach.
    /// </summary>
    public static InGameUiManager instance;
    public GameObject BefoershareImage;
    //list of all popUps like WinPopUp, LosePopUp
    public GameObject[] PopUps;

    /// <summary>
    /// This and deactiveEyebutton are always set to opposite active states by
    /// ChangeEyeButtonSprite.
    /// </summary>
    public GameObject activeEyeButton;
    public GameObject deactiveEyebutton;
    /// <summary>
    /// Holds one child per table, chosen by GameManeger.currentTableIndex; each child needs
    /// "DubbleZero" and "SingleZero" children for showSelectedTable.
    /// </summary>
    public Transform tableParent;
    /// <summary>
    /// Each child is a chip button whose sibling index is passed to
    /// NumbersColliderScript.changeCurrentIndex; child 0's scale becomes the base scale for all
    /// chips.
    /// </summary>
    public Transform chipsParent;
    public Transform PlayersParentTransform;

    public Text totalAmountText;
    public Text betAmountText;

    /// <summary>
    /// Swapped onto cancelSpecificButtonImage while isCancelSpecificBet is true.
    /// </summary>
    public Sprite cancelSpecificButtonActiveSprite;
    /// <summary>
    /// Swapped onto previousButtonImage once the previous bet has been loaded or a new bet disables
    /// the button.
    /// </summary>
    public Sprite previousButtonDisableSprite;

    public Image cancelSpecificButtonImage;
    public Image previousButtonImage;

    /*For setting panle */
    public Slider sound_VolumeControl_Slider;
    /// <summary>
    /// Controls AllSound[0] only; sound_VolumeControl_Slider controls every other source.
    /// </summary>
    public Slider music_VolumeControl_Slider;

    /* For messaging popUP*/
    public Text messageText;
    /// <summary>
    /// Replaced in LoadData by the Text found under the WIN popup, so any Inspector value is
    /// overwritten at start.
    /// </summary>
    public Text winPopAmount1;
    public Text winPopAmount2;
    public Text losePopUpAmount;
    public Text messageText_Tournaments;
    /// <summary>
    /// Looked up under the LOADING popup in LoadData.
    /// </summary>
    private Text loadingScreenText;

    /// <summary>
    /// Chips scaling when selected
    /// </summary>
    private Vector3 chipsIniitalScale;
    /// <summary>
    /// Set to 1.2 times the first chip's scale; e.g. a base of (1,1,1) gives (1.2,1.2,1.2) for the
    /// selected chip.
    /// </summary>
    private Vector3 chipsSelectedScale;

    /// <summary>
    /// isCancelSpecificBet flips with the CANCEL_SPECIFIC_BET button; isPreviousBet becomes true
    /// through OnUsedPreviousBet or DisablePreviousButton. ResetData clears both.
    /// </summary>
    public bool isCancelSpecificBet, isPreviousBet;
    public bool isMatchStart;

    /// <summary>
    /// sprites of buttons PREVIOUS BET and CANCEL SPECIFIC BET
    /// </summary>
    private Sprite cancelSpecificButtonNormalSprite;
    /// <summary>
    /// Both normal sprites are captured from the images in LoadData before any swap, so ResetData
    /// and DisableCancelBetOption can restore them.
    /// </summary>
    private Sprite previousButtonNormalSprite;
    /// <summary>
    /// 1 means this class set AudioListener.pause to true when a popup opened; the close paths
    /// unpause only when it is 1, then set it back to 0.
    /// </summary>
    public int tempMusic = 0;


    //Users details at profile section
    public Image Opponanat_ProfilePic;
    /// <summary>
    /// Ingame_ProfilePic gets GameManeger's profile sprite in Start; the other profile fields here
    /// are re-bound in LoadData to children of the PROFILE popup.
    /// </summary>
    public Image Ingame_ProfilePic;
    public Text Opponanat_PlayerName;
    public Text Opponanat_PlayerAvailebleChips;
    public Text Opponanat_PlayerId;
    public Image ShareScrenshot;

    /// <summary>
    /// Newest-first string of '#'-prefixed numbers; e.g. saving "5" then "17" gives "#17#5".
    /// </summary>
    string winNumberHistory; //string for storing history numbers
    public GameObject historyPanelParantPrefab_2D;
    public GameObject historyPanelPrefab_2D;
    /// <summary>
    /// Real-time seconds of the last saved history entry; starting at 0 means the first save needs
    /// more than 40 s since startup.
    /// </summary>
    float previousHistorySaveTime = 0;

    /// <summary>
    /// Result of splitting the history on '#'; element 0 is always empty because the string begins
    /// with '#'.
    /// </summary>
    public string[] histotyNumbers;

    //Win Panale animation
    public Animation ShowNumberAnim;
    /// <summary>
    /// Each flag is set when its bar animation plays; while it stays true, the matching Play call
    /// is skipped.
    /// </summary>
    public bool is_InSide_AniPlayid, is_OutSide_AniPlayid;
    /// <summary>
    /// Receives int.TryParse's result in Show_WinNumber, so it is 0 after a failed parse.
    /// </summary>
    private int getNumber_local;
    public Text show_WinNumber;
    /// <summary>
    /// These five texts receive the values passed to getNearbyWinNumber, from the outer upper slot
    /// down to the outer lower slot.
    /// </summary>
    [SerializeField] Text show_WinNumberSmall;
    [SerializeField] Text show_WinNumbersUper;
    [SerializeField] Text show_WinNumbersUper2;
    [SerializeField] Text show_WinNumbersLower;
    [SerializeField] Text show_WinNumbersLower2;
    /// <summary>
    /// Captured in Start from the win bar's world position.
    /// </summary>
    Vector3 winPanelInitialPos = new Vector3();

    //for lock screen
    List<Screens> lockedScreens = new List<Screens>();

    /// <summary>
    /// Assigning in Awake makes instance available before any object's Start runs.
    /// </summary>
    void Awake()
    {
        instance = this;
    }

    /// <summary>
    /// LoadData runs first because the later steps and most popup methods rely on the Text, Image
    /// and sprite references it caches.
    /// </summary>
    void Start()
    {
        LoadData();

        showSelectedTable();

        OnlinePlayersManager.instance.SpawnPlayer(PlayersParentTransform);

        SetAllSoundDetails();

        // Needs ShowNumberAnim to be assigned, as with every reference used in Start.
        winPanelInitialPos = ShowNumberAnim.gameObject.transform.position;

        Ingame_ProfilePic.sprite = GameManeger.SharedInstance.ProflePic_InProfile;

        // ConnectionManager may be absent; only when present is OnConnectionLost handed to its
        // check routine.
        if(ConnectionManager.instace != null)
        {
            ConnectionManager.instace.toggleConnectionCheckRoutine(true, OnConnectionLost);
        }

        // In PLAY_WITH_FRIENDS the loading screen is shown and locked for 6 seconds, so
        // togglePopUP cannot hide it meanwhile; the first sync call follows 1 second later.
        if(GameState.Instance.CURRENT_STATE == GStates.PLAY_WITH_FRIENDS)
        {
            AddScreenLock(Screens.LOADING, 6);
            Invoke("WaitAndSyncForFirstTime", 1f);
        }
        
    }

    /// <summary>
    /// Calls OnlineGameManager's pause handler with true and then false, running the same path as
    /// the app leaving and returning to the foreground.
    /// </summary>
    void WaitAndSyncForFirstTime()
    {
        if (OnlineGameManager.instance != null)
        {
            OnlineGameManager.instance.OnApplicationPause(true);
            OnlineGameManager.instance.OnApplicationPause(false);
        }
        else
        {
            Debug.LogError("Null reference exception found in InGameUiManager .. ");
        }
    }

    void Update()
    {
        // Unity reports the Android back button as Escape; the click sound plays even when no
        // popup reacts.
        if (Input.GetKeyDown(KeyCode.Escape))
        {
            BackButtonCodeHandel();
            SoundController.Instance.PlayClickSound();
        }
            
    }

    // main code of back Button press
    public void BackButtonCodeHandel()
    {
        // Popups are checked in this fixed order and only the first active one is handled; e.g.
        // with STORE and SETTING both open, one press closes only STORE. TOURNAMENT_SUMMARY and
        // MESSAGE_ENDTOURNAMENT absorb the press and close nothing.
        if (PopUps[(int)Screens.TOURNAMENT_SUMMARY].activeInHierarchy)  //Extra Pannals 
        {
            return;
        }
        else if (PopUps[(int)Screens.STORE].activeInHierarchy)
        {
            // Popups that HandleEvents opens with audio paused resume audio here only when
            // tempMusic shows this class paused it.
            togglePopUP(Screens.STORE, false);
            if (tempMusic == 1)
            {
                AudioListener.pause = false;
                tempMusic = 0;
            }
        }
        else if (PopUps[(int)Screens.SPINWHEEL].activeInHierarchy)  //Extra Pannals
        {
            // The wheel cannot be closed while SpinWheel reports it is spinning.
            if (!SpinWheel.Instance.spinning)
            {
                togglePopUP(Screens.SPINWHEEL, false);
            }
        }
        else if (PopUps[(int)Screens.MESSAGE].activeInHierarchy)
        {
            togglePopUP(Screens.MESSAGE, false);
            if (tempMusic == 1)
            {
                AudioListener.pause = false;
                tempMusic = 0;
            }
        }
        else if (PopUps[(int)Screens.MESSAGE_ENDTOURNAMENT].activeInHierarchy)
        {
            return;
        }
        else if (PopUps[(int)Screens.PROFILE].activeInHierarchy)
        {
            togglePopUP(Screens.PROFILE, false);
            if (tempMusic == 1)
            {
                AudioListener.pause = false;
                tempMusic = 0;
            }
        }
        else if (PopUps[(int)Screens.SHAREWITHSCRENSHOT].activeInHierarchy)
        {
            togglePopUP(Screens.SHAREWITHSCRENSHOT, false);
            if (tempMusic == 1)
            {
                AudioListener.pause = false;
                tempMusic = 0;
            }
        }
        else if (PopUps[(int)Screens.SETTING].activeInHierarchy)
        {
            // Settings is opened without pausing audio, so closing it leaves audio alone.
            togglePopUP(Screens.SETTING, false);
        }
        else if (PopUps[(int)Screens.LEAVE_TABLE].activeInHierarchy)
        {
            togglePopUP(Screens.LEAVE_TABLE, false);
            if (tempMusic == 1)
            {
                AudioListener.pause = false;
                tempMusic = 0;
            }
        }
        else if (PopUps[(int)Screens.BET_LOCK].activeInHierarchy)
        {
            // Reached only when no earlier popup is active, so BET_LOCK turns the back press into
            // opening the leave-table prompt.
            if (!PopUps[(int)Screens.LEAVE_TABLE].activeInHierarchy)
            {
                // Audio this class paused is resumed before the prompt opens, so the prompt shows
                // with audio running.
                if (tempMusic == 1)
                {
                    AudioListener.pause = false;
                    tempMusic = 0;
                }
                togglePopUP(Screens.LEAVE_TABLE, true);
            }
        }
    }

    /// <summary>
    /// The reason text is shown first; the 1-second delay gives the message time to appear before
    /// the scene change starts.
    /// </summary>
    public void OnConnectionLost(string reason)
    {
        showMessage(reason);
        Invoke("CallMainMenuConnectionLost", 1f);
    }
    void CallMainMenuConnectionLost()
    {
        // Goes through togglePopUP, so a locked LOADING screen keeps its state; the async load
        // starts regardless.
        togglePopUP(Screens.LOADING, true);
        SoundController.Instance.Stop_AllSoundWhenLoading();
        SceneManager.LoadSceneAsync("MainMenu");
    }
    //Music and Sound Control 
    void SetAllSoundDetails()
    {
        // AllSound[0] takes the music volume and every later index takes the sound volume; both
        // come from GameManeger and are mirrored onto the sliders.
        music_VolumeControl_Slider.value = (GameManeger.SharedInstance.musicVolume);
        SoundController.Instance.AllSound[0].volume = music_VolumeControl_Slider.value;

        sound_VolumeControl_Slider.value = (GameManeger.SharedInstance.soundVolume);
        for (int i = 1; i < SoundController.Instance.AllSound.Length; i++)
        {
            SoundController.Instance.AllSound[i].volume = sound_VolumeControl_Slider.value;
        }

        SoundController.Instance.PlayBackGroundMusic();
    }

    //loads datat and add listners in ui components
    private void LoadData()
    {
        // Sprites are captured before anything swaps them, giving the restore points used by
        // ResetData.
        cancelSpecificButtonNormalSprite = cancelSpecificButtonImage.sprite;
        previousButtonNormalSprite = previousButtonImage.sprite;

        

        // Find paths must match the popup hierarchy exactly; a missing child makes Find return
        // null, and the .gameObject access then throws.
        winPopAmount1 = PopUps[(int)Screens.WIN].transform.Find("Image (4)/txtamount").gameObject.GetComponent<Text>();
        losePopUpAmount = PopUps[(int)Screens.LOSE].transform.Find("Bar/Amount").gameObject.GetComponent<Text>();

        loadingScreenText = PopUps[(int)Screens.LOADING].transform.Find("Text").gameObject.GetComponent<Text>();

        messageText = PopUps[(int)Screens.MESSAGE].transform.Find("Desc").gameObject.GetComponent<Text>();

        messageText_Tournaments = PopUps[(int)Screens.MESSAGE_ENDTOURNAMENT].transform.Find("msg").gameObject.GetComponent<Text>();

        // GetChild(0) requires chipsParent to hold at least one chip.
        chipsIniitalScale = chipsParent.GetChild(0).gameObject.transform.localScale;
        chipsSelectedScale = chipsIniitalScale * 1.2f;

        // The OK button's close listener is added in code, once per Start, and goes through
        // togglePopUP so a locked MESSAGE stays open.
        PopUps[(int)Screens.MESSAGE].transform.Find("Ok").gameObject.GetComponent<Button>().onClick.AddListener(() => { togglePopUP(Screens.MESSAGE, false); });

        Opponanat_ProfilePic = PopUps[(int)Screens.PROFILE].transform.Find("Center/InnerCenter/UserBorder/User/userImg").gameObject.transform.GetComponent<Image>();
        Opponanat_PlayerId = PopUps[(int)Screens.PROFILE].transform.Find("Center/InnerCenter/UserIdInpute").gameObject.transform.GetComponent<Text>();
        Opponanat_PlayerAvailebleChips = PopUps[(int)Screens.PROFILE].transform.Find("Center/InnerCenter/CoinInpute").gameObject.transform.GetComponent<Text>();
        Opponanat_PlayerName = PopUps[(int)Screens.PROFILE].transform.Find("Center/InnerCenter/UserName").gameObject.transform.GetComponent<Text>();

        ShareScrenshot = PopUps[(int)Screens.SHAREWITHSCRENSHOT].transform.Find("Center/InnerCenter/ScreenShot").gameObject.transform.GetComponent<Image>();
    }

    /// <summary>
    /// Returns the same Transform as GetOnlinePlayersParentTransform.
    /// </summary>
    public Transform GetPlayerParentTransform()
    {
        return PlayersParentTransform;
    }

    /// <summary>
    /// Every table is hidden, then only the child at currentTableIndex is shown; e.g. index 2 with
    /// SelectNumber_SigleZeroDubbleZerotable 1 shows child 2 with SingleZero on and DubbleZero off.
    /// </summary>
    private void showSelectedTable()
    {
        DeactiveAllTable();
        // The index must be below tableParent's child count, or GetChild throws.
        int index = GameManeger.SharedInstance.currentTableIndex;
        tableParent.transform.GetChild(index).gameObject.SetActive(true);

        // Only 0 selects the double-zero layout; any other value selects single zero.
        if (GameManeger.SharedInstance.SelectNumber_SigleZeroDubbleZerotable == 0)
        {
            //double zero active
            tableParent.transform.GetChild(index).transform.Find("DubbleZero").gameObject.SetActive(true);
            tableParent.transform.GetChild(index).transform.Find("SingleZero").gameObject.SetActive(false);
        }
        else
        {
            //single zero active
            tableParent.transform.GetChild(index).transform.Find("DubbleZero").gameObject.SetActive(false);
            tableParent.transform.GetChild(index).transform.Find("SingleZero").gameObject.SetActive(true);
        }
    }

    /// <summary>
    /// Leaves every table child inactive so that showSelectedTable activates exactly one.
    /// </summary>
    private void DeactiveAllTable()
    {
        for (int i = 0; i < tableParent.transform.childCount; i++)
        {
            tableParent.transform.GetChild(i).gameObject.SetActive(false);
        }
    }

    //close all popups
    public void closeAllPopUps()
    {
        // Sets each popup inactive directly, bypassing togglePopUP, so locked screens close as
        // well.
        for (int i = 0; i < PopUps.Length; i++)
            PopUps[i].SetActive(false);
    }
    /// <summary>
    /// open and close particular pop up
    /// </summary>
    /// <param name="screen"> like : win panel, lost panel</param>
    /// <param name="isShow">for hiden and show</param>
    /// 
    public void togglePopUP(Screens screen, bool isShow)
    {
        // A lock blocks both showing and hiding; the call is logged and dropped.
        if (IsScreenLock(screen))
        {
            Debug.LogError("cannot change screen property due to screen is lock .. ");
            return;
        }
        PopUps[(int)screen].SetActive(isShow);
    }

    //common end game screen controller to show win and lose riesults
    public void ToggleEndScreen(RESULT result, bool isShow, string winAmount)
    {
        // Hiding ignores result and closes both WIN and LOSE; showing with a RESULT other than WIN
        // or LOSE changes nothing.
        if (!isShow)
        {
            togglePopUP(Screens.WIN, false);
            togglePopUP(Screens.LOSE, false);
            return;
        }

        if (result == RESULT.WIN)
        {
            // winAmount is written to the WIN popup's text here and to the LOSE popup's text in
            // the other branch.
            togglePopUP(Screens.WIN, isShow);
            winPopAmount1.text = winAmount;
        }
        else if (result == RESULT.LOSE)
        {
            togglePopUP(Screens.LOSE, isShow);
            losePopUpAmount.text = winAmount;
        }
    }

    //loading screen
    public void showLoadingScreen(string message = "Loading...")
    {
        // Activates LOADING directly, so the screen lock does not apply here.
        PopUps[(int)Screens.LOADING].SetActive(true);
    }

    //common msg box
    public void showMessage(string message, bool isHidePopUp = false)
    {
        // The text is set even when the popup is locked and cannot open.
        messageText.text = message;
        togglePopUP(Screens.MESSAGE, true);
        if (isHidePopUp)
        {
            // Any pending hide is cancelled and restarted, so each message gets a full 2 seconds;
            // e.g. messages at 0 s and 1.5 s hide at 3.5 s.
            if (IsInvoking("HidePopUP"))
                CancelInvoke("HidePopUP");
            Invoke("HidePopUP", 2f);
        }
    }

    /// <summary>
    /// Invoked by name from showMessage; goes through togglePopUP, so a locked MESSAGE stays open.
    /// </summary>
    void HidePopUP()
    {
        togglePopUP(Screens.MESSAGE, false);
    }

    public void EndTournamnets_showMessage(string message, string callingMethod)
    {
        // Uses the separate MESSAGE_ENDTOURNAMENT popup, which the back button cannot close;
        // callingMethod only feeds the log line.
        messageText_Tournaments.text = message;
        togglePopUP(Screens.MESSAGE_ENDTOURNAMENT, true);
        LogHandller.LogError("Enter in EndTournamnets_showMessage calling method = " + callingMethod);
    }

    //chips control
    public void selectChips(GameObject gm)
    {
        // Enlarges the chip that matches gm and resets every other chip; if gm is not a child, all
        // chips reset and the index in NumbersColliderScript is left unchanged.
        for (int i = 0; i < chipsParent.childCount; i++)
        {
            GameObject chip = chipsParent.GetChild(i).gameObject;
            if (chip == gm)
            {
                chip.transform.localScale = chipsSelectedScale;
                // The child index i is the chip index NumbersColliderScript uses, so chip order
                // under chipsParent matters.
                NumbersColliderScript.instance.changeCurrentIndex(i);
            }
            else
            {
                chip.transform.localScale = chipsIniitalScale;
            }
        }
    }

    //update bet and toatl amount both
    public void updateAmountText(string amount, string betText)
    {
        // Both texts are set as given; formatting is left to the caller.
        totalAmountText.text = amount;
        betAmountText.text = betText;
    }

    public void OnUsedPreviousBet()
    {
        // Marks the previous bet as used so the PREVIOUS_BET button no longer reloads it.
        isPreviousBet = true;
    }

    //All buttons events
    public void HandleEvents(BUTTON_EVENT e)
    {
        switch (e)
        {
            // The betting cases return silently, without the click sound, once Timer reports the
            // animation time has ended.
            case BUTTON_EVENT.PREVIOUS_BET:
                if (Timer.instance.IsAnimationTimeEnded())
                {
                    return;
                }
                SoundController.Instance.PlayClickSound();
                if (!isPreviousBet)
                {
                    // The button sprite switches to disabled here; isPreviousBet itself changes
                    // only through OnUsedPreviousBet or DisablePreviousButton.
                    NumbersColliderScript.instance.LoadPreviousBet();
                    previousButtonImage.sprite = previousButtonDisableSprite;
                }
                break;
            case BUTTON_EVENT.CANCEL_SPECIFIC_BET:
                if (Timer.instance.IsAnimationTimeEnded())
                {
                    return;
                }
                SoundController.Instance.PlayClickSound();
                // The remove-chip mode toggles only before the final bet is sent, and the button
                // sprite follows the new value.
                if (!NumbersColliderScript.instance.IsFinalBetSent())
                {
                    isCancelSpecificBet = !isCancelSpecificBet;
                    NumbersColliderScript.instance.ToggleChipsRemoveOption(isCancelSpecificBet);
                    if (isCancelSpecificBet)
                        cancelSpecificButtonImage.sprite = cancelSpecificButtonActiveSprite;
                    else
                        cancelSpecificButtonImage.sprite = cancelSpecificButtonNormalSprite;
                }
                break;
            case BUTTON_EVENT.CANCEL_ALL_BET:
                if (Timer.instance.IsAnimationTimeEnded())
                {
                    return;
                }
                SoundController.Instance.PlayClickSound();
                NumbersColliderScript.instance.CancelAllBets();
                break;
            // Audio is paused only if it is not already paused, and tempMusic records that this
            // class did it.
            case BUTTON_EVENT.HOME:
                SoundController.Instance.PlayClickSound();
                if (!AudioListener.pause)
                {
                    tempMusic = 1;
                    AudioListener.pause = true;
                }
                togglePopUP(Screens.LEAVE_TABLE, true);


                break;
            case BUTTON_EVENT.OFF_HOMESCREEN:

                // Resumes audio only if HOME paused it, then closes the leave prompt.
                if (tempMusic == 1)
                {
                    AudioListener.pause = false;
                    tempMusic = 0;
                }
                SoundController.Instance.PlayClickSound();
                togglePopUP(Screens.LEAVE_TABLE, false);
                break;
            case BUTTON_EVENT.GOTO_MENU:

                // Shows an interstitial when the ad integration exists, then shows loading, sends
                // the leave request and starts the 5-second fallback that leaves even without a
                // reply.
                if (IronSourceIntegration.SharedInstance)
                {
                    IronSourceIntegration.SharedInstance.ShowInterstitialButtonClicked();
                }

                togglePopUP(Screens.LOADING, true);
                SocketController.instance.SendLeaveTableRequest();
                ToggleTimerForLeaveResponse(true, false);
                break;

            case BUTTON_EVENT.GOTO_SETTING:
                SoundController.Instance.PlayClickSound();
                togglePopUP(Screens.SETTING, true);

                break;
            case BUTTON_EVENT.OFF_SETTING:

                SoundController.Instance.PlayClickSound();
                togglePopUP(Screens.SETTING, false);
                break;
            case BUTTON_EVENT.OFF_PROFILE:
                if (tempMusic == 1)
                {
                    AudioListener.pause = false;
                    tempMusic = 0;
                }
                SoundController.Instance.PlayClickSound();


                togglePopUP(Screens.PROFILE, false);
                break;
            case BUTTON_EVENT.ON_PROFILE:
                SoundController.Instance.PlayClickSound();
                // Opens the profile popup with the local user's name, id, chip count and picture.
                if (!AudioListener.pause)
                {
                    tempMusic = 1;
                    AudioListener.pause = true;
                }

                togglePopUP(Screens.PROFILE, true);

                ShowOpponanatDetails(GameManeger.SharedInstance.UserName, GameManeger.SharedInstance.USER_ID.ToString(), NumbersColliderScript.instance.availableChips.ToString(), GameManeger.SharedInstance.ProflePic_InProfile);
                break;
            case BUTTON_EVENT.ON_STORE:
                SoundController.Instance.PlayClickSound();
                togglePopUP(Screens.STORE, true);

                break;
            case BUTTON_EVENT.OFF_STORE:

                SoundController.Instance.PlayClickSound();
                togglePopUP(Screens.STORE, false);
                break;
            case BUTTON_EVENT.ON_SPINWHEEL:

                SoundController.Instance.PlayClickSound();
                // This case opens only the loading screen while WebServices fetches the wheel
                // values.
                togglePopUP(Screens.LOADING, true);
                WebServices.instance.GetAllSpinWheelValue();

                break;
            case BUTTON_EVENT.OFF_SPINWHEEL:

                // Closing is ignored while the wheel spins.
                if (!SpinWheel.Instance.spinning)
                {
                    SoundController.Instance.PlayClickSound();
                    togglePopUP(Screens.SPINWHEEL, false);
                }
                break;
            case BUTTON_EVENT.TAKESCREENSHOTANDSHARE:
                // These cases act only when Timer.EndTimer returns true.
                if (!Timer.instance.EndTimer())
                    return;

                SoundController.Instance.PlayClickSound();
                if (!AudioListener.pause)
                {
                    // Audio paused here is resumed when the share popup closes through
                    // OFF_SHAREWITHSCRENSHOT, SHARE_SHAREWITHSCRENSHOT or the back button.
                    tempMusic = 1;
                    AudioListener.pause = true;
                }
                TakeScreenshot();
                break;
            // The three ad cases differ only in the CheckRewardComesFrom value set before the
            // video: 2 here, 1 for the spin wheel, 3 for the store.
            case BUTTON_EVENT.WATCHADS_GAMEPLAY:
                if (!Timer.instance.EndTimer())
                    return;

                SoundController.Instance.PlayClickSound();
                ShowAdsInGamePlay();
                break;
            case BUTTON_EVENT.WATCHADS_SPINWHEEL:
                if (!Timer.instance.EndTimer())
                    return;

                SoundController.Instance.PlayClickSound();
                CallSpinWheelAds_GamePlay();
                break;
            case BUTTON_EVENT.WATCHADS_STORE:
                if (!Timer.instance.EndTimer())
                    return;

                SoundController.Instance.PlayClickSound();
                CallAds_Store();
                break;

            case BUTTON_EVENT.OFF_SHAREWITHSCRENSHOT:
                if (tempMusic == 1)
                {
                    AudioListener.pause = false;
                    tempMusic = 0;
                }
                SoundController.Instance.PlayClickSound();

                togglePopUP(Screens.SHAREWITHSCRENSHOT, false);
                break;

            case BUTTON_EVENT.SHARE_SHAREWITHSCRENSHOT:
                // The share popup closes, and the audio paused for the screenshot plays again,
                // before the timer check, so both happen even when the share itself is refused.
                togglePopUP(Screens.SHAREWITHSCRENSHOT, false);
                if (tempMusic == 1)
                {
                    AudioListener.pause = false;
                    tempMusic = 0;
                }
                if (!Timer.instance.EndTimer())
                    return;
                // Flips 0 to 1 once and persists it under "CallFirsttimeShare", so it stays 1
                // across launches.
                if (GameManeger.SharedInstance.CallFirsttimeShare == 0)
                {
                    GameManeger.SharedInstance.CallFirsttimeShare = 1;
                    PlayerPrefs.SetInt("CallFirsttimeShare", GameManeger.SharedInstance.CallFirsttimeShare);
                }



                SoundController.Instance.PlayClickSound();
                CallShareButton();
                break;

            case BUTTON_EVENT.TOGGLE_OPPONENT_CHIPS:
                SoundController.Instance.PlayClickSound();
                // Ignored while the remove-chip mode is active; otherwise passes the negation of
                // the static visibility flag.
                if (!NumbersColliderScript.instance.IsChipsRemoveOptionActive())
                    NumbersColliderScript.instance.toggleChips(!NumbersColliderScript.isShowOtherPlayersChips);
                break;

            case BUTTON_EVENT.DOUBLE_UP:
                if (Timer.instance.IsAnimationTimeEnded())
                {
                    return;
                }
                SoundController.Instance.PlayClickSound();


                // Doubling and undo both require that the final bet is not yet sent and the
                // remove-chip mode is off.
                if (!NumbersColliderScript.instance.IsFinalBetSent() && !NumbersColliderScript.instance.IsChipsRemoveOptionActive())
                {
                    NumbersColliderScript.instance.DoubleBet();
                }

                break;

            case BUTTON_EVENT.UNDO:
                if (Timer.instance.IsAnimationTimeEnded())
                {
                    return;
                }
                SoundController.Instance.PlayClickSound();
                if (!NumbersColliderScript.instance.IsFinalBetSent() && !NumbersColliderScript.instance.IsChipsRemoveOptionActive())
                    NumbersColliderScript.instance.Undo();
                break;
            default:
                break;

        }
    }


    /// <summary>
    /// number is passed unchanged to the purchase call; nothing happens when InAppIntegration is
    /// absent.
    /// </summary>
    public void CallInapp_purchase( int number)
    {//call for buy coins 
        if (InAppIntegration.SharedInstance)
        {
            InAppIntegration.SharedInstance.PurchaseProduct(number);
        }
    }

    //some button we will disable when new bet made
    public void DisablePreviousButton()
    {
        // Runs its body only once per round; later calls find isPreviousBet already true.
        if (!isPreviousBet)
        {
            isPreviousBet = true;
            previousButtonImage.sprite = previousButtonDisableSprite;
   
        }
    }
    public void DisableCancelBetOption()
    {
        // Resets only this class's button state and flag; NumbersColliderScript's remove option is
        // not toggled here.
        cancelSpecificButtonImage.sprite = cancelSpecificButtonNormalSprite;
        isCancelSpecificBet = false;
   
    }


    public void ChangeEyeButtonSprite(bool isShow)
    {
        if (isShow)
        {
            activeEyeButton.SetActive(true);
            deactiveEyebutton.SetActive(false);


        }
        else
        {
            activeEyeButton.SetActive(false);
            deactiveEyebutton.SetActive(true);

        }
    }


    /// <summary>
    /// Restores both bet buttons to their normal sprites, clears their flags and shows the active
    /// eye button.
    /// </summary>
    public void ResetData()
    {
        isCancelSpecificBet = isPreviousBet = false;

        cancelSpecificButtonImage.sprite = cancelSpecificButtonNormalSprite;
        previousButtonImage.sprite = previousButtonNormalSprite;

        ChangeEyeButtonSprite(true);
    }

    public void LocalHistory(string winNumber)
    {
        // Local History Save
        if (Time.realtimeSinceStartup - previousHistorySaveTime > 40)
        {
            previousHistorySaveTime = Time.realtimeSinceStartup;
            // Prepends, so newest comes first; when winNumberHistory is still null the
            // concatenation treats it as empty, giving e.g. "#7".
            winNumberHistory = ("#" + winNumber) + winNumberHistory;
            PlayerPrefs.SetString("Online_WinNumber", winNumberHistory);
        }
        else
        {
            Debug.LogError("Avoiding duplicate history number  =  " + winNumber);
        }

    }

    // showLocal History
    public void ShowLocalHistory()
    {
        // Destroy takes effect at the end of the frame, so childCount and the indices stay stable
        // while the loop runs.
        if (historyPanelParantPrefab_2D.transform.childCount > 0)
        {
            for (int i = 0; i < historyPanelParantPrefab_2D.transform.childCount; i++)
            {
                Destroy(historyPanelParantPrefab_2D.transform.GetChild(i).gameObject);
            }
        }

        winNumberHistory = PlayerPrefs.GetString("Online_WinNumber");
        Debug.Log("temp Num = " + winNumberHistory);
        // Shorter than 2 characters means the string holds no "#n" entry, so nothing is built.
        if (winNumberHistory.Length < 2)
        {
            return;
        }
        // e.g. "#17#5#00" splits to ["", "17", "5", "00"]; the loop runs from the last index down
        // to 1, creating "00", "5", "17" and skipping the empty element 0.
        histotyNumbers = winNumberHistory.Split('#');
        Debug.LogError("value = " + winNumberHistory);
        Debug.LogError("histotyNumbers = " + histotyNumbers);
        for (int i = histotyNumbers.Length - 1; i > 0; i--)
        {
            Debug.LogError("under in for loop1 = " + i);
            GameObject historyEntry = Instantiate(historyPanelPrefab_2D, Vector3.one, Quaternion.identity);
            historyEntry.transform.parent = historyPanelParantPrefab_2D.transform;
            // Assigning transform.parent keeps world scale, so local scale is reset to 1 after
            // reparenting.
            historyEntry.GetComponent<RectTransform>().localScale = new Vector3(1, 1, 1);


            // Strings in this list fill RedText in red, the next list fills BlackText in white,
            // and "0" or "00" fill GreenText in green; any other string leaves all three texts
            // untouched.
            if (histotyNumbers[i] == "1" ||
                histotyNumbers[i] == "3" ||
                histotyNumbers[i] == "5" ||
                histotyNumbers[i] == "7" ||
                histotyNumbers[i] == "9" ||
                histotyNumbers[i] == "12" ||
                histotyNumbers[i] == "14" ||
                histotyNumbers[i] == "18" ||
                histotyNumbers[i] == "16" ||
                histotyNumbers[i] == "19" ||
                histotyNumbers[i] == "21" ||
                histotyNumbers[i] == "23" ||
                histotyNumbers[i] == "25" ||
                histotyNumbers[i] == "27" ||
                histotyNumbers[i] == "30" ||
                histotyNumbers[i] == "32" ||
                histotyNumbers[i] == "34" ||
                histotyNumbers[i] == "36")
            {
                historyEntry.transform.Find("RedText").gameObject.transform.GetComponent<Text>().text = histotyNumbers[i];
                historyEntry.transform.Find("RedText").gameObject.transform.GetComponent<Text>().color = Color.red;

            }

            if (histotyNumbers[i] == "2" ||
                histotyNumbers[i] == "4" ||
                histotyNumbers[i] == "6" ||
                histotyNumbers[i] == "8" ||
                histotyNumbers[i] == "10" ||
                histotyNumbers[i] == "11" ||
                histotyNumbers[i] == "15" ||
                histotyNumbers[i] == "13" ||
                histotyNumbers[i] == "17" ||
                histotyNumbers[i] == "20" ||
                histotyNumbers[i] == "22" ||
                histotyNumbers[i] == "24" ||
                histotyNumbers[i] == "26" ||
                histotyNumbers[i] == "28" ||
                histotyNumbers[i] == "29" ||
                histotyNumbers[i] == "31" ||
                histotyNumbers[i] == "33" ||
                histotyNumbers[i] == "35")
            {
                historyEntry.transform.Find("BlackText").gameObject.transform.GetComponent<Text>().text = histotyNumbers[i];
                historyEntry.transform.Find("BlackText").gameObject.transform.GetComponent<Text>().color = Color.white;

            }
            if (histotyNumbers[i] == "0" || histotyNumbers[i] == "00")
            {
                historyEntry.transform.Find("GreenText").gameObject.transform.GetComponent<Text>().text = histotyNumbers[i];
                historyEntry.transform.Find("GreenText").gameObject.transform.GetComponent<Text>().color = Color.green;

            }


        }
    }

    public void TakeScreenshot()
    {
        // The share popup opens even when the native integration is absent.
        if (NativeFunctionalityIntegration.SharedInstance)
        {
            NativeFunctionalityIntegration.SharedInstance.TakeScreenShot();
        }
        togglePopUP(Screens.SHAREWITHSCRENSHOT, true);
    }

    //Called when user want to show in game addsin gameplay
    public void ShowAdsInGamePlay()
    {
        // Each ad method does nothing when the ad integration is absent.
        if (IronSourceIntegration.SharedInstance)
        {
            IronSourceIntegration.SharedInstance.CheckRewardComesFrom = 2;
            IronSourceIntegration.SharedInstance.ShowRewardedVideoButtonClicked();
        }
    }

    //Called when user want to show videos from Spin wheel
    public void CallSpinWheelAds_GamePlay()
    {
        if (IronSourceIntegration.SharedInstance)
        {
            IronSourceIntegration.SharedInstance.CheckRewardComesFrom = 1;
            IronSourceIntegration.SharedInstance.ShowRewardedVideoButtonClicked();
        }
    }

    //Called when user want to show ads from store
    public void CallAds_Store()
    {
        if (IronSourceIntegration.SharedInstance)
        {
            IronSourceIntegration.SharedInstance.CheckRewardComesFrom = 3;
            IronSourceIntegration.SharedInstance.ShowRewardedVideoButtonClicked();
        }
    }
    IEnumerator WaitForOffShareBeroreImage_Online()
    {
        yield return new WaitForSeconds(2f);
        StopCoroutine("WaitForOffShareBeroreImage_Online");
    }
    //call InGame Share
    void CallShareButton()
    {
        // The click sound plays here as well as in the SHARE_SHAREWITHSCRENSHOT case, so a share
        // plays it twice.
        if (NativeFunctionalityIntegration.SharedInstance)
        {
            NativeFunctionalityIntegration.SharedInstance.CallGamePlayShareButton();
        }
        SoundController.Instance.PlayClickSound();
    }
    //Profile Showing Panel 
    public void ShowOpponanatDetails(string PlayerName, string PlayerId, string PlayerChips, Sprite PlayerPic)
    {
        // Dashes are removed before display; e.g. "ab-12" shows as "ab12".
        PlayerId = PlayerId.Replace("-", string.Empty);
        Opponanat_PlayerId.text = PlayerId;
        Opponanat_PlayerName.text = PlayerName;
        Opponanat_PlayerAvailebleChips.text = PlayerChips;
        Opponanat_ProfilePic.sprite = PlayerPic;

        togglePopUP(Screens.PROFILE, true);
    }

    //Off Bottom Pannel deactivate GameObject 
    public void OffBottumnPannal()
    {
        // The path is relative to this object, so the "In_Game/BOTTOM" child must exist under it.
        this.transform.Find("In_Game/BOTTOM").gameObject.SetActive(false);

    }

    //On Bottom Pannel Active GameObject
    public void OnBottumnPannal()
    {
        this.transform.Find("In_Game/BOTTOM").gameObject.SetActive(true);
    }

    //comeIn Win number Bar
    public void ComeInWinNumberBar_InGame()
    {
        // The in-animation plays only while its flag is false, and the out-animation is scheduled
        // 2 seconds later.
        if (is_InSide_AniPlayid) return;
        ShowNumberAnim.Play("WinBar_Inside");
        is_InSide_AniPlayid = true;
        Invoke("ComeOutWinNumberBar", 2);
    }
    // Comeout Win NumberBar
    public void ComeOutWinNumberBar()
    {
        // Plays only while is_OutSide_AniPlayid is false.
        if (is_OutSide_AniPlayid) return;
        ShowNumberAnim.Play("WinBar_Outside");
        is_OutSide_AniPlayid = true;
    }
    // showing taking  Winning L.E.D number and call animation number
    public void Show_WinNumber(string selectNumber)
    {
        // "00" would parse to 0, so it is matched as a string to keep both digits; a non-numeric
        // string shows "0".
        int.TryParse(selectNumber, out getNumber_local);
        if (selectNumber == "00")
        {
            //show Win Number
            show_WinNumber.text = "00";
        }
        else
        {
            show_WinNumber.text = getNumber_local.ToString();

        }
        // The raw string, not the parsed number, is passed to the sound call.
        SoundController.Instance.WinNumberDeclear_Sound(selectNumber);
        ComeInWinNumberBar_InGame();
    }
    public void getNearbyWinNumber(string index_1, string index_2, string index_Center, string index_3, string index_4)
    {
        // index_1 and index_4 fill the outer slots, index_2 and index_3 the inner ones, and
        // index_Center the middle.
        show_WinNumbersUper2.text = index_1;
        show_WinNumbersUper.text = index_2;
        show_WinNumberSmall.text = index_Center;
        show_WinNumbersLower.text = index_3;
        show_WinNumbersLower2.text = index_4;
    }
    ///Setting Pennal   
    //Automatic changing Sound bar 

    public void AdjustSound(float value)
    {
        // Applies the value to every source from index 1 up, matching SetAllSoundDetails, and
        // persists it under "SoundVolume".
        GameManeger.SharedInstance.soundVolume = value;
        for (int i = 1; i < SoundController.Instance.AllSound.Length; i++)
        {
            SoundController.Instance.AllSound[i].volume = GameManeger.SharedInstance.soundVolume;
        }
        PlayerPrefs.SetFloat("SoundVolume", GameManeger.SharedInstance.soundVolume);
    }
    //Automatic changing Music bar 
    public void AdjustMusic(float value)
    {
        // Music is source 0 only, persisted under "musicVolume"; keys are case-sensitive and
        // differ in style from the sound key.
        GameManeger.SharedInstance.musicVolume = value;
        SoundController.Instance.AllSound[0].volume = value;
        PlayerPrefs.SetFloat("musicVolume", value);
    }

    /// <summary>
    /// Has an empty body, so calling it changes no screen.
    /// </summary>
    public void HideAllEndScreens()
    {
    }

    public bool IsSpinWheelActive()
    {
        // Returns false regardless of the spin wheel popup's state.
        return false;
    }

    //Condition implement for Leaving 
    public void ToggleTimerForLeaveResponse(bool isStart, bool isResponseFound)
    {
        // Any pending timeout is cancelled first, so at most one is pending; (true, _) starts the
        // 5 s wait, (false, true) leaves at once and (false, false) only cancels.
        if (IsInvoking("OnLeaveTableResponseFound"))
            CancelInvoke("OnLeaveTableResponseFound");

        if (isStart)
            Invoke("OnLeaveTableResponseFound", 5);
        else if(isResponseFound)
            OnLeaveTableResponseFound();

    }

    //some condition after succesfully leaving the table from server sending back after 5 sec
    public void OnLeaveTableResponseFound()
    {
        // Resumes audio only if this class paused it, so audio is not left paused across the scene
        // change.
        if (tempMusic == 1)
        {
            AudioListener.pause = false;
            tempMusic = 0;

        }
        SoundController.Instance.PlayClickSound();
        togglePopUP(Screens.LOADING, true);
        // LoadScene completes in the next frame, so the resets below still run on this object
        // first.
        SceneManager.LoadScene("MainMenu");
        SocketController.instance.ResetConnection();
        OnlinePlayersManager.instance.ResetData();

        SoundController.Instance.Stop_AllSoundWhenLoading();


    }

    //return the tarsnform of players paretn transform
    public Transform GetOnlinePlayersParentTransform()
    {
        // Same Transform as GetPlayerParentTransform.
        return PlayersParentTransform;
    }

    //Lock Screen whenever required while game is gon'
    //Ex: game is gon and we want to show loading or some other screen which
    //may contradict to the current state of game , so we can lock it to avoid bug

    public void AddScreenLock(Screens screenType, float lockDuration)
    {
        // The lock lasts lockDuration seconds; the screen is shown while it is held and hidden
        // when it ends.
        StartCoroutine(WaitAndRemoveScreenLock(screenType, lockDuration));
    }

    IEnumerator WaitAndRemoveScreenLock(Screens screenType, float lockDuration)
    {
        // The screen is shown before locking because a locked screen cannot be toggled, and later
        // the lock is removed before hiding for the same reason.
        togglePopUP(screenType, true);
        AddScreenLock(screenType);
        yield return new WaitForSeconds(lockDuration);
        // RemoveScreenLock drops every entry for the screen, so with overlapping locks the first
        // one to expire unlocks and hides it while the other is still waiting.
        RemoveScreenLock(screenType);
        togglePopUP(screenType, false);

    }
    void AddScreenLock(Screens screenType)
    {
        // Skips duplicates, so each screen appears at most once in the list.
        if (!IsScreenLock(screenType))
        {
            lockedScreens.Add(screenType);
        }
    }

    public void RemoveScreenLock(Screens screenType)
    {
        // Removes every matching entry; i-- keeps the loop on the element that shifted into the
        // removed slot.
        for (int i = 0; i < lockedScreens.Count; i++)
        {
            if(lockedScreens[i] == screenType)
            {
                lockedScreens.RemoveAt(i);
                i--;
            }
        }
    }

    bool IsScreenLock(Screens screenType)
    {
        // A linear scan of the list, which holds at most one entry per Screens value.
        for (int i = 0; i < lockedScreens.Count; i++)
        {
            if (lockedScreens[i] == screenType)
            {
                return true;
            }
        }
        return false;
    }
}
