using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class NumberWheel : MonoBehaviour
{
    public GameObject myball;
    Rigidbody _RBBall;
    [HideInInspector] public bool isSpeenForNumberWheel;
    public Vector3 jumpOnWheelNumber;

    void Start()
    {
        myball=BallSpawner.ins.ball;
        
   _RBBall = myball.GetComponent<Rigidbody>();
               StartCoroutine(CO_WaiForCollision());
    }

    private void OnCollisionStay(Collision coll)
    {
         if (isSpeenForNumberWheel)
        {
             if (coll.gameObject.tag == "Ball")
            {
      // One jump, then the wheel waits its delay again, so the further physics steps of the
      // contact add no impulse.
      _RBBall.AddForce(jumpOnWheelNumber, ForceMode.Impulse);
      isSpeenForNumberWheel = false;
      StartCoroutine(CO_WaiForCollision());
            }
        }
    }



    /// <summary>
    /// The wheel applies no force until this delay ends, so the ball can settle for the first 1.2
    /// seconds after Start and after each jump.
    /// </summary>
    IEnumerator CO_WaiForCollision()
    {
        yield return new WaitForSeconds(1.2f);
        isSpeenForNumberWheel = true;
    }


}
