// Stands in for the game's Google Play Games wrapper: the player is never signed in, so the leaderboard
// cannot be shown.
using UnityEngine;

public class GooglePlayIntegration : MonoBehaviour
{
    public static GooglePlayIntegration SharedInstance;

    void Awake()
    {
        SharedInstance = this;
    }

    public void showLeaderboardComputer()
    {
        Debug.Log("GooglePlay: not signed in, leaderboard not shown");
    }
}
