/*
 * Defines a bet entry and a container grouping entries under user and match ids.
 */
using System;
using System.Collections.Generic;
using Newtonsoft.Json;


[Serializable]
public class Betold
{
    public string number { get; set; }
    public int betValue { get; set; }
}
[Serializable]
public class SubmitBetOld
{
    public int userId { get; set; }
    public int matchId { get; set; }
    public IList<Betold> bets { get; set; }

    /// <summary>
    /// Leaves bets null, so assign a list before adding entries.
    /// </summary>
    public SubmitBetOld()
    {
       
    }

}
