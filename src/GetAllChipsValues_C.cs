/*
 * Declares a serializable record of a chips id with integer minimum and maximum values.
 */
using System;
using Newtonsoft.Json;

[Serializable]
public class GetAllChipsValues_C{
    public int chipsId;
    public int minimum_Value;
    public int maximum_Value;
}
