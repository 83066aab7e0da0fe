/*
 * Turns touches on a betting table into chip objects and keeps the shared UiManager's bet
 * bookkeeping in step. Update starts GetChipPlace on a 0.15 s repeat when a touch begins and
 * cancels it on release, so a held finger keeps adding chips. GetChipPlace raycasts from the
 * touch, dispatches on the hit collider's tag to a UiManager method and hands the collider to
 * GetAndSelectChip. That method checks balance and table maximum, spawns or tops up the chip under
 * the collider, records an undo entry and restarts a countdown that later calls
 * UiManager.ToptoBottom. While bets are unconfirmed and isCheck is off, a tap on a filled place
 * removes its chips and their undo entries.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

/// <summary>
/// Other code reaches this component through the static NumberIns. Besides its own fields, all the
/// state it reads or writes lives on UiManager.SharedInstance, GameManeger.SharedInstance,
/// GameState.Instance and WebServices.instance, so those must exist before Start and the first
/// Update run.
/// </summary>
public class NumberSelectOnBoard : MonoBehaviour
{

    /// <summary>
    /// Set in Awake; if several instances exist, the one whose Awake ran last is the one stored
    /// here.
    /// </summary>
    public static NumberSelectOnBoard NumberIns;



    /// <summary>
    /// GetAndSelectChip picks one of these prefabs by the exact denomination string in
    /// getSelectChipUi, from "1" through "5000". Each spawned copy is renamed to that string and
    /// parented under the hit place. GetAndSelectChip reads the stake from child index 1 of a
    /// placed chip, so each prefab needs a TextMesh on its second child.
    /// </summary>
    public GameObject Chip_1;
    public GameObject Chip_5;
    public GameObject Chip_10;
    public GameObject Chip_25;
    public GameObject Chip_50;
    public GameObject Chip_100;
    public GameObject Chip_250;
    public GameObject Chip_500;
    public GameObject Chip_1000;
    public GameObject Chip_2000;
    public GameObject Chip_5000;

    public GameObject SelectedEffect;

    /// <summary>
    /// Exclusive upper bound of the placement window: a chip is placed only while UiManager.counter
    /// is below 90 and above limitForChipPlace_End.
    /// </summary>
    private float limitForChipPlace = 90.0f;
    /// <summary>
    /// Written into UiManager.counter on every placement attempt in single-player state. 60 lies
    /// inside the window (0, 90), so single-player placement is not blocked by the counter. Because
    /// 60 is above 5, it also sends the touch down the table-raising path whenever the table is not
    /// at its top position.
    /// </summary>
    private float limitForChipPlace_OfflinePlayer = 60.0f;
    /// <summary>
    /// Exclusive lower bound of the placement window. It is private and nothing in this class
    /// assigns it, so it keeps the float default of 0, and a counter of exactly 0 blocks placement.
    /// </summary>
    private float limitForChipPlace_End;

    bool isinstainsiateChip;

    /// <summary>
    /// Used only by GetChipPlace_1, which builds its ray from the mouse position; GetChipPlace
    /// declares locals with the same names and leaves these fields untouched.
    /// </summary>
    Ray ray;
    RaycastHit hit;

    /// <summary>
    /// Numeric copy of getSelectChipUi, set together with it in SelectChipForPlace;
    /// GetAndSelectChip adds it to the existing stake when testing the table maximum.
    /// </summary>
    int getSelectChipUiInt = 0;

    /// <summary>
    /// True while the countdown in DecreasetimeForTableGotoBack is live. GetAndSelectChip clears it
    /// on entry, so a placement refused for low balance or the maximum leaves the countdown
    /// stopped.
    /// </summary>
    public bool TimerForTableGotoBack_flag = false;
    /// <summary>
    /// Seconds left on that countdown, reset to 7 whenever it is restarted;
    /// DecreasetimeForTableGotoBack calls UiManager.ToptoBottom on the tick that finds the value 2.
    /// </summary>
    public int TimerForTableGotoBack = 7;

    /// <summary>
    /// Written by GetChipPlace from the name of the hit collider's parent on each hit that passes
    /// the raycast and confirm checks.
    /// </summary>
    string SelectedNumberObject;
    /// <summary>
    /// Written by GetChipPlace with the hit collider's transform at the same point as
    /// SelectedNumberObject, and overwritten on every such hit.
    /// </summary>
    Transform hitedTransform;
    int allCoinValue;
    public bool isfirsttimeClickonBoard;
    [HideInInspector]
    public GameObject insta_ball;
    GameObject insta_selectedEffect;
    // get a chip from chip for user

    public string getSelectChipUi;

    // for doubble bet and rebet bets
    public List<GameObject> allChips = new List<GameObject>();
    /// <summary>
    /// Parallel to allChips; ResetAllChips clears both in the same step, so their index pairs stay
    /// aligned.
    /// </summary>
    public List<string> allChips_name = new List<string>();

    // use for the doubble bet
    public List<GameObject> allChipsForDoubbleBet = new List<GameObject>();
    /// <summary>
    /// Parallel to allChipsForDoubbleBet; DouubleBet_resetList clears both together so index pairs
    /// stay aligned.
    /// </summary>
    public List<string> allChips_nameForDoubbleBet = new List<string>();

    int touchCountOnBoardOne;
    int touchCountOnBoardFive;
    int touchCountOnBoardTen;
    int touchCountOnBoardTwentyFive;
    int touchCountOnBoardFifty;
    int undoCount;



    /// <summary>
    /// Registering the singleton in Awake lets other scripts use it in their Start, because Unity
    /// runs Awake on the objects in a loaded scene before it runs any Start.
    /// </summary>
    void Awake()
    {
        NumberIns = this;
    }

    void Start()
    {
        // Reads the bet limits from WebServices once. If the returned criteria or its SinglePlayer
        // entry is null, the member access throws and the two limits below keep whatever values
        // they already had.
        ChipsCriterias chipsCriterias = WebServices.instance.GetChipsCriterias();
        // The int cast drops any fractional part, so a limit of 99.9 would become 99. This class
        // never reads the minimum; only the maximum is used, in GetAndSelectChip.
        GameManeger.SharedInstance.chipsAllow_Minimum = (int)chipsCriterias.SinglePlayer.MIN_BET;
        // Upper bound for the stake on one place: GetAndSelectChip refuses a chip whose addition
        // would push the place's label above this value.
        GameManeger.SharedInstance.chipsAllow_Maximum = (int)chipsCriterias.SinglePlayer.MAX_BET;
    }


    /// <summary>
    /// Highlight objects whose MeshRenderer Update turns off when a touch ends or is cancelled.
    /// Every entry needs a MeshRenderer, because GetComponent returns null otherwise and the
    /// release loop throws.
    /// </summary>
    public GameObject[] SelectedEffectObj;
    /// <summary>
    /// Runs removal first, then touch handling. The touch branch only runs while the pending total
    /// does not exceed the user's points. With an over-budget total, both new touches and releases
    /// are ignored here, including the release cleanup further down.
    /// </summary>
    void Update()
    {

        // Removal taps are honoured only before the bet is confirmed; Remove_Specific_PlacedChips
        // adds its own mode and overlay checks on top of this one.
        if (!UiManager.SharedInstance.isConfirmBet)
        {
            Remove_Specific_PlacedChips();
        }


        // Example: with 500 points and a pending total of 500, touches are still handled; at a
        // total of 505 they are not.
        if (UiManager.SharedInstance.totalBettingAmount <= UiManager.SharedInstance.Userpoints)
        {
            // Input.GetTouch(0) throws when there are no touches, so this early return guards it.
            // It also means mouse-only input never reaches the placement path in this method.
            if (Input.touchCount == 0)
            {
                return;
            }

            // Only the first touch is considered; other fingers do not start placements of their
            // own.
            Touch touch = Input.GetTouch(0);
            // The repeat starts at once (delay 0) and then runs every 0.15 s, about six to seven
            // placement attempts per second for as long as the finger stays down.
            if (touch.phase == TouchPhase.Began)
            {
                // While the tutorial panel is active in the hierarchy, no repeat is started, so
                // taps during the tutorial place nothing through this path.
                if (!UiManager.SharedInstance.Tutorial_Panal.activeInHierarchy)
                {
                    // The method is named as a string, so renaming GetChipPlace requires changing
                    // this string and both CancelInvoke calls that stop it.
                    InvokeRepeating("GetChipPlace", 0, 0.15f);
                }
            }
			// On release, or when the system cancels the touch, every highlight on the board is
			// switched off and the repeat placement stops. Without the CancelInvoke, chips would keep
			// being added after the touch is over.
			if( touch.phase == TouchPhase.Ended || touch.phase == TouchPhase.Canceled)
           {
		// The array is filled in the inspector; its length decides how many highlights are
		// switched off on release.
		for( int i=0 ; i < SelectedEffectObj.Length ; i++)
		{
			
			SelectedEffectObj[i].GetComponent<MeshRenderer> ().enabled = false;

		}	
		
		// Every child of selectionCollider_3 also needs a MeshRenderer; they are switched off by
		// index in the same release step.
		for (int i = 0; i < UiManager.SharedInstance.selectionCollider_3.childCount; i++)
		{
			UiManager.SharedInstance.selectionCollider_3.GetChild(i).GetComponent<MeshRenderer>().enabled = false;

		}

                CancelInvoke("GetChipPlace");

            }
        }
        
    }
    /// <summary>
    /// Called with a denomination string. The string must match a case label in GetAndSelectChip
    /// exactly, so "025" parses to 25 here but spawns no chip later.
    /// </summary>
    public void SelectChipForPlace(string getSelectChip)
    {
        getSelectChipUi = getSelectChip;
        // getSelectChipUi is assigned first. If int.Parse throws FormatException here, the string
        // already holds the new value while getSelectChipUiInt keeps the previous one.
        getSelectChipUiInt = int.Parse(getSelectChipUi);
    }

    /// <summary>
    /// Starts the countdown from scratch. Cancelling first keeps a second repeating invoke from
    /// running beside an existing one, which would decrement twice per second.
    /// </summary>
    public void StatCorutineForDownpos()
    {
        CancelInvoke("DecreasetimeForTableGotoBack");
        TimerForTableGotoBack_flag = true;
        TimerForTableGotoBack = 7;
        // First tick after 1 s, then one every second. Trace: the values 7, 6, 5, 4 and 3 are
        // decremented at 1–5 s. ToptoBottom fires at the 6 s tick, which finds 2. The 7 s tick
        // takes the value to 0, and the 8 s tick stops the invoke.
        InvokeRepeating("DecreasetimeForTableGotoBack", 1, 1);
    }
    /// <summary>
    /// Called once a second by InvokeRepeating. It only counts while the flag is set, so clearing
    /// TimerForTableGotoBack_flag elsewhere makes the next tick stop the repeat instead of
    /// decrementing.
    /// </summary>
    public void DecreasetimeForTableGotoBack()
    {
        if (TimerForTableGotoBack >= 1 && TimerForTableGotoBack_flag)
        {
            // ToptoBottom fires on the tick that finds 2, not at 0, so the table moves two ticks
            // before the countdown ends; a placement in between restarts the count and postpones
            // it.
            if (TimerForTableGotoBack == 2)
            {
                UiManager.SharedInstance.ToptoBottom();
            }
            TimerForTableGotoBack--;

        }
        else
        {
            // Reached when the value is 0 or the flag has been cleared; both the flag and the
            // repeating invoke are switched off.
            TimerForTableGotoBack_flag = false;
            CancelInvoke("DecreasetimeForTableGotoBack");
        }
    }

    /// <summary>
    /// Mouse-position version of GetChipPlace with the same tag dispatch. Here the raycast and the
    /// isConfirmBet test sit inside the overlay condition, the single-player counter is set only
    /// after a hit, and hitedTransform and SelectedNumberObject are not updated.
    /// </summary>
    void GetChipPlace_1()
    {

        // Camera.main finds the camera tagged MainCamera; if there is none it returns null and
        // this line throws.
        ray = Camera.main.ScreenPointToRay(Input.mousePosition);// conver axis from 2d to 3d
        hit = new RaycastHit();

        // Placement is blocked while any listed overlay is shown. The first eight use activeSelf,
        // so a panel that is set active but sits under an inactive parent still blocks.
        // newLoadingScreen uses activeInHierarchy.
        if (!UiManager.SharedInstance.SpinWheelScreen.activeSelf &&
            !UiManager.SharedInstance.StoreScreen.activeSelf &&
            !UiManager.SharedInstance.ProfilePannal.activeSelf &&
            !UiManager.SharedInstance.loadingPannal.activeSelf &&
            !UiManager.SharedInstance.ShowMessageScreen.activeSelf &&
            !UiManager.SharedInstance.ShareScrenshotScren.activeSelf &&
            !UiManager.SharedInstance.ShowHomeMenuMessage.activeSelf &&
            !UiManager.SharedInstance.SettingMenuPannal.activeSelf &&
            !UiManager.SharedInstance.newLoadingScreen.activeInHierarchy &&
            Physics.Raycast(ray, out hit) && UiManager.SharedInstance.isConfirmBet == false)
        {
            if (GameState.Instance.CURRENT_STATE == GStates.SINGLE_PLAYER)
            {
                // In single-player state the counter is forced to 60 on every attempt, which keeps
                // it inside the placement window.
                UiManager.SharedInstance.counter = limitForChipPlace_OfflinePlayer;
            }

            // With the table not at its top position and the counter above 5, the touch only
            // raises the table and places nothing on this call. Placement resumes once UiManager
            // reports isTopPos.
            if (UiManager.SharedInstance.counter > 5 && UiManager.SharedInstance.isTopPos == false)
            {

                UiManager.SharedInstance.BottomtoTop();

                return;
            }
            // The tag decides the bet type; a collider whose tag matches none of the cases below
            // gets no chip and no UiManager call.
            string TouchedObjectTag = hit.collider.gameObject.tag;

            // When the table is not at the top and the counter is 5 or less, this test fails and
            // the hit is ignored entirely.
            if (UiManager.SharedInstance.isTopPos)// for top position
            {
                switch (TouchedObjectTag)
                {
                    // A BlockSelection hit places the chip first and only then reports the
                    // collider name to GetSelectionName; the if-chain below has no branch for this
                    // tag.
                    case "BlockSelection":
                        // Window example: a counter of 45 passes (0 < 45 < 90); a counter of 90 or
                        // 0 fails and the touch is ignored.
                        if (UiManager.SharedInstance.counter > limitForChipPlace_End && UiManager.SharedInstance.counter < limitForChipPlace)
                        {
                            GetAndSelectChip(hit.collider.gameObject);

                            UiManager.SharedInstance.GetSelectionName(hit.collider.gameObject.name);
                        }
                        break;
                }
                // ChipPlace hits switch on their own MeshRenderer before placement. The release
                // code in Update clears only SelectedEffectObj and the children of
                // selectionCollider_3, so this renderer goes off on release only if it is one of
                // those.
                if (hit.collider.gameObject.tag == "ChipPlace")// Chip palce
                {
                    if (UiManager.SharedInstance.counter > limitForChipPlace_End && UiManager.SharedInstance.counter < limitForChipPlace)
                    {
                        hit.collider.gameObject.GetComponent<MeshRenderer>().enabled = true;
                        GetAndSelectChip(hit.collider.gameObject);
                    }
                }
                else if (hit.collider.gameObject.tag == "Red")
                {
                    if (UiManager.SharedInstance.counter > limitForChipPlace_End && UiManager.SharedInstance.counter < limitForChipPlace)
                    {
                        // Colour, column, parity, half and dozen bets call a UiManager method with
                        // no arguments; the range tags further down pass the collider's name
                        // instead.
                        UiManager.SharedInstance.RedClick();
                        GetAndSelectChip(hit.collider.gameObject);
                    }
                }
                else if (hit.collider.gameObject.tag == "Black")
                {
                    if (UiManager.SharedInstance.counter > limitForChipPlace_End && UiManager.SharedInstance.counter < limitForChipPlace)
                    {
                        UiManager.SharedInstance.BlackClick();
                        GetAndSelectChip(hit.collider.gameObject);
                    }
                }
                else if (hit.collider.gameObject.tag == "2TO1")
                {
                    if (UiManager.SharedInstance.counter > limitForChipPlace_End && UiManager.SharedInstance.counter < limitForChipPlace)
                    {
                        UiManager.SharedInstance.TwoToOne();
                        GetAndSelectChip(hit.collider.gameObject);

                    }
                }
                else if (hit.collider.gameObject.tag == "2TO1Center")
                {
                    if (UiManager.SharedInstance.counter > limitForChipPlace_End && UiManager.SharedInstance.counter < limitForChipPlace)
                    {
                        UiManager.SharedInstance.TwoToOne_Center();
                        GetAndSelectChip(hit.collider.gameObject);

                    }
                }
                else if (hit.collider.gameObject.tag == "2TO1Bottom")
                {
                    if (UiManager.SharedInstance.counter > limitForChipPlace_End && UiManager.SharedInstance.counter < limitForChipPlace)
                    {
                        UiManager.SharedInstance.TwoToOne_Bottom();
                        GetAndSelectChip(hit.collider.gameObject);

                    }

                }
                else if (hit.collider.gameObject.tag == "Even")
                {
                    if (UiManager.SharedInstance.counter > limitForChipPlace_End && UiManager.SharedInstance.counter < limitForChipPlace)
                    {
                        UiManager.SharedInstance.Even_Click();
                        GetAndSelectChip(hit.collider.gameObject);
                    }
                }
                else if (hit.collider.gameObject.tag == "Odd")
                {
                    if (UiManager.SharedInstance.counter > limitForChipPlace_End && UiManager.SharedInstance.counter < limitForChipPlace)
                    {
                        UiManager.SharedInstance.Odd_Click();
                        GetAndSelectChip(hit.collider.gameObject);
                    }
                }
                else if (hit.collider.gameObject.tag == "OneToEighteen")// One to Eighteen Block 
                {
                    if (UiManager.SharedInstance.counter > limitForChipPlace_End && UiManager.SharedInstance.counter < limitForChipPlace)
                    {
                        UiManager.SharedInstance.One_To_Eighteen();
                        GetAndSelectChip(hit.collider.gameObject);
                    }
                }
                else if (hit.collider.gameObject.tag == "NinteenToThirtySix")// Nineteen to Thirtysix Block 
                {
                    if (UiManager.SharedInstance.counter > limitForChipPlace_End && UiManager.SharedInstance.counter < limitForChipPlace)
                    {
                        UiManager.SharedInstance.Ninteen_To_ThirtySix();
                        GetAndSelectChip(hit.collider.gameObject);

                    }

                }
                else if (hit.collider.gameObject.tag == "FirstTwelve")// first twelve Block 
                {
                    if (UiManager.SharedInstance.counter > limitForChipPlace_End && UiManager.SharedInstance.counter < limitForChipPlace)
                    {
                        UiManager.SharedInstance.First_Twelve();
                        GetAndSelectChip(hit.collider.gameObject);
                    }
                }
                else if (hit.collider.gameObject.tag == "SecondTwelve")// Second twelve Block 
                {
                    if (UiManager.SharedInstance.counter > limitForChipPlace_End && UiManager.SharedInstance.counter < limitForChipPlace)
                    {
                        UiManager.SharedInstance.Second_Twelve();
                        GetAndSelectChip(hit.collider.gameObject);
                    }
                }
                else if (hit.collider.gameObject.tag == "ThirdTwelve")// third twelve Block 
                {
                    if (UiManager.SharedInstance.counter > limitForChipPlace_End && UiManager.SharedInstance.counter < limitForChipPlace)
                    {
                        UiManager.SharedInstance.Third_Twelve();
                        GetAndSelectChip(hit.collider.gameObject);
                    }
                }

                else if (hit.collider.gameObject.tag == "1To5")// 1To5 Block 
                {
                    if (UiManager.SharedInstance.counter > limitForChipPlace_End && UiManager.SharedInstance.counter < limitForChipPlace)
                    {
                        // From here on, each range tag passes the hit object's name to its
                        // UiManager method, so those methods receive exactly the name set on the
                        // collider in the scene.
                        UiManager.SharedInstance.OneToFive(hit.collider.gameObject.name);
                        GetAndSelectChip(hit.collider.gameObject);
                    }
                }
                else if (hit.collider.gameObject.tag == "2To6")// 2To6 Block 
                {
                    if (UiManager.SharedInstance.counter > limitForChipPlace_End && UiManager.SharedInstance.counter < limitForChipPlace)
                    {
                        UiManager.SharedInstance.TwoToSix(hit.collider.gameObject.name);
                        GetAndSelectChip(hit.collider.gameObject);
                    }
                }
                else if (hit.collider.gameObject.tag == "5To9")// 5To9 Block 
                {
                    if (UiManager.SharedInstance.counter > limitForChipPlace_End && UiManager.SharedInstance.counter < limitForChipPlace)
                    {
                        UiManager.SharedInstance.FiveToNine(hit.collider.gameObject.name);
                        GetAndSelectChip(hit.collider.gameObject);
                    }
                }
                else if (hit.collider.gameObject.tag == "4To8")
                {
                    if (UiManager.SharedInstance.counter > limitForChipPlace_End && UiManager.SharedInstance.counter < limitForChipPlace)
                    {
                        UiManager.SharedInstance.FourToEight(hit.collider.gameObject.name);
                        GetAndSelectChip(hit.collider.gameObject);
                    }
                }
                else if (hit.collider.gameObject.tag == "7To11")
                {
                    if (UiManager.SharedInstance.counter > limitForChipPlace_End && UiManager.SharedInstance.counter < limitForChipPlace)
                    {
                        UiManager.SharedInstance.SevenToEleven(hit.collider.gameObject.name);
                        GetAndSelectChip(hit.collider.gameObject);
                    }
                }
                else if (hit.collider.gameObject.tag == "8To12")
                {
                    if (UiManager.SharedInstance.counter > limitForChipPlace_End && UiManager.SharedInstance.counter < limitForChipPlace)
                    {
                        UiManager.SharedInstance.EightToTwelwe(hit.collider.gameObject.name);
                        GetAndSelectChip(hit.collider.gameObject);
                    }
                }
                else if (hit.collider.gameObject.tag == "11To15")
                {
                    if (UiManager.SharedInstance.counter > limitForChipPlace_End && UiManager.SharedInstance.counter < limitForChipPlace)
                    {
                        UiManager.SharedInstance.ElevenToFifteen(hit.collider.gameObject.name);
                        GetAndSelectChip(hit.collider.gameObject);
                    }
                }
                else if (hit.collider.gameObject.tag == "10To14")
                {
                    if (UiManager.SharedInstance.counter > limitForChipPlace_End && UiManager.SharedInstance.counter < limitForChipPlace)
                    {
                        UiManager.SharedInstance.TenToFourten(hit.collider.gameObject.name);
                        GetAndSelectChip(hit.collider.gameObject);
                    }
                }
                else if (hit.collider.gameObject.tag == "13To17")
                {
                    if (UiManager.SharedInstance.counter > limitForChipPlace_End && UiManager.SharedInstance.counter < limitForChipPlace)
                    {
                        UiManager.SharedInstance.ThirteenToSeventeen(hit.collider.gameObject.name);
                        GetAndSelectChip(hit.collider.gameObject);
                    }
                }
                else if (hit.collider.gameObject.tag == "16To20")
                {
                    if (UiManager.SharedInstance.counter > limitForChipPlace_End && UiManager.SharedInstance.counter < limitForChipPlace)
                    {
                        UiManager.SharedInstance.SixteenToTwenty(hit.collider.gameObject.name);
                        GetAndSelectChip(hit.collider.gameObject);
                    }
                }
                else if (hit.collider.gameObject.tag == "19To23")
                {
                    if (UiManager.SharedInstance.counter > limitForChipPlace_End && UiManager.SharedInstance.counter < limitForChipPlace)
                    {
                        UiManager.SharedInstance.NinteenToTwentyThree(hit.collider.gameObject.name);
                        GetAndSelectChip(hit.collider.gameObject);
                    }
                }
                else if (hit.collider.gameObject.tag == "20To24")
                {
                    if (UiManager.SharedInstance.counter > limitForChipPlace_End && UiManager.SharedInstance.counter < limitForChipPlace)
                    {
                        UiManager.SharedInstance.TwentyToTwentyFour(hit.collider.gameObject.name);
                        GetAndSelectChip(hit.collider.gameObject);
                    }

                }
                else if (hit.collider.gameObject.tag == "23To27")
                {
                    if (UiManager.SharedInstance.counter > limitForChipPlace_End && UiManager.SharedInstance.counter < limitForChipPlace)
                    {
                        UiManager.SharedInstance.TwentyThreeToTwentySeven(hit.collider.gameObject.name);
                        GetAndSelectChip(hit.collider.gameObject);
                    }
                }
                else if (hit.collider.gameObject.tag == "22To26")
                {
                    if (UiManager.SharedInstance.counter > limitForChipPlace_End && UiManager.SharedInstance.counter < limitForChipPlace)
                    {
                        UiManager.SharedInstance.TwentyTwoToTwentySix(hit.collider.gameObject.name);
                        GetAndSelectChip(hit.collider.gameObject);
                    }
                }
                else if (hit.collider.gameObject.tag == "25To29")
                {
                    if (UiManager.SharedInstance.counter > limitForChipPlace_End && UiManager.SharedInstance.counter < limitForChipPlace)
                    {
                        UiManager.SharedInstance.TwentyFiveToTwentyNine(hit.collider.gameObject.name);
                        GetAndSelectChip(hit.collider.gameObject);
                    }
                }
                else if (hit.collider.gameObject.tag == "26To30")
                {
                    if (UiManager.SharedInstance.counter > limitForChipPlace_End && UiManager.SharedInstance.counter < limitForChipPlace)
                    {
                        UiManager.SharedInstance.TwentySixToThirty(hit.collider.gameObject.name);
                        GetAndSelectChip(hit.collider.gameObject);
                    }
                }
                else if (hit.collider.gameObject.tag == "29To33")
                {
                    if (UiManager.SharedInstance.counter > limitForChipPlace_End && UiManager.SharedInstance.counter < limitForChipPlace)
                    {
                        UiManager.SharedInstance.TwentyNineToThirtyThree(hit.collider.gameObject.name);
                        GetAndSelectChip(hit.collider.gameObject);
                    }
                }
                else if (hit.collider.gameObject.tag == "28To32")
                {
                    if (UiManager.SharedInstance.counter > limitForChipPlace_End && UiManager.SharedInstance.counter < limitForChipPlace)
                    {
                        UiManager.SharedInstance.TwentyEightToThirtyTwo(hit.collider.gameObject.name);
                        GetAndSelectChip(hit.collider.gameObject);
                    }
                }
                else if (hit.collider.gameObject.tag == "31To35")
                {
                    if (UiManager.SharedInstance.counter > limitForChipPlace_End && UiManager.SharedInstance.counter < limitForChipPlace)
                    {
                        UiManager.SharedInstance.ThirtyOneToThirtyFive(hit.collider.gameObject.name);
                        GetAndSelectChip(hit.collider.gameObject);
                    }
                }
                else if (hit.collider.gameObject.tag == "32To36")
                {
                    if (UiManager.SharedInstance.counter > limitForChipPlace_End && UiManager.SharedInstance.counter < limitForChipPlace)
                    {
                        UiManager.SharedInstance.ThirtyTwoToThirtySix(hit.collider.gameObject.name);
                        GetAndSelectChip(hit.collider.gameObject);
                    }
                }
                else if (hit.collider.gameObject.tag == "17To21")
                {

                    // For this tag the UiManager call sits outside the window check, so it runs on
                    // every hit even when no chip is placed; every other tag calls its UiManager
                    // method only inside the window.
                    UiManager.SharedInstance.SevenTeenToTwentyOne(hit.collider.gameObject.name);
                    if (UiManager.SharedInstance.counter > limitForChipPlace_End && UiManager.SharedInstance.counter < limitForChipPlace)
                    {
                        GetAndSelectChip(hit.collider.gameObject);
                    }
                }
                else if (hit.collider.gameObject.tag == "14To18")
                {
                    if (UiManager.SharedInstance.counter > limitForChipPlace_End && UiManager.SharedInstance.counter < limitForChipPlace)
                    {
                        UiManager.SharedInstance.FourTeenToEighteen(hit.collider.gameObject.name);
                        GetAndSelectChip(hit.collider.gameObject);
                    }

                }
            }
        }
    }

    /// <summary>
    /// Driven by InvokeRepeating from Update every 0.15 s while a touch is held. Each call re-reads
    /// touch 0, so sliding the finger across the table places chips on each place the finger is
    /// over at a tick.
    /// </summary>
    void GetChipPlace()//For Multitouch LongPress
    {
        // Between the release and the CancelInvoke in Update the touch list can be empty; this
        // return keeps GetTouch(0) from throwing.
        if (Input.touchCount == 0)
        {
            return;
        }

        Touch touch = Input.GetTouch(0);
        // Uses the live touch position rather than the mouse position, so it follows the finger as
        // it moves.
        Ray ray = Camera.main.ScreenPointToRay(touch.position);
        RaycastHit hit = new RaycastHit();

        // Same overlay gate as GetChipPlace_1, but the raycast is tested after it, so the
        // single-player counter write below happens even when the touch misses every collider.
        if (!UiManager.SharedInstance.SpinWheelScreen.activeSelf &&
            !UiManager.SharedInstance.StoreScreen.activeSelf &&
            !UiManager.SharedInstance.ProfilePannal.activeSelf &&
            !UiManager.SharedInstance.loadingPannal.activeSelf &&
            !UiManager.SharedInstance.ShowMessageScreen.activeSelf &&
            !UiManager.SharedInstance.ShareScrenshotScren.activeSelf &&
            !UiManager.SharedInstance.ShowHomeMenuMessage.activeSelf &&
            !UiManager.SharedInstance.SettingMenuPannal.activeSelf &&
            !UiManager.SharedInstance.newLoadingScreen.activeInHierarchy)
        {
            if (GameState.Instance.CURRENT_STATE == GStates.SINGLE_PLAYER)
			{
                // Forces the counter into the placement window for single player; in other game
                // states the value comes from UiManager as it stands.
                UiManager.SharedInstance.counter = limitForChipPlace_OfflinePlayer;
            }

            // Nothing happens once UiManager.isConfirmBet is set, so confirmed bets cannot be
            // added to through this path.
            if (Physics.Raycast(ray, out hit) && UiManager.SharedInstance.isConfirmBet == false)
            {
                // A touch while the table is lowered only calls BottomtoTop. Because repeats come
                // every 0.15 s, a later call places chips once isTopPos is true.
                if (UiManager.SharedInstance.counter > 5 && UiManager.SharedInstance.isTopPos == false)
                {

                    UiManager.SharedInstance.BottomtoTop();

                    return;
                }


                // Kept on the component and overwritten on every hit that gets this far.
                hitedTransform = hit.collider.transform;
                // A collider at the root of the scene has no parent, and reading its name then
                // throws NullReferenceException before the tag dispatch runs.
                SelectedNumberObject = hit.collider.transform.parent.name;
                string TouchedObjectTag = hit.collider.gameObject.tag;

                if (UiManager.SharedInstance.isTopPos)// for top position
                {
                    switch (TouchedObjectTag)
                    {
                        case "BlockSelection":
                            // Same rule as in GetChipPlace_1: the chip is placed before the
                            // selection name is reported.
                            if (UiManager.SharedInstance.counter > limitForChipPlace_End && UiManager.SharedInstance.counter < limitForChipPlace)
                            {
                                GetAndSelectChip(hit.collider.gameObject);

                                UiManager.SharedInstance.GetSelectionName(hit.collider.gameObject.name);
                            }
                            break;
                    }
                    if (hit.collider.gameObject.tag == "ChipPlace")// Chip palce
                    {
                        if (UiManager.SharedInstance.counter > limitForChipPlace_End && UiManager.SharedInstance.counter < limitForChipPlace)
                        {
                            // The highlight stays on until the release code in Update switches
                            // renderers off.
                            hit.collider.gameObject.GetComponent<MeshRenderer>().enabled = true;
                            GetAndSelectChip(hit.collider.gameObject);
                        }
                     }
                    else if (hit.collider.gameObject.tag == "Red")
                    {
                        if (UiManager.SharedInstance.counter > limitForChipPlace_End && UiManager.SharedInstance.counter < limitForChipPlace)
                        {
                            // The UiManager call comes before GetAndSelectChip, so it runs even
                            // when GetAndSelectChip returns early for low balance or the table
                            // maximum.
                            UiManager.SharedInstance.RedClick();
                            GetAndSelectChip(hit.collider.gameObject);
                        }
                    }
                    else if (hit.collider.gameObject.tag == "Black")
                    {
                        if (UiManager.SharedInstance.counter > limitForChipPlace_End && UiManager.SharedInstance.counter < limitForChipPlace)
                        {
                            UiManager.SharedInstance.BlackClick();
                            GetAndSelectChip(hit.collider.gameObject);
                        }
                    }
                    else if (hit.collider.gameObject.tag == "2TO1")
                    {
                        if (UiManager.SharedInstance.counter > limitForChipPlace_End && UiManager.SharedInstance.counter < limitForChipPlace)
                        {
                            UiManager.SharedInstance.TwoToOne();
                            GetAndSelectChip(hit.collider.gameObject);
                        }
                    }
                    else if (hit.collider.gameObject.tag == "2TO1Center")
                    {
                        if (UiManager.SharedInstance.counter > limitForChipPlace_End && UiManager.SharedInstance.counter < limitForChipPlace)
                        {
                            UiManager.SharedInstance.TwoToOne_Center();
                            GetAndSelectChip(hit.collider.gameObject);
                        }
                    }
                    else if (hit.collider.gameObject.tag == "2TO1Bottom")
                    {
                        if (UiManager.SharedInstance.counter > limitForChipPlace_End && UiManager.SharedInstance.counter < limitForChipPlace)
                        {
                            UiManager.SharedInstance.TwoToOne_Bottom();
                            GetAndSelectChip(hit.collider.gameObject);
                        }
                    }
                    else if (hit.collider.gameObject.tag == "Even")
                    {
                        if (UiManager.SharedInstance.counter > limitForChipPlace_End && UiManager.SharedInstance.counter < limitForChipPlace)
                        {
                            UiManager.SharedInstance.Even_Click();
                            GetAndSelectChip(hit.collider.gameObject);
                        }
                    }
                    else if (hit.collider.gameObject.tag == "Odd")
                    {
                        if (UiManager.SharedInstance.counter > limitForChipPlace_End && UiManager.SharedInstance.counter < limitForChipPlace)
                        {
                            UiManager.SharedInstance.Odd_Click();
                            GetAndSelectChip(hit.collider.gameObject);
                        }
                    }
                    else if (hit.collider.gameObject.tag == "OneToEighteen")// One to Eighteen Block 
                    {
                        if (UiManager.SharedInstance.counter > limitForChipPlace_End && UiManager.SharedInstance.counter < limitForChipPlace)
                        {
                            UiManager.SharedInstance.One_To_Eighteen();
                            GetAndSelectChip(hit.collider.gameObject);
                        }
                    }
                    else if (hit.collider.gameObject.tag == "NinteenToThirtySix")// Nineteen to Thirtysix Block 
                    {
                        if (UiManager.SharedInstance.counter > limitForChipPlace_End && UiManager.SharedInstance.counter < limitForChipPlace)
                        {
                            UiManager.SharedInstance.Ninteen_To_ThirtySix();
                            GetAndSelectChip(hit.collider.gameObject);
                        }
                    }
                    else if (hit.collider.gameObject.tag == "FirstTwelve")// first twelve Block 
                    {
                        if (UiManager.SharedInstance.counter > limitForChipPlace_End && UiManager.SharedInstance.counter < limitForChipPlace)
                        {
                            UiManager.SharedInstance.First_Twelve();
                            GetAndSelectChip(hit.collider.gameObject);
                        }
                    }
                    else if (hit.collider.gameObject.tag == "SecondTwelve")// Second twelve Block 
                    {
                        if (UiManager.SharedInstance.counter > limitForChipPlace_End && UiManager.SharedInstance.counter < limitForChipPlace)
                        {
                            UiManager.SharedInstance.Second_Twelve();
                            GetAndSelectChip(hit.collider.gameObject);
                        }
                    }
                    else if (hit.collider.gameObject.tag == "ThirdTwelve")// third twelve Block 
                    {
                        if (UiManager.SharedInstance.counter > limitForChipPlace_End && UiManager.SharedInstance.counter < limitForChipPlace)
                        {
                            UiManager.SharedInstance.Third_Twelve();
                            GetAndSelectChip(hit.collider.gameObject);
                        }
                    }

                    else if (hit.collider.gameObject.tag == "1To5")// 1To5 Block 
                    {
                        if (UiManager.SharedInstance.counter > limitForChipPlace_End && UiManager.SharedInstance.counter < limitForChipPlace)
                        {
                            UiManager.SharedInstance.OneToFive(hit.collider.gameObject.name);
                            GetAndSelectChip(hit.collider.gameObject);
                        }
                    }
                    else if (hit.collider.gameObject.tag == "2To6")// 2To6 Block 
                    {
                        if (UiManager.SharedInstance.counter > limitForChipPlace_End && UiManager.SharedInstance.counter < limitForChipPlace)
                        {
                            UiManager.SharedInstance.TwoToSix(hit.collider.gameObject.name);
                            GetAndSelectChip(hit.collider.gameObject);
                        }
                    }
                    else if (hit.collider.gameObject.tag == "5To9")// 5To9 Block 
                    {
                        if (UiManager.SharedInstance.counter > limitForChipPlace_End && UiManager.SharedInstance.counter < limitForChipPlace)
                        {
                            UiManager.SharedInstance.FiveToNine(hit.collider.gameObject.name);
                            GetAndSelectChip(hit.collider.gameObject);
                        }
                    }
                    else if (hit.collider.gameObject.tag == "4To8")
                    {
                        if (UiManager.SharedInstance.counter > limitForChipPlace_End && UiManager.SharedInstance.counter < limitForChipPlace)
                        {
                            UiManager.SharedInstance.FourToEight(hit.collider.gameObject.name);
                            GetAndSelectChip(hit.collider.gameObject);
                        }
                    }
                    else if (hit.collider.gameObject.tag == "7To11")
                    {
                        if (UiManager.SharedInstance.counter > limitForChipPlace_End && UiManager.SharedInstance.counter < limitForChipPlace)
                        {
                            UiManager.SharedInstance.SevenToEleven(hit.collider.gameObject.name);
                            GetAndSelectChip(hit.collider.gameObject);
                        }
                    }
                    else if (hit.collider.gameObject.tag == "8To12")
                    {
                        if (UiManager.SharedInstance.counter > limitForChipPlace_End && UiManager.SharedInstance.counter < limitForChipPlace)
                        {
                            UiManager.SharedInstance.EightToTwelwe(hit.collider.gameObject.name);
                            GetAndSelectChip(hit.collider.gameObject);
                        }
                    }
                    else if (hit.collider.gameObject.tag == "11To15")
                    {
                        if (UiManager.SharedInstance.counter > limitForChipPlace_End && UiManager.SharedInstance.counter < limitForChipPlace)
                        {
                            UiManager.SharedInstance.ElevenToFifteen(hit.collider.gameObject.name);
                            GetAndSelectChip(hit.collider.gameObject);
                        }
                    }
                    else if (hit.collider.gameObject.tag == "10To14")
                    {
                        if (UiManager.SharedInstance.counter > limitForChipPlace_End && UiManager.SharedInstance.counter < limitForChipPlace)
                        {
                            UiManager.SharedInstance.TenToFourten(hit.collider.gameObject.name);
                            GetAndSelectChip(hit.collider.gameObject);
                        }
                    }
                    else if (hit.collider.gameObject.tag == "13To17")
                    {
                        if (UiManager.SharedInstance.counter > limitForChipPlace_End && UiManager.SharedInstance.counter < limitForChipPlace)
                        {
                            UiManager.SharedInstance.ThirteenToSeventeen(hit.collider.gameObject.name);
                            GetAndSelectChip(hit.collider.gameObject);
                        }
                    }
                    else if (hit.collider.gameObject.tag == "16To20")
                    {
                        if (UiManager.SharedInstance.counter > limitForChipPlace_End && UiManager.SharedInstance.counter < limitForChipPlace)
                        {
                            UiManager.SharedInstance.SixteenToTwenty(hit.collider.gameObject.name);
                            GetAndSelectChip(hit.collider.gameObject);
                        }
                    }
                    else if (hit.collider.gameObject.tag == "19To23")
                    {
                        if (UiManager.SharedInstance.counter > limitForChipPlace_End && UiManager.SharedInstance.counter < limitForChipPlace)
                        {
                            UiManager.SharedInstance.NinteenToTwentyThree(hit.collider.gameObject.name);
                            GetAndSelectChip(hit.collider.gameObject);
                        }
                    }
                    else if (hit.collider.gameObject.tag == "20To24")
                    {
                        if (UiManager.SharedInstance.counter > limitForChipPlace_End && UiManager.SharedInstance.counter < limitForChipPlace)
                        {
                            UiManager.SharedInstance.TwentyToTwentyFour(hit.collider.gameObject.name);
                            GetAndSelectChip(hit.collider.gameObject);
                        }
                    }
                    else if (hit.collider.gameObject.tag == "23To27")
                    {
                        if (UiManager.SharedInstance.counter > limitForChipPlace_End && UiManager.SharedInstance.counter < limitForChipPlace)
                        {
                            UiManager.SharedInstance.TwentyThreeToTwentySeven(hit.collider.gameObject.name);
                            GetAndSelectChip(hit.collider.gameObject);
                        }
                    }
                    else if (hit.collider.gameObject.tag == "22To26")
                    {
                        if (UiManager.SharedInstance.counter > limitForChipPlace_End && UiManager.SharedInstance.counter < limitForChipPlace)
                        {
                            UiManager.SharedInstance.TwentyTwoToTwentySix(hit.collider.gameObject.name);
                            GetAndSelectChip(hit.collider.gameObject);
                        }
                    }
                    else if (hit.collider.gameObject.tag == "25To29")
                    {
                        if (UiManager.SharedInstance.counter > limitForChipPlace_End && UiManager.SharedInstance.counter < limitForChipPlace)
                        {
                            UiManager.SharedInstance.TwentyFiveToTwentyNine(hit.collider.gameObject.name);
                            GetAndSelectChip(hit.collider.gameObject);
                        }
                    }
                    else if (hit.collider.gameObject.tag == "26To30")
                    {
                        if (UiManager.SharedInstance.counter > limitForChipPlace_End && UiManager.SharedInstance.counter < limitForChipPlace)
                        {
                            UiManager.SharedInstance.TwentySixToThirty(hit.collider.gameObject.name);
                            GetAndSelectChip(hit.collider.gameObject);
                        }
                    }
                    else if (hit.collider.gameObject.tag == "29To33")
                    {
                        if (UiManager.SharedInstance.counter > limitForChipPlace_End && UiManager.SharedInstance.counter < limitForChipPlace)
                        {
                            UiManager.SharedInstance.TwentyNineToThirtyThree(hit.collider.gameObject.name);
                            GetAndSelectChip(hit.collider.gameObject);
                        }
                    }
                    else if (hit.collider.gameObject.tag == "28To32")
                    {
                        if (UiManager.SharedInstance.counter > limitForChipPlace_End && UiManager.SharedInstance.counter < limitForChipPlace)
                        {
                            UiManager.SharedInstance.TwentyEightToThirtyTwo(hit.collider.gameObject.name);
                            GetAndSelectChip(hit.collider.gameObject);
                        }
                    }
                    else if (hit.collider.gameObject.tag == "31To35")
                    {
                        if (UiManager.SharedInstance.counter > limitForChipPlace_End && UiManager.SharedInstance.counter < limitForChipPlace)
                        {
                            UiManager.SharedInstance.ThirtyOneToThirtyFive(hit.collider.gameObject.name);
                            GetAndSelectChip(hit.collider.gameObject);
                        }
                    }
                    else if (hit.collider.gameObject.tag == "32To36")
                    {
                        if (UiManager.SharedInstance.counter > limitForChipPlace_End && UiManager.SharedInstance.counter < limitForChipPlace)
                        {
                            UiManager.SharedInstance.ThirtyTwoToThirtySix(hit.collider.gameObject.name);
                            GetAndSelectChip(hit.collider.gameObject);
                        }
                    }
                    else if (hit.collider.gameObject.tag == "17To21")
                    {

                        // Same out-of-window call as in GetChipPlace_1: SevenTeenToTwentyOne runs
                        // on every hit with this tag.
                        UiManager.SharedInstance.SevenTeenToTwentyOne(hit.collider.gameObject.name);
                        if (UiManager.SharedInstance.counter > limitForChipPlace_End && UiManager.SharedInstance.counter < limitForChipPlace)
                        {
                            GetAndSelectChip(hit.collider.gameObject);
                        }
                    }
                    else if (hit.collider.gameObject.tag == "14To18")
                    {
                        if (UiManager.SharedInstance.counter > limitForChipPlace_End && UiManager.SharedInstance.counter < limitForChipPlace)
                        {
                            UiManager.SharedInstance.FourTeenToEighteen(hit.collider.gameObject.name);
                            GetAndSelectChip(hit.collider.gameObject);
                        }
                    }
                }
            }
        }
    }

    // use for after place chip on table
    void DeativeAllMeshRenderer()
    {
        // Loops over the length of allPlaces_colliders but indexes allChipsCount, so allChipsCount
        // needs at least as many entries, each with a MeshRenderer.
        for (int i = 0; i < UiManager.SharedInstance.allPlaces_colliders.Length; i++)
        {
            UiManager.SharedInstance.allChipsCount[i].GetComponent<MeshRenderer>().enabled = false;

        }
    }

    /// <summary>
    /// Places one chip on hitPosition, which needs a Collider and a ChipPlaceObject component
    /// because the spawn height reads its ChipPlaceCounter. Steps run in order: refresh total, stop
    /// countdown, balance test, maximum test, spawn or top up, undo record, sound and UiManager
    /// refreshes, restart countdown. An early return skips everything after it, including the
    /// restart.
    /// </summary>
    public void GetAndSelectChip(GameObject hitPosition)
    {

        // The total is refreshed before the checks, so the display is current even when the
        // placement is then refused.
        UiManager.SharedInstance.showTotalBetting();
        TimerForTableGotoBack = 7;
        TimerForTableGotoBack_flag = false;

        // Stops any live countdown while the placement runs; it is restarted at the end only if no
        // early return fires.
        CancelInvoke("DecreasetimeForTableGotoBack");

        // Example: with SufficiantCoinCheck at 40, a 50 chip shows the recharge message and
        // returns, while with 50 the chip is allowed. The chip string is parsed again here, so it
        // must be numeric.
        if (UiManager.SharedInstance.SufficiantCoinCheck < int.Parse(getSelectChipUi))
        {
            UiManager.SharedInstance.ONShowMesasageSceen("Insufficient Chips", "Please Recharge Your Account");
            return;
        }

        // check number existt on boardd
        if (hitPosition.transform.childCount >= 1)
        {
            // Reads the current stake from the last child's second child TextMesh. With one chip
            // per place, this is the same object the spawn cases top up at child 0. A non-numeric
            // label makes int.Parse throw.
            allCoinValue = int.Parse(hitPosition.transform.GetChild(hitPosition.transform.childCount - 1).transform.GetChild(1).GetComponent<TextMesh>().text);
            allCoinValue = allCoinValue + getSelectChipUiInt;

            // Example: label 450, chip 100, maximum 500 gives 550 > 500, so the method returns
            // with no chip, no undo entry and no sound; a total of exactly 500 is allowed. An
            // empty place skips this test, so the first chip on a place is not compared with the
            // maximum.
            if (allCoinValue > GameManeger.SharedInstance.chipsAllow_Maximum)
            {
                // do nothing we aleardy pass maximume value
                return;
            }

        }



        // The eleven cases differ only in prefab and name, and each does its work only while
        // UiManager.isCheck is true. A string that matches no case spawns nothing, yet the steps
        // after the switch still run.
        switch (getSelectChipUi)
        {
            case "1":
                // above formalietis for Insta_ball rotaion
                if (UiManager.SharedInstance.isCheck == true)
                {

                    // Base height is the place's own y plus 0.0075, with x and z taken unchanged
                    // from the place.
                    Vector3 gotHitPosition_forInsta = new Vector3(hitPosition.GetComponent<Collider>().gameObject.transform.position.x,
                                                                  hitPosition.GetComponent<Collider>().gameObject.transform.position.y + 0.0075f,
                                                                  hitPosition.GetComponent<Collider>().gameObject.transform.position.z);
                    // Each count in ChipPlaceCounter lifts the chip by 0.025. With a counter of 2,
                    // the chip sits at y + 0.0075 + 0.05 = y + 0.0575.
                    Vector3 gotHitPosition = new Vector3(
                                                         gotHitPosition_forInsta.x,
                                                         gotHitPosition_forInsta.y + 0.025f * hitPosition.GetComponent<Collider>().gameObject.GetComponent<ChipPlaceObject>().ChipPlaceCounter,
                                                         gotHitPosition_forInsta.z);

                    // A place holds one chip object. If one already exists, its label is increased
                    // instead of a new prefab being added, so the visible chip keeps the look of
                    // the first denomination placed there.
                    if (hitPosition.transform.childCount > 0)
                    {
                        // Example: a label of 25 plus a 1 chip becomes 26, and the chip model
                        // stays the 25 prefab.
                        int coinvalue = int.Parse(hitPosition.transform.GetChild(0).transform.GetChild(1).GetComponent<TextMesh>().text);
                        coinvalue = coinvalue + int.Parse(getSelectChipUi);
                        hitPosition.transform.GetChild(0).transform.GetChild(1).GetComponent<TextMesh>().text = coinvalue.ToString();
                        coinvalue = 0;
                    }
                    else
                    {
                        // Exact float comparison against 1.0915: only a place whose world z equals
                        // that value gets an unrotated chip, and every other place passes its own
                        // rotation to the copy.
                        if (hitPosition.gameObject.transform.position.z == 1.0915f)
                        {
                            insta_ball = Instantiate(Chip_1, gotHitPosition, Quaternion.Euler(0, 0, 0));
                            // Setting transform.parent keeps the world position, so the chip stays
                            // where it was spawned. Parenting is what lets the childCount tests
                            // above and the removal code find it.
                            insta_ball.transform.parent = hitPosition.transform;
                            // Renamed from Unity's clone name to the denomination string.
                            insta_ball.gameObject.name = "1";
                        }
                        else
                        {
                            insta_ball = Instantiate(Chip_1, gotHitPosition, hitPosition.GetComponent<Collider>().gameObject.transform.rotation);
                            insta_ball.transform.parent = hitPosition.transform;
                            insta_ball.gameObject.name = "1";
                        }
                    }
                }

                break; // end case of 1

            case "5":
                // above formalietis for Insta_ball rotaion
                if (UiManager.SharedInstance.isCheck == true)
                {

                    Vector3 gotHitPosition_forInsta = new Vector3(hitPosition.GetComponent<Collider>().gameObject.transform.position.x,
                                                                  hitPosition.GetComponent<Collider>().gameObject.transform.position.y + 0.0075f,
                                                                  hitPosition.GetComponent<Collider>().gameObject.transform.position.z);
                    Vector3 gotHitPosition = new Vector3(
                                                         gotHitPosition_forInsta.x,
                                                         gotHitPosition_forInsta.y + 0.025f * hitPosition.GetComponent<Collider>().gameObject.GetComponent<ChipPlaceObject>().ChipPlaceCounter,
                                                         gotHitPosition_forInsta.z);

                    if (hitPosition.transform.childCount > 0)
                    {
                        int coinvalue = int.Parse(hitPosition.transform.GetChild(0).transform.GetChild(1).GetComponent<TextMesh>().text);
                        coinvalue = coinvalue + int.Parse(getSelectChipUi);
                        hitPosition.transform.GetChild(0).transform.GetChild(1).GetComponent<TextMesh>().text = coinvalue.ToString();
                        coinvalue = 0;
                    }
                    else
                    {
                        if (hitPosition.gameObject.transform.position.z == 1.0915f)
                        {
                            insta_ball = Instantiate(Chip_5, gotHitPosition, Quaternion.Euler(0, 0, 0));
                            insta_ball.transform.parent = hitPosition.transform;
                            insta_ball.gameObject.name = "5";
                        }
                        else
                        {
                            insta_ball = Instantiate(Chip_5, gotHitPosition, hitPosition.GetComponent<Collider>().gameObject.transform.rotation);
                            insta_ball.transform.parent = hitPosition.transform;
                            insta_ball.gameObject.name = "5";
                        }
                    }
                }
                break; // end case of 5

            case "10":
                // above formalietis for Insta_ball rotaion
                if (UiManager.SharedInstance.isCheck == true)
                {

                    Vector3 gotHitPosition_forInsta = new Vector3(hitPosition.GetComponent<Collider>().gameObject.transform.position.x,
                                                                  hitPosition.GetComponent<Collider>().gameObject.transform.position.y + 0.0075f,
                                                                  hitPosition.GetComponent<Collider>().gameObject.transform.position.z);
                    Vector3 gotHitPosition = new Vector3(
                                                         gotHitPosition_forInsta.x,
                                                         gotHitPosition_forInsta.y + 0.025f * hitPosition.GetComponent<Collider>().gameObject.GetComponent<ChipPlaceObject>().ChipPlaceCounter,
                                                         gotHitPosition_forInsta.z);

                    if (hitPosition.transform.childCount > 0)
                    {
                        int coinvalue = int.Parse(hitPosition.transform.GetChild(0).transform.GetChild(1).GetComponent<TextMesh>().text);
                        coinvalue = coinvalue + int.Parse(getSelectChipUi);
                        hitPosition.transform.GetChild(0).transform.GetChild(1).GetComponent<TextMesh>().text = coinvalue.ToString();
                        coinvalue = 0;
                    }
                    else
                    {
                        if (hitPosition.gameObject.transform.position.z == 1.0915f)
                        {
                            insta_ball = Instantiate(Chip_10, gotHitPosition, Quaternion.Euler(0, 0, 0));
                            insta_ball.transform.parent = hitPosition.transform;
                            insta_ball.gameObject.name = "10";
                        }
                        else
                        {
                            insta_ball = Instantiate(Chip_10, gotHitPosition, hitPosition.GetComponent<Collider>().gameObject.transform.rotation);
                            insta_ball.transform.parent = hitPosition.transform;
                            insta_ball.gameObject.name = "10";
                        }
                    }
                }
                break; // end case of 10

            case "25":
                // above formalietis for Insta_ball rotaion
                if (UiManager.SharedInstance.isCheck == true)
                {

                    Vector3 gotHitPosition_forInsta = new Vector3(hitPosition.GetComponent<Collider>().gameObject.transform.position.x,
                                                                  hitPosition.GetComponent<Collider>().gameObject.transform.position.y + 0.0075f,
                                                                  hitPosition.GetComponent<Collider>().gameObject.transform.position.z);
                    Vector3 gotHitPosition = new Vector3(
                                                         gotHitPosition_forInsta.x,
                                                         gotHitPosition_forInsta.y + 0.025f * hitPosition.GetComponent<Collider>().gameObject.GetComponent<ChipPlaceObject>().ChipPlaceCounter,
                                                         gotHitPosition_forInsta.z);

                    if (hitPosition.transform.childCount > 0)
                    {
                        int coinvalue = int.Parse(hitPosition.transform.GetChild(0).transform.GetChild(1).GetComponent<TextMesh>().text);
                        coinvalue = coinvalue + int.Parse(getSelectChipUi);
                        hitPosition.transform.GetChild(0).transform.GetChild(1).GetComponent<TextMesh>().text = coinvalue.ToString();
                        coinvalue = 0;
                    }
                    else
                    {
                        if (hitPosition.gameObject.transform.position.z == 1.0915f)
                        {
                            insta_ball = Instantiate(Chip_25, gotHitPosition, Quaternion.Euler(0, 0, 0));
                            insta_ball.transform.parent = hitPosition.transform;
                            insta_ball.gameObject.name = "25";
                        }
                        else
                        {
                            insta_ball = Instantiate(Chip_25, gotHitPosition, hitPosition.GetComponent<Collider>().gameObject.transform.rotation);
                            insta_ball.transform.parent = hitPosition.transform;
                            insta_ball.gameObject.name = "25";
                        }
                    }
                }
                break; // end case of 25

            case "50":
                // above formalietis for Insta_ball rotaion
                if (UiManager.SharedInstance.isCheck == true)
                {

                    Vector3 gotHitPosition_forInsta = new Vector3(hitPosition.GetComponent<Collider>().gameObject.transform.position.x,
                                                                  hitPosition.GetComponent<Collider>().gameObject.transform.position.y + 0.0075f,
                                                                  hitPosition.GetComponent<Collider>().gameObject.transform.position.z);
                    Vector3 gotHitPosition = new Vector3(
                                                         gotHitPosition_forInsta.x,
                                                         gotHitPosition_forInsta.y + 0.025f * hitPosition.GetComponent<Collider>().gameObject.GetComponent<ChipPlaceObject>().ChipPlaceCounter,
                                                         gotHitPosition_forInsta.z);

                    if (hitPosition.transform.childCount > 0)
                    {
                        int coinvalue = int.Parse(hitPosition.transform.GetChild(0).transform.GetChild(1).GetComponent<TextMesh>().text);
                        coinvalue = coinvalue + int.Parse(getSelectChipUi);
                        hitPosition.transform.GetChild(0).transform.GetChild(1).GetComponent<TextMesh>().text = coinvalue.ToString();
                        coinvalue = 0;
                    }
                    else
                    {
                        if (hitPosition.gameObject.transform.position.z == 1.0915f)
                        {
                            insta_ball = Instantiate(Chip_50, gotHitPosition, Quaternion.Euler(0, 0, 0));
                            insta_ball.transform.parent = hitPosition.transform;
                            insta_ball.gameObject.name = "50";
                        }
                        else
                        {
                            insta_ball = Instantiate(Chip_50, gotHitPosition, hitPosition.GetComponent<Collider>().gameObject.transform.rotation);
                            insta_ball.transform.parent = hitPosition.transform;
                            insta_ball.gameObject.name = "50";
                        }
                    }
                }
                break; // end case of 50
            case "100":
                // above formalietis for Insta_ball rotaion
                if (UiManager.SharedInstance.isCheck == true)
                {

                    Vector3 gotHitPosition_forInsta = new Vector3(hitPosition.GetComponent<Collider>().gameObject.transform.position.x,
                                                                  hitPosition.GetComponent<Collider>().gameObject.transform.position.y + 0.0075f,
                                                                  hitPosition.GetComponent<Collider>().gameObject.transform.position.z);
                    Vector3 gotHitPosition = new Vector3(
                                                         gotHitPosition_forInsta.x,
                                                         gotHitPosition_forInsta.y + 0.025f * hitPosition.GetComponent<Collider>().gameObject.GetComponent<ChipPlaceObject>().ChipPlaceCounter,
                                                         gotHitPosition_forInsta.z);

                    if (hitPosition.transform.childCount > 0)
                    {
                        int coinvalue = int.Parse(hitPosition.transform.GetChild(0).transform.GetChild(1).GetComponent<TextMesh>().text);
                        coinvalue = coinvalue + int.Parse(getSelectChipUi);
                        hitPosition.transform.GetChild(0).transform.GetChild(1).GetComponent<TextMesh>().text = coinvalue.ToString();
                        coinvalue = 0;
                    }
                    else
                    {
                        if (hitPosition.gameObject.transform.position.z == 1.0915f)
                        {
                            insta_ball = Instantiate(Chip_100, gotHitPosition, Quaternion.Euler(0, 0, 0));
                            insta_ball.transform.parent = hitPosition.transform;
                            insta_ball.gameObject.name = "100";
                        }
                        else
                        {
                            insta_ball = Instantiate(Chip_100, gotHitPosition, hitPosition.GetComponent<Collider>().gameObject.transform.rotation);
                            insta_ball.transform.parent = hitPosition.transform;
                            insta_ball.gameObject.name = "100";
                        }
                    }
                }
                break;
            case "250":
                // above formalietis for Insta_ball rotaion
                if (UiManager.SharedInstance.isCheck == true)
                {

                    Vector3 gotHitPosition_forInsta = new Vector3(hitPosition.GetComponent<Collider>().gameObject.transform.position.x,
                                                                  hitPosition.GetComponent<Collider>().gameObject.transform.position.y + 0.0075f,
                                                                  hitPosition.GetComponent<Collider>().gameObject.transform.position.z);
                    Vector3 gotHitPosition = new Vector3(
                                                         gotHitPosition_forInsta.x,
                                                         gotHitPosition_forInsta.y + 0.025f * hitPosition.GetComponent<Collider>().gameObject.GetComponent<ChipPlaceObject>().ChipPlaceCounter,
                                                         gotHitPosition_forInsta.z);

                    if (hitPosition.transform.childCount > 0)
                    {
                        int coinvalue = int.Parse(hitPosition.transform.GetChild(0).transform.GetChild(1).GetComponent<TextMesh>().text);
                        coinvalue = coinvalue + int.Parse(getSelectChipUi);
                        hitPosition.transform.GetChild(0).transform.GetChild(1).GetComponent<TextMesh>().text = coinvalue.ToString();
                        coinvalue = 0;
                    }
                    else
                    {
                        if (hitPosition.gameObject.transform.position.z == 1.0915f)
                        {
                            insta_ball = Instantiate(Chip_250, gotHitPosition, Quaternion.Euler(0, 0, 0));
                            insta_ball.transform.parent = hitPosition.transform;
                            insta_ball.gameObject.name = "250";
                        }
                        else
                        {
                            insta_ball = Instantiate(Chip_250, gotHitPosition, hitPosition.GetComponent<Collider>().gameObject.transform.rotation);
                            insta_ball.transform.parent = hitPosition.transform;
                            insta_ball.gameObject.name = "250";
                        }
                    }
                }
                break; // end case of 250

            case "500":
                // above formalietis for Insta_ball rotaion
                if (UiManager.SharedInstance.isCheck == true)
                {

                    Vector3 gotHitPosition_forInsta = new Vector3(hitPosition.GetComponent<Collider>().gameObject.transform.position.x,
                                                                  hitPosition.GetComponent<Collider>().gameObject.transform.position.y + 0.0075f,
                                                                  hitPosition.GetComponent<Collider>().gameObject.transform.position.z);
                    Vector3 gotHitPosition = new Vector3(
                                                         gotHitPosition_forInsta.x,
                                                         gotHitPosition_forInsta.y + 0.025f * hitPosition.GetComponent<Collider>().gameObject.GetComponent<ChipPlaceObject>().ChipPlaceCounter,
                                                         gotHitPosition_forInsta.z);

                    if (hitPosition.transform.childCount > 0)
                    {
                        int coinvalue = int.Parse(hitPosition.transform.GetChild(0).transform.GetChild(1).GetComponent<TextMesh>().text);
                        coinvalue = coinvalue + int.Parse(getSelectChipUi);
                        hitPosition.transform.GetChild(0).transform.GetChild(1).GetComponent<TextMesh>().text = coinvalue.ToString();
                        coinvalue = 0;
                    }
                    else
                    {
                        if (hitPosition.gameObject.transform.position.z == 1.0915f)
                        {
                            insta_ball = Instantiate(Chip_500, gotHitPosition, Quaternion.Euler(0, 0, 0));
                            insta_ball.transform.parent = hitPosition.transform;
                            insta_ball.gameObject.name = "500";
                        }
                        else
                        {
                            insta_ball = Instantiate(Chip_500, gotHitPosition, hitPosition.GetComponent<Collider>().gameObject.transform.rotation);
                            insta_ball.transform.parent = hitPosition.transform;
                            insta_ball.gameObject.name = "500";
                        }
                    }
                }
                break; // end case of 500

            case "1000":
                // above formalietis for Insta_ball rotaion
                if (UiManager.SharedInstance.isCheck == true)
                {

                    Vector3 gotHitPosition_forInsta = new Vector3(hitPosition.GetComponent<Collider>().gameObject.transform.position.x,
                                                                  hitPosition.GetComponent<Collider>().gameObject.transform.position.y + 0.0075f,
                                                                  hitPosition.GetComponent<Collider>().gameObject.transform.position.z);
                    Vector3 gotHitPosition = new Vector3(
                                                         gotHitPosition_forInsta.x,
                                                         gotHitPosition_forInsta.y + 0.025f * hitPosition.GetComponent<Collider>().gameObject.GetComponent<ChipPlaceObject>().ChipPlaceCounter,
                                                         gotHitPosition_forInsta.z);

                    if (hitPosition.transform.childCount > 0)
                    {
                        int coinvalue = int.Parse(hitPosition.transform.GetChild(0).transform.GetChild(1).GetComponent<TextMesh>().text);
                        coinvalue = coinvalue + int.Parse(getSelectChipUi);
                        // The three largest denominations also copy the new total to
                        // UiManager.allCoinValue when topping up a label; the smaller cases leave
                        // that field unchanged.
                        UiManager.SharedInstance.allCoinValue = coinvalue;
                        hitPosition.transform.GetChild(0).transform.GetChild(1).GetComponent<TextMesh>().text = coinvalue.ToString();
                        coinvalue = 0;
                    }
                    else
                    {
                        if (hitPosition.gameObject.transform.position.z == 1.0915f)
                        {
                            insta_ball = Instantiate(Chip_1000, gotHitPosition, Quaternion.Euler(0, 0, 0));
                            insta_ball.transform.parent = hitPosition.transform;
                            insta_ball.gameObject.name = "1000";
                        }
                        else
                        {
                            insta_ball = Instantiate(Chip_1000, gotHitPosition, hitPosition.GetComponent<Collider>().gameObject.transform.rotation);
                            insta_ball.transform.parent = hitPosition.transform;
                            insta_ball.gameObject.name = "1000";
                        }
                    }
                }
                break; // end case of 1000

            case "2000":
                // above formalietis for Insta_ball rotaion
                if (UiManager.SharedInstance.isCheck == true)
                {

                    Vector3 gotHitPosition_forInsta = new Vector3(hitPosition.GetComponent<Collider>().gameObject.transform.position.x,
                                                                  hitPosition.GetComponent<Collider>().gameObject.transform.position.y + 0.0075f,
                                                                  hitPosition.GetComponent<Collider>().gameObject.transform.position.z);
                    Vector3 gotHitPosition = new Vector3(
                                                         gotHitPosition_forInsta.x,
                                                         gotHitPosition_forInsta.y + 0.025f * hitPosition.GetComponent<Collider>().gameObject.GetComponent<ChipPlaceObject>().ChipPlaceCounter,
                                                         gotHitPosition_forInsta.z);

                    if (hitPosition.transform.childCount > 0)
                    {
                        int coinvalue = int.Parse(hitPosition.transform.GetChild(0).transform.GetChild(1).GetComponent<TextMesh>().text);
                        coinvalue = coinvalue + int.Parse(getSelectChipUi);
                        UiManager.SharedInstance.allCoinValue = coinvalue;
                        hitPosition.transform.GetChild(0).transform.GetChild(1).GetComponent<TextMesh>().text = coinvalue.ToString();
                        coinvalue = 0;
                    }
                    else
                    {
                        if (hitPosition.gameObject.transform.position.z == 1.0915f)
                        {
                            insta_ball = Instantiate(Chip_2000, gotHitPosition, Quaternion.Euler(0, 0, 0));
                            insta_ball.transform.parent = hitPosition.transform;
                            insta_ball.gameObject.name = "2000";
                        }
                        else
                        {
                            insta_ball = Instantiate(Chip_2000, gotHitPosition, hitPosition.GetComponent<Collider>().gameObject.transform.rotation);
                            insta_ball.transform.parent = hitPosition.transform;
                            insta_ball.gameObject.name = "2000";
                        }
                    }
                }
                break;
            case "5000":
                // above formalietis for Insta_ball rotaion
                if (UiManager.SharedInstance.isCheck == true)
                {

                    Vector3 gotHitPosition_forInsta = new Vector3(hitPosition.GetComponent<Collider>().gameObject.transform.position.x,
                                                                  hitPosition.GetComponent<Collider>().gameObject.transform.position.y + 0.0075f,
                                                                  hitPosition.GetComponent<Collider>().gameObject.transform.position.z);
                    Vector3 gotHitPosition = new Vector3(
                                                         gotHitPosition_forInsta.x,
                                                         gotHitPosition_forInsta.y + 0.025f * hitPosition.GetComponent<Collider>().gameObject.GetComponent<ChipPlaceObject>().ChipPlaceCounter,
                                                         gotHitPosition_forInsta.z);

                    if (hitPosition.transform.childCount > 0)
                    {
                        int coinvalue = int.Parse(hitPosition.transform.GetChild(0).transform.GetChild(1).GetComponent<TextMesh>().text);
                        coinvalue = coinvalue + int.Parse(getSelectChipUi);
                        UiManager.SharedInstance.allCoinValue = coinvalue;
                        hitPosition.transform.GetChild(0).transform.GetChild(1).GetComponent<TextMesh>().text = coinvalue.ToString();
                        coinvalue = 0;
                    }
                    else
                    {
                        if (hitPosition.gameObject.transform.position.z == 1.0915f)
                        {
                            insta_ball = Instantiate(Chip_5000, gotHitPosition, Quaternion.Euler(0, 0, 0));
                            insta_ball.transform.parent = hitPosition.transform;
                            insta_ball.gameObject.name = "5000";
                        }
                        else
                        {
                            insta_ball = Instantiate(Chip_5000, gotHitPosition, hitPosition.GetComponent<Collider>().gameObject.transform.rotation);
                            insta_ball.transform.parent = hitPosition.transform;
                            insta_ball.gameObject.name = "5000";
                        }
                    }
                }
                break;
        }

        // Undo records one entry per accepted press, holding the place object and the chip string,
        // even when the press only raised an existing label.
        if (UiManager.SharedInstance.isCheck)
        {
            // Both undo lists grow together here; RemoveChipsFromUndoList and
            // DeletObjectOnCancleSpecificObjectForUndo rely on their indexes matching.
            CheckForUndo(hitPosition, getSelectChipUi);
        }

        // The chip sound is skipped once the bet is confirmed; the refresh calls below run either
        // way.
        if (!UiManager.SharedInstance.isConfirmBet)
        {
            SoundController.Instance.PlayChipSound();
        }
        // These refreshes run after the spawn or label change, so the new value is included.
        UiManager.SharedInstance.Check_CoinValue();
        UiManager.SharedInstance.showTotalBetting();
        // Marks the bets as changed on UiManager. is_doublebetClick is cleared two lines below, so
        // any new placement resets that flag.
        UiManager.SharedInstance.SetPreviousBets = true;
        UiManager.SharedInstance.ShowRingOnDownChip();
        UiManager.SharedInstance.is_doublebetClick = false;

        TimerForTableGotoBack_flag = true;
        TimerForTableGotoBack = 7;
        // No CancelInvoke is needed here, because the one near the top of the method already
        // cleared any earlier repeat.
        InvokeRepeating("DecreasetimeForTableGotoBack",1,1);
    }

    /// <summary>
    /// Appends the place and the chip string at the same index in UiManager's two undo lists.
    /// </summary>
    void CheckForUndo(GameObject gameobjectForUndo, string coinValue)
    {
        UiManager.SharedInstance.undoChipsNumber_list.Add(gameobjectForUndo);
        UiManager.SharedInstance.undoChipsBetValue_list.Add(coinValue);
    }

    /// <summary>
    /// Runs every frame from Update while bets are unconfirmed. It acts only on the frame the
    /// primary mouse button goes down, with isCheck off and neither message overlay shown.
    /// </summary>
    void Remove_Specific_PlacedChips()
    {
        // Builds the ray from the mouse position; by default Unity also reports a single touch as
        // mouse button 0, so taps reach this too.
        Ray ray = Camera.main.ScreenPointToRay(Input.mousePosition);
        RaycastHit hit = new RaycastHit();

        if (Input.GetMouseButtonDown(0) &&
            UiManager.SharedInstance.isCheck == false &&
            !UiManager.SharedInstance.ShowHomeMenuMessage.activeSelf &&
            Physics.Raycast(ray, out hit) &&
            !UiManager.SharedInstance.ShowMessageScreen.activeSelf)
        {
            // A tap on an empty place clears nothing; it toggles the cross sign through UiManager
            // instead.
            if (hit.collider.gameObject.transform.childCount >= 1)
            {
                // Destroy only marks each child for removal at the end of the frame, so the
                // foreach still sees every child and childCount stays unchanged until then.
                foreach (Transform chilChip in hit.collider.gameObject.transform)
                {
                    Destroy(chilChip.gameObject);
                    // Called once per child. After the first call no entries for this place
                    // remain, so later calls remove nothing.
                    RemoveChipsFromUndoList(hit.collider.gameObject);
                }
                // Started by name so the coroutine can stop itself by the same name.
                StartCoroutine("waitForcallCheck_CoinValue");
            }
            else
            {
                UiManager.SharedInstance.OnOff_CrossSign();
            }
        }
    }

    /// <summary>
    /// Removes every undo entry whose place is this object, taking the same index out of both lists
    /// so they stay aligned.
    /// </summary>
    void RemoveChipsFromUndoList(GameObject place)
    {
        for (int i = 0; i < UiManager.SharedInstance.undoChipsNumber_list.Count; i++)
        {
            if (UiManager.SharedInstance.undoChipsNumber_list[i] == place)
            {
                UiManager.SharedInstance.undoChipsNumber_list.RemoveAt(i);
                UiManager.SharedInstance.undoChipsBetValue_list.RemoveAt(i);
                // Stepping back one index re-examines the entry that shifted into slot i. Example
                // for place A in [A, B, A]: slot 0 is removed, leaving [B, A]. Slot 0 (B) is kept,
                // then slot 1 (A) is removed, leaving [B].
                i = i - 1;
            }
        }
    }

    IEnumerator waitForcallCheck_CoinValue()
    {
        // Waiting lets the chips destroyed in Remove_Specific_PlacedChips disappear before the
        // totals and board state are read again.
        yield return new WaitForSeconds(0.01f);
        UiManager.SharedInstance.showTotalBetting();
        UiManager.SharedInstance.Check_CoinValue();
        // When no number remains bet on the board, the whole specific-cancel path runs. Otherwise
        // placement mode comes back by setting isCheck and hiding the cross.
        if (UiManager.SharedInstance.IsNonumberAvilabelOnBorad())
        {
            UiManager.SharedInstance.Cancle_SpecificBet();
        }
        else
        {
            // Setting isCheck to true turns off tap removal in Remove_Specific_PlacedChips and
            // lets GetAndSelectChip spawn chips again.
            UiManager.SharedInstance.isCheck = true;
            UiManager.SharedInstance.Hide_Cross();
        }
        StopCoroutine("waitForcallCheck_CoinValue");
    }

    public void DeletObjectOnCancleSpecificObjectForUndo()
    {
        // remove all indexes of list when cancle specific button is on

        for (int i = 1; i <= UiManager.SharedInstance.undoStoreOnRemove.Count; i++)
        {
            // Removes from both undo lists each index stored in UiManager.undoStoreOnRemove, in
            // stored order. Each removal shifts later entries down, so each index applies to the
            // list as left by the previous removals. Stored [5, 2] removes original entries 5 and
            // 2, while [2, 5] removes original 2 and original 6. An index past the end throws
            // ArgumentOutOfRangeException.
            UiManager.SharedInstance.undoChipsNumber_list.RemoveAt(UiManager.SharedInstance.undoStoreOnRemove[i - 1]);
            UiManager.SharedInstance.undoChipsBetValue_list.RemoveAt(UiManager.SharedInstance.undoStoreOnRemove[i - 1]);
        }
    }

    // reset the list before double bet
    public void DouubleBet_resetList()
    {
        // Clearing an empty list does nothing, so the Count test only skips work; both lists are
        // cleared in the same step.
        if (allChipsForDoubbleBet.Count > 0)
        {
            allChipsForDoubbleBet.Clear();
            allChips_nameForDoubbleBet.Clear();
        }
    }
    // reset th elist when user press or touch on board
    public void ResetAllChips()
    {
        // SetPreviousBets is set to true even when the lists are already empty.
        UiManager.SharedInstance.SetPreviousBets = true;
        if (allChips.Count > 0)
        {
            allChips.Clear();
            allChips_name.Clear();
        }
    }
}
