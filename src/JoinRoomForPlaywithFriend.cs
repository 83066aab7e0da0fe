/*
 * Serializable request body pairing a user id with a room id.
 */
using System;
using Newtonsoft.Json;

[Serializable]
public class JoinRoomForPlaywithFriend
{
    public string userId;
    public string roomId;
}
