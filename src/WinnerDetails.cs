/*
 * Declares a serializable class pairing an integer match id with a winner's user id.
 */
using System;
using Newtonsoft.Json;

[Serializable]
public class WinnerDetails{
    public int matchId;
    public int winnerUserId;
}
