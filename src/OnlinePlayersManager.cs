/*
 * Builds and keeps the list of seated players for an online match from server JSON messages.
 * StartMatch reads the match's user ids and clears old per-match data. It then starts a coroutine
 * that posts each unknown id to a user-details endpoint and collects PLayerDetails records. When
 * that download and any concurrent missing-player download finish, the scene is loaded, or, if it
 * is already active, SpawnPlayer maps the records onto child Player objects. Later messages add
 * late joiners through CheckForMissingPlayerProfile, remove leavers through onUserLeft and fill
 * the tournament summary popup, all sharing onlinePlayers, onlinePlayersDetails and the two
 * download flags.
 */
using LitJson;
using System.Collections.Generic;
using System.Collections;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using System;




public class OnlinePlayersManager : MonoBehaviour {
    /// <summary>
    /// Set in Awake, so the most recently awakened component becomes the shared instance that other
    /// scripts call.
    /// </summary>
    public static OnlinePlayersManager instance;
    /// <summary>
    /// Seat components in seat order, filled by SpawnPlayer or
    /// OnDownloadCompleteMissingPlayersData, both of which stop adding once five entries exist.
    /// </summary>
    public List<Player> onlinePlayers=new List<Player>();
	/// <summary>
	/// Downloaded profile records, one per id when added by the download coroutines, though
	/// SpawnPlayer and the refresh path still deduplicate before seating.
	/// </summary>
	public List<PLayerDetails> onlinePlayersDetails=new List<PLayerDetails>();
	public Sprite defaultPlayerSprite;
    /// <summary>
    /// Match id of the last accepted StartMatch; only a full ResetData clears it, so a repeated id
    /// is still detected after ordinary per-match resets.
    /// </summary>
    string previousMatchId = string.Empty;
    /// <summary>
    /// Guards against loading Online_Game_Scene twice; cleared five seconds later by
    /// DeactivateSceneLoadBool or at once by ResetData.
    /// </summary>
    bool IsLoadingOnlineScene;
    /// <summary>
    /// True while WaitAndDownloadOnlinePlayersData runs; the missing-player coroutine reads it to
    /// decide whether it should finish the flow itself.
    /// </summary>
    bool isDownloadingUserData;
    /// <summary>
    /// True while WaitAndDownloadMissingPlayerData runs; the match download waits on it before
    /// loading the scene.
    /// </summary>
    bool isDownloadingMissingPlayerData;
    /// <summary>
    /// Counts deferred seat refreshes scheduled when no InGameUiManager exists; capped at two per
    /// ResetData.
    /// </summary>
    int retryCountForPlayersRecordDownload;

    void Awake()
    {
        instance = this;
    }

	/// <summary>
	/// Starts the match.
	/// </summary>
	/// <param name="serverResponse">Server response.</param>
	public void StartMatch(string  serverResponse)
	{
       
        // Timers and old data are reset before parsing, so the new match starts with an empty
        // details list that the download below fills from scratch.
        OnlineGameManager.instance.ToggleRematchResponseTimer(false);
        SocketController.instance.ResetTimeOverRoutine();
        ResetData();
        JsonData serverObj=JsonMapper.ToObject(serverResponse);
        string matchArrayName = "matchIdArray";
        if (GameState.Instance.CURRENT_STATE == GStates.PLAY_WITH_FRIENDS) matchArrayName = "matchArray";
        List<string> playerIds = new List<string>();
        // Reads userId1 to userId5 from the body; missing keys and the id "0" are skipped, and a
        // non-numeric id makes int.Parse throw. For example ids 12, 0, 40 give the list [12, 40].
        for (int i = 0; i < 5; i++)
        {
            string userIdToDownlload = "userId" + (i + 1);
            if(serverObj[0]["body"][matchArrayName][userIdToDownlload] != null)
            {
                string playerId = serverObj[0]["body"][matchArrayName][userIdToDownlload].ToString();
                LogHandller.Log("seeking id = " + playerId);
                if (!string.IsNullOrEmpty(playerId) && int.Parse(playerId) != 0)
                {
                    playerIds.Add(playerId);
                }
                else
                {
                    LogHandller.Log("its not valid player id = " + playerId);
                }
            }
            else
            {
                LogHandller.Log("null id Found  matchArrayName = " + matchArrayName + "   userIdToDownlload = " + userIdToDownlload);
            }

        }

            // The coroutine first yields to the end of the frame, so MATCH_ID and ROOM_NO below
            // are set before any request goes out; it is started even when the match id turns out
            // to repeat.
            StartCoroutine(WaitAndDownloadOnlinePlayersData(playerIds.ToArray()));
        if (GameState.Instance.CURRENT_STATE == GStates.ONLINE_MULTIPLAYER)
		{
            // Only PLAY_WITH_FRIENDS reads matchArray; every other state reads matchIdArray.
            SocketController.instance.MATCH_ID = serverObj[0]["body"]["matchIdArray"]["matchId"].ToString();
            SocketController.instance.ROOM_NO = serverObj[0]["body"]["matchIdArray"]["roomNo"].ToString();
        }
		else if(GameState.Instance.CURRENT_STATE == GStates.PLAY_WITH_FRIENDS)
		{
            SocketController.instance.MATCH_ID = serverObj[0]["body"]["matchArray"]["matchId"].ToString();
            SocketController.instance.ROOM_NO = serverObj[0]["body"]["matchArray"]["roomNo"].ToString();
        }
		else
		{
            SocketController.instance.MATCH_ID = serverObj[0]["body"]["matchIdArray"]["matchId"].ToString();
            SocketController.instance.ROOM_NO = serverObj[0]["body"]["matchIdArray"]["roomNo"].ToString();
        }

        // A repeated match id skips the per-match resets below.
        if (previousMatchId == SocketController.instance.MATCH_ID)
        {
            LogHandller.LogError("Match Id is Same ... returning from startMatch ... ");
            return;
        }
        previousMatchId = SocketController.instance.MATCH_ID;

        // Each scene singleton may be absent, for example before Online_Game_Scene has loaded, so
        // each is null-checked before its reset.
        if (NumbersColliderScript.instance != null)
        {
            NumbersColliderScript.instance.ResetData();
        }
        if (InGameUiManager.instance != null)
        {
            InGameUiManager.instance.ResetData();
        }
        if (CameraContoller.Instance != null)
        {
            CameraContoller.Instance.StopMainCamAnimation(true);
        }
        if (WheelController.Instance != null)
        {
            WheelController.Instance.stopBallRotation(true);
        }
        OnlineGameManager.instance.ToggleRematchTimer("startMatch Method ", false);

        OnlineGameManager.instance.SetMatchStartTime(Time.realtimeSinceStartup);
    }


    /// <summary>
    /// Stops the rematch response timer when the opponent's response is found.
    /// </summary>
    public void OnWaitingForOpponentResposeFound()
    {
        OnlineGameManager.instance.ToggleRematchResponseTimer(false);
    }

    /// <summary>
    /// Zero-based row of the local user in the last summary, shown one-based in the lose message.
    /// </summary>
    int CurrentPosition;
    /// <summary>
    /// Fills the TOURNAMENT_SUMMARY popup from a body array of rows carrying userId, username and
    /// winChips. Row i is written into child i of CenterBg/Panel/Bg, so the popup needs at least as
    /// many children as there are rows.
    /// </summary>
    public void ShowTournamnets_Summary(string serverResponse)
    {
        LogHandller.Log("Enter in ShowTournamnets_Summary ");

        var serverData = JsonMapper.ToObject(serverResponse);

        InGameUiManager.instance.togglePopUP(Screens.TOURNAMENT_SUMMARY, true);
        // This finds the local player's row in the summary, over every row of the body. If no row
        // matches, CurrentPosition keeps its old value.
        for (var i = 0; i < serverData[0]["body"].Count; i++)
        {
            if (serverData[0]["body"][i]["userId"].ToString() == GameManeger.SharedInstance.USER_ID.ToString())
            {
                CurrentPosition = i;
                break;
            }
        }


        // The first row decides the text: if it is the local user, that row's winChips is shown,
        // otherwise CurrentPosition + 1 is shown, so row index 2 reads as position 3.
        if (serverData[0]["body"][0]["userId"].ToString() == GameManeger.SharedInstance.USER_ID.ToString())
        {
            InGameUiManager.instance.PopUps[(int)Screens.TOURNAMENT_SUMMARY].transform.
                Find("CenterBg/Panel/Tournamnets_Details").GetComponent<Text>().text =
                "Your win " + serverData[0]["body"][0]["winChips"];
        }

        else
        {
            InGameUiManager.instance.PopUps[(int)Screens.TOURNAMENT_SUMMARY].transform.
              Find("CenterBg/Panel/Tournamnets_Details").GetComponent<Text>().text =
              "You lose." + "Your tournament position is " + (CurrentPosition + 1);

        }
        for (var i = 0; i < serverData[0]["body"].Count; i++)
        {

            InGameUiManager.instance.PopUps[(int)Screens.TOURNAMENT_SUMMARY].transform.Find("CenterBg/Panel/Bg").GetChild(i).
               Find("PlayerNameInpute").GetComponent<Text>().text = serverData[0]["body"][i]["username"].ToString();

            InGameUiManager.instance.PopUps[(int)Screens.TOURNAMENT_SUMMARY].transform.Find("CenterBg/Panel/Bg").GetChild(i).
              Find("Total Chips").GetComponent<Text>().text = serverData[0]["body"][i]["winChips"].ToString();

            // The picture comes from the matching downloaded record; if that record has no picture
            // and belongs to the local user, the profile picture from GameManeger is used,
            // otherwise the slot keeps the sprite it already had.
            for (var k = 0; k < onlinePlayersDetails.Count; k++)
            {
                if (serverData[0]["body"][i]["userId"].ToString() == onlinePlayersDetails[k].id)
                {
                    if (onlinePlayersDetails[k].profilePicture != null)
                    {

                        InGameUiManager.instance.PopUps[(int)Screens.TOURNAMENT_SUMMARY].transform.Find("CenterBg/Panel/Bg").GetChild(i).
                            Find("ProfilePic/Pic").GetComponent<Image>().sprite =
                            onlinePlayersDetails[k].profilePicture;
                        break;
                    }

                    else
                    {
                        if (serverData[0]["body"][i]["userId"].ToString() == GameManeger.SharedInstance.USER_ID.ToString())
                        {

                            InGameUiManager.instance.PopUps[(int)Screens.TOURNAMENT_SUMMARY].transform.Find("CenterBg/Panel/Bg").GetChild(i).
                                Find("ProfilePic/Pic").GetComponent<Image>().sprite =
                                GameManeger.SharedInstance.ProflePic_InProfile;
                            break;
                        }
                    }
                }
            }
        }
    }
    /// <summary>
    /// Entry point once a starting match's downloads end: inside Online_Game_Scene seats are built
    /// at once, otherwise only the scene load is started here.
    /// </summary>
    void loadScene()
    {
        if (SceneManager.GetActiveScene().name == "Online_Game_Scene")
        {
            SpawnPlayer(InGameUiManager.instance.GetPlayerParentTransform());
        }

        else
        {
            if (!IsLoadingOnlineScene)
            {
                IsLoadingOnlineScene = true;
                // Invoke looks the method up by its name as a string, so renaming
                // DeactivateSceneLoadBool would stop the guard from clearing.
                Invoke("DeactivateSceneLoadBool", 5f);

                SoundController.Instance.StopBackGroundMusic();
                SceneManager.LoadScene("Online_Game_Scene");
            }
           

        }
    }


    void DeactivateSceneLoadBool()
    {
        IsLoadingOnlineScene = false;
    }

	/// <summary>
	/// Spawns the player.
	/// </summary>
	/// <param name="PlayersParent">Players parent.</param>
	public void SpawnPlayer(Transform PlayersParent)
	{
		// Rebuilds the seat list from scratch: every child Player is first disconnected, the
		// details list is deduplicated so one id cannot take two seats, and then the first
		// min(details, 5) children become seats.
		LogHandller.Log ("Enter in SpawnPlayer onlinePlayers length = " + onlinePlayers.Count);
        Timer.instance.toggleTimer(true, OnlineGameManager.instance.GetDelayedTime(Time.realtimeSinceStartup), true);
        NumbersColliderScript.instance.toggleBetLock(false);
        InGameUiManager.instance.ResetData();
		int nextSeat = 1;
		onlinePlayers.Clear ();

        onlinePlayersDetails = new List<PLayerDetails>(RemoveDuplicateEntries(onlinePlayersDetails));
        for (int i = 0; i < PlayersParent.childCount; i++)
		{
			PlayersParent.GetChild (i).gameObject.GetComponent<Player> ().TogglePlayerConnection (false);
		}

		LogHandller.Log ("Enter in SpawnPlayer onlinePlayersDetails length = " + onlinePlayersDetails.Count);
		// Seats are taken by child index, so the parent must have at least that many children,
		// each carrying a Player component.
		for (int i = 0; i < onlinePlayersDetails.Count && i < 5; i++)
		{
			onlinePlayers.Add(PlayersParent.GetChild (i).gameObject.GetComponent<Player> ());
		}

		// With details [B, Me, C], seats are children 0 to 2: B goes to seat 1, Me to seat 0, C to
		// seat 2. If the local user is absent, e.g. [B, C], two seats exist, B takes seat 1 and C
		// finds nextSeat equal to the count and gets no seat.
		for (int i=0;i<onlinePlayersDetails.Count && i<5; i++)
		{
			// The local user always takes seat 0. Everyone else fills seats 1 onward in list
			// order, and nextSeat only advances for other players.
			if (onlinePlayersDetails [i].id == GameManeger.SharedInstance.USER_ID.ToString ())
			{
                /// We got self object 
                onlinePlayers[0].gameObject.SetActive (true);
				onlinePlayers [0].SetPlayerData (onlinePlayersDetails [i]);
                onlinePlayers[0].SetRealObject();
            }
            else if(nextSeat<onlinePlayers.Count)
			{
                ///Others object are containeing thier names /IDs & other common infp
                onlinePlayers[nextSeat].gameObject.SetActive (true);
				onlinePlayers [nextSeat].SetPlayerData (onlinePlayersDetails [i]);
				nextSeat++;

			}

  }
		if (InGameUiManager.instance != null)
		{
			InGameUiManager.instance.togglePopUP (Screens.LOADING, false);
            InGameUiManager.instance.HideAllEndScreens();
		}
		else
		{
			LogHandller.LogError ("InGameUiManager is null at OnlinePlayersManager SpawnPlayer ... ");
		}

        if (OnlineGameManager.instance != null)
        {
            OnlineGameManager.instance.ToggleReconnectScreen(false);
        }
	}
    
    /// <summary>
    /// Linear search of onlinePlayersDetails by id; both download coroutines use it to skip ids
    /// already fetched.
    /// </summary>
    bool isDataDownloded(string id)
	{
		for (int i = 0; i < onlinePlayersDetails.Count; i++) 
		{
			if (onlinePlayersDetails [i].id == id) 
			{
				return true;
			}
		}
		return false;
	}


	/// <summary>
	/// Gets the player.
	/// </summary>
	/// <returns>The player.</returns>
	/// <param name="id">Identifier.</param>
	public  Player getPlayer(string id)
    {
		// Only seats whose GameObject is active in the hierarchy are matched, so a deactivated
		// seat is never returned; when nothing matches, the miss is logged and null is returned.
		for (int i = 0; i < onlinePlayers.Count; i++)
        {
            if (onlinePlayers[i].gameObject.activeInHierarchy && onlinePlayers[i].playerData == null)
            {
                LogHandller.LogError("Error found ");
            }
            if (onlinePlayers[i].gameObject.activeInHierarchy && onlinePlayers[i].playerData.id == id)
            {
                return onlinePlayers[i];
            }
        }
        LogHandller.LogError("player not found..");

        return null;
	}

	/// <summary>
	/// Gets the player array
	/// </summary>
	/// <returns>The player.</returns>
	public Player[] getPlayer()
	{
		// ToArray returns a new array, so callers can reorder it without changing onlinePlayers.
		return onlinePlayers.ToArray ();
	}

	/// <summary>
	/// Puts the coin.
	/// </summary>
	/// <param name="id">Idenfitier</param>
	/// <param name="number">Number.</param>
	/// <param name="chipIndex">Chip's Index   Red Green Yellow  Black</param>
	public void putCoin(string id,GameObject number,int chipIndex)
	{
		// The id must belong to an active seat, since getPlayer's result is used directly.
		getPlayer (id).OnPutCoin (number, chipIndex);
	}

    /// <summary>
    /// On player left game ... disconnect the player and remove it from the list
    /// </summary>
    /// <param name="socketResponse"></param>
    public void onUserLeft(string socketResponse)
    {
        // The body's userId is parsed as an integer and compared with the local USER_ID; a
        // non-numeric id throws.
        JsonData serverObj = JsonMapper.ToObject(socketResponse);
        int id = int.Parse(serverObj[0]["body"]["userId"].ToString());
        // When the local user leaves, the server's answer ends the leave-response timer and goes
        // back to MainMenu. The seat list is left as it is.
        if (id == GameManeger.SharedInstance.USER_ID)
        {
            if (InGameUiManager.instance != null)
            {
                InGameUiManager.instance.ToggleTimerForLeaveResponse(false, true);
            }
        }
        else
        {
            Player player = getPlayer("" + id);
            if (player != null)
            {
                player.TogglePlayerConnection(false);
                RemoveLeftPlayers(player.playerData.id);
            }

            // In PLAY_WITH_FRIENDS the match ends once at most one seat is neither left nor a bot,
            // as counted by GetRealPlayersInGame.
            if (GameState.Instance.CURRENT_STATE == GStates.PLAY_WITH_FRIENDS)
            {
                if (GetRealPlayersInGame() <= 1)
                {
                    InGameUiManager.instance.EndTournamnets_showMessage("Opponent has left" +" .... ", "onUserLeft  2 ");
                }
            }
        }


    }


    /// <summary>
    /// Removes only the first seat with that id from onlinePlayers but every details entry with it;
    /// the seat's GameObject stays in the scene and is simply no longer found by getPlayer.
    /// </summary>
    void RemoveLeftPlayers(string id)
	{
		
		for (int i = 0; i < onlinePlayers.Count; i++)
		{
				if (onlinePlayers [i].playerData.id == id)
				{
                    onlinePlayers.RemoveAt(i);
                    onlinePlayersDetails.RemoveAll(d => d.id == id);
                    LogHandller.LogError("removing player from list = " + id);
                    break;
				}

		}
	}


    /// <summary>
    /// Counts seat objects that are neither marked left nor bots. The loop length comes from
    /// GetOnlinePlayersParentTransform while children are read from GetPlayerParentTransform, so
    /// the second needs at least as many children as the first.
    /// </summary>
    int GetRealPlayersInGame()
    {
        int count = 0;
        var PlayerParent = InGameUiManager.instance.GetOnlinePlayersParentTransform();


        if(PlayerParent == null)
        {
            LogHandller.LogError("Null Reference Exception real players object is null");
            return 0;
        }
        if(InGameUiManager.instance == null)
        {
            LogHandller.LogError("Null Reference Exception found  ingameui manager is null ");
            return 0;
        }


        var UiPlayerParent = InGameUiManager.instance.GetPlayerParentTransform();
        for (int i = 0; i < PlayerParent.childCount; i++)
        {
            var player = UiPlayerParent.GetChild(i).gameObject.GetComponent<Player>();
            if (player != null)
            {
                if(!player.IsUserLeft() &&  !player.IsBotPlayer())
                {
                    count++;
                }

            }
        }
       return count;
    }


    /// <summary>
    /// Per-match reset: chips are cleared on every seat, the pawn returns to its start, and the
    /// details and retry count are cleared. Seats, download flags and previousMatchId survive
    /// unless isClearEverything is true; clearing previousMatchId lets the same match id start
    /// again.
    /// </summary>
    public void ResetData(bool isClearEverything = false)
    {
        for(int i=0;i< onlinePlayers.Count;i++)
        {
            if(onlinePlayers[i] != null)
            {
                onlinePlayers[i].ClearPlayerChips();
            }
        }
        IsLoadingOnlineScene = false;
        if(WheelController.Instance != null && WheelController.Instance.Pawn != null)
        {
            WheelController.Instance.Pawn.transform.position = WheelController.Instance.pawnInitialPos;
        }
        onlinePlayersDetails.Clear();
        retryCountForPlayersRecordDownload = 0;

        if (isClearEverything)
        {
            isDownloadingMissingPlayerData = isDownloadingUserData = false;
            onlinePlayers.Clear();
            previousMatchId = string.Empty;
        }
    }


    /// <summary>
    /// it removes the duplicate entries in playerDetails list ... 
    /// hint that the server is sending wrong data ... for multiple users ...
    /// </summary>
    /// <param name="list"></param>
    /// <returns></returns>
    List<PLayerDetails> RemoveDuplicateEntries(List<PLayerDetails> list)
    {
        // Removes an entry whenever another entry with the same id exists anywhere else, stepping
        // i back after each removal, so the last copy of each id survives. For [A, B, A] index 0
        // is removed, giving [B, A]. The list is changed in place and the same list is returned.
        for (var i = 0; i < list.Count; i++)
        {
            if (IsDuplicateEntry(list, list[i].id, i))
            {
                list.RemoveAt(i);
                i--;
            }
        }

        return list;
    }


    /// <summary>
    /// True when id occurs at any index other than index; each call scans the whole list, so
    /// deduplication is quadratic in its size.
    /// </summary>
    bool IsDuplicateEntry(List<PLayerDetails> list, string id, int index)
    {
        for (var i = 0; i < list.Count; i++)
        {
            if (list[i].id == id)
            {
                if (index != i)
                    return true;
            }
        }
        return false;
    }
    /// <summary>
    /// Returns false as soon as a seat has a positive id other than the local user's; ids of zero
    /// or below are not counted. For seat ids [7, -2] with USER_ID 7 the result is true. Every seat
    /// needs playerData with a numeric id, or int.Parse throws.
    /// </summary>
    public bool IsOtherPlayersAreOnlyBot()
    {
        for (int i=0;i<onlinePlayers.Count;i++)
        {
            int playerId = int.Parse(onlinePlayers[i].playerData.id);

            if(playerId >0)
            {
                if (playerId != GameManeger.SharedInstance.USER_ID)
                {
                    return false;
                }
            }

        }
        return true;
    }

    /// <summary>
    /// Late-joiner path: with fewer than five seats, ids in the body that have no downloaded record
    /// are fetched; with five seats the message is ignored. The coroutine starts even when no id is
    /// missing, so the seat refresh still runs.
    /// </summary>
    public void CheckForMissingPlayerProfile( string serverResponse)
    {
        LogHandller.Log("downloading userrecords server message = " + serverResponse);
        if (onlinePlayers.Count < 5)
        {
            JsonData serverObj = JsonMapper.ToObject(serverResponse);

            List<string> missingIds = new List<string>();

            for (int i = 0; i < serverObj[0]["body"].Count; i++)
            {
                var id = serverObj[0]["body"][i]["userId"].ToString();
                LogHandller.Log("checking for id " + id);
                if (!isDataDownloded(id))
                {
                    missingIds.Add(id);
                }
            }

            StartCoroutine(WaitAndDownloadMissingPlayerData(missingIds.ToArray()));
        }
    }

    /// <summary>
    /// Common end of both download coroutines. With true, seating goes through loadScene; with
    /// false, records without a seat become new seats while fewer than five exist.
    /// </summary>
    void OnDownloadCompleteMissingPlayersData(bool isStartMatch)
    {

        if (isStartMatch)
        {
            loadScene();
            return;
        }

        if (InGameUiManager.instance != null)
        {
            var PlayersParent = InGameUiManager.instance.GetPlayerParentTransform();

            onlinePlayersDetails = new List<PLayerDetails>(RemoveDuplicateEntries(onlinePlayersDetails));

            for (int i = 0; i < onlinePlayersDetails.Count; i++)
            {
                if (onlinePlayers.Count < 5)
                {
                    Player player = getPlayer(onlinePlayersDetails[i].id);
                    if (player == null)
                    {
                        // The new seat is child i of the player parent, where i is the record's
                        // index in the details list, not the next free child.
                        onlinePlayers.Add(PlayersParent.GetChild(i).gameObject.GetComponent<Player>());
                        onlinePlayers[onlinePlayers.Count - 1].gameObject.SetActive(true);
                        onlinePlayers[onlinePlayers.Count - 1].SetPlayerData(onlinePlayersDetails[i]);
                    }
                }
                else
                {
                    break;
                }
            }

        }
        else
        {
            // Without InGameUiManager the refresh is retried through WaitAndShowUserProfile after
            // two seconds, at most twice per ResetData, and never while the state is GStates.NONE.
            if (GameState.Instance.CURRENT_STATE != GStates.NONE)
            {
                if (retryCountForPlayersRecordDownload < 2)
                {

                    retryCountForPlayersRecordDownload++;
                    Invoke("WaitAndShowUserProfile", 2.0f);
                }
            }
        }

    }

    void WaitAndShowUserProfile()
    {
        OnDownloadCompleteMissingPlayersData(false);
    }
    /// <summary>
    /// Fetches records for late joiners one request at a time. Each id is checked before its
    /// request and again before adding, because the match download can add the same id while this
    /// coroutine is yielding.
    /// </summary>
    IEnumerator WaitAndDownloadMissingPlayerData(string[] userIds)
    {
        LogHandller.Log ("Enter in WaitAndDownloadRemainigPlayersData  total records to downlaod = " + userIds.Length);
        isDownloadingMissingPlayerData = true;
        yield return new WaitForEndOfFrame ();

        for (int i = 0; i < userIds.Length; i++) 
        {
            LogHandller.Log ("1 downlaoding records =  = " + userIds [i]);

            if (!isDataDownloded (userIds [i])) 
            {
                LogHandller.Log ("2 downloding records =  = " + userIds [i]);

                Dictionary<string, string> postHeader = new Dictionary<string, string> ();
                postHeader.Add ("Content-Type", "application/json");
                // The request body is a JSON object holding the id as a string, e.g.
                // {"userId":"40"}, sent with a JSON content-type header.
                var jsonStr = "{\"userId\":\"" + userIds [i] + "\"}";
                byte[] formData = System.Text.Encoding.UTF8.GetBytes (jsonStr);
                WWW www = new WWW (ServerSetting.Apply("https://www.game-server.example/roulette_virtual//MobileApi/Mobileapi/getUserDetailsByUserIdWithOutToken"), formData, postHeader);
                yield return www;

                string downloadedData = www.text;
                www.Dispose ();
                LogHandller.Log ("downloded data for missing id  " + userIds [i] + " downloadedData = " + downloadedData);

                if (!string.IsNullOrEmpty (downloadedData)) 
                {
                    JsonData idata = JsonMapper.ToObject (downloadedData);
                    // Only the message "success" is accepted; the record is read from
                    // resultObject[0], and chips must parse as a long.
                    if (idata ["message"].ToString () == "success") 
                    {
                        PLayerDetails data = new PLayerDetails ();
                        data.id = idata ["resultObject"] [0] ["id"].ToString ();
                        data.name = idata ["resultObject"] [0] ["username"].ToString ();
                        data.availableCoin = long.Parse (idata ["resultObject"] [0] ["chips"].ToString ());
                        // A picture is fetched only for other users whose account_type is 1; the
                        // local user and other account types keep a null profilePicture.
                        if (int.Parse (data.id) != GameManeger.SharedInstance.USER_ID
                            && int.Parse (idata ["resultObject"] [0] ["account_type"].ToString ()) == 1) {
                            string profilePictureDownloadUrl = "https://graph.facebook.com/" + idata ["resultObject"] [0] ["email"] + "/picture?type=large";
                            WWW wwwpic = new WWW (profilePictureDownloadUrl);
                            yield return wwwpic;
                            if (wwwpic.texture != null) {
                                // The texture takes the downloaded size, is filled by
                                // LoadImageIntoTexture and is wrapped in a sprite pivoted at its
                                // top-right corner (1, 1) with 100 pixels per unit.
                                Texture2D loaded_Img = new Texture2D (wwwpic.texture.width, wwwpic.texture.height, TextureFormat.DXT1, false);
                                wwwpic.LoadImageIntoTexture (loaded_Img);

                                Rect rec = new Rect (0, 0, loaded_Img.width, loaded_Img.height);
                                Sprite img = Sprite.Create (loaded_Img, rec, new Vector2 (1f, 1f), 100);
                                img.name = "facebook_profile";

                                data.profilePicture = img;
                                wwwpic.Dispose ();
                                wwwpic = null;
                            }
                        }
                        if (!isDataDownloded (userIds [i]))
                            onlinePlayersDetails.Add (data);
                    } 
                    else 
                    {
                        LogHandller.LogError ("Unable to download Player Data");
                    }
                }
                else
                {
                    // An empty response shows a maintenance message and that id is skipped without
                    // a retry.
                    if(InGameUiManager.instance != null)
                    { 
						InGameUiManager.instance.showMessage("Server is under maintenance or internet connection not available.", false);
					}
                }
            }
        }
        // If the match download is still running, finishing is left to it, since it waits for this
        // flag and then loads the scene.
        isDownloadingMissingPlayerData = false;

        if (!isDownloadingUserData)
        {
            OnDownloadCompleteMissingPlayersData(false);
        }
    }    
    /// <summary>
    /// Downloads the records for the ids read in StartMatch. After the loop it waits for any
    /// late-joiner download to end, so loadScene and SpawnPlayer see every record fetched by both
    /// coroutines.
    /// </summary>
    IEnumerator WaitAndDownloadOnlinePlayersData(string[] userIds)
	{
		LogHandller.Log ("Enter in WaitAndDownloadRemainigPlayersData  total records to downlaod = " + userIds.Length);
        isDownloadingUserData = true;
        yield return new WaitForEndOfFrame ();

		for (int i = 0; i < userIds.Length; i++) 
		{
			LogHandller.Log ("1 downlaoding records =  = " + userIds [i]);

			if (!isDataDownloded (userIds [i])) 
			{
				LogHandller.Log ("2 downloding records =  = " + userIds [i]);

				Dictionary<string, string> postHeader = new Dictionary<string, string> ();
				postHeader.Add ("Content-Type", "application/json");
				var jsonStr = "{\"userId\":\"" + userIds [i] + "\"}";
				byte[] formData = System.Text.Encoding.UTF8.GetBytes (jsonStr);
                WWW www = new WWW(ServerSetting.Apply("https://www.game-server.example/roulette_virtual//MobileApi/Mobileapi/getUserDetailsByUserIdWithOutToken"), formData, postHeader);
				yield return www;
                
				string downloadedData = www.text;
				www.Dispose ();
				LogHandller.Log ("downloded data for missing id  " + userIds [i] + " downloadedData = " + downloadedData);
				if (!string.IsNullOrEmpty (downloadedData)) 
				{
					JsonData idata = JsonMapper.ToObject (downloadedData);
					if (idata ["message"].ToString () == "success") 
					{
						PLayerDetails data = new PLayerDetails ();
						data.id = idata ["resultObject"] [0] ["id"].ToString ();
						data.name = idata ["resultObject"] [0] ["username"].ToString ();
						data.availableCoin = long.Parse (idata ["resultObject"] [0] ["chips"].ToString ());
						if (int.Parse (data.id) != GameManeger.SharedInstance.USER_ID
							&& int.Parse (idata ["resultObject"] [0] ["account_type"].ToString ()) == 1) {
							string profilePictureDownloadUrl = "https://graph.facebook.com/" + idata ["resultObject"] [0] ["email"] + "/picture?type=large";
							WWW wwwpic = new WWW (profilePictureDownloadUrl);
							yield return wwwpic;
                            if (wwwpic.texture != null) {
								Texture2D loaded_Img = new Texture2D (wwwpic.texture.width, wwwpic.texture.height, TextureFormat.DXT1, false);
								wwwpic.LoadImageIntoTexture (loaded_Img);

								Rect rec = new Rect (0, 0, loaded_Img.width, loaded_Img.height);
								Sprite img = Sprite.Create (loaded_Img, rec, new Vector2 (1f, 1f), 100);
								img.name = "facebook_profile";

								data.profilePicture = img;
								wwwpic.Dispose ();
								wwwpic = null;
							}
						}
						if (!isDataDownloded (userIds [i]))
							onlinePlayersDetails.Add (data);
					} 
					else 
					{
						LogHandller.LogError ("Unable to download Player Data");
					}
				}
				else
				{
					if(InGameUiManager.instance != null)
					{
						InGameUiManager.instance.showMessage("Server is under maintenance or internet connection not available.", false);
					}
				}
			}
		}
        isDownloadingUserData = false;
        if(isDownloadingMissingPlayerData)
        {
            yield return new WaitUntil(() => isDownloadingMissingPlayerData == false);
        }
        
        OnDownloadCompleteMissingPlayersData(true);
    }


    /// <summary>
    /// Counts seats, not downloaded records; leavers removed by RemoveLeftPlayers are no longer
    /// included.
    /// </summary>
    public int GetPlayerCount()
    {
        return onlinePlayers.Count;
    }

}
