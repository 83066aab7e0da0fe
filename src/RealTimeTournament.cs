/*
 * Declares a serializable record of a tournament id and four user ids.
 */
using System;
using Newtonsoft.Json;

[Serializable]
public class RealTimeTournament{
    public int tournamentId;
    public int firstUserId;
    public int secondUserId;
    public int thirdUserId;
    public int fourthUserId;
}
