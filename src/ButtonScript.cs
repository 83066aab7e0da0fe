/*
 * Forwards each click on this object's Button to InGameUiManager with the configured buttonEvent.
 */
using UnityEngine;
using UnityEngine.UI;
public class ButtonScript:MonoBehaviour
{

  
    public BUTTON_EVENT buttonEvent;


    void Start()
    {
        GetComponent<Button>().onClick.AddListener(() =>
        {
            InGameUiManager.instance.HandleEvents(buttonEvent);
            
        });
    }
}
