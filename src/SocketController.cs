/*
 * Keeps a single BestHTTP Socket.IO connection for three game modes (online multiplayer, play with
 * friends and tournament) and routes server events to the game and player managers. Socket
 * callbacks never act on the game directly. Each one serializes its arguments to a JSON string and
 * appends a SocketResponse to serverResponse, and handleServerResponse drains that list one item
 * per repeating tick. Outgoing calls work the same way in reverse: they build a SocketRequest and
 * append it to serverRequest, and sendRequest emits one per tick. DoOpen must run first to create
 * the manager and start both loops, and ResetConnection stops the loops and empties both lists.
 */
using UnityEngine;
using System;
using System.Collections.Generic;
using BestHTTP.SocketIO;
using Newtonsoft.Json;
using BestHTTP.SocketIO.Events;
using BestHTTP;
using BestHTTP.JSON;


/// <summary>
/// Singleton component; Awake assigns instance with no check for an existing one, so the most
/// recently awakened copy is the one other code reaches.
/// </summary>
public class SocketController : MonoBehaviour
{
    /// <summary>
    /// When set, the next handleServerResponse tick clears it and closes the manager instead of
    /// handling a queued response.
    /// </summary>
    public bool IsDisconnect = false;
    public static SocketController instance;
    protected Socket socket;
    /// <summary>
    /// Inbound FIFO, appended by socket callbacks and consumed head-first by handleServerResponse,
    /// one entry per tick.
    /// </summary>
    List<SocketResponse> serverResponse = new List<SocketResponse>();
    /// <summary>
    /// Outbound FIFO, popped head-first by sendRequest; OnResponseTimeOver appends
    /// lastSocketRequest here again for a retry.
    /// </summary>
    List<SocketRequest> serverRequest = new List<SocketRequest>();
    /// <summary>
    /// Makes the join or create request go out only on the first CONNECT after a reset;
    /// ResetConnection sets it back to true.
    /// </summary>
    private bool isFirstTimeOpen = true;
    /// <summary>
    /// Becomes true in DoOpen; DISCONNECT and RE_CONNECT_ATTEMPT start a reconnect only while it is
    /// true, and OnApplicationQuit flushes requests only while it is true.
    /// </summary>
    private bool isMatchRunning;
    /// <summary>
    /// These ids are written by other code and copied into request payloads at the moment each
    /// request is built.
    /// </summary>
    public string MATCH_ID = string.Empty;
    public string ROOM_NO = string.Empty;
    public string ROOM_ID = string.Empty;
    public string NumOfRounds = string.Empty;
    public string TOURNAMENT_ID = string.Empty;
    private SocketManager manager;
    /// <summary>
    /// Picks the rematch variant of the winning-number request when a STATE_CHANGE arrives or
    /// RequestForWinningNumberIfDelayed runs; it is read when the call is scheduled, not when it
    /// fires.
    /// </summary>
    public bool CallforRematch = false;
    public int TempCountForRematchinTournamnets = 0;
    /// <summary>
    /// The request that OnResponseTimeOver resends; ToggleResponseWaitingTimer sets it and
    /// ResetConnection clears it to null.
    /// </summary>
    private SocketRequest lastSocketRequest = new SocketRequest();
    /// <summary>
    /// While true, handleServerResponse drops every event except NONE, ON_RECONNECTED and
    /// ON_MATCH_STATUS_FOUND; only ToggleWaitingForServerResponseBool and ResetConnection change
    /// it.
    /// </summary>
    private bool isGameWaitingForReconnectResponse = false;
    /// <summary>
    /// Holds an action requested through IsConnected; the next ordinary CONNECT runs it through
    /// IsActionsArePending in place of the first-time join.
    /// </summary>
    private PENDING_ACTION_TO_BE_CALL pendingActionToBeCall = PENDING_ACTION_TO_BE_CALL.NULL;
    /// <summary>
    /// Set by SendReconnectRequest; an ON_RECONNECTED response reaches OnlineGameManager only while
    /// this is true, and is cleared when it does.
    /// </summary>
    public bool isWaitingForReconnect = false;
    /// <summary>
    /// Set by RequestForMatchStatus; it gates ON_MATCH_STATUS_FOUND the same way
    /// isWaitingForReconnect gates reconnect responses.
    /// </summary>
    public bool isWaitingForStatus = false;
    public bool isWaitingForRematch = false;
    /// <summary>
    /// Set from DoOpen's argument; the first CONNECT afterwards clears it and sends a reconnect
    /// request instead of the mode's join request.
    /// </summary>
    public bool isReconnecting = false;
    private void Awake()
    {
        instance = this;
    }

    /// <summary>
    /// Public entry for closing the connection. Neither this nor OnDestroy nulls the manager or
    /// stops the repeating loops.
    /// </summary>
    public void Destroy()
    {
        DoClose();
    }

    void OnDestroy()
    {
        DoClose();
    }

    public void CheckSocketState()
    {
        if (socket == null)
        {
            return;
        }
    }

    /// <summary>
    /// Two paths. A fresh open wipes all state through ResetConnection and starts the send and
    /// receive loops. A reconnect (true) keeps both queues and the running loops, but cancels the
    /// resend timer, drops any pending action and replaces the old manager.
    /// </summary>
    public void DoOpen(bool isReconnectingToServer = false)
    {
        isReconnecting = isReconnectingToServer;
        if (!isReconnectingToServer)
        {
            ResetConnection();
        }
        else
        {
            ToggleResponseWaitingTimer(false);
            pendingActionToBeCall = PENDING_ACTION_TO_BE_CALL.NULL;
            // On the reconnect path this needs a manager from an earlier DoOpen; the old one is
            // closed before a new one is built so that two connections never deliver into the same
            // queues.
            manager.Close();
            manager = null;
        }
        SocketOptions options = new SocketOptions();
        // A value of 0 selects the first server endpoint and any other value selects the second;
        // the choice is made once per open.
        if (GameManeger.SharedInstance.SelectNumber_SigleZeroDubbleZerotable == 0)
        {
            manager = new SocketManager(new Uri(ServerSetting.Apply("https://www.game-server-one.example:3001/socket.io/")), options);
        }
        else
        {
            manager = new SocketManager(new Uri(ServerSetting.Apply("https://www.game-server-two.example:3001/socket.io/")), options);
        }

        // Lifecycle events are wired for every mode. The mode-specific names below map onto the
        // same handlers, so handleServerResponse sees one Socket_Events value whatever the mode.
        manager.Socket.On(SocketIOEventTypes.Connect, OnServerConnect);
        manager.Socket.On(SocketIOEventTypes.Disconnect, OnServerDisconnect);
        manager.Socket.On(SocketIOEventTypes.Error, OnError);
        manager.Socket.On("reconnect", OnReconnect);
        manager.Socket.On("reconnecting", OnReconnecting);
        manager.Socket.On("reconnect_attempt", OnReconnectAttempt);
        manager.Socket.On("reconnect_failed", OnReconnectFailed);
        // Only the current mode's event names are subscribed, so GameState must already hold the
        // target mode before DoOpen runs; a mode change needs a fresh DoOpen.
        if (GameState.Instance.CURRENT_STATE == GStates.ONLINE_MULTIPLAYER)
        {
            manager.Socket.On("online-statechange", onStateChange);
            manager.Socket.On("genrateMatch", onMatchStart);
            manager.Socket.On("Waiting_For_Players", waitingForOpponent);
            manager.Socket.On("Waiting_For_Rematch_Players", waitingForOpponent);
            manager.Socket.On("temp-bet-success", onChipsAdded);
            manager.Socket.On("online-meta-data-success", onBetSubmited);
            manager.Socket.On("online-bots-chips-success", onBotsChipsAdded);
            manager.Socket.On("get-online-output-success", onWinningNumberGet);
            manager.Socket.On("online-rematch-meta-data-success", onBetSubmited);
            manager.Socket.On("online-rematch-bots-chips-success", onBotsChipsAdded);
            manager.Socket.On("get-online-rematch-output-success", onWinningNumberGet);
            manager.Socket.On("get-online-match-status-success", OnStatusFound);
            manager.Socket.On("reconnect-online-player-success", OnReconnected);
            manager.Socket.On("left-user", onUserLeft);

        }
        else if (GameState.Instance.CURRENT_STATE == GStates.PLAY_WITH_FRIENDS)
        {
            manager.Socket.On("view-room", onRoomFound);
            manager.Socket.On("play-with-friends", onStateChange);
            manager.Socket.On("getmatchId", onMatchStart);
            manager.Socket.On("Waiting_For_Rematch_PWF_Players", waitingForOpponent);
            manager.Socket.On("temp-pwf-bet-success", onChipsAdded);
            manager.Socket.On("get-pwf-output-success", onWinningNumberGet);
            manager.Socket.On("get-pwf-rematch-output-success", onWinningNumberGet);
            manager.Socket.On("get-pwf-match-status-success", OnStatusFound);
            // All play-with-friends join outcomes arrive on this one event and are told apart by
            // text in OnPlayWithFriendOppoentFound.
            manager.Socket.On("Waiting_For_Play_with_friends", OnPlayWithFriendOppoentFound);
            manager.Socket.On("left-play-with-friends", onUserLeft);
            manager.Socket.On("reconnect-pwf-player-success", OnReconnected);
            manager.Socket.On("getmatchId", GetMatchId);


        }
        else if (GameState.Instance.CURRENT_STATE == GStates.TOURNAMENT)
        {
            manager.Socket.On("Waiting_For_Tournament_Players", waitingForOpponent);
            manager.Socket.On("Waiting_For_Tournament_Rematch_Players", waitingForOpponent);
            manager.Socket.On("getTournamentMatchId", onMatchStart);
            manager.Socket.On("tournament-statechange", onStateChange);
            manager.Socket.On("temp-tournament-bet-success", onChipsAdded);
            manager.Socket.On("tournament-meta-data-success", onBetSubmited);
            manager.Socket.On("tournament-bots-chips-success", onBotsChipsAdded);
            manager.Socket.On("get-tournament-output-success", onWinningNumberGet);
            manager.Socket.On("tournament-rematch-meta-data-success", onBetSubmited);
            manager.Socket.On("tournament-rematch-bots-chips-success", onBotsChipsAdded);
            manager.Socket.On("get-tournament-rematch-output-success", onWinningNumberGet);
            manager.Socket.On("get-tournament-match-status-success", OnStatusFound);
            manager.Socket.On("left-tournament-user", onUserLeft);
            manager.Socket.On("reconnect-tournament-player-success", OnReconnected);
            manager.Socket.On("get-tournament-winner-history", OnEndTournamnets);

        }
        manager.Open();
        // The loops are scheduled only on a fresh open. On a reconnect they are still running, and
        // a second InvokeRepeating would add another schedule and double the rate. Responses are
        // drained from 0.2 s every 0.15 s and requests sent from 0.1 s every 0.1 s, which is at
        // most about 6.7 responses and 10 requests per second.
        if (!isReconnectingToServer)
        {
            InvokeRepeating("handleServerResponse", 0.2f, 0.15f);
            InvokeRepeating("sendRequest", 0.1f, 0.1f);
        }
        // Set after Open so that disconnect events from this connection lead to a reconnect.
        isMatchRunning = true;
    }

    /// <summary>
    /// Leaves the manager reference in place, so later calls that use manager still reach the
    /// closed instance.
    /// </summary>
    void DoClose()
    {
        if (manager != null)
            manager.Close();
    }
    /// <summary>
    /// Handles at most one queued response per tick, and only as invoked by the loop DoOpen starts.
    /// </summary>
    void handleServerResponse()
    {
        // Checked before dequeuing, so a waiting response stays in the list until a later tick.
        if (IsDisconnect)
        {
            IsDisconnect = false;
            manager.Close();
            return;
        }
        if (serverResponse.Count > 0)
        {
            // The entry is removed before it is handled, so a handler that throws does not get the
            // same response again.
            SocketResponse response = serverResponse[0];
            serverResponse.RemoveAt(0);

            #region Handle If isGameWaitingForReconnectResponse
            // Responses dropped here are already removed from the queue and are lost, not
            // deferred.
            if (isGameWaitingForReconnectResponse)
            {
                // The empty branch lets these three events fall through to the switch below.
                if (response.socketEvent == Socket_Events.NONE ||
                    response.socketEvent == Socket_Events.ON_RECONNECTED ||
                    response.socketEvent == Socket_Events.ON_MATCH_STATUS_FOUND)
                {

                }
                else
                {
                    LogHandller.LogError("Ignoring Server Message = Event = " + response.socketEvent + "   Message = " + response.data);
                    return;
                }
            }
            #endregion
            switch (response.socketEvent)
            {
                case Socket_Events.CHIPS_ADDED:
                    OnlineGameManager.instance.showChipsAnimations(response.data);
                    break;

                case Socket_Events.BOT_CHIPS_ADDED:
                    OnlineGameManager.instance.ShowBotChipsAnimation(response.data);
                    break;

                // CONNECT resolves in order: a reconnect in progress sends the reconnect request;
                // otherwise a pending action runs; otherwise the first connect after a reset sends
                // the mode's join request. Later connects with no pending action do nothing.
                case Socket_Events.CONNECT:
                    if (isReconnecting)
                    {
                        isReconnecting = false;
                        SendReconnectRequest();
                    }
                    else
                    {
                        // Called for its side effect: when it returns true it has already run the
                        // pending action.
                        if (IsActionsArePending())
                        {

                        }
                        else
                        {
                            if (isFirstTimeOpen)
                            {
                                isFirstTimeOpen = false;
                                if (GameState.Instance.CURRENT_STATE == GStates.ONLINE_MULTIPLAYER)
                                {
                                    sendJoiningRequest();
                                }
                                else if (GameState.Instance.CURRENT_STATE == GStates.PLAY_WITH_FRIENDS)
                                {
                                    // With the join-room panel active the player joins an existing
                                    // room by ROOM_ID; otherwise a new room is created.
                                    if (!MainMenuController.Instance.JoinRoomPWF_Pannal.activeInHierarchy)
                                    {
                                        sendRoomRequest();
                                    }
                                    else
                                    {
                                        sendJoinRoomRequestForPlayWithFriend(ROOM_ID);
                                    }

                                }
                                else
                                {
                                    // Any mode other than the first two is treated as a
                                    // tournament, and the join is sent only when a tournament id
                                    // is set.
                                    if (OnlineGameManager.instance.TournamentData.id != null)
                                    {
                                        sendJoinRoomRequestForTournamnet(OnlineGameManager.instance.TournamentData.id);
                                    }

                                }
                            }

                        }

                    }
                    break;

                case Socket_Events.MATCH_START:
                    // Cancels the 20-second resend of the join request; the 21-second WaitAndWatch
                    // check stays scheduled.
                    ToggleResponseWaitingTimer(false);
                    OnlinePlayersManager.instance.StartMatch(response.data);
                    break;

                case Socket_Events.BET_SUBMITED:
                    OnlineGameManager.instance.onBetSubmit(response.data);
                    break;

                case Socket_Events.WAITING_FOR_OPPONENT:
                    OnlinePlayersManager.instance.OnWaitingForOpponentResposeFound();
                    break;

                case Socket_Events.USER_LEFT:
                    OnlinePlayersManager.instance.onUserLeft(response.data);
                    break;

                // Each state change schedules one winning-number request 12 seconds later, chosen
                // by mode and CallforRematch. Invoke works by method name, so renaming any of
                // those senders silently stops the call.
                case Socket_Events.STATE_CHANGE:
                    OnlineGameManager.instance.onStateChange(response.data);
                    if (GameState.Instance.CURRENT_STATE == GStates.ONLINE_MULTIPLAYER)
                    {
                        if (!CallforRematch)
                        {
                            Invoke("sendRequestForWinningNumber_Online", 12f);
                        }
                        else
                        {
                            Invoke("sendRequestForWinningNumber_Online_rematch", 12f);
                        }

                    }
                    else if (GameState.Instance.CURRENT_STATE == GStates.PLAY_WITH_FRIENDS)
                    {
                        if (!CallforRematch)
                        {
                            Invoke("sendRequestForWinningNumber_Pwf", 12f);
                        }
                        else
                        {
                            Invoke("sendRequestForWinningNumber_Pwf_rematch", 12f);
                        }
                    }
                    else
                    {
                        if (!CallforRematch)
                        {
                            Invoke("sendRequestForWinningNumber_Tournamnets", 12f);
                        }
                        else
                        {
                            Invoke("sendRequestForWinningNumber_Tournamnets_rematch", 12f);
                        }

                    }
                    break;
                case Socket_Events.VIEW_ROOM:
                    OnlineGameManager.instance.getRoomIdForPlaywithFriend(response.data);
                    break;

                case Socket_Events.GET_WINNING_NUMBER:
                    OnlineGameManager.instance.onWinningNumberFound(response.data);
                    break;

                // Nothing is done for this event.
                case Socket_Events.ENTER_IN_TOURNAMNET:
                    break;
                case Socket_Events.DISCONNECT:
                    LogHandller.Log("Disconnected ...  ");
                    // Only a running match leads to a reconnect; after ResetConnection a
                    // disconnect is logged and ignored.
                    if (isMatchRunning)
                    {
                        CheckSocketConnectionAndReconnect();
                    }
                    break;
                case Socket_Events.RE_CONNECT_ATTEMPT:
                    LogHandller.Log("RE_CONNECT_ATTEMPT ...  ");
                    if (isMatchRunning)
                    {
                        CheckSocketConnectionAndReconnect();
                    }
                    break;
                case Socket_Events.ON_RECONNECTED:
                    // Responses that arrive without a prior SendReconnectRequest are logged and
                    // dropped.
                    if (isWaitingForReconnect)
                    {
                        isWaitingForReconnect = false;
                        OnlineGameManager.instance.OnReconnected(response.data);
                    }
                    else
                    {
                        LogHandller.LogError("Reconnect Response Found but request was not sent ..... ");
                    }
                    break;
                case Socket_Events.END_TOURNAMNETS:
                    OnlinePlayersManager.instance.ShowTournamnets_Summary(response.data);
                    LogHandller.LogError("END_TOURNAMNETS..... ");
                    break;
                case Socket_Events.ON_MATCH_STATUS_FOUND:
                    // Dropped unless RequestForMatchStatus is outstanding, so stray status pushes
                    // do not change game state.
                    if (isWaitingForStatus)
                    {
                        isWaitingForStatus = false;
                        OnlineGameManager.instance.OnMatchStatusFound(response.data);

                    }
                    else
                    {
                        LogHandller.LogError("Mach Status Response Found but request was not sent ..... ");
                    }
                    break;
                case Socket_Events.ROOM_CODE_NOT_FOUND:
                    OnlineGameManager.instance.OnEntredRoomCodeNotFound();
                    break;
                case Socket_Events.ROOM_FULL:

                    OnlineGameManager.instance.OnRoomFullResponseFound();
                    break;
                case Socket_Events.NEW_PLAYER_ENTER_IN_ROOM:
                    // OnlinePlayersManager.instance is checked here; the other branches assume
                    // their manager instances exist.
                    if (OnlinePlayersManager.instance != null)
                    {
                        OnlinePlayersManager.instance.CheckForMissingPlayerProfile(response.data);
                    }
                    else
                    {
                        LogHandller.LogError("Null Reference Exception found .... ");
                    }
                    break;
                case Socket_Events.LODING_NEW_MATCH:
                    OnlineGameManager.instance.PlayerEnterWhileLoadingMatch();
                    break;
                default:
                    break;
            }
        }
    }

    /// <summary>
    /// Sends at most one request per tick. The plain-string payload wins over the JSON payload, so
    /// every queued request must carry exactly one of them; a request with neither is never removed
    /// and holds the queue.
    /// </summary>
    void sendRequest()
    {
        if (serverRequest.Count > 0)
        {
            SocketRequest request = serverRequest[0];
            string plainData = null;
            string emitEvent = string.Empty;
            object data = null;
            if (serverRequest[0].plainDataToBeSend != null)
            {
                plainData = serverRequest[0].plainDataToBeSend;
                emitEvent = serverRequest[0].emitEvent;
                // Removed before Emit so that an exception from Emit does not resend the same
                // request on the next tick.
                serverRequest.RemoveAt(0);
                manager.Socket.Emit(emitEvent, plainData);
                LogHandller.Log("sending Plain request " + request.requestDataStructure + "  event = " + emitEvent);

            }
            else if (serverRequest[0].jsonDataToBeSend != null)
            {
                data = serverRequest[0].jsonDataToBeSend;
                emitEvent = serverRequest[0].emitEvent;
                serverRequest.RemoveAt(0);
                manager.Socket.Emit(emitEvent, data);
                LogHandller.Log("sending Json request " + "emitEvent   ==" + emitEvent + "  Time = " + DateTime.Now);
            }
        }
    }

    /// <summary>
    /// The shared callback pattern: the whole args array is serialized, so data is a JSON array
    /// string such as [{"key":1}] and every consumer must parse an array, not a single object.
    /// </summary>
    void waitingForOpponent(Socket socket, Packet packert, params object[] args)
    {
        string jsonData = JsonConvert.SerializeObject(args);
        LogHandller.Log("waitingForOpponent = " + jsonData + "  Time = " + DateTime.Now);
        SocketResponse response = new SocketResponse();
        response.socketEvent = Socket_Events.WAITING_FOR_OPPONENT;
        response.data = jsonData;
        serverResponse.Add(response);
    }

    void onMatchStart(Socket socket, Packet packert, params object[] args)
    {
        string jsonData = JsonConvert.SerializeObject(args);
        LogHandller.Log("OnMatchStart = " + jsonData + "  Time = " + DateTime.Now);
        SocketResponse response = new SocketResponse();
        response.socketEvent = Socket_Events.MATCH_START;
        response.data = jsonData;
        serverResponse.Add(response);
    }

    void onStateChange(Socket socket, Packet packert, params object[] args)
    {
        string jsonData = JsonConvert.SerializeObject(args);
        LogHandller.Log("onStateChange = " + jsonData + "  Time = " + DateTime.Now);
        SocketResponse response = new SocketResponse();
        response.socketEvent = Socket_Events.STATE_CHANGE;
        response.data = jsonData;
        serverResponse.Add(response);
    }
    void onUserLeft(Socket socket, Packet packert, params object[] args)
    {
        string jsonData = JsonConvert.SerializeObject(args);
        LogHandller.Log("onUserLeft = " + jsonData + "  Time = " + DateTime.Now);
        SocketResponse response = new SocketResponse();
        response.socketEvent = Socket_Events.USER_LEFT;
        response.data = jsonData;
        serverResponse.Add(response);
    }
    void onRoomFound(Socket socket, Packet packert, params object[] args)
    {
        string jsonData = JsonConvert.SerializeObject(args);
        LogHandller.Log("onRoomFound = " + jsonData + "  Time = " + DateTime.Now);
        SocketResponse response = new SocketResponse();
        response.socketEvent = Socket_Events.VIEW_ROOM;
        response.data = jsonData;
        serverResponse.Add(response);
    }

    /// <summary>
    /// Sorts the single play-with-friends event by substrings of the serialized text. The checks
    /// run in order and the first match wins; any payload without the three phrases counts as a new
    /// player joining the room.
    /// </summary>
    void OnPlayWithFriendOppoentFound(Socket socket, Packet packert, params object[] args)
    {

        string jsonData = JsonConvert.SerializeObject(args);
        LogHandller.Log("OnPlayWithFriendOppoentFound = " + jsonData + "  Time = " + DateTime.Now);
        if (jsonData.Contains("Please enter correct roomId"))
        {
            SocketResponse response = new SocketResponse();
            response.socketEvent = Socket_Events.ROOM_CODE_NOT_FOUND;
            response.data = jsonData;
            serverResponse.Add(response);
        }
        else if (jsonData.Contains("Room is full"))
        {
            SocketResponse response = new SocketResponse();
            response.socketEvent = Socket_Events.ROOM_FULL;
            response.data = jsonData;
            serverResponse.Add(response);
        }
        else if (jsonData.Contains("Match is Over"))
        {
            SocketResponse response = new SocketResponse();
            response.socketEvent = Socket_Events.LODING_NEW_MATCH;
            response.data = jsonData;
            serverResponse.Add(response);
        }
        else
        {
            SocketResponse response = new SocketResponse();
            response.socketEvent = Socket_Events.NEW_PLAYER_ENTER_IN_ROOM;
            response.data = jsonData;
            serverResponse.Add(response);
        }
    }

    /// <summary>
    /// Wraps args as ENTER_IN_TOURNAMNET, which handleServerResponse accepts without acting on it.
    /// </summary>
    void EnterInTournamnets(Socket socket, Packet packert, params object[] args)
    {
        string jsonData = JsonConvert.SerializeObject(args);
        LogHandller.Log("EnterInTournamnets = " + jsonData + "  Time = " + DateTime.Now);
        SocketResponse response = new SocketResponse();
        response.socketEvent = Socket_Events.ENTER_IN_TOURNAMNET;
        response.data = jsonData;
        serverResponse.Add(response);
    }
    void onBetSubmited(Socket socket, Packet packert, params object[] args)
    {

        string jsonData = JsonConvert.SerializeObject(args);
        LogHandller.Log("onBetSubmited = " + jsonData + "  Time = " + DateTime.Now);
        SocketResponse response = new SocketResponse();
        response.socketEvent = Socket_Events.BET_SUBMITED;
        response.data = jsonData;
        serverResponse.Add(response);

    }
    void onChipsAdded(Socket socket, Packet packert, params object[] args)
    {
        string jsonData = JsonConvert.SerializeObject(args);
        LogHandller.Log("onChipsAdded = " + jsonData + "  Time = " + DateTime.Now);
        SocketResponse response = new SocketResponse();
        response.socketEvent = Socket_Events.CHIPS_ADDED;
        response.data = jsonData;
        serverResponse.Add(response);

    }
    void onBotsChipsAdded(Socket socket, Packet packert, params object[] args)
    {
        string jsonData = JsonConvert.SerializeObject(args);
        LogHandller.Log("onBotsChipsAdded = " + jsonData + "  Time = " + DateTime.Now);
        SocketResponse response = new SocketResponse();
        response.socketEvent = Socket_Events.BOT_CHIPS_ADDED;
        response.data = jsonData;
        serverResponse.Add(response);
    }

    void onWinningNumberGet(Socket socket, Packet packert, params object[] args)
    {
        string jsonData = JsonConvert.SerializeObject(args);
        LogHandller.LogError("onWinningNumberGet = " + jsonData + "  Time = " + DateTime.Now);
        SocketResponse response = new SocketResponse();
        response.socketEvent = Socket_Events.GET_WINNING_NUMBER;
        response.data = jsonData;
        serverResponse.Add(response);
    }





    #region Event Handlers

    /// <summary>
    /// Connect carries no payload, so data stays at its default; the CONNECT branch reads only
    /// flags.
    /// </summary>
    void OnServerConnect(Socket socket, Packet packet, params object[] args)
    {
        LogHandller.Log("Enter in OnServerConnect");
        SocketResponse response = new SocketResponse();
        response.socketEvent = Socket_Events.CONNECT;
        serverResponse.Add(response);
    }

    void OnServerDisconnect(Socket socket, Packet packet, params object[] args)
    {
        LogHandller.Log("Enter in OnServerDisconnect");
        SocketResponse response = new SocketResponse();
        response.socketEvent = Socket_Events.DISCONNECT;
        serverResponse.Add(response);
    }

    /// <summary>
    /// Reads only the error code from the first argument and logs a category; no response is
    /// queued, so errors never reach the game flow.
    /// </summary>
    void OnError(Socket socket, Packet packet, params object[] args)
    {
        Error error = args[0] as Error;
        switch (error.Code)
        {
            case SocketIOErrors.User:
                LogHandller.LogWarning("Exception in an event handler!");
                break;
            case SocketIOErrors.Internal:
                LogHandller.LogWarning("Internal error!");
                break;
            default:
                LogHandller.LogWarning("server error!");
                break;
        }
    }



    /// <summary>
    /// Only logs; none of these three handlers queue a response.
    /// </summary>
    void OnReconnect(Socket socket, Packet packet, params object[] args)
    {
        LogHandller.Log("Reconnected");

    }

    void OnReconnecting(Socket socket, Packet packet, params object[] args)
    {
        LogHandller.Log("Reconnecting");
    }

    /// <summary>
    /// Queued so that handleServerResponse can run CheckSocketConnectionAndReconnect while a match
    /// is running.
    /// </summary>
    void OnReconnectAttempt(Socket socket, Packet packet, params object[] args)
    {
        LogHandller.Log("ReconnectAttempt");
        SocketResponse response = new SocketResponse();
        response.socketEvent = Socket_Events.RE_CONNECT_ATTEMPT;
        response.data = "Reconnect Attempt";
        serverResponse.Add(response);
    }

    void OnReconnectFailed(Socket socket, Packet packet, params object[] args)
    {
        LogHandller.Log("ReconnectFailed");
    }

    #endregion
    /// <summary>
    /// Sends the user id as a plain string and arms the response timer with this request, so it is
    /// queued again if nothing cancels the timer within 20 seconds.
    /// </summary>
    public void sendJoiningRequest()
    {
        SocketRequest request = new SocketRequest();
        request.plainDataToBeSend = (GameManeger.SharedInstance.USER_ID.ToString());
        request.jsonDataToBeSend = null;
        request.emitEvent = "join-game";
        request.requestDataStructure = (request.plainDataToBeSend);
        serverRequest.Add(request);
        ToggleResponseWaitingTimer(true, request);
    }
    /// <summary>
    /// Unlike the join requests, this does not arm the response timer, so a lost create-room
    /// request is not retried.
    /// </summary>
    public void sendRoomRequest()
    {
        SocketRequest request = new SocketRequest();
        request.plainDataToBeSend = (GameManeger.SharedInstance.USER_ID.ToString());
        request.jsonDataToBeSend = null;
        request.emitEvent = "create-room";
        request.requestDataStructure = (request.plainDataToBeSend);
        serverRequest.Add(request);
        LogHandller.Log("sendRoomRequest call ");
    }
    /// <summary>
    /// The payload is serialized with Newtonsoft and decoded by BestHTTP's Json.Decode into a plain
    /// object graph for Emit; requestDataStructure keeps the JSON string for logging.
    /// </summary>
    public void sendJoinRoomRequestForPlayWithFriend(string roomId)
    {
        string tempJson = JsonConvert.SerializeObject(new JoinRoomForPlaywithFriend
        {
            userId = GameManeger.SharedInstance.USER_ID.ToString(),
            roomId = roomId
        });
        object data = Json.Decode(tempJson);
        SocketRequest request = new SocketRequest();
        request.emitEvent = "join-room";
        request.plainDataToBeSend = null;
        request.jsonDataToBeSend = (data);
        request.requestDataStructure = (tempJson);
        serverRequest.Add(request);
        ToggleResponseWaitingTimer(true, request);
        LogHandller.Log("joinRoomRequest call = " + tempJson);
    }
    public void sendJoinRoomRequestForTournamnet(string Tournamnetsid)
    {
        string tempJson = JsonConvert.SerializeObject(new JoinForTournaments
        {
            userId = GameManeger.SharedInstance.USER_ID.ToString(),
            tournamentId = Tournamnetsid
        });
        object data = Json.Decode(tempJson);
        SocketRequest request = new SocketRequest();
        request.emitEvent = "join-tournament";
        request.plainDataToBeSend = null;
        request.jsonDataToBeSend = (data);
        request.requestDataStructure = (tempJson);
        serverRequest.Add(request);
        ToggleResponseWaitingTimer(true, request);
        LogHandller.Log("join-tournament call ");
    }

    /// <summary>
    /// Concatenating with string.Empty makes a null MATCH_ID serialize as "" instead of null. The
    /// three chip senders differ only in their event name.
    /// </summary>
    public void sendChips(BetsData[] bets)
    {
        string tempJson = JsonConvert.SerializeObject(new ChipsData
        {
            matchId = string.Empty + MATCH_ID,
            from = GameManeger.SharedInstance.USER_ID.ToString(),
            Bets = bets
        });
        object data = Json.Decode(tempJson);
        SocketRequest request = new SocketRequest();
        request.emitEvent = "temp-bet";
        request.plainDataToBeSend = null;
        request.jsonDataToBeSend = (data);
        request.requestDataStructure = (tempJson);
        serverRequest.Add(request);
        LogHandller.Log("Sending local chips  = " + tempJson);
    }

    public void sendChips_PWF(BetsData[] bets)
    {
        string tempJson = JsonConvert.SerializeObject(new ChipsData
        {
            matchId = string.Empty + MATCH_ID,
            from = GameManeger.SharedInstance.USER_ID.ToString(),
            Bets = bets
        });
        object data = Json.Decode(tempJson);
        SocketRequest request = new SocketRequest();
        request.emitEvent = "temp-pwf-bet";
        request.plainDataToBeSend = null;
        request.jsonDataToBeSend = (data);
        request.requestDataStructure = (tempJson);
        serverRequest.Add(request);
        LogHandller.Log("Sending local chips  = " + tempJson);
    }
    public void sendChips_Tournaments(BetsData[] bets)
    {
        string tempJson = JsonConvert.SerializeObject(new ChipsData
        {
            matchId = string.Empty + MATCH_ID,
            from = GameManeger.SharedInstance.USER_ID.ToString(),
            Bets = bets
        });
        object data = Json.Decode(tempJson);
        SocketRequest request = new SocketRequest();
        request.emitEvent = "temp-tournament-bet";
        request.plainDataToBeSend = null;
        request.jsonDataToBeSend = (data);
        request.requestDataStructure = (tempJson);
        serverRequest.Add(request);
        LogHandller.Log("Sending local chips  = " + tempJson);
    }

    /// <summary>
    /// Carries the session token as auth along with a copy of the caller's bet list.
    /// </summary>
    public void submitBet(List<SubmitBetBetsData> bets)
    {
        string tempJson = JsonConvert.SerializeObject(new SubmitBetRequst
        {
            matchId = string.Empty + MATCH_ID,
            auth = GameManeger.SharedInstance.Token,
            bets = new List<SubmitBetBetsData>(bets)
        });
        object data = Json.Decode(tempJson);
        SocketRequest request = new SocketRequest();
        request.emitEvent = "submit-bet";
        request.plainDataToBeSend = null;
        request.jsonDataToBeSend = (data);
        request.requestDataStructure = (tempJson);
        serverRequest.Add(request);
        LogHandller.LogError("Sending final bets = " + JsonConvert.SerializeObject(bets) + "  Time = " + DateTime.Now);
    }

    /// <summary>
    /// All six winning-number senders build the same matchId and auth payload and differ only in
    /// event name; they are reached through Invoke by name from the STATE_CHANGE case and from
    /// RequestForWinningNumberIfDelayed.
    /// </summary>
    public void sendRequestForWinningNumber_Pwf()
    {
        string tempJson = JsonConvert.SerializeObject(new GetWinningNumberRequest
        {
            matchId = MATCH_ID,
            auth = GameManeger.SharedInstance.Token
        });
        object data = Json.Decode(tempJson);
        SocketRequest request = new SocketRequest();
        request.emitEvent = "get-pwf-output";
        request.plainDataToBeSend = null;
        request.jsonDataToBeSend = (data);
        request.requestDataStructure = (tempJson);
        serverRequest.Add(request);
    }
    public void sendRequestForWinningNumber_Pwf_rematch()
    {
        string tempJson = JsonConvert.SerializeObject(new GetWinningNumberRequest
        {
            matchId = MATCH_ID,
            auth = GameManeger.SharedInstance.Token
        });
        object data = Json.Decode(tempJson);
        SocketRequest request = new SocketRequest();
        request.emitEvent = "get-pwf-rematch-output";
        request.plainDataToBeSend = null;
        request.jsonDataToBeSend = (data);
        request.requestDataStructure = (tempJson);
        serverRequest.Add(request);
    }

    public void sendRequestForWinningNumber_Online()
    {
        string tempJson = JsonConvert.SerializeObject(new GetWinningNumberRequest
        {
            matchId = MATCH_ID,
            auth = GameManeger.SharedInstance.Token
        });
        object data = Json.Decode(tempJson);
        SocketRequest request = new SocketRequest();
        request.emitEvent = "get-online-output";
        request.plainDataToBeSend = null;
        request.jsonDataToBeSend = (data);
        request.requestDataStructure = (tempJson);
        serverRequest.Add(request);
    }
    public void sendRequestForWinningNumber_Online_rematch()
    {
        string tempJson = JsonConvert.SerializeObject(new GetWinningNumberRequest
        {
            matchId = MATCH_ID,
            auth = GameManeger.SharedInstance.Token
        });
        object data = Json.Decode(tempJson);
        SocketRequest request = new SocketRequest();
        request.emitEvent = "get-online-rematch-output";
        request.plainDataToBeSend = null;
        request.jsonDataToBeSend = (data);
        request.requestDataStructure = (tempJson);
        serverRequest.Add(request);
    }

    public void sendRequestForWinningNumber_Tournamnets()
    {
        string tempJson = JsonConvert.SerializeObject(new GetWinningNumberRequest
        {
            matchId = MATCH_ID,
            auth = GameManeger.SharedInstance.Token
        });
        object data = Json.Decode(tempJson);
        SocketRequest request = new SocketRequest();
        request.emitEvent = "get-tournament-output";
        request.plainDataToBeSend = null;
        request.jsonDataToBeSend = (data);
        request.requestDataStructure = (tempJson);
        serverRequest.Add(request);
    }
    public void sendRequestForWinningNumber_Tournamnets_rematch()
    {
        string tempJson = JsonConvert.SerializeObject(new GetWinningNumberRequest
        {
            matchId = MATCH_ID,
            auth = GameManeger.SharedInstance.Token
        });
        object data = Json.Decode(tempJson);
        SocketRequest request = new SocketRequest();
        request.emitEvent = "get-tournament-rematch-output";
        request.plainDataToBeSend = null;
        request.jsonDataToBeSend = (data);
        request.requestDataStructure = (tempJson);
        serverRequest.Add(request);
    }


    #region Rematch_Request
    /// <summary>
    /// The rematch requests are queued without the response timer; each mode's payload has a
    /// different shape (tournament, room id, or room number with user).
    /// </summary>
    public void sendReMatchRequest_Tournament()
    {
        string tempJson = JsonConvert.SerializeObject(new Rematch_Match_Tournamnert
        {
            userId = (GameManeger.SharedInstance.USER_ID.ToString()),
            matchId = (MATCH_ID),
            tournamentId = (TOURNAMENT_ID),
        });
        object data = Json.Decode(tempJson);
        SocketRequest request = new SocketRequest();
        request.emitEvent = "rematchTournament";
        request.plainDataToBeSend = null;
        request.jsonDataToBeSend = (data);
        request.requestDataStructure = (tempJson);
        serverRequest.Add(request);
        LogHandller.Log("Enter in rematchTournament.");
    }
    public void sendReMatchRequest_PWF()
    {
        string tempJson = JsonConvert.SerializeObject(new Rematch_Match_PDF
        {
            roomNo = (ROOM_NO),
            roomId = ROOM_ID,
        });
        object data = Json.Decode(tempJson);
        SocketRequest request = new SocketRequest();
        request.emitEvent = "rematch-pwf";
        request.plainDataToBeSend = null;
        request.jsonDataToBeSend = (data);
        request.requestDataStructure = (tempJson);
        serverRequest.Add(request);
        LogHandller.Log("Enter in sendReMatchRequest.");
    }
    public void sendReMatchRequest()
    {
        string tempJson = JsonConvert.SerializeObject(new Rematch_OnlineMatch
        {
            userId = (GameManeger.SharedInstance.USER_ID.ToString()),
            roomNo = (ROOM_NO),
        });
        object data = Json.Decode(tempJson);
        SocketRequest request = new SocketRequest();
        request.emitEvent = "rematch";
        request.plainDataToBeSend = null;
        request.jsonDataToBeSend = (data);
        request.requestDataStructure = (tempJson);
        serverRequest.Add(request);
        LogHandller.Log("Enter in sendReMatchRequest.");
    }
    #endregion
    /// <summary>
    /// Queues a leave request and then drains the queue at once, without waiting for ticks. If no
    /// match is running nothing is emitted, and ResetConnection then clears the leave request.
    /// </summary>
    private void OnApplicationQuit()
    {
        SendLeaveTableRequest();
        while (isMatchRunning && serverRequest.Count > 0) sendRequest();
        ResetConnection();
    }

    /// <summary>
    /// Cancels the timers, resets all flags, closes the socket and empties both queues, then stops
    /// the loops. It needs OnlineGameManager.instance and OnlinePlayersManager.instance to exist.
    /// Clearing lastSocketRequest makes any resend that still fires a no-op.
    /// </summary>
    public void ResetConnection()
    {
        ToggleResponseWaitingTimer(false);
        ResetTimeOverRoutine();
        isReconnecting = false;
        pendingActionToBeCall = PENDING_ACTION_TO_BE_CALL.NULL;
        isMatchRunning = isGameWaitingForReconnectResponse = false;
        DoClose();
        isFirstTimeOpen = true;
        serverResponse.Clear();
        serverRequest.Clear();
        OnlineGameManager.instance.ResetReMatchCount();
        lastSocketRequest = null;
        if (IsInvoking("handleServerResponse"))
        {
            CancelInvoke("handleServerResponse");
        }
        if (IsInvoking("sendRequest"))
        {
            CancelInvoke("sendRequest");
        }
        OnlinePlayersManager.instance.ResetData(true);
    }

    /// <summary>
    /// Reuses the winning-number payload shape with a mode-specific status event, and sets
    /// isWaitingForStatus so that the reply passes the gate in handleServerResponse.
    /// </summary>
    public void RequestForMatchStatus()
    {
        LogHandller.Log("1 Enter in RequestForMatchStatus ");
        string tempJson = JsonConvert.SerializeObject(new GetWinningNumberRequest
        {
            matchId = MATCH_ID,
            auth = GameManeger.SharedInstance.Token
        });
        object data = Json.Decode(tempJson);
        SocketRequest request = new SocketRequest();
        if (GameState.Instance.CURRENT_STATE == GStates.ONLINE_MULTIPLAYER)
        {
            request.emitEvent = "get-online-match-status";

        }
        else if (GameState.Instance.CURRENT_STATE == GStates.PLAY_WITH_FRIENDS)
        {
            request.emitEvent = "get-pwf-match-status";

        }
        else
        {
            request.emitEvent = "get-tournament-match-status";
        }
        request.plainDataToBeSend = null;
        request.jsonDataToBeSend = (data);
        request.requestDataStructure = (tempJson);
        serverRequest.Add(request);
        isWaitingForStatus = true;
        LogHandller.Log("2 Enter in RequestForMatchStatus ");
    }

    /// <summary>
    /// Stores the action even when the socket is open, so it stays pending until the next CONNECT
    /// runs it through IsActionsArePending.
    /// </summary>
    public bool IsConnected(PENDING_ACTION_TO_BE_CALL pendingAction)
    {
        pendingActionToBeCall = pendingAction;
        return manager.Socket.IsOpen;
    }

    /// <summary>
    /// Both of these act on the current manager and need DoOpen to have created one.
    /// </summary>
    public void ReConnectSocket()
    {
        manager.Open();
    }

    public void Disconnect()
    {
        manager.Close();
    }

    /// <summary>
    /// Builds a mode-specific reconnect payload; a tournament sends user, room number and
    /// tournament id. The request is not put under the response timer.
    /// </summary>
    public void SendReconnectRequest()
    {
        SocketRequest request = new SocketRequest();
        request.expectedResponseEvent = Socket_Events.ON_RECONNECTED;

        if (GameState.Instance.CURRENT_STATE == GStates.ONLINE_MULTIPLAYER)
        {
            string tempJson = JsonConvert.SerializeObject(new ReconnectData
            {
                userId = ("" + GameManeger.SharedInstance.USER_ID),
                roomNo = (ROOM_NO),
            });
            request.plainDataToBeSend = null;
            object data = Json.Decode(tempJson);
            request.jsonDataToBeSend = (data);
            request.emitEvent = "reconnect-online";
            request.requestDataStructure = (tempJson);
        }
        else if (GameState.Instance.CURRENT_STATE == GStates.PLAY_WITH_FRIENDS)
        {
            string tempJson = JsonConvert.SerializeObject(new JoinRoomForPlaywithFriend
            {
                userId = "" + GameManeger.SharedInstance.USER_ID,
                roomId = ROOM_ID
            });
            request.plainDataToBeSend = null;
            object data = Json.Decode(tempJson);
            request.jsonDataToBeSend = (data);
            request.emitEvent = "reconnect-pwf";
            request.requestDataStructure = (tempJson);
        }
        else if (GameState.Instance.CURRENT_STATE == GStates.TOURNAMENT)
        {
            request.requestDataStructure = "tournamet data";
            string tempJson = JsonConvert.SerializeObject(new ReconnectData_Touranmnets
            {
                userId = "" + GameManeger.SharedInstance.USER_ID,
                roomNo = (ROOM_NO),
                tournamentId = (TOURNAMENT_ID),
            });
            request.plainDataToBeSend = null; object data = Json.Decode(tempJson);
            request.jsonDataToBeSend = (data);
            request.emitEvent = "reconnect-tournament";
            request.requestDataStructure = (tempJson);
        }
        // Set before queueing so that a fast ON_RECONNECTED reply is already accepted when it is
        // handled.
        isWaitingForReconnect = true;
        request.plainDataToBeSend = null;
        serverRequest.Add(request);
    }


    #region NormalOnlineResponse

    void OnStatusFound(Socket socket, Packet packert, params object[] args)
    {
        string jsonData = JsonConvert.SerializeObject(args);
        LogHandller.Log("OnStatusFound = " + jsonData + "  Time = " + DateTime.Now);
        SocketResponse response = new SocketResponse();
        response.socketEvent = Socket_Events.ON_MATCH_STATUS_FOUND;
        response.data = jsonData;
        serverResponse.Add(response);
    }
    void OnReconnected(Socket socket, Packet packert, params object[] args)
    {
        string jsonData = JsonConvert.SerializeObject(args);
        LogHandller.Log("OnReconnected = " + jsonData + "  Time = " + DateTime.Now);
        SocketResponse response = new SocketResponse();
        response.socketEvent = Socket_Events.ON_RECONNECTED;
        response.data = jsonData;
        serverResponse.Add(response);
    }
    void OnEndTournamnets(Socket socket, Packet packert, params object[] args)
    {
        string jsonData = JsonConvert.SerializeObject(args);
        LogHandller.Log("OnEndTournamnets = " + jsonData + "  Time = " + DateTime.Now);
        SocketResponse response = new SocketResponse();
        response.socketEvent = Socket_Events.END_TOURNAMNETS;
        response.data = jsonData;
        serverResponse.Add(response);

    }

    /// <summary>
    /// Only logs; this callback queues no response, so the game flow depends on onMatchStart, which
    /// is bound to the same event.
    /// </summary>
    void GetMatchId(Socket socket, Packet packert, params object[] args)
    {
        string jsonData = JsonConvert.SerializeObject(args);
        LogHandller.Log("GetMatchId = " + jsonData + "  Time = " + DateTime.Now);

    }

    #endregion
    /// <summary>
    /// The same mode and rematch dispatch as the STATE_CHANGE case, with a delay chosen by the
    /// caller. Each call schedules another Invoke, so calling it twice before the first fires sends
    /// two requests.
    /// </summary>
    public void RequestForWinningNumberIfDelayed(float waitingTime)
    {
        if (GameState.Instance.CURRENT_STATE == GStates.ONLINE_MULTIPLAYER)
        {
            if (!CallforRematch)
            {
                Invoke("sendRequestForWinningNumber_Online", waitingTime);
            }
            else
            {
                Invoke("sendRequestForWinningNumber_Online_rematch", waitingTime);
            }

        }
        else if (GameState.Instance.CURRENT_STATE == GStates.PLAY_WITH_FRIENDS)
        {
            if (!CallforRematch)
            {
                Invoke("sendRequestForWinningNumber_Pwf", waitingTime);
            }
            else
            {
                Invoke("sendRequestForWinningNumber_Pwf_rematch", waitingTime);
            }
        }
        else
        {
            if (!CallforRematch)
            {
                Invoke("sendRequestForWinningNumber_Tournamnets", waitingTime);
            }
            else
            {
                Invoke("sendRequestForWinningNumber_Tournamnets_rematch", waitingTime);
            }

        }

    }
    /// <summary>
    /// Only REMATCH_REQUEST is handled. It is cleared before ReMatch runs so that a CONNECT during
    /// the rematch does not repeat it. Every other value, including NULL, is logged and gives
    /// false.
    /// </summary>
    public bool IsActionsArePending()
    {
        switch (pendingActionToBeCall)
        {
            case PENDING_ACTION_TO_BE_CALL.REMATCH_REQUEST:
                pendingActionToBeCall = PENDING_ACTION_TO_BE_CALL.NULL;
                LogHandller.Log("calling rematch from IsActionsArePending Method ..... ");
                OnlineGameManager.instance.ReMatch();
                return true;
        }
        LogHandller.LogError("Action Not Found  = " + pendingActionToBeCall);
        return false;
    }

    public void ToggleWaitingForServerResponseBool(bool isShow)
    {
        isGameWaitingForReconnectResponse = isShow;
    }
    /// <summary>
    /// Always cancels a pending resend first. Starting cancels WaitAndWatch and schedules it again
    /// at 21 s, so the IsInvoking check then always passes. With a request passed in, a single
    /// resend is scheduled at 20 s. Example: join sent at t=0, requeued at t=20, WaitAndWatch at
    /// t=21.
    /// </summary>
    public void ToggleResponseWaitingTimer(bool isStart, SocketRequest currentRequest = null)
    {
        Debug.LogError("Enter in ToggleResponseWaitingTimer isStart " + isStart);
        if (IsInvoking("OnResponseTimeOver"))
        {
            CancelInvoke("OnResponseTimeOver");
        }
        if (isStart)
        {
            ResetTimeOverRoutine();
            if (!IsInvoking("WaitAndWatch"))
            {
                Invoke("WaitAndWatch", 21);
            }
            if (currentRequest != null)
            {
                lastSocketRequest = currentRequest;
                Invoke("OnResponseTimeOver", 20);
                Debug.Log("Starting timer for request = " + currentRequest.emitEvent);
            }
        }
    }
    /// <summary>
    /// Resends once: it appends the same request object to the tail and arms no new timer, so a
    /// second loss is not retried.
    /// </summary>
    public void OnResponseTimeOver()
    {
        Debug.LogError("Enter in OnResponseTimeOver ");
        if (lastSocketRequest != null)
        {
            Debug.LogError("Enter in On Response Time Over Resending Request = " + lastSocketRequest.emitEvent);
            serverRequest.Add(lastSocketRequest);
        }
        else
        {
            Debug.LogError("call reset coneection");
        }
    }
    /// <summary>
    /// Stopping WaitAndWatch happens only here, through ResetConnection or when the timer is
    /// started again; ToggleResponseWaitingTimer(false) alone leaves it scheduled.
    /// </summary>
    public void ResetTimeOverRoutine()
    {
        if (IsInvoking("WaitAndWatch"))
        {
            CancelInvoke("WaitAndWatch");
        }
    }
    /// <summary>
    /// Acts only when InGameUiManager.instance is null. It then resets the connection and returns
    /// to the main menu with a timeout message; otherwise it does nothing.
    /// </summary>
    void WaitAndWatch()
    {

        Debug.LogError("call WaitAndWatch 1");
        Debug.LogError("call WaitAndWatch 2");
        if (InGameUiManager.instance == null)
        {
            ResetConnection();
            MainMenuController.Instance.ShowLoading(false);
            MainMenuController.Instance.DetactiveAllPannal();
            MainMenuController.Instance.MainMenuPannal.SetActive(true);
            MainMenuController.Instance.ONShowMesasageSceen("Message", "Connection timed out");
            Debug.LogError("call WaitAndWatch 3");
        }
    }
    void waitForOffSocket()
    {
        MainMenuController.Instance.DetactiveAllPannal();
        MainMenuController.Instance.MainMenuPannal.SetActive(true);
        StopCoroutine("waitForOffSocket");
    }
    /// <summary>
    /// Mode-specific leave event with only the user id. With no mode matched the event name stays
    /// empty while the JSON payload is still queued.
    /// </summary>
    public void SendLeaveTableRequest()
    {
        string tempJson = JsonConvert.SerializeObject(new LeaveTableRequestParameter
        {
            userId = GameManeger.SharedInstance.USER_ID.ToString()
        });
        object data = Json.Decode(tempJson);
        SocketRequest request = new SocketRequest();
        if (GameState.Instance.CURRENT_STATE == GStates.ONLINE_MULTIPLAYER)
        {
            request.emitEvent = "disconnect-online";
        }
        else if (GameState.Instance.CURRENT_STATE == GStates.PLAY_WITH_FRIENDS)
        {
            request.emitEvent = "disconnect-pwf";
        }
        else if (GameState.Instance.CURRENT_STATE == GStates.TOURNAMENT)
        {
            request.emitEvent = "disconnect-tournament";
        }
        request.plainDataToBeSend = null;
        request.jsonDataToBeSend = (data);
        request.requestDataStructure = (tempJson);
        serverRequest.Add(request);
    }
    /// <summary>
    /// Waits one second and then checks whether the socket is still open.
    /// </summary>
    public void ReconnectToSocket()
    {
        Invoke("CheckSocketConnectionAndReconnect", 1);
    }
    /// <summary>
    /// An open socket only needs the reconnect request. A closed one is reopened with
    /// isReconnecting set, so the following CONNECT sends that request.
    /// </summary>
    void CheckSocketConnectionAndReconnect()
    {
        if (manager.Socket.IsOpen)
        {
            SendReconnectRequest();
        }
        else
        {
            DoOpen(true);
        }
    }
}
