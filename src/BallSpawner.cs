using UnityEngine;

/// <summary>
/// Holds the table's ball, so the wheel scripts find it in their Start.
/// </summary>
public class BallSpawner : MonoBehaviour
{
    public static BallSpawner ins;
    public GameObject ball;

    void Awake()
    {
        ins = this;
    }
}
