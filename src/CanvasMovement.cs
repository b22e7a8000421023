/*
 * Slides the object's local position smoothly toward a target that MoveBy offsets; Awake seeds the
 * target with the starting position.
 */
using UnityEngine;

public class CanvasMovement : MonoBehaviour
{
    private Vector3 desiredPosition = Vector3.zero;

    void Awake()
    {
        desiredPosition = transform.localPosition;
    }

    void Update()
    {
        transform.localPosition = Vector3.Lerp(transform.localPosition, desiredPosition, Time.deltaTime * 4f);
    }

    public void MoveBy(Vector3 moveBy)
    {
        desiredPosition += moveBy;
    }
}
