/*
 * Registers its GameObject as the player head with Operator on its first Update, and clears that
 * registration with null when destroyed.
 */
using System.Collections.Generic; //#used
using UnityEngine;
using UnityEngine.SceneManagement; //#usedtempinactive

public class PlayerHeadActivator : MonoBehaviour
{
    private bool isMessageSent = false;
    private void Update()
    {
        if (!isMessageSent)
        {
            isMessageSent = true;
            Operator.SetPlayerHead(this.gameObject);
        }
    }

    private void OnDestroy()
    {
        Operator.SetPlayerHead(null);
    }
}
