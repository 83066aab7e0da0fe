/*
 * Spins this object about its local Y axis at turnSpeed degrees per second, independent of frame
 * rate.
 */
using UnityEngine;

public class RotateNewObj : MonoBehaviour
{
    public float turnSpeed;
    void Start()
    {
        
    }

    void Update()
    {
        RrotateObject();
    }
    
    void RrotateObject()
    {
        transform.Rotate(0, -turnSpeed * Time.deltaTime, 0);
    }
}
