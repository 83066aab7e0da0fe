// Stand-in for Unity's engine (UnityEngine): colliders, rigidbodies as plain state, and Physics.Raycast against
// the colliders' boxes. No simulation: forces, collisions and triggers don't happen.
using System;
using System.Linq;

namespace UnityEngine
{
    public enum ForceMode { Force = 0, Acceleration = 5, Impulse = 1, VelocityChange = 2 }
    public enum RigidbodyConstraints { None = 0, FreezeAll = 126 }
    public enum QueryTriggerInteraction { UseGlobal, Ignore, Collide }

    public class Rigidbody : Component
    {
        public Vector3 velocity { get; set; }
        public Vector3 angularVelocity { get; set; }
        public float mass { get; set; } = 1f;
        public float drag { get; set; }
        public float angularDrag { get; set; } = 0.05f;
        public bool useGravity { get; set; } = true;
        public bool isKinematic { get; set; }
        public RigidbodyConstraints constraints { get; set; }
        public Vector3 position { get => transform.position; set => transform.position = value; }
        public Quaternion rotation { get => transform.rotation; set => transform.rotation = value; }
        /// <summary>Records the velocity change an impulse or velocity change would give; nothing moves.</summary>
        public void AddForce(Vector3 force, ForceMode mode = ForceMode.Force)
        {
            if (isKinematic) return;
            if (mode == ForceMode.Impulse) velocity += force / mass;
            else if (mode == ForceMode.VelocityChange) velocity += force;
        }
        public void AddForce(float x, float y, float z, ForceMode mode = ForceMode.Force) => AddForce(new Vector3(x, y, z), mode);
        public void AddRelativeForce(Vector3 force, ForceMode mode = ForceMode.Force) => AddForce(transform.TransformDirection(force), mode);
        public void AddTorque(Vector3 torque, ForceMode mode = ForceMode.Force) { }
        public void AddExplosionForce(float force, Vector3 position, float radius) { }
        public void MovePosition(Vector3 p) => transform.position = p;
        public void MoveRotation(Quaternion r) => transform.rotation = r;
        public void Sleep() { velocity = Vector3.zero; angularVelocity = Vector3.zero; }
        public void WakeUp() { }
    }

    public class PhysicMaterial : Object { public float bounciness { get; set; } }

    public class Collider : Component
    {
        public bool enabled { get; set; } = true;
        public bool isTrigger { get; set; }
        public PhysicMaterial material { get; set; }
        public Rigidbody attachedRigidbody => GetComponentInParent<Rigidbody>();
        /// <summary>The local box the ray test uses: a unit box unless the collider says otherwise.</summary>
        internal virtual void LocalBox(out Vector3 center, out Vector3 size) { center = Vector3.zero; size = Vector3.one; }
        public Bounds bounds
        {
            get
            {
                LocalBox(out var c, out var s);
                return new Bounds(transform.TransformPoint(c), Abs(Vector3.Scale(s, transform.lossyScale)));
            }
        }
        static Vector3 Abs(Vector3 v) => new Vector3(Math.Abs(v.x), Math.Abs(v.y), Math.Abs(v.z));
        public Vector3 ClosestPoint(Vector3 p) => bounds.Contains(p) ? p : bounds.center;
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
        internal override void LocalBox(out Vector3 c, out Vector3 s) { c = center; s = Vector3.one * radius * 2f; }
    }
    public class CapsuleCollider : Collider
    {
        public Vector3 center { get; set; }
        public float radius { get; set; } = 0.5f;
        public float height { get; set; } = 2f;
        internal override void LocalBox(out Vector3 c, out Vector3 s) { c = center; s = new Vector3(radius * 2f, height, radius * 2f); }
    }
    public class MeshCollider : Collider
    {
        public bool convex { get; set; }
        public Mesh sharedMesh { get; set; }
    }

    public class Collision
    {
        public Collider collider { get; set; }
        public GameObject gameObject => collider?.gameObject;
        public Transform transform => collider?.transform;
        public Rigidbody rigidbody => collider?.attachedRigidbody;
        public Vector3 relativeVelocity { get; set; }
        public ContactPoint[] contacts { get; set; } = new ContactPoint[0];
    }
    public struct ContactPoint { public Vector3 point { get; set; } public Vector3 normal { get; set; } }

    public struct RaycastHit
    {
        public Collider collider { get; set; }
        public Vector3 point { get; set; }
        public Vector3 normal { get; set; }
        public float distance { get; set; }
        public Transform transform => collider?.transform;
        public Rigidbody rigidbody => collider?.attachedRigidbody;
    }

    public struct LayerMask
    {
        static readonly string[] names = new string[32];
        static LayerMask()
        {
            names[0] = "Default"; names[1] = "TransparentFX"; names[2] = "Ignore Raycast"; names[4] = "Water"; names[5] = "UI";
            names[8] = "ChipsCollider"; names[9] = "PlayerDeta"; names[10] = "InviteButton";
        }
        public int value { get; set; }
        public static implicit operator int(LayerMask m) => m.value;
        public static implicit operator LayerMask(int v) => new LayerMask { value = v };
        public static int NameToLayer(string layerName) => Array.IndexOf(names, layerName);
        public static string LayerToName(int layer) => layer >= 0 && layer < 32 ? names[layer] ?? "" : "";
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
        public const int IgnoreRaycastLayer = 1 << 2;
        public const int AllLayers = -1;
        public static Vector3 gravity { get; set; } = new Vector3(0, -9.81f, 0);
        public static bool queriesHitTriggers { get; set; } = true;

        public static bool Raycast(Ray ray, out RaycastHit hitInfo) => Raycast(ray, out hitInfo, float.PositiveInfinity, DefaultRaycastLayers);
        public static bool Raycast(Ray ray, out RaycastHit hitInfo, float maxDistance) => Raycast(ray, out hitInfo, maxDistance, DefaultRaycastLayers);
        public static bool Raycast(Ray ray, out RaycastHit hitInfo, float maxDistance, int layerMask) =>
            Cast(ray.origin, ray.direction, maxDistance, layerMask, out hitInfo);
        public static bool Raycast(Ray ray, out RaycastHit hitInfo, float maxDistance, int layerMask, QueryTriggerInteraction q) =>
            Cast(ray.origin, ray.direction, maxDistance, layerMask, out hitInfo);
        public static bool Raycast(Ray ray) => Raycast(ray, out _);
        public static bool Raycast(Ray ray, float maxDistance) => Raycast(ray, out _, maxDistance);
        public static bool Raycast(Ray ray, float maxDistance, int layerMask) => Raycast(ray, out _, maxDistance, layerMask);
        public static bool Raycast(Vector3 origin, Vector3 direction, out RaycastHit hitInfo, float maxDistance = float.PositiveInfinity, int layerMask = DefaultRaycastLayers) =>
            Cast(origin, direction.normalized, maxDistance, layerMask, out hitInfo);
        public static bool Raycast(Vector3 origin, Vector3 direction, float maxDistance = float.PositiveInfinity, int layerMask = DefaultRaycastLayers) =>
            Cast(origin, direction.normalized, maxDistance, layerMask, out _);
        public static RaycastHit[] RaycastAll(Ray ray, float maxDistance = float.PositiveInfinity, int layerMask = DefaultRaycastLayers) =>
            Hits(ray.origin, ray.direction, maxDistance, layerMask).ToArray();

        static bool Cast(Vector3 origin, Vector3 dir, float max, int mask, out RaycastHit hit)
        {
            hit = Hits(origin, dir, max, mask).OrderBy(h => h.distance).FirstOrDefault();
            return !(hit.collider is null);
        }

        static System.Collections.Generic.IEnumerable<RaycastHit> Hits(Vector3 origin, Vector3 dir, float max, int mask)
        {
            foreach (Collider c in EngineHost.FindObjects(typeof(Collider), false))
            {
                if (!c.enabled || (mask & (1 << c.gameObject.layer)) == 0) continue;
                if (BoxHit(c, origin, dir, out float d, out Vector3 n) && d <= max)
                    yield return new RaycastHit { collider = c, distance = d, point = origin + dir * d, normal = n };
            }
        }

        /// <summary>Ray against the collider's box (centre and size times lossyScale), in the box's own axes.</summary>
        static bool BoxHit(Collider c, Vector3 origin, Vector3 dir, out float dist, out Vector3 normal)
        {
            dist = 0; normal = Vector3.zero;
            var t = c.transform;
            c.LocalBox(out var center, out var size);
            var s = t.lossyScale;
            var inv = Quaternion.Inverse(t.rotation);
            var o = inv * (origin - t.position) - Vector3.Scale(center, s);
            var d = inv * dir;
            var half = new Vector3(Math.Abs(size.x * s.x), Math.Abs(size.y * s.y), Math.Abs(size.z * s.z)) * 0.5f;
            float tmin = float.NegativeInfinity, tmax = float.PositiveInfinity;
            int axis = 0;
            for (int i = 0; i < 3; i++)
            {
                if (Math.Abs(d[i]) < 1e-8f)
                {
                    if (o[i] < -half[i] || o[i] > half[i]) return false;
                    continue;
                }
                float t1 = (-half[i] - o[i]) / d[i], t2 = (half[i] - o[i]) / d[i];
                if (t1 > t2) (t1, t2) = (t2, t1);
                if (t1 > tmin) { tmin = t1; axis = i; }
                if (t2 < tmax) tmax = t2;
                if (tmin > tmax) return false;
            }
            if (tmax < 0) return false;
            dist = Math.Max(0f, tmin);
            var nl = Vector3.zero; nl[axis] = d[axis] > 0 ? -1 : 1;
            normal = t.rotation * nl;
            return true;
        }
    }
}
