/*
 * Stores a ball reference and x, y, z float values settable in the Inspector.
 */
using UnityEngine;

public class WheelBoxNumber : MonoBehaviour
{
    public GameObject myBall;
    public float ballBack_x;
    public float ballBack_y;
    public float ballBack_z;
    void Start()
    {

    }




    private void OnTriggerStay(Collider other)
    {
        if (other.gameObject.tag == "Ball")
        {
        }

    }
}
