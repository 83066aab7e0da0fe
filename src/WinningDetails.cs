/*
 * Declares a serializable class of three integers: winning number and two betting totals.
 */
using System;
using Newtonsoft.Json;

[Serializable]
public class WinningDetails{
    public int winningNumber;
    public int bettingOnWinningNumber;
    public int totalBetting;
}
