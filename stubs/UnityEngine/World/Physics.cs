// Stand-in for UnityEngine (the game engine), not the engine itself: rigidbodies, colliders, collisions and ray casts (nothing is simulated).
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    public enum ForceMode
    {
        Force = 0,
        Impulse = 1,
        VelocityChange = 2,
        Acceleration = 5
    }

    [Flags]
    public enum RigidbodyConstraints
    {
        None = 0,
        FreezePositionX = 2,
        FreezePositionY = 4,
        FreezePositionZ = 8,
        FreezeRotation = 112,
        FreezeAll = 126
    }

    [Flags]
    public enum RigidbodyConstraints2D
    {
        None = 0,
        FreezeAll = 7
    }

    public enum QueryTriggerInteraction
    {
        UseGlobal = 0,
        Ignore = 1
    }

    /// <summary>
    /// Holds a body's values. Forces change the velocity at once (no simulation moves the body);
    /// a kinematic body ignores them. A body sleeps only when Sleep() is called (by the host or a
    /// test playing the physics) and wakes on WakeUp, on a non-zero velocity or on a force.
    /// </summary>
    public class Rigidbody : Component
    {
        private Vector3 linearVelocity;
        private bool sleeping;

        public float mass { get; } = 1f;
        public float drag { get; set; }
        public bool useGravity { get; set; } = true;
        public bool isKinematic { get; set; }
        public RigidbodyConstraints constraints { get; set; }
        public Vector3 angularVelocity { get; set; }

        public Vector3 velocity
        {
            get { return linearVelocity; }
            set
            {
                linearVelocity = value;
                if (value != Vector3.zero)
                {
                    sleeping = false;
                }
            }
        }

        public bool IsSleeping()
        {
            return sleeping;
        }

        public void Sleep()
        {
            sleeping = true;
            linearVelocity = Vector3.zero;
            angularVelocity = Vector3.zero;
        }

        public void WakeUp()
        {
            sleeping = false;
        }

        public void AddForce(Vector3 force, ForceMode mode = ForceMode.Force)
        {
            if (isKinematic)
            {
                return;
            }
            float scale;
            switch (mode)
            {
                case ForceMode.VelocityChange: scale = 1f; break;
                case ForceMode.Impulse: scale = 1f / mass; break;
                case ForceMode.Acceleration: scale = Time.fixedDeltaTime; break;
                default: scale = Time.fixedDeltaTime / mass; break;
            }
            Vector3 v = linearVelocity + force * scale;
            float x = (constraints & RigidbodyConstraints.FreezePositionX) != 0 ? 0f : v.x;
            float y = (constraints & RigidbodyConstraints.FreezePositionY) != 0 ? 0f : v.y;
            float z = (constraints & RigidbodyConstraints.FreezePositionZ) != 0 ? 0f : v.z;
            linearVelocity = new Vector3(x, y, z);
            sleeping = false;
        }

        public void AddForce(float x, float y, float z, ForceMode mode = ForceMode.Force)
        {
            AddForce(new Vector3(x, y, z), mode);
        }

        /// <summary>Only the linear part is applied; no torque is computed.</summary>
        public void AddForceAtPosition(Vector3 force, Vector3 position, ForceMode mode = ForceMode.Force)
        {
            AddForce(force, mode);
        }
    }

    public class Rigidbody2D : Component
    {
        public RigidbodyConstraints2D constraints { get; set; }

        /// <summary>A 2D body here never sleeps, so there is nothing to wake.</summary>
        public void WakeUp()
        {
        }
    }

    /// <summary>
    /// A collider. Its world bounds (used by Physics.RaycastAll) are the box around its local box
    /// (center, size) carried through the transform; a plain Collider or MeshCollider uses a unit
    /// box, like the engine's primitive meshes.
    /// </summary>
    public class Collider : Component
    {
        public bool enabled { get; set; } = true;
        public bool isTrigger { get; set; }

        public Rigidbody attachedRigidbody
        {
            get { return GetComponentInParent<Rigidbody>(); }
        }

        internal virtual void LocalBox(out Vector3 center, out Vector3 size)
        {
            center = Vector3.zero;
            size = Vector3.one;
        }

        internal void WorldBox(out Vector3 min, out Vector3 max)
        {
            Vector3 center;
            Vector3 size;
            LocalBox(out center, out size);
            min = new Vector3(float.PositiveInfinity, float.PositiveInfinity, float.PositiveInfinity);
            max = new Vector3(float.NegativeInfinity, float.NegativeInfinity, float.NegativeInfinity);
            for (int corner = 0; corner < 8; corner++)
            {
                Vector3 local = new Vector3(
                    center.x + ((corner & 1) == 0 ? -0.5f : 0.5f) * size.x,
                    center.y + ((corner & 2) == 0 ? -0.5f : 0.5f) * size.y,
                    center.z + ((corner & 4) == 0 ? -0.5f : 0.5f) * size.z);
                Vector3 p = transform.TransformPoint(local);
                min = Vector3.Min(min, p);
                max = Vector3.Max(max, p);
            }
        }
    }

    public class BoxCollider : Collider
    {
        public Vector3 center { get; } = Vector3.zero;
        public Vector3 size { get; set; } = Vector3.one;

        internal override void LocalBox(out Vector3 boxCenter, out Vector3 boxSize)
        {
            boxCenter = center;
            boxSize = size;
        }
    }

    public class MeshCollider : Collider
    {
    }

    /// <summary>What one side of a contact learns about the other (made by Contacts).</summary>
    public class Collision
    {
        private readonly Rigidbody otherBody;

        internal Collision(Collider other)
        {
            collider = other;
            otherBody = other.attachedRigidbody;
        }

        public Collider collider { get; private set; }

        /// <summary>The other body's object if it has a Rigidbody, else the other collider's.</summary>
        public GameObject gameObject
        {
            get { return otherBody != null ? otherBody.gameObject : collider.gameObject; }
        }
    }

    public struct RaycastHit
    {
        public Collider collider { get; internal set; }
        public Vector3 point { get; internal set; }

        public Transform transform
        {
            get { return collider != null ? collider.transform : null; }
        }
    }

    public static class Physics
    {
        public const int DefaultRaycastLayers = ~(1 << 2);

        /// <summary>
        /// Every enabled collider on an active object in the layer mask whose world bounds the ray
        /// enters within maxDistance (a ray starting inside a collider does not hit it).
        /// </summary>
        public static RaycastHit[] RaycastAll(Ray ray, float maxDistance = float.PositiveInfinity,
            int layerMask = DefaultRaycastLayers,
            QueryTriggerInteraction queryTriggerInteraction = QueryTriggerInteraction.UseGlobal)
        {
            Vector3 o = ray.origin;
            Vector3 d = ray.direction;
            if (d.sqrMagnitude == 0f)
            {
                return new RaycastHit[0];
            }
            d = d.normalized;

            List<RaycastHit> hits = new List<RaycastHit>();
            foreach (Collider c in Object.FindObjectsOfType<Collider>())
            {
                if (c == null || !c.enabled || !c.gameObject.activeInHierarchy)
                {
                    continue;
                }
                if (((1 << c.gameObject.layer) & layerMask) == 0)
                {
                    continue;
                }
                if (c.isTrigger && queryTriggerInteraction == QueryTriggerInteraction.Ignore)
                {
                    continue;
                }
                Vector3 min;
                Vector3 max;
                c.WorldBox(out min, out max);
                float enter;
                if (Enter(o, d, min, max, out enter) && enter <= maxDistance)
                {
                    RaycastHit hit = new RaycastHit();
                    hit.collider = c;
                    hit.point = o + d * enter;
                    hits.Add(hit);
                }
            }
            return hits.ToArray();
        }

        private static bool Enter(Vector3 o, Vector3 d, Vector3 min, Vector3 max, out float enter)
        {
            enter = float.NegativeInfinity;
            float exit = float.PositiveInfinity;
            for (int axis = 0; axis < 3; axis++)
            {
                float origin = axis == 0 ? o.x : axis == 1 ? o.y : o.z;
                float dir = axis == 0 ? d.x : axis == 1 ? d.y : d.z;
                float lo = axis == 0 ? min.x : axis == 1 ? min.y : min.z;
                float hi = axis == 0 ? max.x : axis == 1 ? max.y : max.z;
                if (Math.Abs(dir) < 1e-8f)
                {
                    if (origin < lo || origin > hi)
                    {
                        return false;
                    }
                    continue;
                }
                float t1 = (lo - origin) / dir;
                float t2 = (hi - origin) / dir;
                enter = Math.Max(enter, Math.Min(t1, t2));
                exit = Math.Min(exit, Math.Max(t1, t2));
            }
            return enter <= exit && enter >= 0f;
        }
    }
}
