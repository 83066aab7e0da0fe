/*
 * Handles the local player's chip betting on a table whose bet spots are the child objects of this
 * component. A click or touch is raycast onto the "ChipsCollider" layer, and AddChips places a
 * chip there. allChips keeps one entry per occupied spot with the own, other players' and total
 * amounts. Changes are queued in currentChips and flushed to SocketController on release, in the
 * three networked modes. chipsOrder records placements for Undo, and ResetData turns the round's
 * bets into previousChips and previousChipsOrder for LoadPreviousBet. availableChips and betAmount
 * move together and are pushed to InGameUiManager after each change. sendFinalBets locks betting
 * for the rest of the round.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Two table variants can exist in a scene. Awake keeps only one of them, and that one becomes the
/// static instance used by other classes.
/// </summary>
public class NumbersColliderScript : MonoBehaviour
{
    /// <summary>
    /// Set only by the object that survives Awake, so it stays unassigned if both variants are
    /// destroyed or neither is present.
    /// </summary>
    public static NumbersColliderScript instance;
    /// <summary>
    /// One entry per spot that holds chips. totalAmount is kept equal to myAmount plus
    /// onlinePlayersAmount. chip is the spawned chip object, its child 0 holds the TextMesh, and
    /// child 1 is the remove marker.
    /// </summary>
    public List<ChipsNumber> allChips = new List<ChipsNumber>();
    /// <summary>
    /// Changes waiting to be sent to the server. numberIndex is the spot's sibling index under this
    /// transform. A negative chipsCount means chips were taken back, and a negative chipsValue
    /// marks a special request.
    /// </summary>
    public List<BetsData> currentChips = new List<BetsData>();
    /// <summary>
    /// Own bets saved by ResetData at the end of a round. Here chipsValue holds the spot's whole
    /// own amount, not a chip index.
    /// </summary>
    public List<BetsData> previousChips = new List<BetsData>();

    private const float MAX_RAY_DISTANCE = 20f;
    private const float MOUSE_PRESSED_DELAY = .2f;
    private const float MOUSE_DRAG_DELAY = .05f;

    /// <summary>
    /// Index into chipsPrefab, chipsValues and chipsTexture. It selects which denomination the next
    /// placed chip uses.
    /// </summary>
    public int currentChipsIndex;
    public GameObject[] chipsPrefab;
    /// <summary>
    /// Both arrays are rebuilt in Start from chipsPrefab, so their order follows the prefab order.
    /// getChipTexture and getChipIndexByAmount rely on ascending values.
    /// </summary>
    public int[] chipsValues;
    public Texture[] chipsTexture;
    public MouseState mouseState;
    private bool isBetLock;
    private bool isRemoveChips;
    private bool previousChipsStatus;
    /// <summary>
    /// Static, so the show-all or own-only choice is shared by every instance. It is reset to true
    /// in Start and ResetData.
    /// </summary>
    public static bool isShowOtherPlayersChips = true;
    /// <summary>
    /// Must be assigned through assignMyPlayerObject before the first chip is placed or undone,
    /// because AddChips and Undo call into it without a null check.
    /// </summary>
    private Player myPlayerObject;
    public long availableChips;
    public long betAmount;
    /// <summary>
    /// These defaults are replaced in Start by the server criteria for the current game mode.
    /// </summary>
    public long minBetAmount = 1;
    public long maxBetAmount = 10000;
    /// <summary>
    /// Undo history for the current round. Each entry is a spot and an amount, appended by AddChips
    /// (one chip value) and DoubleBet (the amount added).
    /// </summary>
    public List<ChipsOrder> chipsOrder = new List<ChipsOrder>();
    public List<ChipsOrder> previousChipsOrder = new List<ChipsOrder>();
    private bool isCoroutineRunning;
    private GameObject Click_Effect;
    /// <summary>
    /// The highlight lists below are read, but never filled, by this class. ActiveAllClickeffect
    /// enables the MeshRenderer of each object in the list that matches the clicked spot.
    /// </summary>
    public List<GameObject> first_special_numbers = new List<GameObject>();
    public List<GameObject> second_special_numbers = new List<GameObject>();
    public List<GameObject> third_special_numbers = new List<GameObject>();
    public List<GameObject> even_numbers = new List<GameObject>();
    public List<GameObject> odd_numbers = new List<GameObject>();
    public List<GameObject> low_number_numbers = new List<GameObject>();
    public List<GameObject> high_number_numbers = new List<GameObject>();
    public List<GameObject> first_dozens_numbers = new List<GameObject>();
    public List<GameObject> second_dozens_numbers = new List<GameObject>();
    public List<GameObject> third_dozens_numbers = new List<GameObject>();
    public List<GameObject> black_numbers = new List<GameObject>();
    public List<GameObject> red_numbers = new List<GameObject>();
    /// <summary>
    /// Scratch array that ActiveAllClickeffect fills when it splits a compound spot name.
    /// </summary>
    public string[] objectNameArray;
    /// <summary>
    /// Running sum that LoadPreviousBet builds and resets to 0 after each attempt.
    /// </summary>
    private long RequiredChipForPreviousBet;

    private void Awake()
    {
        // With selection 0 the object whose name contains "SINGLE" removes itself; otherwise the
        // one containing "DOUBLE" does. A name containing neither string survives in both cases.
        if(GameManeger.SharedInstance.SelectNumber_SigleZeroDubbleZerotable==0)
        {
            if (gameObject.name.Contains("SINGLE"))
            {
                Destroy(gameObject);
            }
            else
            {
                instance = this;
            }
        }
        else
        {
             if (gameObject.name.Contains("DOUBLE"))
            {
                Destroy(gameObject);
            }
            else
            {
                instance = this;
            }
        }
       
       

    }
    void Start()
    {
        NumbersColliderScript.isShowOtherPlayersChips = true;
        mouseState = MouseState.NULL;
        // The texture and value arrays are sized to match chipsPrefab, so index i describes the
        // same chip in all three.
        chipsTexture = new Texture[chipsPrefab.Length];
        chipsValues = new int[chipsPrefab.Length];
        for (int i = 0; i < chipsPrefab.Length; i++)
        {
            chipsTexture[i] = chipsPrefab[i].GetComponent<MeshRenderer>().sharedMaterial.mainTexture;
            // The denomination is parsed from the label on the prefab's first child. int.Parse
            // throws if that text is not a plain integer, which would stop Start before the bet
            // limits are set.
            chipsValues[i] = int.Parse(chipsPrefab[i].transform.GetChild(0).gameObject.GetComponent<TextMesh>().text);
        }


        ChipsCriterias chipsCriterias = WebServices.instance.GetChipsCriterias();
        long min = 1;
        long max = 1000;
        // Single player and live share the same limits. An unknown mode logs an error and keeps
        // min 1 and max 1000.
        switch (GameState.Instance.CURRENT_STATE)
        {
            case GStates.ONLINE_MULTIPLAYER:
                min = chipsCriterias.OnlineMultiplayer.MIN_BET;
                max = chipsCriterias.OnlineMultiplayer.MAX_BET;
                break;
            case GStates.PLAY_WITH_FRIENDS:
                min = chipsCriterias.PlayWithFriends.MIN_BET;
                max = chipsCriterias.PlayWithFriends.MAX_BET;
                break;
            case GStates.TOURNAMENT:
                min = chipsCriterias.Tournament.MIN_BET;
                max = chipsCriterias.Tournament.MAX_BET;
                break;
            case GStates.SINGLE_PLAYER:
            case GStates.LIVE:
                min = chipsCriterias.SinglePlayer.MIN_BET;
                max = chipsCriterias.SinglePlayer.MAX_BET;
                break;
            default:
                Debug.LogError("Game Mode not found on Scroller.init.... ");
                break;
        }
        SetCriterias(min, max);
    }

    public void SetCriterias(long min, long max)
    {
        minBetAmount = min;
        maxBetAmount = max;
    }
    /// <summary>
    /// The limits are converted to float here, so values above 16,777,216 may not come back
    /// exactly.
    /// </summary>
    public Vector2 GetChipsCriteria()
    {
        return new Vector2(minBetAmount, maxBetAmount);
    }

    public void assignMyPlayerObject(Player playerSript)
    {
        this.myPlayerObject = playerSript;
    }

    /// <summary>
    /// The counter checks run on every frame. Each sound call is made once per frame for as long as
    /// the counter holds that value.
    /// </summary>
    void Update()
    {
        if (Timer.instance.currentCounter == 34)
        {
            SoundController.Instance.PlayPlace_Your_Bet_Sound();
        }

        if (Timer.instance.currentCounter == 15)
        {
            SoundController.Instance.Play_last_Call_Bet_Sound();
        }

        if (Timer.instance.currentCounter == 4)
        {
            SoundController.Instance.PlayNoMoreBetSound();
        }

        // A second finger counts as a release. Repeated placement stops, highlights clear and
        // queued changes are sent, so a pinch does not keep placing chips.
        if (Input.touchCount > 1)
        {
            mouseState = MouseState.UP;
            toggleMouseState(false);
            DeactiveAllClickeffect();
            sendCurrentChipsData();
        }
        else if (Input.GetMouseButtonDown(0) && Timer.instance.EndTimer() && !InGameUiManager.instance.PopUps[(int)ALL_PAGE_POPUPS.CHIPSINFO].activeInHierarchy
            && !InGameUiManager.instance.PopUps[(int)ALL_PAGE_POPUPS.SHARE_ROOM_CODE].activeInHierarchy
            && !InGameUiManager.instance.PopUps[(int)ALL_PAGE_POPUPS.OPPONENT_DETAILS].activeInHierarchy
            && !InGameUiManager.instance.PopUps[(int)ALL_PAGE_POPUPS.NATIONAL_LAWS].activeInHierarchy
            && !InGameUiManager.instance.PopUps[(int)ALL_PAGE_POPUPS.GAME_EXIT_CONFIRMATION].activeInHierarchy
            && !InGameUiManager.instance.PopUps[(int)Screens.SETTING].activeInHierarchy
            && !InGameUiManager.instance.PopUps[(int)ALL_PAGE_POPUPS.TERMS_CONDITIONS].activeInHierarchy
            && !InGameUiManager.instance.PopUps[(int)ALL_PAGE_POPUPS.Contact_Support].activeInHierarchy)
        {
            mouseState = MouseState.CLICK;
            castRay();
            toggleMouseState(true);
        }
        else if (Input.GetMouseButtonUp(0))
        {
            mouseState = MouseState.UP;
            toggleMouseState(false);
            DeactiveAllClickeffect();
            sendCurrentChipsData();
        }
    }

    /// <summary>
    /// Does the same as a release, for callers outside the input loop.
    /// </summary>
    public void CallOffAddchip()
    {
        mouseState = MouseState.UP;
        toggleMouseState(false);
        DeactiveAllClickeffect();
        sendCurrentChipsData();
    }
    public void toggleMouseState(bool isShow)
    {
        // The coroutine is started and stopped by its string name so that StopCoroutine can find
        // it. isCoroutineRunning keeps a second copy from starting.
        if (isShow)
        {
            if (!isCoroutineRunning)
            {
                StartCoroutine("waitAndCreateChips");
            }
        }
        else
        {
            if (isCoroutineRunning)
            {
                StopCoroutine("waitAndCreateChips");
                // The flag is cleared here because a stopped coroutine never reaches its own last
                // line.
                isCoroutineRunning = false;
            }
        }
    }

    /// <summary>
    /// After a 0.2 s hold the press counts as held and repeats castRay every 0.05 s until released.
    /// A plain click is released before then, so only that one chip is placed.
    /// </summary>
    IEnumerator waitAndCreateChips()
    {
        isCoroutineRunning = true;
        yield return new WaitForSeconds(MOUSE_PRESSED_DELAY);
        // castRay already placed one chip on the click itself, so the repeat starts only if the
        // press is still down after the delay.
        if (mouseState == MouseState.CLICK)
        {
            mouseState = MouseState.PRESSED;
        }
        while (mouseState == MouseState.PRESSED)
        {
            castRay();
            yield return new WaitForSeconds(MOUSE_DRAG_DELAY);
        }
        isCoroutineRunning = false;
    }
    public void changeCurrentIndex(int index)
    {
        currentChipsIndex = index;
    }

    /// <summary>
    /// Every direct child is a spot with its own MeshRenderer used as a highlight. A child without
    /// one would throw here.
    /// </summary>
    public void DeactiveAllClickeffect()
    {
        for (int i = 0; i < transform.childCount; i++)
        {
            transform.GetChild(i).GetComponent<MeshRenderer>().enabled = false;
        }
    }

    void ActiveAllClickeffect(GameObject ClickEffect)
    {
        // Outside bets light the whole group of spots configured for them. Every other name is
        // handled in the else branch.
        if (ClickEffect.name == "first_special" || ClickEffect.name == "second_special" || ClickEffect.name == "third_special"
            || ClickEffect.name == "even" || ClickEffect.name == "odd" || ClickEffect.name == "red" || ClickEffect.name == "black" || ClickEffect.name == "low_number"
            || ClickEffect.name == "high_number" || ClickEffect.name == "first_dozens" || ClickEffect.name == "second_dozens" || ClickEffect.name == "third_dozens")
        {
            if (ClickEffect.name == "first_special")
            {
                for (int i = 0; i < third_special_numbers.Count; i++)
                    third_special_numbers[i].GetComponent<MeshRenderer>().enabled = true;
            }
            else if (ClickEffect.name == "second_special")
            {
                for (int i = 0; i < second_special_numbers.Count; i++)
                    second_special_numbers[i].GetComponent<MeshRenderer>().enabled = true;
            }
            else if (ClickEffect.name == "third_special")
            {
                for (int i = 0; i < first_special_numbers.Count; i++)
                    first_special_numbers[i].GetComponent<MeshRenderer>().enabled = true;
            }
            else if (ClickEffect.name == "even")
            {
                for (int i = 0; i < even_numbers.Count; i++)
                    even_numbers[i].GetComponent<MeshRenderer>().enabled = true;
            }
            else if (ClickEffect.name == "odd")
            {
                for (int i = 0; i < odd_numbers.Count; i++)
                    odd_numbers[i].GetComponent<MeshRenderer>().enabled = true;
            }
            else if (ClickEffect.name == "low_number")
            {
                for (int i = 0; i < low_number_numbers.Count; i++)
                    low_number_numbers[i].GetComponent<MeshRenderer>().enabled = true;
            }
            else if (ClickEffect.name == "high_number")
            {
                for (int i = 0; i < high_number_numbers.Count; i++)
                    high_number_numbers[i].GetComponent<MeshRenderer>().enabled = true;
            }
            else if (ClickEffect.name == "first_dozens")
            {
                for (int i = 0; i < first_dozens_numbers.Count; i++)
                    first_dozens_numbers[i].GetComponent<MeshRenderer>().enabled = true;
            }
            else if (ClickEffect.name == "second_dozens")
            {
                for (int i = 0; i < second_dozens_numbers.Count; i++)
                    second_dozens_numbers[i].GetComponent<MeshRenderer>().enabled = true;
            }
            else if (ClickEffect.name == "third_dozens")
            {
                for (int i = 0; i < third_dozens_numbers.Count; i++)
                    third_dozens_numbers[i].GetComponent<MeshRenderer>().enabled = true;
            }
            else if (ClickEffect.name == "red")
            {
                for (int i = 0; i < red_numbers.Count; i++)
                    red_numbers[i].GetComponent<MeshRenderer>().enabled = true;
            }
            else if (ClickEffect.name == "black")
            {
                for (int i = 0; i < black_numbers.Count; i++)
                    black_numbers[i].GetComponent<MeshRenderer>().enabled = true;
            }
        }
        else
        {
            // A compound spot name lists its numbers joined by '_'. For example "1_2" splits into
            // "1" and "2", and the children with those names are lit.
            objectNameArray = ClickEffect.name.Split('_');
            if (objectNameArray.Length > 1)
            {
                for (int i = 0; i < objectNameArray.Length; i++)
                {
                    for (int j = 0; j < transform.childCount; j++)
                    {
                        if (transform.GetChild(j).name == objectNameArray[i])
                        {
                            transform.GetChild(j).GetComponent<MeshRenderer>().enabled = true;
                        }
                    }
                }
            }
            else
                Click_Effect.GetComponent<MeshRenderer>().enabled = true;
        }
    }
    void castRay()
    {
        // After the final bets are sent, clicks neither place nor remove chips.
        if (isBetLock)
        {
            return;
        }
        Ray ray = Camera.main.ScreenPointToRay(Input.mousePosition);
        RaycastHit hit;
        hit = new RaycastHit();
        if (Physics.Raycast(ray, out hit, MAX_RAY_DISTANCE, LayerMask.GetMask("ChipsCollider")))
        {
            // The camera timer gates placement. From just above 0 up to 2 the click is ignored; at
            // 0 the click only moves the camera and is dropped; above 2 the camera is told to go
            // down and the chip is still placed.
            if (CameraContoller.Instance.TimerForTableGotoBack > 0 && CameraContoller.Instance.TimerForTableGotoBack <= 2)
            {
                return;
            }
            else if (CameraContoller.Instance.TimerForTableGotoBack == 0)
            {
                CameraContoller.Instance.BottomtoTop(-1f);
                return;
            }
            else if (CameraContoller.Instance.TimerForTableGotoBack > 2)
            {
                CameraContoller.Instance.StatCorutineForDownpos();
            }
            if (isRemoveChips)
            {
                // A spot with a child already holds a chip object. A spot without children has
                // nothing to remove, so the click places a chip instead.
                if (hit.collider.gameObject.transform.childCount >= 1)
                {
                    // RemoveChips returns false when the spot has no own amount. The click then
                    // falls back to placing a chip and sending the cancel event.
                    if (!RemoveChips(hit.collider.gameObject))
                    {
                        AddChips(hit.collider.gameObject);
                        InGameUiManager.instance.HandleEvents(BUTTON_EVENT.CANCEL_SPECIFIC_BET);
                        DeactiveAllClickeffect();
                        Click_Effect = hit.collider.gameObject;
                        ActiveAllClickeffect(Click_Effect);
                    }
                }
                else
                {
                    AddChips(hit.collider.gameObject);
                    InGameUiManager.instance.HandleEvents(BUTTON_EVENT.CANCEL_SPECIFIC_BET);
                    DeactiveAllClickeffect();
                    Click_Effect = hit.collider.gameObject;
                    ActiveAllClickeffect(Click_Effect);
                }
            }
            else
            {
                AddChips(hit.collider.gameObject);
                DeactiveAllClickeffect();
                Click_Effect = hit.collider.gameObject;
                ActiveAllClickeffect(Click_Effect);
            }
        }
        // From others Player collide
        else if (Physics.Raycast(ray, out hit, MAX_RAY_DISTANCE, LayerMask.GetMask("PlayerDeta")))
        {
            // The collider belongs to a child of the object that carries the Player component.
            Transform tr = hit.collider.gameObject.transform.parent;
            string name, id, amount;
            name = tr.GetComponent<Player>().playerData.name;
            id = tr.GetComponent<Player>().playerData.id;
            amount = tr.GetComponent<Player>().playerData.availableCoin.ToString();
            // The picture loaded from Resources is used unless the player data has its own profile
            // picture.
            Sprite picture = Resources.Load<Sprite>("01");
            if (tr.GetComponent<Player>().playerData.profilePicture != null)
            {
                picture = tr.GetComponent<Player>().playerData.profilePicture;
            }
            InGameUiManager.instance.ShowOpponanatDetails(name, id, amount, picture);
        }
        else if (Physics.Raycast(ray, out hit, MAX_RAY_DISTANCE, LayerMask.GetMask("InviteButton")))
        {
            if (NativeFunctionalityIntegration.SharedInstance)
                NativeFunctionalityIntegration.SharedInstance.CallShareroomcodeButton();
        }
    }

    void AddChips(GameObject gm)
    {
        // Every step below depends on validation passing. A refused chip leaves the balance, the
        // queue and the undo history unchanged, although castRay still highlights the spot.
        if (validateBettingConditions(gm))
        {
            deductChips();
            // Placing the visible chip is delegated to the Player object, which receives the spot
            // and the current chip index.
            myPlayerObject.OnPutCoin(gm, currentChipsIndex);
            addToCurrentChips(gm, 1);
            InGameUiManager.instance.DisablePreviousButton();
            CameraContoller.Instance.TimerForTableGotoBack_flag = true;
            // Placing a chip restarts the camera timer at 7. Until it drops to 2 or below, later
            // clicks are accepted directly.
            CameraContoller.Instance.TimerForTableGotoBack = 7;
            addIntoChipsOrder(gm, chipsValues[currentChipsIndex]);
        }
    }

    /// <summary>
    /// Takes back all of this player's chips on the spot and returns whether anything was removed.
    /// The negative queue entry is sent at once because addToCurrentChips flushes negative counts.
    /// </summary>
    bool RemoveChips(GameObject gm)
    {
        bool isSuccess = false;
        for (int i = 0; i < allChips.Count; i++)
        {
            if (allChips[i].number == gm)
            {
                // Number has chips From others player
                if (allChips[i].onlinePlayersAmount > 0)
                {
                    // Number has chips From own player
                    if (allChips[i].myAmount > 0)
                    {
                        addToCurrentChips(gm, allChips[i].myAmount * -1);
                        availableChips += allChips[i].myAmount;
                        betAmount -= allChips[i].myAmount;
                        InGameUiManager.instance.updateAmountText("" + availableChips, "" + betAmount);
                        // Other players' chips stay on the spot, so the entry is kept with only
                        // their amount. The chip object is only hidden, since remove mode shows
                        // own chips only.
                        allChips[i].chip.SetActive(false);
                        allChips[i].myAmount = 0;
                        allChips[i].totalAmount = allChips[i].onlinePlayersAmount;
                        isSuccess = true;
                    }
                }
                // Number has not chips From others player
                else
                {
                    // Number has chips From own player
                    if (allChips[i].myAmount > 0)
                    {
                        addToCurrentChips(gm, allChips[i].myAmount * -1);
                        availableChips += allChips[i].myAmount;
                        betAmount -= allChips[i].myAmount;
                        InGameUiManager.instance.updateAmountText("" + availableChips, "" + betAmount);
                        // Nothing else remains on the spot, so the chip object and its entry are
                        // both dropped.
                        Destroy(allChips[i].chip);
                        allChips.RemoveAt(i);
                        InGameUiManager.instance.updateAmountText("" + availableChips, "" + betAmount);
                        isSuccess = true;
                    }
                }
            }
        }
        // The click sound plays whether or not anything was removed.
        SoundController.Instance.PlayClickSound();
        return isSuccess;
    }

    /// <summary>
    /// Expects the own amounts now on the table not to have been taken from availableChips yet. For
    /// example, with 500 available and reloaded amounts of 50 and 20, availableChips becomes 430
    /// and betAmount 70.
    /// </summary>
    void UpdateAmountAfterPreviousBet()
    {
        long amount = 0;
        for (int i = 0; i < allChips.Count; i++)
        {
            amount += allChips[i].myAmount;
        }
        availableChips -= amount;
        betAmount = amount;
        InGameUiManager.instance.updateAmountText("" + availableChips, "" + betAmount);

    }

    void deductChips()
    {
        // Moves one chip of the current denomination from the balance to the bet. With a value of
        // 25 and 1000 available, the result is 975 available and 25 more in the bet.
        availableChips = availableChips - chipsValues[currentChipsIndex];
        betAmount = betAmount + chipsValues[currentChipsIndex];
        InGameUiManager.instance.updateAmountText("" + availableChips, "" + betAmount);
    }

    /// <summary>
    /// Queues a change for the server. chipsValue here holds the chip index, not its value, while
    /// the loop below compares against the chip value.
    /// </summary>
    void addToCurrentChips(GameObject gm, int chipsCount = 1)
    {
        for (int i = 0; i < currentChips.Count; i++)
        {
            if (transform.GetChild(currentChips[i].numberIndex).gameObject == gm && currentChips[i].chipsValue == chipsValues[currentChipsIndex])
            {
                currentChips[i].chipsCount = currentChips[i].chipsCount + 1;
            }
        }
        BetsData data = new BetsData();
        data.numberIndex = gm.transform.GetSiblingIndex();
        data.chipsCount = chipsCount;
        data.chipsValue = currentChipsIndex;
        currentChips.Add(data);
        // Any removal is flushed right away; additions wait until the press ends.
        if (chipsCount < 0)
        {
            sendCurrentChipsData();
        }
    }

    void sendCurrentChipsData()
    {
        // Only the three networked modes send and clear the queue. In other modes the entries stay
        // in currentChips.
        if (currentChips.Count > 0)
        {
            if (GameState.Instance.CURRENT_STATE == GStates.ONLINE_MULTIPLAYER)
            {
                SocketController.instance.sendChips(currentChips.ToArray());
                currentChips.Clear();
            }
            else if (GameState.Instance.CURRENT_STATE == GStates.PLAY_WITH_FRIENDS)
            {
                SocketController.instance.sendChips_PWF(currentChips.ToArray());
                currentChips.Clear();
            }
            else if (GameState.Instance.CURRENT_STATE == GStates.TOURNAMENT)
            {
                SocketController.instance.sendChips_Tournaments(currentChips.ToArray());
                currentChips.Clear();
            }
        }
    }

    /// <summary>
    /// Picks the texture of the largest denomination not above amount, assuming ascending values.
    /// With values 1, 5 and 25, an amount of 7 gets the 5 chip's texture, 3 gets the 1 chip's, and
    /// 30 gets the last one.
    /// </summary>
    public Texture getChipTexture(int amount)
    {
        for (int i = 1; i < chipsValues.Length; i++)
        {
            if (amount < chipsValues[i])
                return chipsTexture[i - 1];
        }
        return chipsTexture[chipsTexture.Length - 1];
    }

    public void toggleBetLock(bool isLock)
    {
        isBetLock = isLock;
    }

    /// <summary>
    /// Rebuilds every spot's chip for the chosen view. When showing all, it shows the total and
    /// offers removal only where this player has chips. When showing own only, it hides spots that
    /// hold nothing of this player's.
    /// </summary>
    public void toggleChips(bool isShow, bool isShowRemoveOption = false)
    {
        NumbersColliderScript.isShowOtherPlayersChips = isShow;
        InGameUiManager.instance.ChangeEyeButtonSprite(isShow);
        for (int i = 0; i < allChips.Count; i++)
        {
            // All Chips show
            if (isShowOtherPlayersChips)
            {
                // Number has chips
                if (allChips[i].totalAmount > 0)
                {
                    allChips[i].chip.SetActive(true);
                    allChips[i].textMesh.text = "" + allChips[i].totalAmount;
                    allChips[i].chip.GetComponent<MeshRenderer>().material.mainTexture = getChipTexture(allChips[i].totalAmount);
                }
                // Number not has chips
                else
                {
                    allChips[i].chip.SetActive(false);
                }

                // handel chips remove Option
                if (allChips[i].myAmount > 0)
                {
                    allChips[i].chipsRemoveOption.SetActive(isShowRemoveOption);
                }
                else
                {
                    allChips[i].chipsRemoveOption.SetActive(false);
                }
            }
            // Own player chips
            else
            {
                // Number has chips
                if (allChips[i].myAmount > 0)
                {
                    allChips[i].chip.SetActive(true);
                    allChips[i].textMesh.text = "" + allChips[i].myAmount;
                    allChips[i].chip.GetComponent<MeshRenderer>().material.mainTexture = getChipTexture(allChips[i].myAmount);
                    allChips[i].chipsRemoveOption.SetActive(isShowRemoveOption);
                }
                // Number only contain chips from other players
                else
                {
                    allChips[i].chip.SetActive(false);
                    allChips[i].chipsRemoveOption.SetActive(false);
                }
            }
            // The font shrinks as the label grows; see GetFontSize.
            allChips[i].textMesh.fontSize = GetFontSize(allChips[i].textMesh.text.Length);
        }
    }

    /// <summary>
    /// Server data refers to spots by sibling index, so the order of this object's children must
    /// match on every client.
    /// </summary>
    public GameObject getNumber(int index)
    {
        return transform.GetChild(index).gameObject;
    }

    public GameObject getNumber(string name)
    {
        // Names coming from outside use '/' where the children use '_'. Find returns null for an
        // unknown name, so the .gameObject access throws.
        return transform.Find(name.Replace('/', '_')).gameObject;
    }

    /// <summary>
    /// Throws on an unknown name just like getNumber(string), before the null check below can run.
    /// ResetData uses this to store each spot's sibling index.
    /// </summary>
    public int GetNumberIndex(string name)
    {
        Debug.Log("1 Finding object name = " + name);
        GameObject gm = transform.Find(name.Replace('/', '_')).gameObject;
        if (gm == null)
        {
            Debug.LogError("Object not found = " + name);
        }
        else
        {
            Debug.Log("Object find = " + gm.name);
        }
        return (gm.transform.GetSiblingIndex());
    }

    /// <summary>
    /// An unknown chip value maps to index 0, the first denomination.
    /// </summary>
    public int GetChipsIndex(int chipValue)
    {
        for (int i = 0; i < chipsValues.Length; i++)
        {
            if (chipsValues[i] == chipValue)
                return i;
        }
        return 0;
    }

    public void sendFinalBets()
    {
        // isBetLock doubles as the sent flag, so a second call is refused here.
        if (IsFinalBetSent())
        {
            Debug.LogError("final bet already sent.... ");
            return;
        }
        List<SubmitBetBetsData> list = new List<SubmitBetBetsData>();
        for (int i = 0; i < allChips.Count; i++)
        {
            if (allChips[i].myAmount > 0)
            {
                SubmitBetBetsData data = new SubmitBetBetsData();
                data.betValue = allChips[i].myAmount;
                // Outside bets keep their object name. Other spots turn '_' back into '/', so a
                // spot named "1_2" is sent as "1/2".
                if (allChips[i].number.tag != "2TO1" && allChips[i].number.tag != "2TO1Center" && allChips[i].number.tag != "2TO1Bottom" && allChips[i].number.tag != "OneToEighteen"
                    && allChips[i].number.tag != "NinteenToThirtySix" && allChips[i].number.tag != "FirstTwelve" && allChips[i].number.tag != "SecondTwelve" && allChips[i].number.tag != "ThirdTwelve")
                {
                    data.number = allChips[i].number.name.Replace('_', '/');
                }
                else
                {
                    data.number = allChips[i].number.name;
                }
                list.Add(data);
            }
        }
        if (list.Count > 0)
        {
            SocketController.instance.submitBet(list);
        }
        // Betting is locked even when there was nothing to submit, which also blocks castRay,
        // Undo-free actions such as DoubleBet, and LoadPreviousBet.
        toggleBetLock(true);
        if (CameraContoller.Instance.IsCameraTopPOs)
            CameraContoller.Instance.ToptoBottom();
        if (isRemoveChips)
        {
            ToggleChipsRemoveOption(false);
            InGameUiManager.instance.DisableCancelBetOption();
        }
    }

    public bool IsFinalBetSent()
    {
        return isBetLock;
    }

    public bool IsChipsRemoveOptionActive()
    {
        return isRemoveChips;
    }

    public long GetBetAmount()
    {
        return betAmount;
    }

    /// <summary>
    /// Refuses a chip the balance cannot cover, with a message. A spot with a child is also refused
    /// when its own amount plus the chip would exceed maxBetAmount. For example, with max 100, 90
    /// on the spot and a chip of 25, 115 is over the limit, so the chip is refused silently.
    /// </summary>
    bool validateBettingConditions(GameObject gm)
    {
        if (chipsValues[currentChipsIndex] > availableChips)
        {
            InGameUiManager.instance.showMessage("Insufficient chips.", true);
            return false;
        }
        else if (gm.transform.childCount > 0)
        {
            ChipsNumber chipsNumber = GetNumberDetails(gm);
            if (chipsNumber != null)
            {
                if ((chipsNumber.myAmount + chipsValues[currentChipsIndex]) > maxBetAmount)
                {
                    return false;
                }
                return true;
            }
            else
            {
                Debug.LogError("Somethig went wrong chip not found for validation.. ");
                return true;
            }
        }
        else
        {
            return true;
        }
    }

    /// <summary>
    /// Linear search by spot object; returns null when the spot holds no tracked chips.
    /// </summary>
    ChipsNumber GetNumberDetails(GameObject gm)
    {
        for (int i = 0; i < allChips.Count; i++)
        {
            if (allChips[i].number == gm)
                return allChips[i];
        }
        return null;
    }

    #region GamePlay Option
    /// <summary>
    /// Sets the balance and zeroes the bet without touching allChips, so the table should already
    /// be cleared, for example by ResetData.
    /// </summary>
    public void setCurrentChips(long chips)
    {
        this.availableChips = chips;
        betAmount = 0;
    }

    public void ToggleChipsRemoveOption(bool isShow)
    {
        if (isShow)
        {
            // Remove mode cannot be entered once the bets are locked.
            if (isBetLock)
                return;
            // The current view is saved here so that leaving remove mode restores it. Entering
            // remove mode always switches to own chips only.
            previousChipsStatus = isShowOtherPlayersChips;
            isRemoveChips = true;
            toggleChips(false, true);
        }
        else
        {
            isRemoveChips = false;
            toggleChips(previousChipsStatus, false);
        }
    }

    /// <summary>
    /// Clears this player's amounts on all spots (refunded, and taken back on the server); spots with other
    /// players' chips keep and show only theirs, the others are destroyed.
    /// </summary>
    public void CancelAllBets()
    {
        for (int i = 0; i < allChips.Count; i++)
        {
            if (allChips[i].myAmount > 0)
                addToCurrentChips(allChips[i].number, allChips[i].myAmount * -1);
            // if chips has Online player multiple chips
            if (allChips[i].onlinePlayersAmount > 0)
            {
                allChips[i].myAmount = 0;
                allChips[i].totalAmount = allChips[i].onlinePlayersAmount;
            }
            else
            {
                Destroy(allChips[i].chip);
                allChips.RemoveAt(i);
                // The index steps back after RemoveAt so that the entry shifted into slot i is not
                // skipped.
                i--;
            }
        }
        toggleChips(isShowOtherPlayersChips);
        // The whole bet is refunded at once from betAmount rather than from the per-spot amounts.
        // Clearing chipsOrder leaves Undo with nothing to step through.
        availableChips += betAmount;
        betAmount = 0;
        chipsOrder.Clear();
        InGameUiManager.instance.updateAmountText("" + availableChips, "" + betAmount);
    }

    public void LoadPreviousBet()
    {
        if (isBetLock)
        {
            return;
        }
        // With nothing saved from the last round, the previous-bet button is reset and a message
        // is shown.
        if (previousChips.Count <= 0)
        {
            InGameUiManager.instance.OnUsedPreviousBet();
            InGameUiManager.instance.showMessage("No prevoius bet found", true);
            return;
        }
        if (betAmount <= 0 && previousChips.Count > 0)
        {
            // The camera gate works like castRay's, except that at timer 0 the reload continues
            // when the camera is already at the top.
            if (CameraContoller.Instance.TimerForTableGotoBack > 0 && CameraContoller.Instance.TimerForTableGotoBack <= 2)
            {
                return;
            }
            else if (CameraContoller.Instance.TimerForTableGotoBack == 0)
            {
                if (!CameraContoller.Instance.IsCameraTopPOs)
                {
                    CameraContoller.Instance.BottomtoTop(-1f);
                    return;
                }
            }

            else if (CameraContoller.Instance.TimerForTableGotoBack > 2)
            {
                CameraContoller.Instance.StatCorutineForDownpos();
            }
            // previousChips hold whole per-spot amounts, so the sum is the full cost of the
            // reload. For example, 100 and 50 need 150, and the reload runs only when
            // availableChips is strictly greater than that.
            for (int i = 0; i < previousChips.Count; i++)
                RequiredChipForPreviousBet += previousChips[i].chipsValue;


            chipsOrder.Clear();
            // The undo order is restored from the last round so Undo can step back through the
            // reloaded chips; a refused reload drops it again below.
            chipsOrder = new List<ChipsOrder>(previousChipsOrder);



            if (availableChips > RequiredChipForPreviousBet)
            {
                for (int i = 0; i < previousChips.Count; i++)
                {
                    int index = GetAllChipsIndex(transform.GetChild(previousChips[i].numberIndex).gameObject);

                    if (index >= 0)
                    {
                        // An existing spot's own amount is replaced by the saved amount, not added
                        // to it. Other players' amounts are kept in the total.
                        allChips[index].myAmount = previousChips[i].chipsValue;
                        allChips[index].totalAmount = allChips[index].myAmount + allChips[index].onlinePlayersAmount;

                        if (isShowOtherPlayersChips)
                        {

                            allChips[index].chip.GetComponent<MeshRenderer>().material.mainTexture = getChipTexture(allChips[index].totalAmount);
                            allChips[index].textMesh.text = "" + allChips[index].totalAmount;
                        }
                        else
                        {
                            allChips[index].chip.GetComponent<MeshRenderer>().material.mainTexture = getChipTexture(allChips[index].myAmount);
                            allChips[index].textMesh.text = "" + allChips[index].myAmount;
                        }
                        allChips[index].textMesh.fontSize = GetFontSize(allChips[index].textMesh.text.Length);
                    }
                    else
                    {
                        // A spot with no entry gets a new chip from the first prefab, parented to
                        // the spot, with its label and remove marker taken from the chip's
                        // children 0 and 1.
                        GameObject chip = Instantiate(chipsPrefab[0], transform.GetChild(previousChips[i].numberIndex).position, Quaternion.identity);
                        chip.transform.parent = transform.GetChild(previousChips[i].numberIndex);
                        chip.GetComponent<MeshRenderer>().material.mainTexture = getChipTexture(previousChips[i].chipsValue);
                        ChipsNumber chipsNumber = new ChipsNumber();
                        chipsNumber.chip = chip;
                        chipsNumber.myAmount = previousChips[i].chipsValue;
                        chipsNumber.number = transform.GetChild(previousChips[i].numberIndex).gameObject;
                        chipsNumber.onlinePlayersAmount = 0;
                        chipsNumber.textMesh = chip.transform.GetChild(0).gameObject.GetComponent<TextMesh>();
                        chipsNumber.totalAmount = chipsNumber.myAmount;
                        chipsNumber.textMesh.text = "" + chipsNumber.myAmount;
                        chipsNumber.chipsRemoveOption = chipsNumber.chip.transform.GetChild(1).gameObject;
                        allChips.Add(chipsNumber);
                    }
                }
            }
            else
            {
                InGameUiManager.instance.showMessage("Insufficient chips.", true);
                chipsOrder.Clear();
            }
            // The saved bets are cleared whether the reload ran or was refused, so each round
            // allows one attempt.
            previousChips.Clear();
            RequiredChipForPreviousBet = 0;
        }

        // The server is told about the reload only through this special request, not through
        // per-spot entries. The balance is then charged for everything this player has on the
        // table.
        SendSpecialRequest(-4);
        InGameUiManager.instance.OnUsedPreviousBet();
        UpdateAmountAfterPreviousBet();
    }

    public void DoubleBet()
    {
        if (isBetLock)
        {
            return;
        }
        // Doubling adds the current bet once more, so only that must fit in the balance: with
        // betAmount 100 and availableChips 60 the message asks for 40 more chips.
        if (betAmount > availableChips)
        {
            long missingChips = betAmount - availableChips;
            InGameUiManager.instance.showMessage("You need more " + missingChips + " chips for double bet.", true);
            return;
        }
        for (int i = 0; i < allChips.Count; i++)
        {
            // A spot is doubled only if the result stays within maxBetAmount and the balance still
            // covers it at that point in the loop. For example, with max 100, a spot holding 40
            // becomes 80 and one holding 60 is skipped.
            if (allChips[i].myAmount > 0 && (allChips[i].myAmount * 2) <= maxBetAmount && availableChips >= allChips[i].myAmount)
            {
                if (CameraContoller.Instance.TimerForTableGotoBack > 0 && CameraContoller.Instance.TimerForTableGotoBack <= 2)
                {
                    return;
                }
                else if (CameraContoller.Instance.TimerForTableGotoBack == 0)
                {
                    CameraContoller.Instance.BottomtoTop(-1f);
                    return;
                }

                else if (CameraContoller.Instance.TimerForTableGotoBack > 2)
                {
                    CameraContoller.Instance.StatCorutineForDownpos();
                }
                availableChips -= allChips[i].myAmount;
                betAmount += allChips[i].myAmount;
                // The added amount is recorded so that one Undo takes the doubling back. Here that
                // is 40, not the value of a chip.
                addIntoChipsOrder(allChips[i].number, allChips[i].myAmount);
                allChips[i].myAmount *= 2;
                allChips[i].totalAmount = allChips[i].myAmount + allChips[i].onlinePlayersAmount;
                if (isShowOtherPlayersChips)
                {
                    allChips[i].chip.GetComponent<MeshRenderer>().material.mainTexture = getChipTexture(allChips[i].totalAmount);
                    allChips[i].textMesh.text = "" + allChips[i].totalAmount;
                }
                else
                {
                    allChips[i].chip.GetComponent<MeshRenderer>().material.mainTexture = getChipTexture(allChips[i].myAmount);
                    allChips[i].textMesh.text = "" + allChips[i].myAmount;
                }
                allChips[i].textMesh.fontSize = GetFontSize(allChips[i].textMesh.text.Length);
            }
        }
        // The server is told about the doubling only through this special request, not through
        // per-spot entries.
        SendSpecialRequest(-3);
        InGameUiManager.instance.updateAmountText("" + availableChips, "" + betAmount);
    }

    public void ResetData()
    {
        // Ends the round's bets. Own amounts per spot move into previousChips and the undo history
        // into previousChipsOrder, then every chip object is destroyed. availableChips is left as
        // it is.
        NumbersColliderScript.isShowOtherPlayersChips = true;
        isRemoveChips = false;
        previousChips.Clear();
        previousChipsOrder.Clear();
        // The history is copied into a new list before chipsOrder is cleared, so clearing it does
        // not empty the saved copy.
        previousChipsOrder = new List<ChipsOrder>(chipsOrder);
        chipsOrder.Clear();
        for (int i = 0; i < allChips.Count; i++)
        {
            if (allChips[i].myAmount > 0)
            {
                allChips[i].chip.SetActive(false);
                BetsData data = new BetsData();
                data.chipsValue = allChips[i].myAmount;
                // The sibling index is looked up by name, so the spot's name must match a direct
                // child of this object.
                data.numberIndex = GetNumberIndex(allChips[i].number.name);
                previousChips.Add(data);
            }
            Destroy(allChips[i].chip);
        }
        allChips.Clear();
        betAmount = 0;
        InGameUiManager.instance.updateAmountText("" + availableChips, "" + betAmount);
    }

    /// <summary>
    /// Up to three characters use size 400, and each extra character takes off 50. "12345" gets
    /// 300, and eleven characters reach 0.
    /// </summary>
    public static int GetFontSize(int textLength)
    {
        if (textLength > 3)
        {
            int extracharacter = textLength - 3;
            return (400 - (50 * extracharacter));
        }
        else
        {
            return 400;
        }
    }

    /// <summary>
    /// Returns -1 with an error log when the spot holds no tracked chips. LoadPreviousBet relies on
    /// that -1 to decide to create a new chip.
    /// </summary>
    public int GetAllChipsIndex(GameObject gm)
    {
        for (int i = 0; i < allChips.Count; ++i)
        {
            if (allChips[i].number == gm)
                return i;
        }
        Debug.LogError("object Not found name = " + gm.name + "  tag = " + gm.tag);
        return -1;
    }

    public void Undo()
    {
        // Undo is refused once the timer counter is 6 or lower.
        if (Timer.instance.currentCounter <= 6)
        {
            return;
        }
        bool isSuccess = false;

        // Entries are popped from the end until one applies or the list is empty. Entries whose
        // spot is no longer tracked or has no own amount are dropped with an error log.
        while (!isSuccess)
        {
            Debug.Log("Enter in Undo 1 ");
            if (chipsOrder.Count > 0)
            {
                // The camera gate returns before popping, so the entry stays for the next Undo.
                if (CameraContoller.Instance.TimerForTableGotoBack > 0 && CameraContoller.Instance.TimerForTableGotoBack <= 2)
                {
                    Debug.Log("Enter in Undo 2 ");
                    return;
                }
                else if (CameraContoller.Instance.TimerForTableGotoBack == 0)
                {
                    Debug.Log("Enter in Undo 3 ");
                    CameraContoller.Instance.BottomtoTop(-1f);
                    return;
                }

                else if (CameraContoller.Instance.TimerForTableGotoBack > 2)
                {
                    CameraContoller.Instance.StatCorutineForDownpos();
                }
                ChipsOrder data = chipsOrder[chipsOrder.Count - 1];
                chipsOrder.RemoveAt(chipsOrder.Count - 1);
                int index = GetAllChipsIndex(data.number);
                Debug.Log("Enter in Undo 4 ");
                if (index >= 0 && allChips[index].myAmount > 0)
                {
                    Debug.Log("Enter in Undo 5 ");
                    // Update My Amount
                    allChips[index].myAmount = allChips[index].myAmount - data.amount;

                    // An entry larger than what is left on the spot is reduced to that remainder.
                    // For example, with 30 on the spot and an entry of 50, own goes to -20, so the
                    // amount becomes 30 and own becomes 0.
                    if (allChips[index].myAmount < 0)
                    {
                        data.amount += allChips[index].myAmount;
                        allChips[index].myAmount = 0;
                    }
                    // The server is told the amount taken back after that clamp.
                    addToCurrentChips(data.number, data.amount * -1);
                    // Update Total amount
                    allChips[index].totalAmount = allChips[index].totalAmount - data.amount;

                    // Show + SymBol
                    myPlayerObject.ShowChipsRemoveOption(data.amount, data.number.transform.position);

                    // Update My status.....
                    availableChips += data.amount;
                    betAmount -= data.amount;
                    InGameUiManager.instance.updateAmountText("" + availableChips, "" + betAmount);

                    // The chip is destroyed only when nothing from any player remains. Otherwise
                    // it is relabelled for the current view, or hidden in own-only view once this
                    // player's amount reaches 0.
                    if (allChips[index].totalAmount <= 0)
                    {
                        Destroy(allChips[index].chip);
                        allChips.RemoveAt(index);
                    }
                    else
                    {
                        if (isShowOtherPlayersChips)
                        {
                            allChips[index].textMesh.text = "" + allChips[index].totalAmount;
                            allChips[index].chip.GetComponent<MeshRenderer>().material.mainTexture = getChipTexture(allChips[index].totalAmount);
                        }
                        else
                        {
                            if (allChips[index].myAmount <= 0)
                            {
                                Debug.Log("Enter in Undo 6 ");
                                allChips[index].chip.SetActive(false);
                            }
                            else
                            {
                                Debug.Log("Enter in Undo 7 ");
                                allChips[index].textMesh.text = "" + allChips[index].myAmount;
                                allChips[index].chip.GetComponent<MeshRenderer>().material.mainTexture = getChipTexture(allChips[index].myAmount);
                            }
                        }
                    }
                    isSuccess = true;
                }
                else
                {
                    Debug.LogError("Chips Index not found ... allChipListIndex = " + index);
                    if (index >= 0)
                        Debug.LogError("Chips Index not found ... myAmount = " + allChips[index].myAmount);
                }
            }
            else
            {
                isSuccess = true;
            }
        }
    }

    /// <summary>
    /// amount is whatever the caller added: one chip value from AddChips, or the increase from
    /// DoubleBet.
    /// </summary>
    public void addIntoChipsOrder(GameObject number, int amount)
    {
        ChipsOrder order = new ChipsOrder();
        order.number = number;
        order.amount = amount;
        chipsOrder.Add(order);
    }

    /// <summary>
    /// Gives the index of the largest chip value not above amount, or 0 when amount is below all
    /// values; an amount at or above the top value gives the top index.
    /// </summary>
    public int getChipIndexByAmount(int amount)
    {
        // With values 1, 5 and 25, an amount of 5 stops at 25 and returns 1. An amount of 0 stops
        // at 1 and returns 0.
        for (int i = 0; i < chipsValues.Length; i++)
        {
            if (chipsValues[i] > amount)
            {
                if (i > 0)
                    return i - 1;
                else
                    return 0;
            }
        }
        return chipsValues.Length - 1;
    }

    /// <summary>
    /// Takes another player's chips off the spot at the given sibling index. This works only when
    /// the tracked other-player amount covers the request; otherwise an error is logged and nothing
    /// changes.
    /// </summary>
    public void RemoveOnlinePlayersChips(int amount, int numberIndex)
    {
        GameObject number = getNumber(numberIndex);
        for (int i = 0; i < allChips.Count; i++)
        {
            if (allChips[i].number == number)
            {
                if (allChips[i].onlinePlayersAmount >= amount)
                {
                    allChips[i].onlinePlayersAmount = allChips[i].onlinePlayersAmount - amount;
                    allChips[i].totalAmount = allChips[i].myAmount + allChips[i].onlinePlayersAmount;
                    // A spot left with no chips from anyone loses its chip object and its entry.
                    if (allChips[i].totalAmount <= 0)
                    {
                        Destroy(allChips[i].chip);
                        allChips.RemoveAt(i);
                    }
                    else
                    {
                        if (isShowOtherPlayersChips)
                        {
                            allChips[i].textMesh.text = "" + allChips[i].totalAmount;
                            allChips[i].chip.GetComponent<MeshRenderer>().material.mainTexture = getChipTexture(allChips[i].totalAmount);
                        }
                        else
                        {
                            if (allChips[i].myAmount <= 0)
                            {
                                allChips[i].chip.SetActive(false);
                            }
                            else
                            {
                                allChips[i].textMesh.text = "" + allChips[i].myAmount;
                                allChips[i].chip.GetComponent<MeshRenderer>().material.mainTexture = getChipTexture(allChips[i].myAmount);
                            }
                        }
                    }
                }
                else
                {
                    Debug.LogError("Something going wrong code has some error. need to check..... ");
                }
            }
        }
    }

    /// <summary>
    /// Refreshes one entry's label, font size and texture for the current view after its amounts
    /// were changed elsewhere. An index of -1 only logs an error.
    /// </summary>
    public void SetChipsProperties(int allChipsIndex)
    {
        if (allChipsIndex >= 0)
        {
            if (isShowOtherPlayersChips)
            {
                allChips[allChipsIndex].textMesh.text = "" + allChips[allChipsIndex].totalAmount;
                allChips[allChipsIndex].textMesh.fontSize = GetFontSize(allChips[allChipsIndex].textMesh.text.Length);
                allChips[allChipsIndex].chip.GetComponent<MeshRenderer>().material.mainTexture = getChipTexture(allChips[allChipsIndex].totalAmount);
            }
            else
            {
                allChips[allChipsIndex].textMesh.text = "" + allChips[allChipsIndex].myAmount;
                allChips[allChipsIndex].textMesh.fontSize = GetFontSize(allChips[allChipsIndex].textMesh.text.Length);
                allChips[allChipsIndex].chip.GetComponent<MeshRenderer>().material.mainTexture = getChipTexture(allChips[allChipsIndex].myAmount);
            }
        }
        else
        {
            Debug.LogError("Something went wrong index not found of allChips in NumbersColliderScript.DoubleOnlinePlayersBet ");
        }
    }

    /// <summary>
    /// Each incoming element names a spot in number and the amount in onlinePlayersAmount. That
    /// amount is added to a tracked spot, or a new entry is created with no own amount.
    /// </summary>
    public void AddOnlinePlayersPreviousBet(ChipsNumber[] onlinePlayersChips)
    {
        for (int i = 0; i < onlinePlayersChips.Length; i++)
        {
            int index = GetAllChipsIndex(onlinePlayersChips[i].number);
            if (index >= 0)
            {
                allChips[index].onlinePlayersAmount += onlinePlayersChips[i].onlinePlayersAmount;
                allChips[index].totalAmount = allChips[index].onlinePlayersAmount + allChips[index].myAmount;
                if (isShowOtherPlayersChips)
                {
                    allChips[index].textMesh.text = "" + allChips[index].totalAmount;
                    allChips[index].textMesh.fontSize = GetFontSize(allChips[index].textMesh.text.Length);
                    allChips[index].chip.GetComponent<MeshRenderer>().material.mainTexture = getChipTexture(allChips[index].totalAmount);
                }
                else
                {
                    allChips[index].textMesh.text = "" + allChips[index].myAmount;
                    allChips[index].textMesh.fontSize = GetFontSize(allChips[index].textMesh.text.Length);
                    allChips[index].chip.GetComponent<MeshRenderer>().material.mainTexture = getChipTexture(allChips[index].myAmount);
                    // A spot that holds only other players' chips stays hidden while the view
                    // shows own chips only.
                    if (allChips[index].myAmount <= 0)
                        allChips[index].chip.SetActive(false);
                }
            }
            else
            {
                ChipsNumber data = new ChipsNumber();
                data.number = onlinePlayersChips[i].number;
                GameObject chip = Instantiate(chipsPrefab[0], data.number.transform.position, Quaternion.identity);
                chip.transform.parent = data.number.transform;
                data.chip = chip;
                data.textMesh = chip.transform.GetChild(0).gameObject.GetComponent<TextMesh>();
                data.myAmount = 0;
                data.onlinePlayersAmount = onlinePlayersChips[i].onlinePlayersAmount;
                data.totalAmount = data.onlinePlayersAmount;
                data.textMesh.text = "" + data.onlinePlayersAmount;
                data.textMesh.fontSize = GetFontSize(data.textMesh.text.Length);
                data.chip.GetComponent<MeshRenderer>().material.mainTexture = getChipTexture(data.onlinePlayersAmount);
                data.chipsRemoveOption = data.chip.transform.GetChild(1).gameObject;
                // New entries created while the view shows own chips only start hidden, and
                // toggleChips brings them back when the view changes.
                if (!isShowOtherPlayersChips)
                    data.chip.SetActive(false);
                allChips.Add(data);
            }
        }
    }

    /// <summary>
    /// Queues a marker entry whose chipsValue carries the caller's negative code (-3 from
    /// DoubleBet, -4 from LoadPreviousBet), with spot index 0 and count 1, then flushes the queue
    /// at once.
    /// </summary>
    public void SendSpecialRequest(int chipValue)
    {
        BetsData data = new BetsData();
        data.chipsCount = 1;
        data.chipsValue = chipValue;
        data.numberIndex = 0;
        currentChips.Add(data);
        sendCurrentChipsData();
    }
    #endregion

    /// <summary>
    /// Has the same effect as changeCurrentIndex; it changes only the denomination used by the next
    /// placed chip.
    /// </summary>
    public void AssignCenterChipsIndex(int index)
    {
        this.currentChipsIndex = index;
    }
}
