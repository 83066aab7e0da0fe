/*
 * Declares a serializable class holding a matchId kept as a string.
 */
using System;
using Newtonsoft.Json;

[Serializable]
public class GetWinningNumerForSocket{
    public string matchId;
}
