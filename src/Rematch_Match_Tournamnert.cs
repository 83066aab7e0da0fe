/*
 * Serializable body with a user id, a match id and a tournament id.
 */
using System;
using Newtonsoft.Json;

[Serializable]
public class Rematch_Match_Tournamnert
{
    public string userId;
    public string matchId;
    public string tournamentId;
}
