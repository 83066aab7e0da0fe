/*
 * Declares a serializable class carrying a single integer userId field.
 */
using System;
using Newtonsoft.Json;

[Serializable]
public class GetAllHistory{
    public int userId;
}
