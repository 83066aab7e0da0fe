/*
 * Serializable body pairing a user id with a room number string.
 */
using System;
using Newtonsoft.Json;

[Serializable]
public class Rematch_OnlineMatch
{
    public string userId;
    public string roomNo;
}
