/*
 * Receives collision events but takes no action on them.
 */
using System.Collections.Generic; //#used
using UnityEngine;
using UnityEngine.SceneManagement; //#usedtempinactive

public class PullHandleLimit : MonoBehaviour
{
    private void OnCollisionEnter(Collision collision)
    {
    }

}
