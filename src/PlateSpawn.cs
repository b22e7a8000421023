using UnityEngine;

/// <summary>
/// Keeps one plate at the spawn point, making a new one after the last leaves or is destroyed.
/// </summary>
public class PlateSpawn : MonoBehaviour
{
    [SerializeField] private GameObject plate;
    [SerializeField] private Transform spawnPosition;

    private bool shouldSpawn;

    private GameObject lastSpawned;

    /// <summary>
    /// The constructed food last seen inside. Destroyed there it leaves no exit, but counts as null.
    /// </summary>
    private Collider constructedFoodInside=null;

    void Start()
    {
        lastSpawned=Instantiate(plate, spawnPosition.position, Quaternion.identity);
    }

    private void OnTriggerExit(Collider other)
    {
        if (other.gameObject.CompareTag("PlateTrigger"))
        {
            // Only the newest plate leaving counts; older plates passing through the trigger do
            // nothing.
            if (other.transform.parent.gameObject == lastSpawned)
            {
                shouldSpawn = true;
            }
        }
        else if (other.CompareTag("InnerConstructedFood"))
        {
            constructedFoodInside = null;
        }
    }

    private void Update()
    {
        // No plate spawns while constructed food is still inside the trigger, so it doesn't appear
        // under a burger; food destroyed there no longer counts.
        if (!constructedFoodInside)
        {
            if (shouldSpawn)
            {
                lastSpawned = Instantiate(plate, spawnPosition.position, Quaternion.identity);
                shouldSpawn=false;
            }
        }


        // A destroyed last plate is also replaced.
        if (lastSpawned == null)
        {
            shouldSpawn=true;
        }
    }

    private void OnTriggerStay(Collider other)
    {
        if (other.CompareTag("InnerConstructedFood"))
        {
            constructedFoodInside=other;
        }
    }
}
