/*
 * Each frame, turns on the listed lights within 100 units of this object and turns off the rest.
 */
using System.Collections.Generic;
using UnityEngine;

public class occludeLights : MonoBehaviour
{

    private const float OccludeDist = 100f;

    public List<Light> Lights = new List<Light>();

    void Update()
    {
        foreach (var l in Lights)
        {
            // Squared distances skip a square root; a light exactly 100 units away (10000) stays
            // enabled.
            if ((transform.position - l.transform.position).sqrMagnitude > (OccludeDist * OccludeDist))
            {
                l.enabled = false;
            }
            else
            {
                l.enabled = true;
            }
        }
    }
}
