/*
 * Spins this object around its local Y axis, turnSpeed degrees per second.
 */
using UnityEngine;

public class RotateObject : MonoBehaviour
{
    public float turnSpeed;
    public GameObject myBall;
    Rigidbody _RBBall;
    
    void Start()
    {
    // BallSpawner.ins must already hold a ball with a Rigidbody when this Start runs.
    myBall=BallSpawner.ins.ball;
        _RBBall=myBall.GetComponent<Rigidbody>();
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
