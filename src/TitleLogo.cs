/*
 * Drives the title logo's Animator: hovering toggles the Hover flag, the first PlayGame fires the
 * Start trigger, and EnterGame loads the main menu.
 */
using UnityEngine;

public class TitleLogo : MonoBehaviour
{
    private Animator myDirector = null;

    private bool isGameStarted = false;

    private void Start()
    {
        myDirector = GetComponent<Animator>();
    }

    public void StartHover()
    {
        if (myDirector)
        {
            myDirector.SetBool("Hover", true);
        }
    }

    public void EndHover()
    {
        if (myDirector)
        {
            myDirector.SetBool("Hover", false);
        }
    }

    public void PlayGame()
    {
        // The flag is set before the Animator check, so later calls are ignored even when no
        // Animator was found.
        if (!isGameStarted)
        {
            isGameStarted = true;

            if (myDirector)
            {
                myDirector.SetBool("Hover", false);
                myDirector.SetTrigger("Start");
            }
        }
    }

    public void EnterGame()
    {
        var myGameManager = Operator.GetGameManager();
        // Loads nothing when no game manager is returned.
        if (myGameManager)
            myGameManager.LoadNewLevel(BuildSceneIndex.MAIN_MENU, 0);
    }
}
