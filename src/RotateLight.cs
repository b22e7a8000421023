using UnityEngine;

public class RotateLight : MonoBehaviour
{

    // Update is called once per frame
    void Update()
    {
        // Spins at 250 degrees per second around the local y axis.
        transform.Rotate(0.0f, 250.0f*Time.deltaTime, 0.0f, Space.Self);
    }
}
