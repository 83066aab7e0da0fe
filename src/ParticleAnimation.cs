/*
 * Orbits this object around target about the world Z axis at speed degrees per second each frame,
 * calling Play on its ParticleSystem while a target is set.
 */
using UnityEngine;
using DG.Tweening;

public class ParticleAnimation : MonoBehaviour
{
    public static ParticleAnimation Ins;
    public Transform target;
    public float speed;
    Vector3 initialpos;
    ParticleSystem prtSys;
    // Use this for initialization
    void Start()
    {

        // Assigned in Start, so other scripts can't read it during their Awake.
        Ins = this;
        initialpos = transform.position;
        prtSys = GetComponent<ParticleSystem>();

    }

    // Update is called once per frame
    public void Update()
    {
            
    if (target != null)
        {
            prtSys.Play();
            transform.RotateAround(target.position, Vector3.forward, speed * Time.deltaTime);
        }
        
    }

}
