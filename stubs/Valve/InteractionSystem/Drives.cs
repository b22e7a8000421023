// Stand-in for SteamVR's interaction system (a device plug-in), not SteamVR itself: LinearMapping, LinearDrive, CircularDrive and HoverButton, moved by the host or a test.
using System;
using UnityEngine;
using UnityEngine.Events;

namespace Valve.VR.InteractionSystem
{
    [Serializable]
    public class HandEvent : UnityEvent<Hand>
    {
    }

    public class LinearMapping : MonoBehaviour
    {
        public float value;
    }

    public class LinearDrive : MonoBehaviour
    {
        public Transform startPosition;
        public Transform endPosition;
        public LinearMapping linearMapping;

        /// <summary>
        /// Stand-in only: the hand drags the drive to this fraction (clamped to 0..1). The object moves to that
        /// point between startPosition and endPosition, and the linearMapping (this object's own when none is
        /// set) takes the value.
        /// </summary>
        public void MoveTo(float value)
        {
            value = Mathf.Clamp01(value);
            if (linearMapping == null)
            {
                linearMapping = GetComponent<LinearMapping>();
            }
            if (linearMapping != null)
            {
                linearMapping.value = value;
            }
            if (startPosition != null && endPosition != null)
            {
                transform.position = Vector3.Lerp(startPosition.position, endPosition.position, value);
            }
        }
    }

    public class CircularDrive : MonoBehaviour
    {
        public enum Axis_t
        {
            XAxis,
            YAxis,
            ZAxis,
        }

        public Axis_t axisOfRotation = Axis_t.XAxis;
        public bool limited;
        public float minAngle = -45f;
        public float maxAngle = 45f;
        public float startAngle;
        public float outAngle;

        /// <summary>
        /// Stand-in only: the hand turns the drive to this angle in degrees (clamped to minAngle..maxAngle when
        /// limited). outAngle takes it and the object's local rotation becomes that angle about the axis.
        /// </summary>
        public void TurnTo(float angle)
        {
            outAngle = limited ? Mathf.Clamp(angle, minAngle, maxAngle) : angle;
            switch (axisOfRotation)
            {
                case Axis_t.XAxis:
                    transform.localRotation = Quaternion.Euler(outAngle, 0f, 0f);
                    break;
                case Axis_t.YAxis:
                    transform.localRotation = Quaternion.Euler(0f, outAngle, 0f);
                    break;
                default:
                    transform.localRotation = Quaternion.Euler(0f, 0f, outAngle);
                    break;
            }
        }
    }

    public class HoverButton : MonoBehaviour
    {
        public HandEvent onButtonDown = new HandEvent();
        public HandEvent onButtonUp = new HandEvent();
        [NonSerialized] public bool engaged;

        /// <summary>Stand-in only: the hand pushes the button in; raises onButtonDown unless already engaged or disabled.</summary>
        public void Press(Hand hand)
        {
            if (engaged || !isActiveAndEnabled)
            {
                return;
            }
            engaged = true;
            onButtonDown.Invoke(hand);
        }

        /// <summary>Stand-in only: the hand lets the pushed-in button come back out; raises onButtonUp if it was engaged.</summary>
        public void Release(Hand hand)
        {
            if (!engaged)
            {
                return;
            }
            engaged = false;
            onButtonUp.Invoke(hand);
        }
    }
}
