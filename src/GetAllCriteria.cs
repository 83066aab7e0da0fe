/*
 * Declares a serializable class carrying a single integer userId field.
 */
using System;
using Newtonsoft.Json;

[Serializable]
public class GetAllCriteria{
    public int userId;
}
