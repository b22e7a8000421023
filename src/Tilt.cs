/*
 * Tilts this object about its local X axis in step with a sliding button. As pushButton's local X
 * moves from its rest value to 0.5 units less, the angle goes from startRotationX to endRotationX.
 * SetRotationComplete freezes the angle, and RotationEnd snaps back to the start angle and resumes
 * tracking.
 */
using UnityEngine;

public class Tilt : MonoBehaviour
{
    [SerializeField]
    private Transform pushButton;

    [SerializeField]
    private float startRotationX;

    [SerializeField]
    private float endRotationX;

    private float startPositionX;

    private bool rotationComplete = false;

    private void Awake()
    {
        if (pushButton)
        {
            startPositionX = pushButton.localPosition.x;
        }
    }

    private void Start()
    {
        if (pushButton)
        {
            // Start reads the rest position again, so the value seen at Start replaces the one
            // from Awake.
            startPositionX = pushButton.localPosition.x;
        }
    }

    void Update()
    {
        if (!rotationComplete)
        {
            // InverseLerp clamps to 0..1. With a rest X of 0.2 and the button at 0.0, the value is
            // 0.4, so the angle is 40% of the way to endRotationX.
            float tempvalue = Mathf.InverseLerp(startPositionX, startPositionX - 0.5f, pushButton.localPosition.x);

            // Y and Z keep their current Euler angles, so only the X tilt changes.
            transform.localRotation = Quaternion.Euler(Mathf.Lerp(startRotationX, endRotationX, tempvalue), transform.localEulerAngles.y, transform.localEulerAngles.z);
        }
    }

    public void RotationEnd()
    {
        transform.localRotation = Quaternion.Euler(startRotationX, transform.localEulerAngles.y, transform.localEulerAngles.z);
        rotationComplete = false;
    }

    public void SetRotationComplete()
    {
        rotationComplete = true;
    }
}
