/*
 * Hides the gadget icon screen when hideDetails_SelectedGadget is called, by deactivating that
 * GameObject.
 */
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;

public class PropertySelectedIconScreen : MonoBehaviour
{
    public static PropertySelectedIconScreen Instance;
    public GameObject GadgetIconScreen;
    void Start()
    {
        
    }
    void Update()
    {
        
    }

    public void showDetails_SelectedGadget()
    {
       
    }
    public void hideDetails_SelectedGadget()
    {
        // Deactivating the object also stops its children from rendering and updating until it is
        // reactivated.
        GadgetIconScreen.gameObject.SetActive(false);
    }
}
