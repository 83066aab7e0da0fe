/*
 * Gives the spawned ball the ringCollision impulse on every contact, and keeps the ring collider
 * off until a timed coroutine enables it.
 */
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
        // The ring stays non-solid from Start until CO_ActiveRingColliders reaches its six-second
        // mark.
        ringMesh.enabled = false;
    }

    /// <summary>
    /// Must be started with StartCoroutine; it disables the ring again first, so restarting it
    /// restarts the six-second wait.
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
            // An impulse is applied whole, once, so it is not scaled by the step time.
            _RBBall.AddForce(ringCollision, ForceMode.Impulse);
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
