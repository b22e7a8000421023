/*
 * Acts as one placement slot on a tray. When a constructed food item that is not being held is
 * inside its trigger, it adds the item's order bit to the parent Tray and snaps the item onto the
 * tray. It then strips the item's grab and physics components and destroys the slot. It also keeps
 * a static table from order type to scale, filled from each trigger's inspector list and read by
 * Tray for its previews.
 */
using System.Collections.Generic;
using UnityEngine;
using Valve.VR.InteractionSystem;

public class TrayTrigger : MonoBehaviour
{
    /// <summary>
    /// Inspector pairs of order type and scale, merged into the shared table in Awake.
    /// </summary>
    [SerializeField]
    private List<TrayObjects> trayObjects;

    private Tray parentTray;
    // Set once this slot takes an item, as Destroy only removes the slot at the end of the frame.
    private bool isFilled = false;

    /// <summary>
    /// Shared by every trigger; the first entry for each type wins.
    /// </summary>
    private static Dictionary<OrderType, Vector3> objectScales;

    private void Awake()
    {
        // The trigger must be a direct child of a Tray, because parentTray is read from its
        // parent.
        parentTray = transform.parent.GetComponent<Tray>();
        SetDictionary();
    }

    private void OnTriggerEnter(Collider other)
    {
        AddOrderToTray(other.transform);
    }

    /// <summary>
    /// Stay also runs placement, so an item released while already inside the trigger is taken on a
    /// later physics step, once isHeld is false.
    /// </summary>
    private void OnTriggerStay(Collider other)
    {
        AddOrderToTray(other.transform);
    }

    /// <summary>
    /// Removes the grab, throw and physics components so the placed item stays on the tray and can
    /// no longer be picked up.
    /// </summary>
    private void DestroyComponents(GameObject gameObjectToMutate)
    {
        if(gameObjectToMutate.GetComponent<PickupObject>())
        {
            Destroy(gameObjectToMutate.GetComponent<PickupObject>());
        }

        if (gameObjectToMutate.GetComponent<InteractableHoverEvents>())
        {
            Destroy(gameObjectToMutate.GetComponent<InteractableHoverEvents>());
        }

        if (gameObjectToMutate.GetComponent<Throwable>())
        {
            Destroy(gameObjectToMutate.GetComponent<Throwable>());
        }

        if (gameObjectToMutate.GetComponent<VelocityEstimator>())
        {
            Destroy(gameObjectToMutate.GetComponent<VelocityEstimator>());
        }

        if (gameObjectToMutate.GetComponent<Interactable>())
        {
            Destroy(gameObjectToMutate.GetComponent<Interactable>());
        }

        if (gameObjectToMutate.GetComponent<Rigidbody>())
        {
            Destroy(gameObjectToMutate.GetComponent<Rigidbody>());
        }

        if (gameObjectToMutate.GetComponent<FiveSecondRule>())
        {
            Destroy(gameObjectToMutate.GetComponent<FiveSecondRule>());
        }

        // With the tag cleared, the ConstructedFood check in any trigger rejects this item from
        // now on.
        gameObjectToMutate.tag = "Untagged";
    }

    private void SetDictionary()
    {
        if (objectScales == null)
        {
            objectScales = new Dictionary<OrderType, Vector3>();
        }

        for (int i = 0; i < trayObjects.Count; i++)
        {
            if (!objectScales.ContainsKey(trayObjects[i].orderType))
            {
                objectScales.Add(trayObjects[i].orderType, trayObjects[i].scale);
            }
        }
    }

    private void AddOrderToTray(Transform newObject)
    {
        if (newObject.CompareTag("ConstructedFood") && !isFilled)
        {
            if (newObject.GetComponent<PickupObject>())
            {
                if (!newObject.GetComponent<PickupObject>().isHeld)
                {
                    // The item must carry ConstructedFoodType, or the GetOrder call below throws.
                    ConstructedFoodType constructedFoodType = newObject.GetComponent<ConstructedFoodType>();
                    OrderType orderType = constructedFoodType.GetOrder();

                    switch (orderType)
                    {
                        case OrderType.NONE:
                            if (Debug.isDebugBuild)
                            {
                                Debug.Log("This is no food item.");
                            }
                            break;

                        case OrderType.ORIGINAL_BURGER:
                        case OrderType.SMALL_COLA:
                        case OrderType.SMALL_ORANGE:
                        case OrderType.SMALL_GRAPE:
                        case OrderType.MEDIUM_COLA:
                        case OrderType.MEDIUM_ORANGE:
                        case OrderType.MEDIUM_GRAPE:
                        case OrderType.LARGE_COLA:
                        case OrderType.LARGE_ORANGE:
                        case OrderType.LARGE_GRAPE:
                        case OrderType.FRIES_SMALL:
                        case OrderType.FRIES_MEDIUM:
                        case OrderType.DOUBLE_BURGER:
                        case OrderType.CHEESE_BURGER:
                        case OrderType.KETCHUP_BURGER:
                        case OrderType.MUSTARD_BURGER:
                            // The OR marks this item as carried, which removes it from the tray's
                            // preview on the next Update.
                            parentTray.orderCarrying = parentTray.orderCarrying | orderType;
                            // The item moves to the slot in world space and is then parented to
                            // the tray, keeping that world position, so it lands where the slot
                            // was. Its rotation is then aligned with the tray.
                            newObject.position = transform.position;
                            newObject.rotation = Quaternion.identity;
                            newObject.SetParent(transform.parent, true);
                            newObject.localRotation = Quaternion.identity;
                            // The scale comes from the shared table, and a type with no entry
                            // throws here.
                            newObject.localScale = objectScales[orderType];
                            DestroyComponents(newObject.gameObject);
                            newObject.localScale = objectScales[orderType];

                            isFilled = true;
                            // Destroying the slot also removes its preview child, and isFilled
                            // blocks any further placement into this slot.
                            Destroy(gameObject);
                            break;

                        case OrderType.FRIES_LARGE:
                            parentTray.orderCarrying = parentTray.orderCarrying | orderType;
                            newObject.position = transform.position;
                            newObject.rotation = Quaternion.identity;
                            newObject.SetParent(transform.parent, true);
                            newObject.localRotation = Quaternion.identity;
                            // Large fries use this fixed scale instead of the table.
                            newObject.localScale = new Vector3(2.22f, 80f, 2.85f);
                            DestroyComponents(newObject.gameObject);
                            newObject.localScale = new Vector3(2.22f, 80f, 2.85f);

                            isFilled = true;
                            Destroy(gameObject);
                            break;

                        // Combo types and any type not listed above are logged in debug builds and
                        // left where they are.
                        default:
                            if (Debug.isDebugBuild)
                            {
                                Debug.Log("This is no food item: " + orderType);
                            }
                            break;
                    }
                }
            }
        }
    }

    public Vector3 GetDictionaryScale(OrderType orderType)
    {
        // Throws KeyNotFoundException for a type that no trigger registered.
        return objectScales[orderType];
    }
}
