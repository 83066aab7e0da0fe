/*
 * Declares a serializable class holding userId as a string, not an integer.
 */
using System;

[Serializable]
public class UserId{
    public string userId;
}
