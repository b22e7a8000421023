using UnityEngine;

/// <summary>
/// While filling, charges the drink fill cost once per elapsed second and shows it as a negative
/// cost popup.
/// </summary>
public class SpawnCostFillUI : MonoBehaviour
{
    #region VARIABLES
    [SerializeField] private GameObject costDisplayPrefab = null;

    private float currentFillCostTimer = 1f;
    private bool isFilling = false;
    #endregion

    private void LateUpdate()
    {
        //Adds cost per second onto level's expenses
        if(isFilling)
        {
            // The first charge falls just over a second after StartFilling, as the timer must pass
            // below zero.
            if(currentFillCostTimer < 0f)
            {
                SpawnNewCost(LevelData.GetFoodItemValue(FoodItemValues.COST_DRINK_FILL_PER_SECOND));
                currentFillCostTimer = 1f;
            }
            else
            {
                currentFillCostTimer -= Time.deltaTime;
            }
        }
    }

    /// <summary>
    /// Starts spawning a cost UI every second
    /// </summary>
    public void StartFilling()
    {
        currentFillCostTimer = 1f;
        isFilling = true;
    }
    /// <summary>
    /// Stops this script from spawning the points
    /// </summary>
    public void StopFilling()
    {
        isFilling = false;
        // Only StartFilling resets the timer to 1; UnPauseFilling resumes from wherever it
        // stopped.
        currentFillCostTimer = 10f;
    }

    public void PauseFilling()
    {
        isFilling = false;
    }

    public void UnPauseFilling()
    {
        isFilling = true;
    }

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
            GameObject pointsobject = GameObject.Instantiate(costDisplayPrefab);
            if (pointsobject)
            {
                //Parents the display and resets its transform
                Transform costdisplaytransform = pointsobject.transform;
                if(costdisplaytransform)
                {
                    // Parenting happens after instantiation with world position kept, so the local
                    // values below are set after it.
                    pointsobject.transform.SetParent(transform);
                    costdisplaytransform.localPosition = Vector3.zero;
                    costdisplaytransform.localRotation = Quaternion.identity;
                    // Fixed non-uniform scale for the popup under this object.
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
                    // The expense is recorded only when a popup was spawned; with no prefab
                    // nothing is tracked.
                    sceneScoreTracker.AddNewExpense(newvalue);
                }
            }
        }
    }
}
