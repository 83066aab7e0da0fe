using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class RightForceOnBall : MonoBehaviour
{
    public GameObject myBall;
    Rigidbody _RBBall;
     [SerializeField] MeshCollider ringMesh;
    bool isCollideRing;
    public Vector3 ringCollision;
    
    void Start()
    {

myBall=BallSpawner.ins.ball;
        _RBBall =  myBall.GetComponent<Rigidbody>();
        // Off at start so the ring cannot push the ball until the coroutine enables it.
        ringMesh.enabled = false;
    }

    /// <summary>
    /// Collider stays off for six seconds, then on; the second enable after two more seconds
    /// repeats the first.
    /// </summary>
    public IEnumerator CO_ActiveRingColliders()
    {
        ringMesh.enabled = false;
        yield return new WaitForSeconds(6);
        ringMesh.enabled = true;
        yield return new WaitForSeconds(2);
        ringMesh.enabled = true;
    }



    private void OnCollisionEnter(Collision coll)
    {
        if (coll.gameObject.tag == "Ball")
        {
            isCollideRing = true;
            // Scaling by Time.deltaTime inside a collision callback makes the impulse depend on
            // the physics step, e.g. a 0.02 step gives one fiftieth of ringCollision.
            _RBBall.AddForce(ringCollision * Time.deltaTime, ForceMode.Impulse);
        }
    }


    void ColideWithRing(bool isCollide)
    {
        if (isCollide)
        {
            ringMesh.enabled = false;
        }
    }
}
