// Stand-in for UnityEngine (the game engine), not the engine itself: the host's and tests' way to deliver what the physics step, particle system and animations would raise.
using System.Collections.Generic;

namespace UnityEngine
{
    /// <summary>
    /// Stand-in only. Each call raises the engine message on both sides, as the physics step
    /// would: on the collider's object and, when the collider's Rigidbody sits on another
    /// (parent) object, on that object too. Nothing is raised when either collider is missing,
    /// destroyed, disabled or on an inactive object, since the engine has no contact then.
    /// </summary>
    public static class Contacts
    {
        public static void TriggerEnter(Collider a, Collider b)
        {
            Pair(a, b, "OnTriggerEnter", b, a);
        }

        public static void TriggerStay(Collider a, Collider b)
        {
            Pair(a, b, "OnTriggerStay", b, a);
        }

        public static void TriggerExit(Collider a, Collider b)
        {
            Pair(a, b, "OnTriggerExit", b, a);
        }

        public static void CollisionEnter(Collider a, Collider b)
        {
            CollisionPair(a, b, "OnCollisionEnter");
        }

        public static void CollisionStay(Collider a, Collider b)
        {
            CollisionPair(a, b, "OnCollisionStay");
        }

        public static void CollisionExit(Collider a, Collider b)
        {
            CollisionPair(a, b, "OnCollisionExit");
        }

        /// <summary>
        /// A particle of the system on particleObject hit other: OnParticleCollision(GameObject) is
        /// raised on the system's object (with other) and on other (with particleObject).
        /// </summary>
        public static void ParticleCollision(GameObject particleObject, GameObject other)
        {
            if (!Live(particleObject) || !Live(other))
            {
                return;
            }
            particleObject.SendMessage("OnParticleCollision", other, SendMessageOptions.DontRequireReceiver);
            if (Live(other))
            {
                other.SendMessage("OnParticleCollision", particleObject, SendMessageOptions.DontRequireReceiver);
            }
        }

        /// <summary>
        /// The system has finished (all particles gone): it is marked stopped and
        /// OnParticleSystemStopped is raised on its object.
        /// </summary>
        public static void ParticleSystemStopped(ParticleSystem ps)
        {
            if (ps == null)
            {
                return;
            }
            ps.Stop(false, ParticleSystemStopBehavior.StopEmittingAndClear);
            if (Live(ps.gameObject))
            {
                ps.gameObject.SendMessage("OnParticleSystemStopped", null, SendMessageOptions.DontRequireReceiver);
            }
        }

        /// <summary>An animation event: calls method (with argument, or none) on target's scripts.</summary>
        public static void AnimationEvent(GameObject target, string method, object argument = null)
        {
            if (Live(target))
            {
                target.SendMessage(method, argument, SendMessageOptions.DontRequireReceiver);
            }
        }

        private static void CollisionPair(Collider a, Collider b, string message)
        {
            if (!Live(a) || !Live(b))
            {
                return;
            }
            Pair(a, b, message, new Collision(b), new Collision(a));
        }

        private static void Pair(Collider a, Collider b, string message, object toA, object toB)
        {
            if (!Live(a) || !Live(b))
            {
                return;
            }
            // Receivers are found before any is called, as the engine gathers contacts first.
            List<GameObject> sideA = Receivers(a);
            List<GameObject> sideB = Receivers(b);
            foreach (GameObject go in sideA)
            {
                if (go != null)
                {
                    go.SendMessage(message, toA, SendMessageOptions.DontRequireReceiver);
                }
            }
            foreach (GameObject go in sideB)
            {
                if (go != null)
                {
                    go.SendMessage(message, toB, SendMessageOptions.DontRequireReceiver);
                }
            }
        }

        private static List<GameObject> Receivers(Collider c)
        {
            List<GameObject> list = new List<GameObject>();
            list.Add(c.gameObject);
            Rigidbody body = c.attachedRigidbody;
            if (body != null && body.gameObject != c.gameObject)
            {
                list.Add(body.gameObject);
            }
            return list;
        }

        private static bool Live(Collider c)
        {
            return c != null && c.enabled && c.gameObject.activeInHierarchy;
        }

        private static bool Live(GameObject go)
        {
            return go != null && go.activeInHierarchy;
        }
    }
}
