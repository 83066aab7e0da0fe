/*
 * Declares a serializable class carrying a single integer currentpage field.
 */
using System;
using Newtonsoft.Json;

[Serializable]
public class GetAllTransaction{
    public int currentpage;
}
