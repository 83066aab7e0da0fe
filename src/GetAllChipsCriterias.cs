/*
 * Defines five play-mode slots, each holding four long chip and bet limits; ChipsCriterias nests
 * one ModeChipsCriterias per mode.
 */
using System;
using Newtonsoft.Json;

[Serializable]
public class ChipsCriterias
{
    public ModeChipsCriterias OnlineMultiplayer;
    public ModeChipsCriterias PlayWithFriends;
    public ModeChipsCriterias SinglePlayer;
    public ModeChipsCriterias Tournament;
    public ModeChipsCriterias Live;
}

[Serializable]
public class ModeChipsCriterias
{
    /// <summary>
    /// Fields are public long fields with no checks that minimums stay below maximums.
    /// </summary>
    public long MIN_CHIPS_TO_SHOW;
    public long MAX_CHIPS_TO_SHOW;
    public long MIN_BET;
    public long MAX_BET;
}
