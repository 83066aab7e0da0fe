// Stands in for the game's native share/screenshot plug-in wrapper: nothing native here, so each call logs
// what it would share or capture.
using UnityEngine;

public class NativeFunctionalityIntegration : MonoBehaviour
{
    public static NativeFunctionalityIntegration SharedInstance;

    void Awake()
    {
        SharedInstance = this;
    }

    public void CallShareroomcodeButton()
    {
        Debug.Log("Native share: would share the room code");
    }

    public void CallMenuShareButton()
    {
        Debug.Log("Native share: would share the game from the main menu");
    }

    public void CallGamePlayShareButton()
    {
        Debug.Log("Native share: would share the game from the table");
    }

    public void TakeScreenShot()
    {
        Debug.Log("Native share: would capture a screenshot of the table and share it");
    }
}
