/*
 * Serializable request body: a match id, an auth string and a list of SubmitBetBetsData entries.
 */
using System;
using System.Collections.Generic;
using Newtonsoft.Json;

[Serializable]
public class SubmitBetRequst
{
    public string matchId;
    public string auth;
    public List<SubmitBetBetsData> bets;
}
