/*
 * Serializable body with a user id, a room number and a tournament id.
 */
using System;
using Newtonsoft.Json;

[Serializable]
public class ReconnectData_Touranmnets
{
    public string userId;
    public string roomNo;
    public string tournamentId;
}
