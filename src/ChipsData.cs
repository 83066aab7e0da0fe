using System;
using Newtonsoft.Json;

[Serializable]
public class ChipsData
{
    /// <summary>
    /// Field names are the JSON keys the server reads, Bets included.
    /// </summary>
    public string matchId;
    public string from;
    public BetsData[] Bets;
}
