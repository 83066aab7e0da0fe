/*
 * Serializable pair of a number name and its total chips.
 */
using UnityEngine;

[System.Serializable]
public class ChipsNumbersForUndo
{
    public string numberName;
    public int totalChips;
}
