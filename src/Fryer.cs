/*
 * Starts the fryer station once: StartUp starts the oil and creates one fry basket at the spawn
 * point, routing the basket's sound to the given mixer group.
 */
using UnityEngine;
using UnityEngine.Audio;

public class Fryer : MonoBehaviour, IStationStartup
{
    #region Serialized Members
    #endregion

    #region Private Members
    [SerializeField] private FryOil myOilReference = null;
    [SerializeField] private GameObject fryBasketPrefab = null;
    [SerializeField] private Transform fryBasketSpawnPoint = null;
    [SerializeField] private AudioMixerGroup fryBasketAudioOutput = null;

    /// <summary>
    /// Guards StartUp so a second call neither restarts the oil nor adds another basket.
    /// </summary>
    bool didStart = false;
    #endregion

    #region Built In Methods
    #endregion

    #region Interface Methods
    public void StartUp(float newvalue = 0f)
    {
        if (!didStart)
        {
            didStart = true;

            //Start Processes
            myOilReference?.StartUp();

            //Make a FryBasket
            if (fryBasketPrefab)
            {
                GameObject tempbasketreference = Instantiate(fryBasketPrefab);
                
                tempbasketreference.transform.position = fryBasketSpawnPoint.position;
                tempbasketreference.transform.rotation = fryBasketSpawnPoint.rotation;

                FryBasket tempbasket = tempbasketreference?.GetComponent<FryBasket>();
                // Audio routing is applied only when the spawned object carries a FryBasket
                // component.
                tempbasket?.SetAudioChannel(fryBasketAudioOutput);
            }
        }
    }
    #endregion

    #region Private Methods
    #endregion
}
