/*
 * Holds a selectable wheel colour and checks, by object name, each collider entering its trigger.
 */
using UnityEngine;

public class DetectNumberOnWheel : MonoBehaviour {
    public enum colorDetact {
        None,
        Black,
        Red,
        Green
    }

    public colorDetact _winColorDetact;

    // Use this for initialization
    void Start () {
        
    }
	
	/// <summary>
	/// Unity invokes this when another collider enters this object's trigger collider.
	/// </summary>
	void OnTriggerEnter (Collider other) {
		if(other.gameObject.name == "Black_17")
        {
            
        }
	}
}
