/*
 * Key A restores the middle rotation and child position saved at Start; key B moves the rigidbody
 * to that position and pushes it.
 */
using UnityEngine;

public class Samplee : MonoBehaviour
{
    public float speed;
    public Vector3 direction;
    public Rigidbody rb;
    public Transform middle;
    public Transform childTransform;
    private Vector3 childPos;
    private Quaternion middleR;

    void Start()
    {
        middleR = middle.rotation;
        childPos = childTransform.position;
    }

    // Update is called once per frame
    void Update()
    {
        if (Input.GetKeyDown(KeyCode.A))
        {
            rotateBall();
        }
        if (Input.GetKeyDown(KeyCode.B))
        {
            addForce();
        }
    }

    void addForce()
    {
        // Clearing velocity first means each push starts from rest; direction times speed is
        // applied as a continuous force.
        rb.velocity = Vector3.zero;
         rb.transform.position = childPos;
        rb.AddForce(direction * speed);
    }

    void rotateBall()
    {
        middle.rotation = middleR;
        childTransform.position=childPos;
    }
}
