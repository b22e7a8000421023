/*
 * Tilts the handle about its local Z between the start and end angles as the button sinks up to
 * 0.5 units below its starting height. InverseLerp clamps, so a button 0.25 down gives the
 * midpoint angle and further travel stays at the end angle.
 */
using UnityEngine;

public class FireExtinguisherHandle : MonoBehaviour
{
    [SerializeField] private Transform buttonTransform;
    private float startY;
    [SerializeField] private float startRotation;
    [SerializeField] private float endRotation;

    private void Awake()
    {
        startY = buttonTransform.localPosition.y;
    }

    // Update is called once per frame
    void Update()
    {
        transform.localRotation = Quaternion.Euler(0, 0, Mathf.Lerp(startRotation, endRotation, Mathf.InverseLerp(startY, startY - 0.5f, buttonTransform.localPosition.y)));
    }
}
