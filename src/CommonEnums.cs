/// <summary>
/// Shared enumerations name the game's button actions, feedback icons, play modes, popup screens,
/// bet results, mouse states, pending actions and socket events. Screens and ALL_PAGE_POPUPS both
/// map to popup indices and overlap, so one popup index can have two names. Several enums carry a
/// NULL member as an explicit no-value marker, but it is not always the zero value.
/// </summary>
public enum BUTTON_EVENT
{
    PREVIOUS_BET = 0,
    CANCEL_SPECIFIC_BET = 1,
    CANCEL_ALL_BET = 2,
    HOME = 3,
    UNDO = 4,
    DOUBLE_UP = 5,
    LEADERBOARD = 6,
    WATCH_ADD = 7,
    TOGGLE_OPPONENT_CHIPS = 8,
    TAKESCREENSHOTANDSHARE = 9,
    GOTO_MENU = 10,
    GOTO_SETTING = 11,
    OFF_SETTING = 12,
    OFF_HOMESCREEN = 13,
    OFF_PROFILE = 14,
    ON_PROFILE = 15,
    OFF_SHAREWITHSCRENSHOT = 16,
    SHARE_SHAREWITHSCRENSHOT = 17,
    OFF_STORE = 18,
    ON_STORE = 19,
    WATCHADS_GAMEPLAY = 20,
    WATCHADS_STORE = 21,
    WATCHADS_SPINWHEEL = 22,
    OFF_SPINWHEEL = 23,
    ON_SPINWHEEL = 24,
    NULL = 25
}

public enum FeedBackIcon
{
    DoubleBet = 0,
    PreviousBet = 1,
    NULL = 2
}

/// <summary>
/// default(GStates) is NONE (0), not NULL, so an unset GStates field reads as NONE.
/// </summary>
public enum GStates
{
    NONE = 0,
    NULL = 1,
    ONLINE_MULTIPLAYER = 2,
    PLAY_WITH_FRIENDS = 3,
    TOURNAMENT = 4,
    SINGLE_PLAYER = 5,
    LIVE = 6
}

/// <summary>
/// Each value is the popup's index in InGameUiManager.PopUps.
/// </summary>
public enum Screens
{
    BET_LOCK = 0,
    LOADING = 1,
    /// <summary>
    /// Index 2 is ALL_PAGE_POPUPS.CHIPSINFO; together the two enums cover every index from 0 to 17.
    /// </summary>
    MESSAGE = 3,
    WIN = 4,
    LOSE = 5,
    MESSAGE_ENDTOURNAMENT = 6,
    LEAVE_TABLE = 7,
    SETTING = 8,
    PROFILE = 9,
    SHAREWITHSCRENSHOT = 10,
    TOURNAMENT_SUMMARY = 11,
    STORE = 12,
    SPINWHEEL = 15
}

/// <summary>
/// Indices in InGameUiManager.PopUps too; OPPONENT_DETAILS is the profile popup and
/// GAME_EXIT_CONFIRMATION the leave-table popup.
/// </summary>
public enum ALL_PAGE_POPUPS
{
    CHIPSINFO = 2,
    SHARE_ROOM_CODE = 13,
    OPPONENT_DETAILS = 9,
    NATIONAL_LAWS = 14,
    GAME_EXIT_CONFIRMATION = 7,
    TERMS_CONDITIONS = 16,
    Contact_Support = 17
}

/// <summary>
/// An unassigned RESULT is WIN, since WIN is 0; NULL has to be assigned explicitly.
/// </summary>
public enum RESULT
{
    WIN = 0,
    LOSE = 1,
    BET_NOT_FOUND = 2,
    NULL = 3
}

public enum MouseState
{
    NULL = 0,
    CLICK = 1,
    PRESSED = 2,
    UP = 3
}

public enum PENDING_ACTION_TO_BE_CALL
{
    NULL = 0,
    REMATCH_REQUEST = 1
}

public enum Socket_Events
{
    NONE = 0,
    CONNECT = 1,
    DISCONNECT = 2,
    RE_CONNECT_ATTEMPT = 3,
    CHIPS_ADDED = 4,
    BOT_CHIPS_ADDED = 5,
    MATCH_START = 6,
    BET_SUBMITED = 7,
    WAITING_FOR_OPPONENT = 8,
    USER_LEFT = 9,
    STATE_CHANGE = 10,
    VIEW_ROOM = 11,
    GET_WINNING_NUMBER = 12,
    ENTER_IN_TOURNAMNET = 13,
    ON_RECONNECTED = 14,
    END_TOURNAMNETS = 15,
    ON_MATCH_STATUS_FOUND = 16,
    ROOM_CODE_NOT_FOUND = 17,
    ROOM_FULL = 18,
    NEW_PLAYER_ENTER_IN_ROOM = 19,
    LODING_NEW_MATCH = 20
}
