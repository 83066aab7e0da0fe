/*
 * Turns this object 19 degrees about local Z every second, after a one-second wait.
 */
using UnityEngine;

public class RotatorScript : MonoBehaviour
{
    public int counter;
    float ANGLE_DIFFERENCE = 19;

    void Start()
    {
        InvokeRepeating("rotate", 1, 1);

    }



    void rotate()
    {
        transform.Rotate(0, 0, -ANGLE_DIFFERENCE);
        counter++;
        // 19 steps make 361 degrees; then the rotation resets to identity.
        if (counter == 19)
        {
            transform.rotation = Quaternion.identity;
            counter = 0;
        }

    }


}
