using System;
using Newtonsoft.Json;

[Serializable]
public class Franchises{
    /// <summary>
    /// Serialized under the key "franchisesid" exactly as spelled here.
    /// </summary>
    public int franchisesid;
}
