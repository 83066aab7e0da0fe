/*
 * Declares a serializable class holding one string field, rewardChips.
 */
using System;
using Newtonsoft.Json;

[Serializable]
public class ClaimReward{
    public string rewardChips;
}
