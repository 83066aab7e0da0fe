/*
 * Holds a set of mesh colliders and can switch them all off on request.
 */
using UnityEngine;

public class ParentOfStoper : MonoBehaviour
{
    public MeshCollider[] AllStopers;
    
    void Start()
    {
        
    }

    public void DisableAllColliders()
    {
        for(int i=0;i<AllStopers.Length;i++)
        {
            AllStopers[i].enabled=false;
        }
    }
}
