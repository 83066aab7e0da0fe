/*
 * Runs one seat at the table as a MonoBehaviour: it shows the occupant's name and picture, keeps a
 * per-seat tally of the chips that online players put on table numbers, and animates those chips.
 * Bets arrive through showChipsAnimations into a FIFO queue that a single coroutine drains one
 * entry at a time, with a short pause between entries. Each entry either removes chips, replays a
 * double or previous bet, or adds a chip that flies from the seat before OnPutCoin and addCoin
 * update the table. The seat's own list (playerChips) and the table-wide list on
 * NumbersColliderScript.instance.allChips are updated side by side, and ClearPlayerChips saves a
 * snapshot for PreviousBet to replay. Awake must run before SetPlayerData or
 * TogglePlayerConnection, because both use the child objects that Awake looks up.
 */
using DG.Tweening;
using System.Collections;
using System.Collections.Generic;
using System;

using UnityEngine;

/// <summary>
/// Data for whoever sits in a seat; profilePicture may be null, and SetPlayerData then falls back
/// to the manager's default sprite.
/// </summary>
[Serializable]
public class PLayerDetails
{
    public string name;
    public string id;
    public long availableCoin;
    public Sprite profilePicture;
}
public class Player : MonoBehaviour
{
    /// <summary>
    /// id1 and name1 are filled from PLayerDetails in SetPlayerData.
    /// </summary>
    public string id1;
    public string name1;
    public PLayerDetails playerData;
    public Transform coinsParentTransform;
    public bool isLeft;             // show Player Left Text
    public bool isBot;          // show Player Bot Text

    /// <summary>
    /// Start point of the chip flight that the add animation shows for online players' bets.
    /// </summary>
    private Transform chipsInitialPos;
    public bool isMe;                   // show My Player chips
    private TextMesh name;
    private Transform doubleBetIcon;
    private Transform previousBetIcon;
    private GameObject profilePicture;
    private GameObject inviteButton;

    /// <summary>
    /// Times are in seconds; ANIMATION_INTERVAL is the pause between queued bets, so a new flight
    /// starts before the previous one lands and the flights overlap.
    /// </summary>
    private float ANIMATION_INTERVAL = 0.1f;
    /// <summary>
    /// Used as the flight duration, the lifetime of the flying chip and the delay before OnPutCoin,
    /// so the table chip appears just as the flying copy is destroyed.
    /// </summary>
    private float CHIP_ADD_ANIMATION_TIME = 1f;
    private float CHIP_REMOVE_ANIMATION_TIME = 2f;

    /// <summary>
    /// Pending bets, appended at the end by showChipsAnimations and always taken from index 0 by
    /// waitAndSpawnChips.
    /// </summary>
    List<BetsData> betsAnimationsToShow = new List<BetsData>();
    /// <summary>
    /// True while waitAndSpawnChips is draining the queue, so only one drain coroutine runs at a
    /// time.
    /// </summary>
    private bool isRunningChipsSpwanCoroutine;

    /// <summary>
    /// This seat's running total for each table number, matched by the number GameObject; only
    /// number and onlinePlayersAmount are set on these entries.
    /// </summary>
    List<ChipsNumber> playerChips = new List<ChipsNumber>();
    /// <summary>
    /// Snapshot that ClearPlayerChips takes and that PreviousBet restores.
    /// </summary>
    List<ChipsNumber> previousChips = new List<ChipsNumber>();                  // to use in double bet

    // Use this for initialization
    void Awake()
    {
        // These children must exist under the seat with these exact names, because the calls that
        // follow use the results directly.
        chipsInitialPos = transform.Find("Chip_Initial_Pos");
        name = transform.Find("Name").GetComponent<TextMesh>();
        doubleBetIcon = transform.Find("Double_Up");
        previousBetIcon = transform.Find("Previous_Bet");

        previousBetIcon.gameObject.SetActive(false);
        doubleBetIcon.gameObject.SetActive(false);

        profilePicture = transform.Find("Profile_Picture").gameObject;
        inviteButton = transform.Find("Invite_Button").gameObject;

        inviteButton.SetActive(false);
    }
    /// <summary>
    /// Marks this seat as the local player, so OnPutCoin and addCoin later count its bets as
    /// myAmount, and hands the coin balance and this object to the table script.
    /// </summary>
    public void SetRealObject()
    {
        isMe = true;
        isBot = false;
        isLeft = false;
        InGameUiManager.instance.updateAmountText(playerData.availableCoin.ToString(), "0");
        NumbersColliderScript.instance.setCurrentChips(playerData.availableCoin);
        NumbersColliderScript.instance.assignMyPlayerObject(this);
    }
    /// <summary>
    /// Calls TogglePlayerConnection(true) first, which clears isLeft and shows the name and picture
    /// before the new data is written.
    /// </summary>
    public void SetPlayerData(PLayerDetails details)
    {
        TogglePlayerConnection(true);

        this.playerData = details;
        name.text = details.name;
        name1 = details.name;
        id1 = details.id;
        if (details.profilePicture != null)
        {
            // Reading .material gives this renderer its own material instance, so changing the
            // texture affects only this seat.
            this.transform.Find("Profile_Picture").gameObject.GetComponent<MeshRenderer>().material.mainTexture = details.profilePicture.texture;
        }
        else if (OnlinePlayersManager.instance.defaultPlayerSprite != null)
        {
            this.transform.Find("Profile_Picture").gameObject.GetComponent<MeshRenderer>().material.mainTexture = OnlinePlayersManager.instance.defaultPlayerSprite.texture;
        }
        else
        {
            LogHandller.LogError("Profile Picture is not valid ");
        }

        // The id must parse as an integer: for example "12" gives a real player, while "0" or "-5"
        // gives a bot.
        if (int.Parse(details.id) > 0)
        {
            isBot = false;
        }
        else isBot = true;
        isLeft = false;
    }

    /// <summary>
    /// Just for Display Purpose Work Here
    /// </summary>
    /// <param name="gm"></param>
    public void OnPutCoin(GameObject gm, int chipsIndex)
    {
        // increase existing coin
        if (gm.transform.childCount > 0)
        {
            // A chip already sits on this number: its label is parsed, raised by the chip value
            // and given a matching texture; for example "50" plus a value of 100 becomes "150",
            // drawn with getChipTexture(150).
            if (isMe || NumbersColliderScript.isShowOtherPlayersChips)
            {
                GameObject coind = gm.transform.GetChild(0).gameObject;
                TextMesh text = coind.transform.GetChild(0).gameObject.GetComponent<TextMesh>();
                // The label must hold a plain integer, because it is read back here as the running
                // amount.
                int tamt = int.Parse(text.text);
                tamt += NumbersColliderScript.instance.chipsValues[chipsIndex];
                text.text = "" + tamt;
                coind.gameObject.GetComponent<MeshRenderer>().material.mainTexture = NumbersColliderScript.instance.getChipTexture(tamt);
                // This point is reached only by the local player while others' chips are hidden,
                // so a chip that another player's bet left inactive becomes visible again.
                if (!NumbersColliderScript.isShowOtherPlayersChips)
                {
                    coind.SetActive(true);
                }
            }
        }
        else  // create new Coind
        {
            if (isMe || NumbersColliderScript.isShowOtherPlayersChips)
            {
                // Both branches create the chip as child 0 of the number; addCoin and the increase
                // path both expect that child.
                GameObject newChip = Instantiate(NumbersColliderScript.instance.chipsPrefab[chipsIndex],
                     gm.transform.position,
                    Quaternion.identity);
                newChip.transform.parent = gm.transform;
            }
            else
            {
                GameObject newChip = Instantiate(NumbersColliderScript.instance.chipsPrefab[chipsIndex],
                  gm.transform.position,
                 Quaternion.identity);
                newChip.transform.parent = gm.transform;
                // Hidden but still present, so the next bet on this number takes the increase path
                // and addCoin can read the chip's label.
                newChip.SetActive(false);
            }
        }

        // increase Remove option total amount off putted coins

        addCoin(NumbersColliderScript.instance.chipsValues[chipsIndex], gm);
        // Called for every put, hidden or shown.
        SoundController.Instance.PlayChipSound();
    }

    // use for display purpose

    void addCoin(int amount, GameObject number)
    {
        // Finds the number's entry in the shared table list, adds the amount to myAmount for the
        // local seat or to onlinePlayersAmount otherwise, and recomputes the total. The label
        // shows the total when others' chips are visible and myAmount alone otherwise; for example
        // my 100 plus online 50 shows "150" or "100". Returns on the first match, so each number
        // keeps one entry.
        for (int i = 0; i < NumbersColliderScript.instance.allChips.Count; i++)
        {
            if (NumbersColliderScript.instance.allChips[i].number == number)
            {
                if (isMe)
                {
                    NumbersColliderScript.instance.allChips[i].myAmount += amount;
                }
                else
                {
                    NumbersColliderScript.instance.allChips[i].onlinePlayersAmount += amount;
                }

                NumbersColliderScript.instance.allChips[i].totalAmount =
                    NumbersColliderScript.instance.allChips[i].onlinePlayersAmount + NumbersColliderScript.instance.allChips[i].myAmount;

                if (NumbersColliderScript.isShowOtherPlayersChips)
                {
                    NumbersColliderScript.instance.allChips[i].textMesh.text = "" + NumbersColliderScript.instance.allChips[i].totalAmount;
                    NumbersColliderScript.instance.allChips[i].chip.GetComponent<MeshRenderer>().material.mainTexture = NumbersColliderScript.instance.getChipTexture(NumbersColliderScript.instance.allChips[i].totalAmount);
                }
                else
                {
                    NumbersColliderScript.instance.allChips[i].textMesh.text = "" + NumbersColliderScript.instance.allChips[i].myAmount;
                    NumbersColliderScript.instance.allChips[i].chip.GetComponent<MeshRenderer>().material.mainTexture = NumbersColliderScript.instance.getChipTexture(NumbersColliderScript.instance.allChips[i].myAmount);
                }
                NumbersColliderScript.instance.allChips[i].textMesh.fontSize = NumbersColliderScript.GetFontSize(NumbersColliderScript.instance.allChips[i].textMesh.text.Length);
                return;
            }
        }

        // First bet on this number: builds the entry from the chip that OnPutCoin just created,
        // which must have a TextMesh as child 0 and the remove option as child 1; the total equals
        // the amount, because only one side is set.
        ChipsNumber cn = new ChipsNumber();
        cn.number = number;
        cn.chip = number.transform.GetChild(0).gameObject;
        cn.textMesh = cn.chip.transform.GetChild(0).gameObject.GetComponent<TextMesh>();
        cn.chipsRemoveOption = cn.chip.transform.GetChild(1).gameObject;
        cn.textMesh.fontSize = NumbersColliderScript.GetFontSize(cn.textMesh.text.Length);

        if (isMe)
        {
            cn.myAmount = amount;
        }
        else
        {
            cn.onlinePlayersAmount = amount;
        }

        cn.totalAmount = cn.onlinePlayersAmount + cn.myAmount;

        NumbersColliderScript.instance.allChips.Add(cn);

    }

    #region Display Chips

    /// <summary>
    /// Bets added while the coroutine runs are still handled, because its loop checks the queue
    /// count on every pass.
    /// </summary>
    public void showChipsAnimations(BetsData[] bets)
    {
        betsAnimationsToShow.AddRange(bets);
        if (!isRunningChipsSpwanCoroutine)
        {
            StartCoroutine(waitAndSpawnChips());
        }
    }

    IEnumerator waitAndSpawnChips()
    {
        isRunningChipsSpwanCoroutine = true;
        // Waiting to the end of the frame lets several calls made in the same frame join the queue
        // before draining starts.
        yield return new WaitForEndOfFrame();
        while (betsAnimationsToShow.Count > 0)
        {

            var bets = betsAnimationsToShow[0];
            betsAnimationsToShow.RemoveAt(0);
            var numberOnTable = NumbersColliderScript.instance.getNumber(bets.numberIndex);
            // A negative chipsCount is a removal of that amount; for example -200 takes 200 from
            // this seat's tally and from the table's online amount, and the return animation plays
            // only while others' chips are shown and the final bet is not sent.
            if (bets.chipsCount < 0) // Remove chips
            {
                RemoveOnlinePlayersChips(bets.chipsCount * -1, numberOnTable); // Remove chips from 2D object too
                NumbersColliderScript.instance.RemoveOnlinePlayersChips(bets.chipsCount * -1, bets.numberIndex);
                if (NumbersColliderScript.isShowOtherPlayersChips && !NumbersColliderScript.instance.IsFinalBetSent())
                {
                    ShowChipsRemoveOption(bets.chipsCount * -1, numberOnTable.transform.position);
                }
            }
            else if (bets.chipsValue < 0) // some bet code received like Double, previous 
            {
                // A negative chipsValue is a command code rather than a chip index: -3 doubles and
                // -4 repeats the previous bet; any other code is only logged.
                if (bets.chipsValue == -3)
                {
                    DoubleBet();
                }
                else if (bets.chipsValue == -4)
                {
                    PreviousBet();
                }
                else
                {
                    Debug.LogError("Bet code not found chipsValue = " + bets.chipsValue + "   in Player.waitAndSpawnChips " );
                }
            }
            else // Add
            {

                // Otherwise chipsValue indexes both chipsValues and chipsPrefab; the seat tally is
                // updated at once, and the table display is updated after the flight.
                AddOnlinePlayersChips(NumbersColliderScript.instance.chipsValues[bets.chipsValue], numberOnTable);
                if (NumbersColliderScript.isShowOtherPlayersChips && !NumbersColliderScript.instance.IsFinalBetSent())
                {
                    var chips = Instantiate(NumbersColliderScript.instance.chipsPrefab[bets.chipsValue], chipsInitialPos.position, Quaternion.identity);
                    StartCoroutine(waitAndAddChips(numberOnTable, bets.chipsValue, CHIP_ADD_ANIMATION_TIME));
                    chips.transform.DOMove(numberOnTable.transform.position, CHIP_ADD_ANIMATION_TIME).SetEase(Ease.OutCirc);
                    GameObject.Destroy(chips, CHIP_ADD_ANIMATION_TIME);
                    yield return new WaitForSeconds(ANIMATION_INTERVAL);
                }
                else
                {
                    // With others' chips hidden or the final bet sent, the chip is placed at once
                    // with no flight, and OnPutCoin hides it for other players.
                    OnPutCoin(numberOnTable, bets.chipsValue);
                    yield return new WaitForSeconds(ANIMATION_INTERVAL);
                }
            }
        }
        // Cleared only after the queue is empty, so the next showChipsAnimations call starts a new
        // drain.
        isRunningChipsSpwanCoroutine = false;
    }
    IEnumerator waitAndAddChips(GameObject gm, int index, float delay)
    {
        // Delays the table update until the flying chip arrives.
        yield return new WaitForSeconds(delay);
        OnPutCoin(gm, index);
    }
    public void ShowChipsRemoveOption(int amount, Vector3 spawnPos)
    {
        StartCoroutine(WaitAndRemoveChips(amount, spawnPos));
    }
    IEnumerator WaitAndRemoveChips(int amount, Vector3 spawnPos)
    {
        // The chip flies only while the timer's animation time lasts; the prefab is chosen by
        // amount, its label is set to the exact amount, and it travels to 5 units above the seat
        // before being destroyed.
        if (!Timer.instance.IsAnimationTimeEnded())
        {
            var chipToShow = NumbersColliderScript.instance.chipsPrefab[NumbersColliderScript.instance.getChipIndexByAmount(amount)];
            var gm = GameObject.Instantiate(chipToShow, spawnPos, Quaternion.identity);
            gm.transform.GetChild(0).gameObject.GetComponent<TextMesh>().text = "" + amount;
            Vector3 finalPos = this.transform.position;
            finalPos.y += 5;
            gm.transform.DOMove(finalPos, CHIP_REMOVE_ANIMATION_TIME).SetEase(Ease.OutCirc);
            GameObject.Destroy(gm, CHIP_REMOVE_ANIMATION_TIME);
        }
        yield return new WaitForEndOfFrame();
    }

    #endregion

    #region Online Players Chips

    /// <summary>
    /// Removes the amount from this seat's tally and drops the entry once it reaches zero or less;
    /// for example 100 minus 150 gives -50, and the entry is removed. An unknown number is only
    /// logged.
    /// </summary>
    public void RemoveOnlinePlayersChips(int amount, GameObject gm)
    {
        var gmIndex = GetPlayerChipIndexByGameObject(gm);
        if (gmIndex >= 0)
        {
            playerChips[gmIndex].onlinePlayersAmount -= amount;
            if (playerChips[gmIndex].onlinePlayersAmount <= 0)
            {
                playerChips.RemoveAt(gmIndex);
            }
        }
        else
        {
            Debug.LogError("Something Went Wrong. player chips not found to remove in Player.RemoveOnlinePlayersChips ");
        }
    }

    /// <summary>
    /// Adds to the existing entry, or creates one holding just this amount.
    /// </summary>
    public void AddOnlinePlayersChips(int amount, GameObject gm)
    {
        var gmIndex = GetPlayerChipIndexByGameObject(gm);
        if (gmIndex >= 0)
        {
            playerChips[gmIndex].onlinePlayersAmount += amount;
        }
        else
        {
            var chip = new ChipsNumber();
            chip.number = gm;
            chip.onlinePlayersAmount = amount;
            playerChips.Add(chip);
        }
    }
    /// <summary>
    /// Linear search by object reference; returns -1 when the number has no entry.
    /// </summary>
    int GetPlayerChipIndexByGameObject(GameObject gm)
    {
        for (int i = 0; i < playerChips.Count; i++)
        {
            if (playerChips[i].number == gm)
            {
                return i;
            }
        }
        return -1;
    }
    public void ClearPlayerChips()
    {
        // The new list holds the same entry objects, so emptying playerChips leaves the snapshot
        // intact for PreviousBet.
        previousChips = new List<ChipsNumber>(playerChips);
        playerChips.Clear();
    }
    void DoubleBet()
    {
        // A number is doubled only if the doubled amount stays within the y component of
        // GetChipsCriteria(); for example 50 with a limit of 100 adds 50 to the table and sets the
        // seat to 100, while 60 is skipped.
        var chipCriteria = NumbersColliderScript.instance.GetChipsCriteria();
        for (int i = 0; i < playerChips.Count; i++)
        {
            if (playerChips[i].onlinePlayersAmount * 2 <= chipCriteria.y)
            {
                // If the number is missing from the table list, the error is logged but the seat
                // amount is still doubled.
                var tableChipIndex = NumbersColliderScript.instance.GetAllChipsIndex(playerChips[i].number);
                if (tableChipIndex >= 0)
                {
                    // Add to number on display first
                    NumbersColliderScript.instance.allChips[tableChipIndex].onlinePlayersAmount += playerChips[i].onlinePlayersAmount;
                    NumbersColliderScript.instance.allChips[tableChipIndex].totalAmount =
                        NumbersColliderScript.instance.allChips[tableChipIndex].myAmount + NumbersColliderScript.instance.allChips[tableChipIndex].onlinePlayersAmount;

                    NumbersColliderScript.instance.SetChipsProperties(tableChipIndex);
                }
                else
                {
                    Debug.LogError("Something went wrong all Chips index not found in Player.DoubleBet");
                }
                // now update double bet players display
                playerChips[i].onlinePlayersAmount *= 2;
            }
        }
    }

    void PreviousBet()
    {
        // With no snapshot, nothing happens; otherwise the table receives the old amounts, and
        // playerChips is rebuilt from fresh copies so that later doubling or removal leaves the
        // snapshot unchanged.
        if (previousChips.Count > 0)
        {
            NumbersColliderScript.instance.AddOnlinePlayersPreviousBet(previousChips.ToArray());
            // update plyer now
            playerChips = previousChips.ConvertAll(c => new ChipsNumber { number = c.number, onlinePlayersAmount = c.onlinePlayersAmount });
        }
    }

    #endregion Online Players Chips

    #region Feedback Icons

    void ShowFeedbackIcon(FeedBackIcon icon, float duration)
    {
        StartCoroutine(WaitAndShowFeedbackIcon(icon, duration));
    }
    /// <summary>
    /// The icon starts at zero scale, is punched by its original scale over duration, and is hidden
    /// one second after the punch ends.
    /// </summary>
    IEnumerator WaitAndShowFeedbackIcon(FeedBackIcon icon, float duration)
    {
        GameObject iconObject = null;

        switch (icon)
        {
            case FeedBackIcon.DoubleBet:
                iconObject = doubleBetIcon.gameObject;
                break;

            case FeedBackIcon.PreviousBet:
                iconObject = previousBetIcon.gameObject;
                break;

            default:
                Debug.LogError("Feedback icon not found in Player.WaitAndShowFeedbackIcon");
                break;
        }
        var initialScale = iconObject.transform.localScale;
        iconObject.transform.localScale = Vector3.zero;
        iconObject.SetActive(true);
        iconObject.transform.DOPunchScale(initialScale, duration);

        yield return new WaitForSeconds(duration + 1);
        iconObject.SetActive(false);
        yield return new WaitForEndOfFrame();
    }

    #endregion Feedback Icons

    #region Helper Function

    /// <summary>
    /// true to show name false to Show Invite Button
    /// </summary>
    /// <param name="isConnected"></param>
    public void TogglePlayerConnection(bool isConnected)
    {
        // true shows the seat, and false marks the player as gone.
        isLeft = !isConnected;
        // The name and picture follow the connection state, and the invite button shows only for
        // an empty seat in friends mode.
        name.gameObject.SetActive(isConnected);

        profilePicture.SetActive(isConnected);
        if (GameState.Instance.CURRENT_STATE == GStates.PLAY_WITH_FRIENDS)
        {
            inviteButton.SetActive(isLeft);
        }
        else
        {
            inviteButton.SetActive(false);
        }
        // An empty seat goes back to the default picture when one is set.
        if (isLeft)
        {
            if (OnlinePlayersManager.instance.defaultPlayerSprite != null)
            {
                this.transform.Find("Profile_Picture").gameObject.GetComponent<MeshRenderer>().material.mainTexture = OnlinePlayersManager.instance.defaultPlayerSprite.texture;
            }
            else
            {
                LogHandller.LogError("Profile Picture is not valid ");
            }
        }
    }
    /// <summary>
    /// Reflects isLeft as last set by TogglePlayerConnection, SetPlayerData or SetRealObject.
    /// </summary>
    public bool IsUserLeft()
    {
        return isLeft;
    }

    public bool IsBotPlayer()
    {
        return isBot;
    }

    #endregion Helper Function
}
