/*
 * Declares a serializable class holding a transfer method and amount, both strings.
 */
using System;
using Newtonsoft.Json;

[Serializable]
public class RedeemMoney{
    public string tranferMethod;
    public string amount;
}
