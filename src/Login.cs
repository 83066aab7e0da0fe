/*
 * Declares a serializable class holding email and password as plain string fields.
 */
using System;
using Newtonsoft.Json;

[Serializable]
public class Login
{
    public string email;
    public string password;
}
