/// <summary>
/// Numbers are explicit, so reordering members leaves each value unchanged.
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
    /// <summary>
    /// NULL sits last, one above the highest action value.
    /// </summary>
    NULL = 25
}

public enum FeedBackIcon
{
    DoubleBet = 0,
    PreviousBet = 1,
    NULL = 2
}
