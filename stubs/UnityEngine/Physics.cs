// Stand-in for Unity's engine (UnityEngine): colliders, rigidbodies as plain state, and Physics.Raycast against the
// colliders' boxes. No simulation: forces, collisions and triggers don't happen.
using System;
using System.Linq;

namespace UnityEngine
{
    /// <summary>
    /// Raycast walks every collider EngineHost finds, skips disabled ones and layers outside the
    /// mask, and keeps the nearest box hit that BoxHit reports.
    /// </summary>
    public enum ForceMode { Force = 0, Impulse = 1 }

    public class Rigidbody : Component
    {
        public Vector3 velocity { get; set; }
        public float mass { get; set; } = 1f;
        /// <summary>Records the velocity an impulse gives; nothing moves.</summary>
        public void AddForce(Vector3 force, ForceMode mode = ForceMode.Force)
        {
            // A ForceMode.Force call does nothing here, whereas Unity applies the force during the
            // next physics step.
            if (mode == ForceMode.Impulse) velocity += force / mass;
        }
    }

    public class Collider : Component
    {
        public bool enabled { get; set; } = true;
        public bool isTrigger { get; set; }
        /// <summary>The local box the ray test uses: a unit box unless the collider says otherwise.</summary>
        internal virtual void LocalBox(out Vector3 center, out Vector3 size) { center = Vector3.zero; size = Vector3.one; }
    }
    public class BoxCollider : Collider
    {
        public Vector3 center { get; set; }
        public Vector3 size { get; set; } = Vector3.one;
        internal override void LocalBox(out Vector3 c, out Vector3 s) { c = center; s = size; }
    }
    public class SphereCollider : Collider
    {
        public Vector3 center { get; set; }
        public float radius { get; set; } = 0.5f;
        /// <summary>
        /// A sphere is tested as the box around it, so rays passing near its corners hit here but
        /// miss in Unity.
        /// </summary>
        internal override void LocalBox(out Vector3 c, out Vector3 s) { c = center; s = Vector3.one * radius * 2f; }
    }
    public class MeshCollider : Collider { }

    public class Collision
    {
        public Collider collider { get; set; }
        public GameObject gameObject => collider?.gameObject;
        public Transform transform => collider?.transform;
    }

    public struct RaycastHit
    {
        public Collider collider { get; set; }
        public Vector3 point { get; set; }
        public float distance { get; set; }
        public Transform transform => collider?.transform;
    }

    public struct LayerMask
    {
        /// <summary>Unity's built-in layers and every layer name the game uses.</summary>
        static readonly string[] names =
            { "Default", "TransparentFX", "Ignore Raycast", null, "Water", "UI", null, null, "ChipsCollider", "PlayerDeta", "InviteButton" };
        public static int NameToLayer(string layerName) => Array.IndexOf(names, layerName);
        public static int GetMask(params string[] layerNames)
        {
            int mask = 0;
            foreach (var n in layerNames) { int l = NameToLayer(n); if (l >= 0) mask |= 1 << l; }
            return mask;
        }
    }

    public static class Physics
    {
        public const int DefaultRaycastLayers = ~(1 << 2);

        public static bool Raycast(Ray ray, out RaycastHit hitInfo) => Raycast(ray, out hitInfo, float.PositiveInfinity, DefaultRaycastLayers);
        public static bool Raycast(Ray ray, out RaycastHit hitInfo, float maxDistance) => Raycast(ray, out hitInfo, maxDistance, DefaultRaycastLayers);
        /// <summary>The nearest enabled collider on an active object in the mask whose box the ray crosses.</summary>
        public static bool Raycast(Ray ray, out RaycastHit hitInfo, float maxDistance, int layerMask)
        {
            hitInfo = default;
            foreach (Collider c in EngineHost.FindObjects(typeof(Collider)))
            {
                if (!c.enabled || (layerMask & (1 << c.gameObject.layer)) == 0) continue;
                if (BoxHit(c, ray.origin, ray.direction, out float d) && d <= maxDistance && (hitInfo.collider is null || d < hitInfo.distance))
                    hitInfo = new RaycastHit { collider = c, distance = d, point = ray.GetPoint(d) };
            }
            return !(hitInfo.collider is null);
        }

        /// <summary>Ray against the collider's box (centre and size times lossyScale), in the box's own axes.</summary>
        static bool BoxHit(Collider c, Vector3 origin, Vector3 dir, out float dist)
        {
            dist = 0;
            var t = c.transform;
            c.LocalBox(out var center, out var size);
            var s = t.lossyScale;
            var inv = Quaternion.Inverse(t.rotation);
            var o = inv * (origin - t.position) - Vector3.Scale(center, s);
            var d = inv * dir;
            float tmin = float.NegativeInfinity, tmax = float.PositiveInfinity;
            for (int i = 0; i < 3; i++)
            {
                float half = Math.Abs(size[i] * s[i]) * 0.5f;
                if (Math.Abs(d[i]) < 1e-8f)
                {
                    if (o[i] < -half || o[i] > half) return false;
                    continue;
                }
                float t1 = (-half - o[i]) / d[i], t2 = (half - o[i]) / d[i];
                tmin = Math.Max(tmin, Math.Min(t1, t2));
                tmax = Math.Min(tmax, Math.Max(t1, t2));
                if (tmin > tmax) return false;
            }
            if (tmax < 0) return false;
            // A ray starting inside the box hits at distance 0, while Unity's raycasts don't
            // detect a collider that contains the ray's origin.
            dist = Math.Max(0f, tmin);
            return true;
        }
    }
}
