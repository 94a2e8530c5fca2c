// Plain stand-in for the Unity engine: colliders, overlaps with their trigger and collision
// messages, raycasts and layers. Bodies are not simulated; a box is axis-aligned and scale is ignored.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    public enum ForceMode
    {
        Force,
        Acceleration,
        Impulse,
        VelocityChange
    }

    public abstract class Collider : Component
    {
        public bool enabled = true;
        public bool isTrigger;
        public Vector3 center;

        internal Vector3 worldCenter
        {
            get { return transform.position + center; }
        }

        internal abstract Vector3 ClosestPoint(Vector3 p);
        internal abstract bool Raycast(Ray ray, out float distance, out Vector3 normal);

        internal bool alive
        {
            get { return this && enabled && gameObject.activeInHierarchy; }
        }
    }

    public class SphereCollider : Collider
    {
        public float radius = 0.5f;

        internal override Vector3 ClosestPoint(Vector3 p)
        {
            Vector3 d = p - worldCenter;
            return d.magnitude <= radius ? p : worldCenter + d.normalized * radius;
        }

        internal override bool Raycast(Ray ray, out float distance, out Vector3 normal)
        {
            Vector3 l = ray.origin - worldCenter;
            float b = Vector3.Dot(l, ray.direction);
            float disc = b * b - (l.sqrMagnitude - radius * radius);
            distance = -b - MathF.Sqrt(MathF.Max(disc, 0f));
            normal = (ray.origin + ray.direction * distance - worldCenter).normalized;
            return disc >= 0f && distance >= 0f;
        }
    }

    public class BoxCollider : Collider
    {
        public Vector3 size = Vector3.one;

        internal override Vector3 ClosestPoint(Vector3 p)
        {
            Vector3 c = worldCenter;
            Vector3 h = size / 2f;
            return new Vector3(Math.Clamp(p.x, c.x - h.x, c.x + h.x), Math.Clamp(p.y, c.y - h.y, c.y + h.y), Math.Clamp(p.z, c.z - h.z, c.z + h.z));
        }

        internal override bool Raycast(Ray ray, out float distance, out Vector3 normal)
        {
            Vector3 c = worldCenter;
            float[] o = { ray.origin.x, ray.origin.y, ray.origin.z };
            float[] d = { ray.direction.x, ray.direction.y, ray.direction.z };
            float[] lo = { c.x - size.x / 2f, c.y - size.y / 2f, c.z - size.z / 2f };
            float[] hi = { c.x + size.x / 2f, c.y + size.y / 2f, c.z + size.z / 2f };
            float near = float.NegativeInfinity, far = float.PositiveInfinity;
            int axis = 0;
            for (int i = 0; i < 3; i++)
            {
                if (MathF.Abs(d[i]) < 1e-8f)
                {
                    if (o[i] < lo[i] || o[i] > hi[i])
                        near = float.PositiveInfinity;
                    continue;
                }
                float t1 = (lo[i] - o[i]) / d[i], t2 = (hi[i] - o[i]) / d[i];
                if (MathF.Min(t1, t2) > near)
                {
                    near = MathF.Min(t1, t2);
                    axis = i;
                }
                far = MathF.Min(far, MathF.Max(t1, t2));
            }
            float[] n = new float[3];
            n[axis] = -MathF.Sign(d[axis]);
            normal = new Vector3(n[0], n[1], n[2]);
            distance = near;
            // A ray that starts inside the box does not hit it, as in the engine.
            return near <= far && near >= 0f;
        }
    }

    public class Rigidbody : Component
    {
        public bool isKinematic;
        public Vector3 velocity;

        public void AddRelativeForce(Vector3 force, ForceMode mode = ForceMode.Force)
        {
            // Every mode adds the rotated force straight to velocity, as VelocityChange does in
            // Unity. Unity scales Force by time step and mass, Acceleration by time step and
            // Impulse by mass. Velocity is never applied to the position here.
            velocity += transform.rotation * force;
        }
    }

    public class Collision
    {
        public GameObject gameObject;
    }

    public struct Ray
    {
        public Vector3 origin;
        public Vector3 direction;

        public Ray(Vector3 origin, Vector3 direction)
        {
            this.origin = origin;
            this.direction = direction.normalized;
        }
    }

    public struct RaycastHit
    {
        public Vector3 point;
        public Vector3 normal;
    }

    public static class LayerMask
    {
        static readonly List<string> layers = new List<string> { "Default", "TransparentFX", "Ignore Raycast", null, "Water", "UI", null, null };

        /// <summary>
        /// A name the engine does not build in takes the next free user layer on its first use.
        /// </summary>
        public static int NameToLayer(string layerName)
        {
            int layer = layers.IndexOf(layerName);
            // Unity returns -1 for a layer name that is not set up in the project. This stub never
            // does: an unknown name gets a new layer, so GetMask of a misspelt name sets a fresh
            // bit.
            if (layer < 0)
            {
                layers.Add(layerName);
                layer = layers.Count - 1;
            }
            return layer;
        }

        public static int GetMask(params string[] layerNames)
        {
            int mask = 0;
            foreach (string layerName in layerNames)
                mask |= 1 << NameToLayer(layerName);
            return mask;
        }
    }

    public static class Physics
    {
        static Dictionary<(Collider, Collider), bool> contacts = new Dictionary<(Collider, Collider), bool>();

        static List<Collider> Colliders()
        {
            List<Collider> all = new List<Collider>();
            foreach (Collider c in Object.FindObjectsOfType<Collider>())
            {
                if (c.enabled)
                    all.Add(c);
            }
            return all;
        }

        public static bool Raycast(Ray ray, out RaycastHit hitInfo, float maxDistance, int layerMask)
        {
            hitInfo = new RaycastHit();
            bool found = false;
            foreach (Collider c in Colliders())
            {
                if ((layerMask & (1 << c.gameObject.layer)) == 0)
                    continue;
                if (c.Raycast(ray, out float distance, out Vector3 normal) && distance <= maxDistance)
                {
                    maxDistance = distance;
                    hitInfo.point = ray.origin + ray.direction * distance;
                    hitInfo.normal = normal;
                    found = true;
                }
            }
            return found;
        }

        static bool Overlap(Collider a, Collider b)
        {
            if (a is BoxCollider boxA && b is BoxCollider boxB)
            {
                Vector3 d = a.worldCenter - b.worldCenter;
                Vector3 s = (boxA.size + boxB.size) / 2f;
                return MathF.Abs(d.x) < s.x && MathF.Abs(d.y) < s.y && MathF.Abs(d.z) < s.z;
            }
            if (a is SphereCollider sphere)
                return Vector3.Distance(b.ClosestPoint(a.worldCenter), a.worldCenter) < sphere.radius;
            return Overlap(b, a);
        }

        /// <summary>
        /// One physics step: each overlapping pair of colliders on different objects gets its
        /// Enter, Stay and Exit messages, as triggers when either is one. A pair whose collider is
        /// destroyed, disabled or deactivated is dropped without a message.
        /// </summary>
        internal static void Step()
        {
            List<Collider> all = Colliders();
            Dictionary<(Collider, Collider), bool> now = new Dictionary<(Collider, Collider), bool>();
            List<(Collider, Collider, bool, string)> messages = new List<(Collider, Collider, bool, string)>();
            for (int i = 0; i < all.Count; i++)
            {
                for (int j = i + 1; j < all.Count; j++)
                {
                    // Unity sends trigger and collision messages only when a Rigidbody is in the
                    // pair. Here Rigidbody is ignored, so two plain colliders still get messages.
                    if (all[i].gameObject == all[j].gameObject || !Overlap(all[i], all[j]))
                        continue;
                    bool known = contacts.TryGetValue((all[i], all[j]), out bool trigger);
                    if (!known)
                        trigger = all[i].isTrigger || all[j].isTrigger;
                    now[(all[i], all[j])] = trigger;
                    messages.Add((all[i], all[j], trigger, known ? "Stay" : "Enter"));
                }
            }
            foreach (KeyValuePair<(Collider, Collider), bool> old in contacts)
            {
                if (!now.ContainsKey(old.Key) && old.Key.Item1.alive && old.Key.Item2.alive)
                    messages.Add((old.Key.Item1, old.Key.Item2, old.Value, "Exit"));
            }
            contacts = now;
            foreach ((Collider a, Collider b, bool trigger, string phase) in messages)
            {
                Deliver(a, b, trigger, phase);
                Deliver(b, a, trigger, phase);
            }
        }

        static void Deliver(Collider self, Collider other, bool trigger, string phase)
        {
            if (!self)
                return;
            if (trigger)
                self.gameObject.Message("OnTrigger" + phase, other);
            else
                self.gameObject.Message("OnCollision" + phase, new Collision { gameObject = other.gameObject });
        }

        internal static void Clear()
        {
            contacts.Clear();
        }
    }
}
