/*
 * Handles a tap on a numbered board button. It may first call UiManager's BottomtoTop, then passes
 * each entry of allPlaces_colliders whose parent has the button's name to NumberSelectOnBoard for
 * chip selection.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Events;
using UnityEngine.EventSystems;
[DisallowMultipleComponent]
[RequireComponent(typeof(SpriteRenderer))]
public class UiTouchControl : MonoBehaviour
{


    SpriteRenderer srend;
    private void Awake()
    {
        srend = GetComponent<SpriteRenderer>();
    }

  
    public void TouchOnUiButton()
    {
        if (UiManager.SharedInstance.is_PressedForTop == false)
        {
            // Fires only once counter has passed 10 and isTopPos is false.
            if (UiManager.SharedInstance.counter > 10f && UiManager.SharedInstance.isTopPos == false)
            {
                UiManager.SharedInstance.BottomtoTop(); 
            }
        }
        GameObject button = EventSystem.current.currentSelectedGameObject;
        // Button names must be integer text or int.Parse throws; only 1 through 36 go on to
        // selection.
        if (int.Parse(button.name) >0 && int.Parse(button.name) <37)
        {
            for (int i = 0; i < UiManager.SharedInstance.allPlaces_colliders.Length; i++)
            {
                if (UiManager.SharedInstance.allPlaces_colliders[i].transform.parent.name == button.name)
                {
                    NumberSelectOnBoard.NumberIns.GetAndSelectChip(UiManager.SharedInstance.allPlaces_colliders[i].transform.gameObject);
                
                }
            }
        }
        else
        {
           return;
        }
    }

}
