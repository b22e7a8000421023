/*
 * Offers a return to the main menu that is blocked while its trigger overlaps an OptionsStation or
 * ServiceCounter. The trigger callbacks set that block and hide or show a highlight object. When
 * the block is clear, ReturnToMainMenu reports a level quit to analytics and asks the GameManager
 * to load the main menu.
 */
using UnityEngine;

public class ReturnToMainMenuOption : MonoBehaviour
{
    #region VARIABLES
    #region COMPONENT REFERENCES
    [SerializeField] private GameObject highlightReference = null;
    #endregion
    /// <summary>
    /// True while overlapping either station type; the highlight is hidden for that time.
    /// </summary>
    private bool isInsideTrigger = false;
    #endregion

    #region CHECK ONTRIGGER FUNCTIONS
    private void OnTriggerEnter(Collider other)
    {
        GameObject current = other.gameObject;
        // Walks up from the touching collider to the scene root, the root included.
        while(current)
        {
            // Matches a station component on the touching object or on any of its ancestors, so
            // colliders on child parts of a station count too.
            if (current.gameObject.GetComponent<OptionsStation>() ||
                current.gameObject.GetComponent<ServiceCounter>())
            {
                isInsideTrigger = true;
                if (highlightReference) { highlightReference.SetActive(false); }
                return;
            }

            // The root has no parent, which yields null and ends the loop.
            current = current.transform.parent ? current.transform.parent.gameObject : null;
        }
    }
    /// <summary>
    /// Mirrors OnTriggerEnter: clears the block and shows the highlight again on the first matching
    /// ancestor.
    /// </summary>
    private void OnTriggerExit(Collider other)
    {
        GameObject current = other.gameObject;
        while (current)
        {
            if (current.gameObject.GetComponent<OptionsStation>() ||
                current.gameObject.GetComponent<ServiceCounter>())
            {
                isInsideTrigger = false;
                if (highlightReference) { highlightReference.SetActive(true); }
                return;
            }

            current = current.transform.parent ? current.transform.parent.gameObject : null;
        }
    }
    #endregion
    /// <summary>
    /// Does nothing unless both the GameManager and an active SceneController are found. The quit
    /// is logged with the current level number before the load starts.
    /// </summary>
    public void ReturnToMainMenu()
    {
        if(isInsideTrigger == false)
        {
            //Ends the current Day and fades the Scene back to the Main Menu
            GameManager tempscript = Operator.GetGameManager();
            if (tempscript)
            {
                SceneController sceneControllerReference = Operator.GetActiveSceneController();
                if (sceneControllerReference)
                {
                    DataAnalyticsManager.LevelQuit(sceneControllerReference.GetCurrentLevelDataNumber());
                    tempscript.LoadNewLevel(BuildSceneIndex.MAIN_MENU, 0);
                }
            }
        }
    }
}
