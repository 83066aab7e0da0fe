using System;
using Newtonsoft.Json;

[Serializable]
public class SubmitBetBetsData
{
    /// <summary>
    /// number is the place name as the server reads it ("1/2" for a split).
    /// </summary>
    public string number;
    public int betValue;
}
