using UnityEngine;

/// <summary>
/// Spawns a single negative cost popup under this object and records it as an expense.
/// </summary>
public class SpawnCostUI : MonoBehaviour
{
    #region VARIABLES
    [SerializeField] private GameObject costDisplayPrefab = null;
    #endregion

    #region SPAWN POINTS DISPLAY FUNCTIONS
    /// <summary>
    /// Spawns a new cost UI in with a Negative value
    /// </summary>
    /// <param name="newvalue"></param>
    public void SpawnNewCost(float newvalue)
    {
        //Firs off all, makes sure the value is negative
        newvalue = Mathf.Abs(newvalue) * -1f;

        //If the prefab has been set within the inspector panel, instantiates 
        if (costDisplayPrefab)
        {
            // With no prefab set, the cost is neither shown nor recorded.
            GameObject pointsobject = GameObject.Instantiate(costDisplayPrefab);
            if (pointsobject)
            {
                //Parents the display and resets its transform
                Transform costdisplaytransform = pointsobject.transform;
                if(costdisplaytransform)
                {
                    pointsobject.transform.SetParent(transform);
                    costdisplaytransform.localPosition = Vector3.zero;
                    costdisplaytransform.localRotation = Quaternion.identity;
                    // Same popup scale as the filling version so both look alike.
                    costdisplaytransform.localScale = new Vector3(0.0045f, 0.0025f, 1f);
                }

                //Sets the cost shown on the display
                CostDisplay newpointsdisplay = pointsobject.GetComponent<CostDisplay>();
                if (newpointsdisplay)
                {
                    newpointsdisplay.UpdateCost(newvalue);
                }

                //Adds the expense to data analytic tracking
                SceneScoreTracking sceneScoreTracker = Operator.GetActiveSceneScoreTracker();
                if(sceneScoreTracker)
                {
                    // Recorded after the display is set up, once per call.
                    sceneScoreTracker.AddNewExpense(newvalue);
                }
            }
        }
    }
    #endregion
}
