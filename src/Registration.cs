/*
 * Declares a serializable class of six string fields: username, email, socialId, password,
 * mobileNo, accountType.
 */
using System;
using Newtonsoft.Json;

[Serializable]
public class Registration{
    public string username;
    public string email;
    public string socialId;
    public string password;
    public string mobileNo;
    public string accountType;
}
