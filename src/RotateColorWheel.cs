using UnityEngine;

public class RotateColorWheel : MonoBehaviour {

	public static RotateColorWheel Instance;
	public Vector3 MoveDirection;
	RectTransform rectTransform;

	void Awake(){
		// The last instance to wake overwrites this.
		Instance = this;

	}
	// Use this for initialization
	void Start () {
		rectTransform = this.GetComponent<RectTransform> ();
	}
	
	// Update is called once per frame
	void Update () {
		// MoveDirection is degrees per second; deltaTime keeps speed frame-rate independent.
		rectTransform.Rotate (MoveDirection * Time.deltaTime);
	}
}
