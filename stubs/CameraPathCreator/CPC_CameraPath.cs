// Stands in for Camera Path Creator's CPC_CameraPath: PlayPath(time) moves selectedCamera through the
// points' positions and rotations, an equal share of the time for each leg, over the engine's frames, and
// stops at the last point; StopPath() stops it where it is.
using System.Collections.Generic;
using UnityEngine;

public class CPC_CameraPath : MonoBehaviour
{
    public Camera selectedCamera;
    public List<Transform> points = new List<Transform>();

    bool playing;
    float duration, elapsed;

    public void PlayPath(float time)
    {
        duration = time <= 0 ? 0.001f : time;
        elapsed = 0;
        playing = points.Count > 0;
        if (playing) Place(0);
    }

    public void StopPath() => playing = false;

    public bool IsPlaying() => playing;

    void Update()
    {
        if (!playing) return;
        elapsed += Time.deltaTime;
        if (elapsed >= duration) playing = false;
        Place(System.Math.Min(elapsed / duration, 1f));
    }

    void Place(float t)
    {
        float along = t * (points.Count - 1);
        int leg = System.Math.Clamp((int)along, 0, System.Math.Max(0, points.Count - 2));
        Transform a = points[leg], b = points[System.Math.Min(leg + 1, points.Count - 1)];
        float f = System.Math.Clamp(along - leg, 0f, 1f);
        var cam = selectedCamera.transform;
        cam.position = a.position + (b.position - a.position) * f;
        cam.rotation = Quaternion.Slerp(a.rotation, b.rotation, f);
    }
}
