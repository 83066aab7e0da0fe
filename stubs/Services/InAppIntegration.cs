// Stands in for the game's in-app billing wrapper: there is no store here, so every purchase answers unpaid
// and adds nothing.
using UnityEngine;

public class InAppIntegration : MonoBehaviour
{
    public static InAppIntegration SharedInstance;

    void Awake()
    {
        SharedInstance = this;
    }

    public void PurchaseProduct(int productIndex)
    {
        Debug.Log("InApp: product " + productIndex + " not purchased (no billing service)");
    }
}
