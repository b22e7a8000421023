/*
 * Starts the station's parts by calling StartUp on each non-null fry box spawn point, then on each
 * non-null fryer, taken from two inspector lists. Null entries are skipped, so the lists may
 * contain empty slots.
 */
using System.Collections.Generic;
using UnityEngine;

public class FryStation : MonoBehaviour, IStationStartup
{
    [SerializeField]
    private List<FryBoxSpawn> myFryBoxSpawnPoints = new List<FryBoxSpawn>();

    [SerializeField]
    private List<Fryer> myFryerReference = new List<Fryer>();

    private bool isStarted = false;
    #region STARTUP_CHECK
    /// <summary>
    /// newvalue is ignored.
    /// </summary>
    public void StartUp(float newvalue = 0.0f)
    {
        if(isStarted == false)
        {
            foreach(var fryingSpawnPoint in myFryBoxSpawnPoints)
            {
                if (fryingSpawnPoint != null)
                {
                    fryingSpawnPoint.StartUp();
                }
            }
            foreach (var fryingStation in myFryerReference)
            {
                if (fryingStation != null)
                {
                    fryingStation.StartUp();
                }
            }
        }
    }
    #endregion//STARTUP_CHECK
}
