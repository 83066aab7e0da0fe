// Stands in for the game's IronSource ads wrapper: there is no ad network here, so no ad is ever available;
// asking for one logs that and gives no reward.
using UnityEngine;

public class IronSourceIntegration : MonoBehaviour
{
    public static IronSourceIntegration SharedInstance;
    public int CheckRewardComesFrom; // which button asked for the rewarded video (1 spin wheel, 2 get coin, 3 store)

    void Awake()
    {
        SharedInstance = this;
    }

    public void ShowRewardedVideoButtonClicked()
    {
        Debug.Log("IronSource: no rewarded video available (asked from " + CheckRewardComesFrom + "), no reward given");
    }

    public void ShowInterstitialButtonClicked()
    {
        Debug.Log("IronSource: no interstitial available");
    }
}
