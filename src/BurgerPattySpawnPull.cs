/*
 * Asks the linked spawner for a new item when the first spawn-marked object seen staying in this
 * trigger leaves it.
 */
using UnityEngine;

public class BurgerPattySpawnPull : MonoBehaviour
{
    [SerializeField]
    private BurgerPattySpawn mySpawnReference;
    private GameObject lastSpawnItem;

    private void OnTriggerExit(Collider other)
    {
        if (lastSpawnItem == other.gameObject)
        {
            if (mySpawnReference)
            {
                mySpawnReference.SpawnNewItem();
            }
        }
    }

    private void OnTriggerStay(Collider other)
    {
        // Latches only while empty; Unity's null check also reads true once the remembered object
        // is destroyed.
        if (lastSpawnItem == null)
        {
            GameObject tempitem = other.gameObject;
            if (tempitem)
            {
                //Check if its the spawn script.
                ItemSpawn tempscript = tempitem.GetComponent<ItemSpawn>();
                if (tempscript)
                {
                    lastSpawnItem = tempitem;
                }
            }
        }
    }
}
