/*
 * Serializable request body carrying a match id and an auth string.
 */
using System;
using Newtonsoft.Json;

[Serializable]
public class GetWinningNumberRequest
{
    public string matchId;
    public string auth;
}
