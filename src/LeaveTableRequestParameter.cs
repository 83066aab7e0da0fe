/*
 * Serializable request body holding only a user id.
 */
using System;
using Newtonsoft.Json;

[Serializable]
public class LeaveTableRequestParameter
{
    public string userId;
}
