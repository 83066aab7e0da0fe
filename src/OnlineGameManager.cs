/*
 * Drives the client side of an online table round from socket responses. Bets from other players
 * and bots are parsed and animated, and the server's bet-lock, state-change and winning-number
 * messages lock the table, spin the wheel and store the result. When the wheel stops, the end
 * screen is shown and a rematch is scheduled five seconds later. Rematch requests are guarded by
 * two Invoke timers: a four-second resend and a twenty-second timeout. On pause the scene is
 * frozen and the time recorded; on resume the socket reconnects and the status reply
 * resynchronises timer, bet lock, wheel and camera from the server's remaining time.
 */
using System.Security;
using LitJson;
using DG.Tweening;
using UnityEngine.UI;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.Networking;

public class OnlineGameManager : MonoBehaviour
{
    /// <summary>
    /// Singleton reference set in Awake; a later instance overwrites an earlier one.
    /// </summary>
    public static OnlineGameManager instance;

    public TournamentDetails TournamentData;
    float matchStartTime;

    /// <summary>
    /// Chips won and lost in the last round, parsed in onWinningNumberFound and shown on the end
    /// screen once the wheel stops.
    /// </summary>
    int winChips;
    int loseChips;

    /// <summary>
    /// Result of the last round, decided from the server message text; it keeps its previous value
    /// until the next winning-number message arrives.
    /// </summary>
    RESULT gameResult;
    /// <summary>
    /// Counts every ReMatch call, including automatic resends from the response and timeout timers,
    /// until ResetReMatchCount sets it back to zero.
    /// </summary>
    int RematchCount = 0;

    bool isPauseBeforeGameEnd = false;
    /// <summary>
    /// Realtime at the last pause; OnMatchStatusFound subtracts it from the current realtime to
    /// learn how long the app was away.
    /// </summary>
    private float timeBeforePause;
    /// <summary>
    /// Tells OnTimeOut whether to request a rematch or just close the loading popup; every
    /// ToggleReconnectScreen call overwrites it.
    /// </summary>
    bool isCallRematchMethod = false;
    /// <summary>
    /// Tells OnRematchTimeOver to resend the rematch request instead of giving up with a time-out
    /// message.
    /// </summary>
    bool isReAttemptForRematch = false;
    /// <summary>
    /// Chip balance from the last winning-number message, kept as text and shown when the wheel
    /// stops; it is "0" until the first result.
    /// </summary>
    string updatedPlayerChips = "0";

	private void Awake()
	{
        instance = this;
	}

	// Use this for initialization
	void Start()
    {
        // Clears any value stored under this key by an earlier run.
        PlayerPrefs.DeleteKey("Online_WinNumber");
    }
    public void showChipsAnimations(string serverResponse)
    {
        JsonData serverObj = JsonMapper.ToObject(serverResponse);
        // Only bets from other users are animated: the sender id is compared as text with the
        // local USER_ID, so the local player's own broadcast is skipped.
        if (serverObj[0]["body"]["from"].ToString() != GameManeger.SharedInstance.USER_ID.ToString())
        {
            
                // Each bet carries a table index, chip value and chip count, all parsed as
                // integers; a non-numeric field throws FormatException, and an unknown sender gets
                // no animation.
                BetsData[] bets = new BetsData[serverObj[0]["body"]["Bets"].Count];
                for(int i = 0;i< bets.Length; i++)
                {
                    bets[i] = new BetsData();
                    bets[i].numberIndex = int.Parse(serverObj[0]["body"]["Bets"][i]["numberIndex"].ToString());
                    bets[i].chipsValue = int.Parse(serverObj[0]["body"]["Bets"][i]["chipsValue"].ToString());
                    bets[i].chipsCount = int.Parse(serverObj[0]["body"]["Bets"][i]["chipsCount"].ToString());
                }
                Player m_Player = OnlinePlayersManager.instance.getPlayer(serverObj[0]["body"]["from"].ToString());
                if (m_Player != null)
                {
                    m_Player.showChipsAnimations(bets);
                }
        }
    }

    public void ShowBotChipsAnimation(string serverResponse)
    {
        // Bot bets come in another shape, a number label and a bet amount, which
        // NumbersColliderScript converts to table and chip indexes, so nothing happens while that
        // table script is absent.
        if(NumbersColliderScript.instance != null)
        {
           
            JsonData serverObj = JsonMapper.ToObject(serverResponse);
            BetsData[] bets = new BetsData[serverObj[0]["body"]["bets"].Count];
            for (int i = 0; i < serverObj[0]["body"]["bets"].Count;i++)
            {
                bets[i] = new BetsData();
                bets[i].numberIndex = NumbersColliderScript.instance.GetNumberIndex( serverObj[0]["body"]["bets"][i]["number"].ToString());
                bets[i].chipsValue = NumbersColliderScript.instance.GetChipsIndex(int.Parse( serverObj[0]["body"]["bets"][i]["betValue"].ToString()));
                // Each bot bet is drawn as a single chip, whatever its amount.
                bets[i].chipsCount = 1;
            }
            Player m_Player = OnlinePlayersManager.instance.getPlayer(serverObj[0]["body"]["userId"].ToString());
            if (m_Player != null)
            {
                 
                m_Player.showChipsAnimations(bets);
            }
        }
    }

    public void OnEntredRoomCodeNotFound()
    {
        // The connection is reset even outside the main menu; only the UI part depends on the main
        // menu controller existing.
        SocketController.instance.ResetConnection();
        if (MainMenuController.Instance != null)
        {
            MainMenuController.Instance.ShowLoading(false);
            MainMenuController.Instance.showMessage("Entered room code not found.");
            
        }
    }

    public void OnRoomFullResponseFound()
    {
        // Unlike the room-code case, the connection reset and socket destruction are also skipped
        // when the main menu controller is missing.
        if (MainMenuController.Instance != null)
        {
            SocketController.instance.ResetConnection();
            MainMenuController.Instance.DeactiveAllPlayWithFriendScreens();
            MainMenuController.Instance.ShowLoading(false);
            MainMenuController.Instance.showMessage("Room is full");
            MainMenuController.Instance.MainMenuPannal.SetActive(true);
            MainMenuController.Instance.PlayWithFriends_Pannal.SetActive(false);
            SocketController.instance.Destroy();
        }
    }

    public void onStateChange(string serverResonse)
    {
        // Forces the local countdown to zero when the server changes state before it ends, so the
        // timer matches the spin that follows.
        if (!Timer.instance.IsTimeOver())
        {
            Timer.instance.UpdateTime(0);
        }
        JsonData serverObj = JsonMapper.ToObject(serverResonse);
        // The winning number arrives with the state change; the ball is sent to it, the camera
        // moves to the wheel and the number goes into the local history.
        string number = serverObj[0]["body"]["arrayOfNumber"]["number"].ToString();
        WheelController.Instance.startBallRotation(number);
        CameraContoller.Instance.BottomtoWheel(-1f);
        InGameUiManager.instance.LocalHistory(number);
    }

    public void onBetLock()
    {
        // Final bets are sent before the table is locked, so bets placed up to the lock are still
        // submitted.
        NumbersColliderScript.instance.sendFinalBets();
        InGameUiManager.instance.togglePopUP(Screens.BET_LOCK, true);
        NumbersColliderScript.instance.toggleBetLock(true);
        // The table view returns to the bottom only if its go-back countdown was running; that
        // countdown is then cancelled and cleared either way so it cannot move the camera after
        // the lock.
        if (CameraContoller.Instance.TimerForTableGotoBack_flag)
            CameraContoller.Instance.ToptoBottom();

        CameraContoller.Instance.CancelInvoke("DecreasetimeForTableGotoBack");
        CameraContoller.Instance.TimerForTableGotoBack = 0;
        CameraContoller.Instance.TimerForTableGotoBack_flag = false;
    }

    public void SyncSceneAfterBetLock()
    {
        // Applies the same lock state as onBetLock without sending bets or touching the camera,
        // and also hides the bottom panel.
        InGameUiManager.instance.togglePopUP(Screens.BET_LOCK, true);
        NumbersColliderScript.instance.toggleBetLock(true);
        InGameUiManager.instance.OffBottumnPannal();
    }

    public void onBetSubmit(string serverResponse)
    {
        JsonData serverObj = JsonMapper.ToObject(serverResponse);
        int userid = int.Parse(serverObj[0]["body"]["userId"].ToString());
        if (userid == GameManeger.SharedInstance.USER_ID)
        {
            // Only replies for the local user are checked, and any text lacking "success"
            // (case-sensitive) is shown through showMessage.
            if (!serverObj[0]["body"]["message"].ToString().Contains("success"))
            {
                InGameUiManager.instance.showMessage(serverObj[0]["body"]["message"].ToString(), false);
            }
        }
    }

    public void getRoomIdForPlaywithFriend(string serverResponse)
    {
        JsonData serverObj = JsonMapper.ToObject(serverResponse);
        // The first array element is text such as "RoomId :1234"; removing the label leaves
        // "1234", which becomes ROOM_ID and is printed on the private-room panel.
        string roomid = serverObj[0].ToString().Replace("RoomId :", string.Empty);
        SocketController.instance.ROOM_ID = roomid;
        MainMenuController.Instance.DeactiveAllPlayWithFriendScreens();
        MainMenuController.Instance.PrivateRoomPWF_Pannal.SetActive(true);
        // The label is found by its hierarchy path; renaming any object on that path makes Find
        // return null and this line throw.
        MainMenuController.Instance.PrivateRoomPWF_Pannal.transform.Find("CenterBg/Panel/Image/RomCode").transform.GetComponent<Text>().text = "Room Code: " + SocketController.instance.ROOM_ID;
        MainMenuController.Instance.ShowLoading(false);
    }

    public void onWinningNumberFound(string serverResponse)
    {
        JsonData serverObj = JsonMapper.ToObject(serverResponse);
        // Balance, win and loss values are stored here but only used when the wheel stops, in
        // onStopWheelRotation.
        updatedPlayerChips = serverObj[0]["body"]["currentChips"].ToString();
        winChips = int.Parse(serverObj[0]["body"]["resultObject"]["winingBetValue"].ToString());
        loseChips = int.Parse(serverObj[0]["body"]["resultObject"]["looseBetValue"].ToString());
        string message = serverObj[0]["body"]["message"].ToString();
        // The result is chosen by case-sensitive substring in this order: "You Win", "You lose",
        // "No record found"; any other text gives RESULT.NULL, which shows no end screen and
        // leaves the table's chips untouched.
        if (message.Contains("You Win"))
        {
            gameResult = RESULT.WIN;
        }
        else if (message.Contains("You lose"))
        {
            gameResult = RESULT.LOSE;
        }
        else if(message.Contains("No record found"))
        {
            gameResult = RESULT.BET_NOT_FOUND;
        }
        else
        {
            gameResult = RESULT.NULL;
        }
        // A settled round: the table's chips are the server's from here, with no open bets.
        if (gameResult != RESULT.NULL)
            NumbersColliderScript.instance.setCurrentChips(long.Parse(updatedPlayerChips));
    }

    public void onStopWheelRotation(string number)
    {
        CameraContoller.Instance.WheeltoBottom();
        CameraContoller.Instance.IsCameraTopPOs = false;
        // The balance shown is whatever the last winning-number message carried, so a stop without
        // a new message repeats the previous value or "0".
        InGameUiManager.instance.updateAmountText(updatedPlayerChips, string.Empty);

        // WIN shows winChips, LOSE and BET_NOT_FOUND both show loseChips, and RESULT.NULL shows no
        // end screen.
        if (gameResult == RESULT.WIN)
        {
            InGameUiManager.instance.ToggleEndScreen(gameResult,true,winChips.ToString());
        }
        else if(gameResult == RESULT.LOSE)
        {
            InGameUiManager.instance.ToggleEndScreen(gameResult, true, loseChips.ToString());
        }
        else if(gameResult == RESULT.BET_NOT_FOUND)
        {
            InGameUiManager.instance.ToggleEndScreen(gameResult, true, loseChips.ToString());
        }
        // A rematch is requested five seconds later whatever the result was.
        Invoke("ReMatch",5f);
    }

    public void SetMatchStartTime(float startTime)
    {
        matchStartTime = startTime;
        // The start time feeds GetDelayedTime; the UI reset (bottom panel on, lock popup and end
        // screen hidden) is skipped when no in-game UI exists.
        if (InGameUiManager.instance)
        {
            InGameUiManager.instance.OnBottumnPannal();
            InGameUiManager.instance.togglePopUP(Screens.BET_LOCK, false);
            InGameUiManager.instance.ToggleEndScreen(gameResult, false, string.Empty);
        }
    }

    public int GetDelayedTime(float currentTime)
    {
        // Seconds left in a 40-second window from matchStartTime, truncated toward zero: start 100
        // and now 112.5 give 27; past 40 seconds it goes negative, e.g. now 145 gives -5.
        return (int)(40f - (currentTime - matchStartTime));
    }

    public void ReMatch()
    {
        RematchCount++;
        // Play-with-friends and online modes send different rematch requests and raise
        // CallforRematch; tournament mode sends nothing here but still resets the pawn and arms
        // the response timer.
        if (GameState.Instance.CURRENT_STATE == GStates.PLAY_WITH_FRIENDS)
        {
            SocketController.instance.sendReMatchRequest_PWF();
            SocketController.instance.CallforRematch = true;
        }
        else if (GameState.Instance.CURRENT_STATE == GStates.ONLINE_MULTIPLAYER)
        {
            SocketController.instance.CallforRematch = true;
            SocketController.instance.sendReMatchRequest();
        }
        else if (GameState.Instance.CURRENT_STATE == GStates.TOURNAMENT)
        {
            
        }
        // A resend keeps the timeout that the first request started, so it still fires.
        if(GameState.Instance.CURRENT_STATE != GStates.TOURNAMENT && !IsInvoking("OnRematchTimeOver"))
        ToggleRematchTimer( " Rematch Method ", true);

        WheelController.Instance.ResetPawnPos();
        // The four-second response timer calls OnRematchCallFailed, which calls ReMatch again, so
        // requests repeat every four seconds until the timer is cancelled or the round countdown
        // is running.
        ToggleRematchResponseTimer(true);
    }

    public void ToggleRematchResponseTimer(bool isShow)
    {
        // Any pending check is cancelled first, so at most one is scheduled and each call restarts
        // the full four seconds.
        if (IsInvoking("OnRematchCallFailed")) CancelInvoke("OnRematchCallFailed");
        if (isShow) Invoke("OnRematchCallFailed", 4f);
    }

    private void OnRematchCallFailed()
    {
        Debug.LogError("Rematch time response not found attmpting to send re_match request again.");
        // A resend happens only while the round countdown is stopped; otherwise no new check is
        // armed and the resend loop ends.
        if (!Timer.instance.IsTimeRunning())
            ReMatch();
        else
            Debug.LogError("cannot send Rematch request timer is running ... ");
    }

    public void ShowTournaments_History(string serverResponse)
    {
        OnlinePlayersManager.instance.ShowTournamnets_Summary(serverResponse);
    }

    public void OnApplicationPause(bool pause)
	{
        LogHandller.Log("Enter in OnApplicationPause = " + pause);
        // Unity calls this on pause and on resume; it acts only in the online game scene outside
        // the LIVE and NULL states, and returns if the in-game UI is missing.
        if (SceneManager.GetActiveScene().name == "Online_Game_Scene" && GameState.Instance.CURRENT_STATE != GStates.LIVE && GameState.Instance.CURRENT_STATE != GStates.NULL)
		{
            if(InGameUiManager.instance == null)
            {
             
                return;
            }
			if (pause)
			{
                // An open cancel-specific-bet action is completed before the scene is frozen.
                if (InGameUiManager.instance.isCancelSpecificBet)
                {
                    InGameUiManager.instance.HandleEvents(BUTTON_EVENT.CANCEL_SPECIFIC_BET);
                }
                SoundController.Instance.StopBallSound();
                SocketController.instance.ToggleWaitingForServerResponseBool(true);
                CameraContoller.Instance.StopCameraCoroutines();
                    // The stop call takes true when the ball mesh is visible and no argument when
                    // it is hidden.
                    if (!WheelController.Instance.ballMesh.enabled)
                    {
                        WheelController.Instance.stopBallRotation();
                    }
                    else
                    {
                        WheelController.Instance.stopBallRotation(true);
                    }
				    InGameUiManager.instance.togglePopUP(Screens.LOADING,true);
				    // Audio is paused only if it was playing, and tempMusic = 1 records that, so
				    // OnTimeOut unpauses only what this pause stopped.
				    if (AudioListener.pause == false)
				   {
					    InGameUiManager.instance.tempMusic = 1;
					    AudioListener.pause = true;
				    }
                // This pause time is compared with realtimeSinceStartup in OnMatchStatusFound to
                // get the time away.
                timeBeforePause = Time.realtimeSinceStartup;
                if (Timer.instance.IsTimeRunning())
                {
                    isPauseBeforeGameEnd = true;

                }
                else
                {
                    isPauseBeforeGameEnd = false;
                }
			}
			else
			{
                // On resume the socket reconnects and a 40-second fallback is armed; unless a
                // status reply replaces it, OnTimeOut then requests a rematch.
                SocketController.instance.ReconnectToSocket();
                ToggleReconnectScreen(true, true);
			}
		}
	}

	/// <summary>
	/// Cancels any pending OnTimeOut and schedules a new one: 40 seconds when starting, otherwise
	/// after waitingTime. Because isCallRematch is stored on every call, a later call without it
	/// turns a pending rematch fallback into a plain popup close.
	/// </summary>
	public void ToggleReconnectScreen(bool isStart, bool isCallRematch = false, float waitingTime = 0.1f)
    {
        isCallRematchMethod = isCallRematch;
        if (IsInvoking("OnTimeOut")) CancelInvoke("OnTimeOut");
        if (isStart) Invoke("OnTimeOut", 40f);
        else Invoke("OnTimeOut", waitingTime);
    }

    private void OnTimeOut()
    {
        // A rematch fallback clears its flag and requests a rematch while the loading popup stays
        // up; otherwise the popup closes and audio resumes only if the pause stopped it.
        if (isCallRematchMethod)
        {
            isCallRematchMethod = false;
            ReMatch();
        }
        else
        {
            InGameUiManager.instance.togglePopUP(Screens.LOADING, false);
            if (InGameUiManager.instance.tempMusic == 1)
            {
                AudioListener.pause = false;
                InGameUiManager.instance.tempMusic = 0;
            }
        }
    }

    public void OnReconnected(string serverResponse)
    {
        LogHandller.Log("Enter in OnReconnected ... ");
        JsonData serverObj = JsonMapper.ToObject(serverResponse);
        SocketController.instance.ROOM_NO = serverObj[0]["body"]["roomNo"].ToString();
        // A match id different from the stored one resets table and UI data before the new id is
        // stored; the same id keeps them.
        if (serverObj[0]["body"]["matchId"].ToString() != SocketController.instance.MATCH_ID)
        {
            NumbersColliderScript.instance.ResetData();
            InGameUiManager.instance.ResetData();
        }
        SocketController.instance.MATCH_ID = serverObj[0]["body"]["matchId"].ToString();
        SocketController.instance.RequestForMatchStatus();

        if (OnlinePlayersManager.instance.GetPlayerCount() >= 5)
        {
            LogHandller.Log("All players record already downloaded hence returning.... ");
            return;
        }
    }

    public void OnMatchStatusFound(string serverResponse)
    {
        JsonData serverObj = JsonMapper.ToObject(serverResponse);
        int userid = int.Parse(serverObj[0]["body"]["userId"].ToString());
        // Replies for other users are ignored, leaving the waiting flag and the loading popup as
        // they were.
        if (userid != GameManeger.SharedInstance.USER_ID)
        {
            LogHandller.LogError("User id not Matched hence returning from OnStatusFound ...... ");
            return;
        }
            SocketController.instance.ToggleWaitingForServerResponseBool(false);
            int stateId = int.Parse(serverObj[0]["body"]["stateStatus"].ToString());
            // Seconds since the last pause; timeBeforePause is 0 until a pause happens, so before
            // one this equals the whole realtime since startup.
            float difference = Time.realtimeSinceStartup - timeBeforePause;
            float serverTime = 0;
            // State 1: the server's remaining time minus 27 seconds, floored at 0, becomes the
            // local countdown, e.g. 40 gives 13 and 20 gives 0; the rematch timeout is cancelled.
            if (stateId == 1)
            {
                ToggleRematchTimer( "On Status Found 1  ", false);
                int time = int.Parse(serverObj[0]["body"]["remainingTime"].ToString()) ;
                LogHandller.Log("remaining time found  = " + time);

                time -= 27;
                if (time < 0)
                    time = 0;

                LogHandller.Log("Updated remaining time = " + time);
                if (time >= 0)
                {
                    
                    Timer.instance.UpdateTime(time);
                    CameraContoller.Instance.StopMainCamAnimation(true);
                    // After more than ten seconds away, ball rotation is stopped if the ball mesh
                    // is hidden.
                    if(difference > 10)
                    {
                        LogHandller.LogError("User id not Matched hence returning from OnStatusFound 11111...... ");
                        if (!WheelController.Instance.ballMesh.enabled)
                        {
                            WheelController.Instance.stopBallRotation();
                        }
                    }
                    
                    InGameUiManager.instance.togglePopUP(Screens.BET_LOCK, false);
                    // Bets reopen with the bottom panel only when more than one second remains; at
                    // 0 or 1 the table stays locked.
                    if (time > 1)
                    {
                        InGameUiManager.instance.OnBottumnPannal();
                        NumbersColliderScript.instance.toggleBetLock(false);
                    }
                    else
                    {
                        InGameUiManager.instance.OffBottumnPannal();
                        NumbersColliderScript.instance.toggleBetLock(true);
                    }
                    // Replaces the 40-second rematch fallback with a 0.1-second close of the
                    // loading popup.
                    ToggleReconnectScreen(false);
                    return;
                }
            }

            if (Timer.instance.IsTimeOver())
            {
                serverTime = Timer.instance.GetCurrentTime();
            }
            else
            {
                serverTime = Timer.instance.GetCurrentTime() - difference;
            }
            // State 2 or higher locks bets and drives the spin from remaining time minus 8. For
            // example, 30 gives 22: the winning number is requested after 10 s (22 - 12) and the
            // wheel spins from the middle for 18 s (22 - 4). 15 gives 7: request after 0.1 s, 3 s
            // spin. 11 gives 3: the spin time is -1, so the ball is placed on the number directly.
            if (stateId >= 2)
            {
                ToggleRematchTimer("On Status Found 2  ", false);
                serverTime = int.Parse(serverObj[0]["body"]["remainingTime"].ToString());
                serverTime -= 8;

                Timer.instance.StopTimer(serverTime);
                InGameUiManager.instance.togglePopUP(Screens.BET_LOCK, true);
                InGameUiManager.instance.OffBottumnPannal();
                NumbersColliderScript.instance.toggleBetLock(true);
                string number = serverObj[0]["body"]["arrayOfNumber"]["number"].ToString();
                InGameUiManager.instance.LocalHistory(number);
                if (serverTime >= 0)
                {
                    int spinTime = ((int)serverTime - 4);

                    if (serverTime <= 12)
                        SocketController.instance.RequestForWinningNumberIfDelayed(0.1f);
                    else
                        SocketController.instance.RequestForWinningNumberIfDelayed(serverTime - 12);
                    if (spinTime > 0)
                        WheelController.Instance.StartWheelAnimationFromMiddleForOnlineMode(spinTime, number);
                    else
                    {
                        WheelController.Instance.ShowBallAtNumber(number);
                        InGameUiManager.instance.ShowLocalHistory();
                    }
                    // The camera loop starts from the same remaining time, and the loading popup
                    // closes three seconds later.
                    SyncCameraAfterReconnecting(serverTime);

                    return;
                }
                else
                {
                    // Below zero the spin is over: the ball is placed and the popup closed; in
                    // state 3 the timer and sounds stop, and when only bots remain a rematch is
                    // requested at once.
                    WheelController.Instance.ShowBallAtNumber(number);
                    InGameUiManager.instance.ShowLocalHistory();
                    ToggleReconnectScreen(false);
                    if (stateId == 3)
                    {
                        if (OnlinePlayersManager.instance.IsOtherPlayersAreOnlyBot())
                        {
                            Timer.instance.StopTimer(0);
                            SoundController.Instance.Stop_AllSoundWhenLoading();
                            LogHandller.Log("calling rematch from status found Method ..... ");
                            ReMatch();
                            return;
                        }
                        else
                        {
                            Timer.instance.StopTimer(0);
                            SoundController.Instance.Stop_AllSoundWhenLoading();
                        }
                    }
                }
            
            }
            else
            {
                // Any other state below 2 locks the table, zeroes the timer and closes the loading
                // popup.
                InGameUiManager.instance.togglePopUP(Screens.BET_LOCK, true);
                NumbersColliderScript.instance.toggleBetLock(true);
                InGameUiManager.instance.OffBottumnPannal();
                Timer.instance.UpdateTime(0);
                ToggleReconnectScreen(false);
            }
        

    }

    private void SyncCameraAfterReconnecting(float remainingTime)
    {
        CameraContoller.Instance.StartCameraLoopFromMiddle(remainingTime);
        ToggleReconnectScreen(false, false, 3f);
    }

    public void ToggleRematchTimer(string callingMethod,bool isStart,bool isReAttempt = false)
    {
        // isReAttempt is stored on every call, so stopping the timer also clears it; any pending
        // timeout is cancelled before a new 20-second one is armed.
        isReAttemptForRematch = isReAttempt;
        if (IsInvoking("OnRematchTimeOver")) CancelInvoke("OnRematchTimeOver");
        if (isStart)
        {
            Invoke("OnRematchTimeOver", 20f);
        }
    }

    private void OnRematchTimeOver() 
    {
        // The timeout is ignored while the round countdown is still running.
        if (!Timer.instance.IsTimeOver())
        {
            
            LogHandller.LogError("Somethig went wrong time over method get called in between match ....  returning from method ... ");
            return;
        }
        // With the re-attempt flag the flag is cleared and the request sent again; otherwise the
        // connection is reset, the four-second resends stop and a time-out message is shown.
        if (isReAttemptForRematch)
        {
            isReAttemptForRematch = false;
            ReMatch();
        }
        else
        {      SocketController.instance.ResetConnection();
            ToggleRematchResponseTimer(false);
            InGameUiManager.instance.EndTournamnets_showMessage("Connection time out" , "  OnRematchTimeOver 1 " );
        }
    }

    public void PlayerEnterWhileLoadingMatch()
    {
        // Only in play-with-friends mode is the join request for the stored ROOM_ID sent again,
        // two seconds later.
        if (GameState.Instance.CURRENT_STATE == GStates.PLAY_WITH_FRIENDS)
        {
            Invoke("WaitAndSendJoinRequestAgain", 2f);
        }
    }

    void WaitAndSendJoinRequestAgain()
    {
        SocketController.instance.sendJoinRoomRequestForPlayWithFriend(SocketController.instance.ROOM_ID);
    }

    public void ResetReMatchCount()
    {
        RematchCount = 0;
    }
    
    public int GetRematchCount()
    {
        return RematchCount;
    }

}

/// <summary>
/// Tournament settings kept as raw strings; amounts and the round count are not parsed here.
/// </summary>
public class TournamentDetails
{
    public string id;
    public string name;
    public string minimumBet;
    public string maximumBet;
    public string participatingChip;
    public string chipsAllow;
    public string noOfRounds;
}
