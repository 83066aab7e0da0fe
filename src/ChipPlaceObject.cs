using UnityEngine;

/// <summary>
/// On each place of the GamePlay board. Each count lifts a chip drawn there by 0.025.
/// </summary>
public class ChipPlaceObject : MonoBehaviour
{
    public int ChipPlaceCounter;
}
