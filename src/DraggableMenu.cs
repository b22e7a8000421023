/*
 * Grabbable object, made kinematic while attached to a hand, whose world height is clamped every
 * frame between minValue and maxValue while x and z move freely.
 */
using UnityEngine;
using Valve.VR.InteractionSystem;

public class DraggableMenu : PickupObject
{
    [SerializeField] private GameObject chain;
    [SerializeField] private float minValue;
    [SerializeField] private float maxValue;

    new void Awake()
    {
        base.Awake();
        GetComponent<Throwable>().attachmentFlags |= Hand.AttachmentFlags.TurnOnKinematic;
    }

    void Update()
    {
        transform.position = new Vector3(transform.position.x, Mathf.Clamp(transform.position.y, minValue, maxValue), transform.position.z);
    }
}
