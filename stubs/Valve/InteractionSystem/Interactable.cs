// Stand-in for SteamVR's interaction system (a device plug-in), not SteamVR itself: Interactable, Throwable, InteractableHoverEvents and VelocityEstimator.
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Events;

namespace Valve.VR.InteractionSystem
{
    /// <summary>Marks an object hands can hover and grab (while enabled); Hand keeps these two fields.</summary>
    public class Interactable : MonoBehaviour
    {
        /// <summary>
        /// Only these two fields here, set by Hand; the SteamVR Interactable also highlights the
        /// object on hover and has more settings and events, none of which this stub does.
        /// </summary>
        [NonSerialized] public Hand attachedToHand;
        [NonSerialized] public Hand hoveringHand;
    }

    /// <summary>Turns the hand's messages into UnityEvents.</summary>
    public class InteractableHoverEvents : MonoBehaviour
    {
        public UnityEvent onHandHoverBegin = new UnityEvent();
        public UnityEvent onHandHoverEnd = new UnityEvent();
        public UnityEvent onAttachedToHand = new UnityEvent();
        public UnityEvent onDetachedFromHand = new UnityEvent();

        private void OnHandHoverBegin(Hand hand)
        {
            onHandHoverBegin.Invoke();
        }

        private void OnHandHoverEnd(Hand hand)
        {
            onHandHoverEnd.Invoke();
        }

        private void OnAttachedToHand(Hand hand)
        {
            onAttachedToHand.Invoke();
        }

        private void OnDetachedFromHand(Hand hand)
        {
            onDetachedFromHand.Invoke();
        }
    }

    /// <summary>
    /// Its attachmentFlags are what Hand.Grab applies. While held it has the VelocityEstimator sample the
    /// motion; on release the Rigidbody gets the estimated velocity and angular velocity.
    /// </summary>
    [RequireComponent(typeof(Interactable))]
    public class Throwable : MonoBehaviour
    {
        public Hand.AttachmentFlags attachmentFlags = Hand.AttachmentFlags.DetachFromOtherHand
            | Hand.AttachmentFlags.VelocityMovement | Hand.AttachmentFlags.TurnOnKinematic;

        private void OnAttachedToHand(Hand hand)
        {
            VelocityEstimator estimator = GetComponent<VelocityEstimator>();
            if (estimator != null)
            {
                estimator.BeginEstimatingVelocity();
            }
        }

        private void OnDetachedFromHand(Hand hand)
        {
            VelocityEstimator estimator = GetComponent<VelocityEstimator>();
            Rigidbody body = GetComponent<Rigidbody>();
            if (estimator == null)
            {
                return;
            }
            estimator.FinishEstimatingVelocity();
            if (body != null)
            {
                body.velocity = estimator.GetVelocityEstimate();
                body.angularVelocity = estimator.GetAngularVelocityEstimate();
            }
        }
    }

    /// <summary>
    /// While estimating, samples the object's movement every frame and averages the last
    /// velocityAverageFrames (angularVelocityAverageFrames) samples; angular velocity is in radians/s.
    /// </summary>
    public class VelocityEstimator : MonoBehaviour
    {
        public int velocityAverageFrames = 5;
        public int angularVelocityAverageFrames = 11;

        [NonSerialized] private bool estimating;
        [NonSerialized] private List<Vector3> velocities;
        [NonSerialized] private List<Vector3> angularVelocities;
        private Vector3 lastPosition;
        private Quaternion lastRotation;

        public void BeginEstimatingVelocity()
        {
            estimating = true;
            velocities = new List<Vector3>();
            angularVelocities = new List<Vector3>();
            lastPosition = transform.position;
            lastRotation = transform.rotation;
        }

        public void FinishEstimatingVelocity()
        {
            estimating = false;
        }

        private void Update()
        {
            float dt = Time.deltaTime;
            if (!estimating || dt <= 0f)
            {
                return;
            }
            Vector3 position = transform.position;
            Quaternion rotation = transform.rotation;
            Add(velocities, (position - lastPosition) / dt, velocityAverageFrames);
            Add(angularVelocities, AngularVelocity(lastRotation, rotation, dt), angularVelocityAverageFrames);
            lastPosition = position;
            lastRotation = rotation;
        }

        public Vector3 GetVelocityEstimate()
        {
            return Average(velocities);
        }

        public Vector3 GetAngularVelocityEstimate()
        {
            return Average(angularVelocities);
        }

        private static void Add(List<Vector3> samples, Vector3 sample, int keep)
        {
            samples.Add(sample);
            while (samples.Count > Math.Max(keep, 1))
            {
                samples.RemoveAt(0);
            }
        }

        private static Vector3 Average(List<Vector3> samples)
        {
            if (samples == null || samples.Count == 0)
            {
                return Vector3.zero;
            }
            Vector3 sum = Vector3.zero;
            foreach (Vector3 sample in samples)
            {
                sum += sample;
            }
            return sum / samples.Count;
        }

        // Rotation from a to b as axis * angle / dt: delta = b * inverse(a), for unit quaternions.
        private static Vector3 AngularVelocity(Quaternion a, Quaternion b, float dt)
        {
            float ax = -a.x, ay = -a.y, az = -a.z, aw = a.w;
            float w = b.w * aw - b.x * ax - b.y * ay - b.z * az;
            float x = b.w * ax + b.x * aw + b.y * az - b.z * ay;
            float y = b.w * ay - b.x * az + b.y * aw + b.z * ax;
            float z = b.w * az + b.x * ay - b.y * ax + b.z * aw;
            if (w < 0f)
            {
                w = -w; x = -x; y = -y; z = -z;
            }
            float s = (float)Math.Sqrt(Math.Max(0f, 1f - w * w));
            if (s < 1e-6f)
            {
                return Vector3.zero;
            }
            float angle = 2f * (float)Math.Acos(Math.Min(1f, w));
            return new Vector3(x, y, z) * (angle / (s * dt));
        }
    }
}
