/*
 * Declares a serializable class of three string fields: username, gamePoints and isSpin.
 */
using System;
using Newtonsoft.Json;

[Serializable]
public class UpdateUserDetais{
    public string username;
    public string gamePoints;
    public string isSpin;
}
