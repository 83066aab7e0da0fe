/*
 * Runs one table's rounds from betting to payout. The board's state is the chips under the places
 * in allChipsCount: totals, points and submitted bets are all read back from each place's first
 * chip label, while the parallel undo lists record each placement. In single player
 * ConfirmBetButton locks the board, draws the number and runs SpinToNumber and then ShowResult. In
 * live play Start calls GetMatch, and Update counts down to EndOfBetting, which submits any
 * unconfirmed bets and asks for the winning number before the same spin and result. ShowResult
 * clears the board and, in live play, joins the next match.
 */
using UnityEngine;
using UnityEngine.UI;
using System;
using System.Collections;
using System.Collections.Generic;
using Newtonsoft.Json.Linq;
using DG.Tweening;

/// <summary>
/// The GamePlay table (single player and live): the betting counter, the table camera up and down, the
/// highlights of the numbers a bet covers, points and totals, the bet tools (undo, double, rebet, cancel
/// specific, cancel all) and the round: the winning number is drawn here in single player and comes from
/// the web API in live, the ball is followed to its pocket and every place covering the number pays
/// 36 / covered times its stake.
/// </summary>
public class UiManager : MonoBehaviour
{
    /// <summary>
    /// Set in Awake, so other scripts can reach it from their Start.
    /// </summary>
    public static UiManager SharedInstance;

    public GameObject ProfilePannal;
    public GameObject SettingMenuPannal;
    public GameObject ShareScrenshotScren;
    public GameObject ShowHomeMenuMessage;
    public GameObject ShowMessageScreen;
    public Text Message_Title;
    public Text Message_Description;
    public GameObject SpinWheelScreen;
    public GameObject StoreScreen;
    public GameObject Tutorial_Panal;
    public GameObject loadingPannal;
    // Covers the table while a live request is answered.
    public GameObject newLoadingScreen;
    public GameObject CrossSign;

    public Text UserPointsText;
    public Text TotalBettingText;
    public Text CounterText;
    public Text WinNumberText;

    // The table camera and the two places it moves between.
    public Transform TableCamera;
    public Transform TopPos;
    public Transform BottomPos;
    public float tableMoveTime = 0.5f;

    // The outside places (colours, halves, dozens, columns); their renderers light up with the numbers.
    public Transform selectionCollider_3;
    // Every place of the board, and the straight-up number places (index n is number n, 37 is "00").
    public GameObject[] allChipsCount;
    public GameObject[] allPlaces_colliders;
    // The wheel's pockets, index n the pocket of number n.
    public GameObject[] all_WinNumbers;
    /// <summary>
    /// Shown only when SelectNumber_SigleZeroDubbleZerotable is 0, the same value for which
    /// ConfirmBetButton draws from 38 numbers including "00".
    /// </summary>
    public GameObject[] DoubleZeroObjects;

    // The wheel: the ball rides on BallParent while it spins; the scripts below get the ball's contacts.
    public Transform BallParent;
    public VerticleBallGate[] AllGates;
    public NumberWheel numberWheel;
    public RightForceOnBall ringForce;
    public ParentOfStoper stopers;
    public DetectNumberOnWheel detectNumber;
    /// <summary>
    /// Seconds from launch to the gates: 1.5 before the wheel's contact, then the remaining 6.5.
    /// </summary>
    public float spinTime = 8f;

    /// <summary>
    /// Parallel lists with one entry per placement, holding the place and the chip value as text;
    /// undo removes from the end of both.
    /// </summary>
    public List<GameObject> undoChipsNumber_list = new List<GameObject>();
    public List<string> undoChipsBetValue_list = new List<string>();
    public List<int> undoStoreOnRemove = new List<int>();
    /// <summary>
    /// When set, ShowResult copies the round's placements into the rebet lists.
    /// </summary>
    public bool SetPreviousBets;
    /// <summary>
    /// Userpoints minus the chips on the board, which is what can still be staked.
    /// </summary>
    public int SufficiantCoinCheck;
    /// <summary>
    /// Userpoints still includes the chips on the board; only ShowResult moves them.
    /// </summary>
    public int Userpoints;
    public int totalBettingAmount;
    public int allCoinValue;
    public int countOfColide;
    public float counter;
    /// <summary>
    /// Inverted: true means cancel specific is off and the chip rings are hidden.
    /// </summary>
    public bool isCheck = true;
    /// <summary>
    /// Set while a bet is confirmed or the round is being played; every bet tool returns at once
    /// while it is true.
    /// </summary>
    public bool isConfirmBet;
    public bool isTopPos;
    public bool is_PressedForTop;
    /// <summary>
    /// True after a double, so the next undo removes as many entries as were doubled.
    /// </summary>
    public bool is_doublebetClick;
    /// <summary>
    /// The winning number as text: "0" to "36", or "00" for 37.
    /// </summary>
    public string servernumber;

    public string matchId;
    /// <summary>
    /// isCounting is set only by GetMatch; isLastCall keeps the last-call sound to once per match.
    /// </summary>
    bool isCounting;
    bool isLastCall;

    static readonly int[] RedNumbers = { 1, 3, 5, 7, 9, 12, 14, 16, 18, 19, 21, 23, 25, 27, 30, 32, 34, 36 };

    void Awake()
    {
        SharedInstance = this;
    }

    void Start()
    {
        // GamePoints is stored as text; int.Parse throws FormatException if it is not a whole
        // number.
        Userpoints = int.Parse(GameManeger.SharedInstance.GamePoints);
        Tutorial_Panal.SetActive(GameManeger.SharedInstance.IsTutorialComplite == 0);
        for (int i = 0; i < DoubleZeroObjects.Length; i++)
        {
            DoubleZeroObjects[i].SetActive(GameManeger.SharedInstance.SelectNumber_SigleZeroDubbleZerotable == 0);
        }
        // The camera always starts at the bottom position, matching isTopPos being false.
        TableCamera.position = BottomPos.position;
        Check_CoinValue();
        showTotalBetting();
        if (GameState.Instance.CURRENT_STATE == GStates.LIVE)
        {
            GetMatch();
        }
        else
        {
            // Update counts only while isCounting is true, which only GetMatch sets, so in single
            // player this 60 is never counted down and the counter shows nothing.
            counter = 60;
            CounterText.text = "";
            SoundController.Instance.PlayPlace_Your_Bet_Sound();
        }
    }

    void Update()
    {
        if (!isCounting)
        {
            return;
        }
        // Counts down by frame time. The last-call sound plays once at 10 or below, and at 0 the
        // counter clamps, stops and calls EndOfBetting exactly once.
        counter -= Time.deltaTime;
        if (counter <= 10 && !isLastCall)
        {
            isLastCall = true;
            SoundController.Instance.Play_last_Call_Bet_Sound();
        }
        if (counter <= 0)
        {
            counter = 0;
            isCounting = false;
            EndOfBetting();
        }
        // CeilToInt keeps 0 off the display until time is up: 10.4 seconds left shows 11, and 0.3
        // shows 1.
        CounterText.text = Mathf.CeilToInt(counter).ToString();
    }

    #region messages and loading
    public void ONShowMesasageSceen(string Message_tital, string Message_descriptions)
    {
        Message_Title.text = Message_tital;
        Message_Description.text = Message_descriptions;
        ShowMessageScreen.SetActive(true);
    }

    public void MessageOkButton()
    {
        ShowMessageScreen.SetActive(false);
    }

    public void ShowLoading(bool show)
    {
        loadingPannal.SetActive(show);
    }

    public void SkipTutorial()
    {
        Tutorial_Panal.SetActive(false);
        GameManeger.SharedInstance.IsTutorialComplite = 1;
        // Also saved to PlayerPrefs, so the tutorial stays hidden on later runs.
        PlayerPrefs.SetInt("IsTutorialComplite", 1);
        PlayerPrefs.Save();
    }
    #endregion

    #region table up and down
    /// <summary>
    /// A second press while a move up is pending or done is ignored until ToptoBottom clears the
    /// flag.
    /// </summary>
    public void BottomtoTop()
    {
        if (is_PressedForTop)
        {
            return;
        }
        is_PressedForTop = true;
        TableCamera.DOMove(TopPos.position, tableMoveTime);
        // isTopPos becomes true only once the tween's time has passed.
        Invoke("TableAtTop", tableMoveTime);
    }

    void TableAtTop()
    {
        isTopPos = true;
    }

    public void ToptoBottom()
    {
        // Drops a pending TableAtTop, so a move up that was cut short cannot mark the camera as at
        // the top after it has gone down.
        CancelInvoke("TableAtTop");
        is_PressedForTop = false;
        isTopPos = false;
        TableCamera.DOMove(BottomPos.position, tableMoveTime);
    }
    #endregion

    #region highlights of the numbers a place covers
    /// <summary>The numbers ("0", "00", "1".."36") a board place covers: by its tag, else from its name ("1_2_4_5").</summary>
    List<string> CoveredNumbers(GameObject place)
    {
        // An outside place is matched by its tag against 1 to 36; any other place falls back to
        // its name, or to its parent's name when tagged "ChipPlace", so "0" and "00" only ever
        // come from names.
        List<string> numbers = new List<string>();
        for (int n = 1; n <= 36; n++)
        {
            bool red = Array.IndexOf(RedNumbers, n) >= 0;
            switch (place.tag)
            {
                case "Red": if (red) numbers.Add(n.ToString()); break;
                case "Black": if (!red) numbers.Add(n.ToString()); break;
                case "Even": if (n % 2 == 0) numbers.Add(n.ToString()); break;
                case "Odd": if (n % 2 == 1) numbers.Add(n.ToString()); break;
                case "OneToEighteen": if (n <= 18) numbers.Add(n.ToString()); break;
                case "NinteenToThirtySix": if (n >= 19) numbers.Add(n.ToString()); break;
                case "FirstTwelve": if (n <= 12) numbers.Add(n.ToString()); break;
                case "SecondTwelve": if (n > 12 && n <= 24) numbers.Add(n.ToString()); break;
                case "ThirdTwelve": if (n > 24) numbers.Add(n.ToString()); break;
                case "2TO1": if (n % 3 == 0) numbers.Add(n.ToString()); break;
                case "2TO1Center": if (n % 3 == 2) numbers.Add(n.ToString()); break;
                case "2TO1Bottom": if (n % 3 == 1) numbers.Add(n.ToString()); break;
            }
        }
        if (numbers.Count == 0)
        {
            // A place named "1_2_4_5" covers four numbers; a ChipPlace under "17" covers one.
            numbers.AddRange(place.tag == "ChipPlace" ? new[] { place.transform.parent.name } : place.name.Split('_'));
        }
        return numbers;
    }

    void HighlightNumbers(List<string> numbers)
    {
        for (int i = 0; i < numbers.Count; i++)
        {
            // Numbers index SelectedEffectObj directly, with "00" at 37.
            int index = numbers[i] == "00" ? 37 : int.Parse(numbers[i]);
            NumberSelectOnBoard.NumberIns.SelectedEffectObj[index].GetComponent<MeshRenderer>().enabled = true;
        }
    }

    void HighlightArea(string areaName)
    {
        // The area is found by name but CoveredNumbers reads its tag, so the object under
        // selectionCollider_3 must carry the same word as both, e.g. "Red".
        GameObject area = selectionCollider_3.Find(areaName).gameObject;
        area.GetComponent<MeshRenderer>().enabled = true;
        HighlightNumbers(CoveredNumbers(area));
    }

    void HighlightPlace(string placeName)
    {
        // The place name lists its numbers: "16_17_19_20" lights 16, 17, 19 and 20.
        HighlightNumbers(new List<string>(placeName.Split('_')));
    }

    public void RedClick() { HighlightArea("Red"); }
    public void BlackClick() { HighlightArea("Black"); }
    public void Even_Click() { HighlightArea("Even"); }
    public void Odd_Click() { HighlightArea("Odd"); }
    public void One_To_Eighteen() { HighlightArea("OneToEighteen"); }
    public void Ninteen_To_ThirtySix() { HighlightArea("NinteenToThirtySix"); }
    public void First_Twelve() { HighlightArea("FirstTwelve"); }
    public void Second_Twelve() { HighlightArea("SecondTwelve"); }
    public void Third_Twelve() { HighlightArea("ThirdTwelve"); }
    public void TwoToOne() { HighlightArea("2TO1"); }
    public void TwoToOne_Center() { HighlightArea("2TO1Center"); }
    public void TwoToOne_Bottom() { HighlightArea("2TO1Bottom"); }
    /// <summary>
    /// These handlers all do the same thing; which numbers light depends only on the name passed
    /// in, not on the handler called.
    /// </summary>
    public void GetSelectionName(string name) { HighlightPlace(name); }
    public void OneToFive(string name) { HighlightPlace(name); }
    public void TwoToSix(string name) { HighlightPlace(name); }
    public void FourToEight(string name) { HighlightPlace(name); }
    public void FiveToNine(string name) { HighlightPlace(name); }
    public void SevenToEleven(string name) { HighlightPlace(name); }
    public void EightToTwelwe(string name) { HighlightPlace(name); }
    public void TenToFourten(string name) { HighlightPlace(name); }
    public void ElevenToFifteen(string name) { HighlightPlace(name); }
    public void ThirteenToSeventeen(string name) { HighlightPlace(name); }
    public void FourTeenToEighteen(string name) { HighlightPlace(name); }
    public void SixteenToTwenty(string name) { HighlightPlace(name); }
    public void SevenTeenToTwentyOne(string name) { HighlightPlace(name); }
    public void NinteenToTwentyThree(string name) { HighlightPlace(name); }
    public void TwentyToTwentyFour(string name) { HighlightPlace(name); }
    public void TwentyTwoToTwentySix(string name) { HighlightPlace(name); }
    public void TwentyThreeToTwentySeven(string name) { HighlightPlace(name); }
    public void TwentyFiveToTwentyNine(string name) { HighlightPlace(name); }
    public void TwentySixToThirty(string name) { HighlightPlace(name); }
    public void TwentyEightToThirtyTwo(string name) { HighlightPlace(name); }
    public void TwentyNineToThirtyThree(string name) { HighlightPlace(name); }
    public void ThirtyOneToThirtyFive(string name) { HighlightPlace(name); }
    public void ThirtyTwoToThirtySix(string name) { HighlightPlace(name); }
    #endregion

    #region points and totals
    /// <summary>The chips on a place: the label of its chip (one chip per place carries the stack's total).</summary>
    int PlaceAmount(GameObject place)
    {
        // Reads the label of the place's first chip (that chip's child 1); a place with no chip
        // holds 0.
        if (place.transform.childCount == 0)
        {
            return 0;
        }
        return int.Parse(place.transform.GetChild(0).GetChild(1).GetComponent<TextMesh>().text);
    }

    int BoardTotal()
    {
        int total = 0;
        for (int i = 0; i < allChipsCount.Length; i++)
        {
            total += PlaceAmount(allChipsCount[i]);
        }
        return total;
    }

    public void showTotalBetting()
    {
        // Totals are recomputed from the board each time rather than kept as running sums.
        totalBettingAmount = BoardTotal();
        TotalBettingText.text = totalBettingAmount.ToString();
    }

    public void Check_CoinValue()
    {
        // With 500 points and 120 on the board, this shows 380.
        SufficiantCoinCheck = Userpoints - BoardTotal();
        UserPointsText.text = SufficiantCoinCheck.ToString();
    }

    public bool IsNonumberAvilabelOnBorad()
    {
        return BoardTotal() == 0;
    }

    public void SelectChipButton(string tag)
    {
        NumberSelectOnBoard.NumberIns.SelectChipForPlace(tag);
    }
    #endregion

    #region bet tools
    // Places the chips again, one GetAndSelectChip each, with the chip selected on the scroller kept.
    void PlaceChips(List<GameObject> places, List<string> values)
    {
        // Remembers the selected chip, selects each value in turn to place it, then restores the
        // selection; places and values must be the same length.
        string selected = NumberSelectOnBoard.NumberIns.getSelectChipUi;
        for (int i = 0; i < places.Count; i++)
        {
            NumberSelectOnBoard.NumberIns.SelectChipForPlace(values[i]);
            NumberSelectOnBoard.NumberIns.GetAndSelectChip(places[i]);
        }
        NumberSelectOnBoard.NumberIns.SelectChipForPlace(selected);
    }

    int Sum(List<string> values)
    {
        int sum = 0;
        for (int i = 0; i < values.Count; i++)
        {
            sum += int.Parse(values[i]);
        }
        return sum;
    }

    public void UndoButton()
    {
        if (isConfirmBet || undoChipsNumber_list.Count == 0)
        {
            return;
        }
        // After a double, one press undoes every doubled placement; otherwise it undoes only the
        // last one.
        int count = is_doublebetClick ? NumberSelectOnBoard.NumberIns.allChipsForDoubbleBet.Count : 1;
        for (int i = 0; i < count; i++)
        {
            int last = undoChipsNumber_list.Count - 1;
            Transform chip = undoChipsNumber_list[last].transform.GetChild(0);
            // Takes the undone value off the place's label: 35 minus 25 leaves 10 and rewrites the
            // label, and at 0 or below the chip is removed.
            int amount = int.Parse(chip.GetChild(1).GetComponent<TextMesh>().text) - int.Parse(undoChipsBetValue_list[last]);
            if (amount <= 0)
            {
                // DestroyImmediate ensures the chip is gone when Check_CoinValue and
                // showTotalBetting read the board below.
                DestroyImmediate(chip.gameObject);
            }
            else
            {
                chip.GetChild(1).GetComponent<TextMesh>().text = amount.ToString();
            }
            undoChipsNumber_list.RemoveAt(last);
            undoChipsBetValue_list.RemoveAt(last);
        }
        // Reset so the next undo removes a single entry again.
        is_doublebetClick = false;
        Check_CoinValue();
        showTotalBetting();
    }

    public void DoubleBetButton()
    {
        if (isConfirmBet)
        {
            return;
        }
        if (undoChipsNumber_list.Count == 0)
        {
            ONShowMesasageSceen("Message", "No bet found on the table");
            return;
        }
        // Doubling stakes every recorded placement again, so their whole sum must be free: entries
        // of 10 and 25 need 35.
        if (Sum(undoChipsBetValue_list) > SufficiantCoinCheck)
        {
            ONShowMesasageSceen("Insufficient Chips", "Please Recharge Your Account");
            return;
        }
        // The double lists receive a copy of the undo entries, and PlaceChips iterates that copy
        // rather than undoChipsNumber_list itself.
        NumberSelectOnBoard.NumberIns.DouubleBet_resetList();
        NumberSelectOnBoard.NumberIns.allChipsForDoubbleBet.AddRange(undoChipsNumber_list);
        NumberSelectOnBoard.NumberIns.allChips_nameForDoubbleBet.AddRange(undoChipsBetValue_list);
        PlaceChips(NumberSelectOnBoard.NumberIns.allChipsForDoubbleBet, NumberSelectOnBoard.NumberIns.allChips_nameForDoubbleBet);
        is_doublebetClick = true;
    }

    public void RebetButton()
    {
        if (isConfirmBet)
        {
            return;
        }
        // ShowResult fills the rebet lists only when SetPreviousBets was set for a round with
        // bets.
        if (NumberSelectOnBoard.NumberIns.allChips.Count == 0)
        {
            ONShowMesasageSceen("Message", "No previous bet found");
            return;
        }
        if (Sum(NumberSelectOnBoard.NumberIns.allChips_name) > SufficiantCoinCheck)
        {
            ONShowMesasageSceen("Insufficient Chips", "Please Recharge Your Account");
            return;
        }
        PlaceChips(NumberSelectOnBoard.NumberIns.allChips, NumberSelectOnBoard.NumberIns.allChips_name);
    }

    /// <summary>Cancel specific: on, a tap on a place takes its chips back (NumberSelectOnBoard); pressed again, off.</summary>
    public void Cancle_SpecificBet()
    {
        // Turning cancel specific on needs an unlocked board with chips on it; turning it off
        // always works.
        if (isCheck)
        {
            if (isConfirmBet)
            {
                return;
            }
            if (IsNonumberAvilabelOnBorad())
            {
                ONShowMesasageSceen("Message", "No bet found on the table");
                return;
            }
            isCheck = false;
            CrossSign.SetActive(true);
        }
        else
        {
            isCheck = true;
            CrossSign.SetActive(false);
        }
        ShowRingOnDownChip();
    }

    /// <summary>
    /// Toggles without the checks of Cancle_SpecificBet and derives isCheck from the cross.
    /// </summary>
    public void OnOff_CrossSign()
    {
        CrossSign.SetActive(!CrossSign.activeSelf);
        isCheck = !CrossSign.activeSelf;
        ShowRingOnDownChip();
    }

    public void Hide_Cross()
    {
        CrossSign.SetActive(false);
        ShowRingOnDownChip();
    }

    /// <summary>While cancel specific is on, each chip on the board shows its ring (child 0).</summary>
    public void ShowRingOnDownChip()
    {
        for (int i = 0; i < allChipsCount.Length; i++)
        {
            foreach (Transform chip in allChipsCount[i].transform)
            {
                // Child 0 of each chip is its ring, shown while cancel specific is on.
                chip.GetChild(0).gameObject.SetActive(!isCheck);
            }
        }
    }

    public void CancelAllButton()
    {
        if (isConfirmBet)
        {
            return;
        }
        ClearBoard();
    }

    void ClearBoard()
    {
        for (int i = 0; i < allChipsCount.Length; i++)
        {
            // DestroyImmediate removes the child at once; with Destroy the count would not fall
            // within the loop, and the loop would never end.
            while (allChipsCount[i].transform.childCount > 0)
            {
                DestroyImmediate(allChipsCount[i].transform.GetChild(0).gameObject);
            }
        }
        undoChipsNumber_list.Clear();
        undoChipsBetValue_list.Clear();
        is_doublebetClick = false;
        // isCheck is set before Hide_Cross so that the rings it refreshes are hidden.
        isCheck = true;
        Hide_Cross();
        Check_CoinValue();
        showTotalBetting();
    }
    #endregion

    #region round
    /// <summary>Confirms the bets: the board locks and the wheel spins (single player), or the bets go to the live match.</summary>
    public void ConfirmBetButton()
    {
        if (isConfirmBet)
        {
            return;
        }
        if (IsNonumberAvilabelOnBorad())
        {
            ONShowMesasageSceen("Message", "Please place your bet");
            return;
        }
        LockBoard();
        if (GameState.Instance.CURRENT_STATE == GStates.LIVE)
        {
            // In live play the bets go to the match now, with no spin; the number comes when the
            // counter ends.
            SubmitBets(null);
            return;
        }
        // Range's upper bound is exclusive: the double-zero table draws 0 to 37, with 37 becoming
        // "00", and the single-zero table draws 0 to 36.
        int number = UnityEngine.Random.Range(0, GameManeger.SharedInstance.SelectNumber_SigleZeroDubbleZerotable == 0 ? 38 : 37);
        servernumber = number == 37 ? "00" : number.ToString();
        StartCoroutine(SpinToNumber(null));
    }

    void LockBoard()
    {
        isConfirmBet = true;
        // Confirming also turns cancel specific off and hides its cross and rings.
        isCheck = true;
        Hide_Cross();
        SoundController.Instance.PlayNoMoreBetSound();
    }

    /// <summary>The ball is followed to the number's pocket as the wheel's colliders would take it.</summary>
    IEnumerator SpinToNumber(JToken liveResult)
    {
        ToptoBottom();
        GameObject ball = BallSpawner.ins.ball;
        // One Collision holding the ball's collider is handed by SendMessage to each wheel script
        // in turn, in the order a spin meets them.
        Collision ballHit = new Collision();
        ballHit.collider = ball.GetComponent<Collider>();
        // Reset on each spin, because the gate loop below stops as soon as countOfColide is
        // nonzero.
        countOfColide = 0;
        for (int i = 0; i < AllGates.Length; i++)
        {
            AllGates[i].gameObject.SetActive(true);
        }
        for (int i = 0; i < stopers.AllStopers.Length; i++)
        {
            stopers.AllStopers[i].enabled = true;
        }
        // The ball rides at a fixed local spot on BallParent until it is moved into the pocket.
        ball.transform.parent = BallParent;
        ball.transform.localPosition = new Vector3(0, 0.1f, 1.2f);
        ringForce.StartCoroutine(ringForce.CO_ActiveRingColliders());
        yield return new WaitForSeconds(1.5f);
        numberWheel.SendMessage("OnCollisionStay", ballHit);
        yield return new WaitForSeconds(spinTime - 1.5f);
        ringForce.SendMessage("OnCollisionEnter", ballHit);
        // The ball runs past the gates; only the winning pocket's gate opens and lets it go.
        for (int i = 0; i < AllGates.Length && countOfColide == 0; i++)
        {
            AllGates[i].SendMessage("OnCollisionEnter", ballHit, SendMessageOptions.DontRequireReceiver);
        }
        stopers.DisableAllColliders();
        // The pocket comes from servernumber, not from the wheel's motion; "00" is index 37.
        GameObject pocket = all_WinNumbers[servernumber == "00" ? 37 : int.Parse(servernumber)];
        ball.transform.parent = pocket.transform;
        ball.transform.position = pocket.transform.position;
        pocket.SendMessage("OnTriggerStay", ballHit.collider);
        detectNumber.SendMessage("OnTriggerEnter", ballHit.collider);
        SoundController.Instance.StopBallSound();
        SoundController.Instance.WinNumberDeclear_Sound(servernumber);
        WinNumberText.text = servernumber;
        // Two seconds on the winning number before the result.
        yield return new WaitForSeconds(2f);
        ShowResult(liveResult);
    }

    /// <summary>What the chips on a place return when number wins: 36 / covered times the stake, else 0.</summary>
    public int PlaceWinAmount(GameObject place, string number)
    {
        List<string> covered = CoveredNumbers(place);
        return covered.Contains(number) ? PlaceAmount(place) * (36 / covered.Count) : 0;
    }

    void ShowResult(JToken liveResult)
    {
        // Bet and win both come from the board before it is cleared; with 10 on 17 and 17 winning,
        // single player adds -10 + 360 = 350.
        int bet = BoardTotal();
        int win = 0;
        for (int i = 0; i < allChipsCount.Length; i++)
        {
            win += PlaceWinAmount(allChipsCount[i], servernumber);
        }
        // Single player settles locally and sends the new points; in live play the server's chips
        // replace them.
        if (liveResult == null)
        {
            Userpoints = Userpoints - bet + win;
            GameManeger.SharedInstance.GamePoints = Userpoints.ToString();
            WebServices.instance.UpdateUserDetails(Userpoints.ToString(), GameManeger.SharedInstance.UserName, false, "0");
        }
        else
        {
            Userpoints = (int)liveResult["chips"];
            GameManeger.SharedInstance.GamePoints = Userpoints.ToString();
        }
        if (bet == 0)
        {
            ONShowMesasageSceen("Number " + servernumber, "No bet placed in this round");
        }
        else if (win > 0)
        {
            SoundController.Instance.PlayWinSound();
            ONShowMesasageSceen("You Win", "Number " + servernumber + ": you won " + win + " chips");
        }
        else
        {
            ONShowMesasageSceen("You Lose", "Number " + servernumber + ": you lost " + bet + " chips");
        }
        LogHandller.Log("Round number " + servernumber + " bet " + bet + " win " + win + " points " + Userpoints);
        // Copies the undo entries into the rebet lists before ClearBoard empties them.
        if (SetPreviousBets && bet > 0)
        {
            NumberSelectOnBoard.NumberIns.ResetAllChips();
            NumberSelectOnBoard.NumberIns.allChips.AddRange(undoChipsNumber_list);
            NumberSelectOnBoard.NumberIns.allChips_name.AddRange(undoChipsBetValue_list);
            SetPreviousBets = false;
        }
        ClearBoard();
        isConfirmBet = false;
        if (GameState.Instance.CURRENT_STATE == GStates.LIVE)
        {
            // In live play the next match is joined at once, which starts its counter.
            GetMatch();
        }
        else
        {
            SoundController.Instance.PlayPlace_Your_Bet_Sound();
        }
    }
    #endregion

    #region live
    /// <summary>A live call through WebServices.Post, with the table's loading screen up until it is answered.</summary>
    IEnumerator Post(string api, object body, Action<JToken> onSuccess, Action onRefused)
    {
        // Both outcomes hide the loading screen before their callback runs; success receives only
        // the resultObject part of the reply.
        newLoadingScreen.SetActive(true);
        yield return WebServices.instance.Post(api, body, reply =>
        {
            newLoadingScreen.SetActive(false);
            onSuccess(reply["resultObject"]);
        }, () =>
        {
            newLoadingScreen.SetActive(false);
            onRefused();
        });
    }

    /// <summary>Joins the open live match: betting runs until its 90 seconds end.</summary>
    void GetMatch()
    {
        GetMatchId request = new GetMatchId();
        request.userId = GameManeger.SharedInstance.USER_ID;
        // A refused request is retried every 5 seconds for as long as it keeps being refused.
        StartCoroutine(Post("getMatchId", request, result =>
        {
            matchId = (string)result["matchId"];
            // A second short of the match's end, so the bets submitted when the counter ends reach the server in time.
            counter = (float)result["remainingTime"] - 1;
            isLastCall = false;
            isCounting = true;
            SoundController.Instance.PlayPlace_Your_Bet_Sound();
        }, () => Invoke("GetMatch", 5f)));
    }

    void SubmitBets(Action onSubmitted)
    {
        SubmitBetOld request = new SubmitBetOld();
        request.userId = GameManeger.SharedInstance.USER_ID;
        request.matchId = int.Parse(matchId);
        request.bets = new List<Betold>();
        for (int i = 0; i < allChipsCount.Length; i++)
        {
            // Only places holding chips are sent, each under the same name CoveredNumbers reads:
            // the parent's name for a "ChipPlace", else its own.
            int amount = PlaceAmount(allChipsCount[i]);
            if (amount > 0)
            {
                Betold bet = new Betold();
                bet.number = allChipsCount[i].tag == "ChipPlace" ? allChipsCount[i].transform.parent.name : allChipsCount[i].name;
                bet.betValue = amount;
                request.bets.Add(bet);
            }
        }
        StartCoroutine(Post("submitBet", request, result =>
        {
            // From ConfirmBetButton onSubmitted is null, so a success only leaves the board locked
            // until EndOfBetting.
            if (onSubmitted != null)
            {
                onSubmitted();
            }
        }, () =>
        {
            // Refused bets stay on the board while the match takes bets; at its end the round goes on without them.
            isConfirmBet = false;
            if (onSubmitted != null)
            {
                ClearBoard();
                isConfirmBet = true;
                onSubmitted();
            }
        }));
    }

    /// <summary>The betting time is over: unconfirmed bets are submitted, then the server gives the number.</summary>
    void EndOfBetting()
    {
        // Unconfirmed chips are locked and submitted first, and the number is fetched once they
        // are sent or refused; with an empty or already confirmed board, the number is fetched at
        // once.
        if (!isConfirmBet && !IsNonumberAvilabelOnBorad())
        {
            LockBoard();
            SubmitBets(GetWinningNumber);
            return;
        }
        isConfirmBet = true;
        GetWinningNumber();
    }

    void GetWinningNumber()
    {
        GetWinningNumer request = new GetWinningNumer();
        request.matchId = matchId;
        StartCoroutine(Post("getWinningNumber", request, result =>
        {
            WinningDetails details = result.ToObject<WinningDetails>();
            // 37 stands for "00", as it does for the pockets.
            servernumber = details.winningNumber == 37 ? "00" : details.winningNumber.ToString();
            StartCoroutine(SpinToNumber(result));
        }, () =>
        {
            // If the number cannot be fetched, the round is dropped: the chips are cleared without
            // payout and the next match is joined.
            ClearBoard();
            isConfirmBet = false;
            GetMatch();
        }));
    }
    #endregion
}
