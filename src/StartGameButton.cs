/*
 * Forwards a start request to the referenced SceneController and hides this button. Without a
 * reference it does nothing and stays visible.
 */
using UnityEngine;

public class StartGameButton : MonoBehaviour
{
    [SerializeField]
    private SceneController myGameControllerReference;

    public void StartTheGame()
    {
        if (myGameControllerReference)
        {
            myGameControllerReference.StartTheGame();
            this.gameObject.SetActive(false);
        }
    }
}
