/*
 * Serializable request body pairing a user id with a tournament id.
 */
using System;
using Newtonsoft.Json;

[Serializable]
public class JoinForTournaments
{
    public string userId;
    public string tournamentId;
}
