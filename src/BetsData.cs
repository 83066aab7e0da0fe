using System;
using Newtonsoft.Json;

[Serializable]
public class BetsData
{
    /// <summary>
    /// chipsValue is the index of the chip in the table's chip row, not its amount.
    /// </summary>
    public int numberIndex;
    public int chipsValue;
    public int chipsCount;
}
