/*
 * Whenever the grab pinch action is pressed or released on any hand, destroys every object tagged
 * Highlighter at once and again 0.3 seconds later through a name-based Invoke.
 */
using Valve.VR;
using UnityEngine;

public class VRControllerInput : MonoBehaviour
{
    private void Update()
    {
        if (SteamVR_Input._default.inActions.GrabPinch.GetStateDown(SteamVR_Input_Sources.Any) ||
            SteamVR_Input._default.inActions.GrabPinch.GetStateUp(SteamVR_Input_Sources.Any))
        {
            DestroyHighlights();

            //clear the highlights once more after a small delay
            Invoke("DestroyHighlights", 0.3f);
        }
    }

    /// <summary>
    /// Called by name from Invoke, so renaming it silently stops the delayed pass.
    /// </summary>
    private void DestroyHighlights()
    {
        GameObject[] highlightList = GameObject.FindGameObjectsWithTag("Highlighter");
        if (highlightList.Length > 0)
        {
            foreach (var highlight in highlightList)
            {
                Destroy(highlight);
            }

        }
    }
}
