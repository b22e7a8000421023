/*
 * Shows on a tray what the customer at its counter side still needs. Each frame it first blanks
 * the preview meshes under its TrayTrigger children. It then masks the carried items out of that
 * customer's order and draws the remainder on the preview objects of the first two children.
 * Single items use child 0, and combos split into a burger on child 0 and a side on child 1.
 * TrayTrigger ORs each placed item into orderCarrying, which is how placed items stop being
 * previewed. Meshes come from a static dictionary filled in Awake, and scales come from
 * TrayTrigger's shared scale table.
 */
using System.Collections.Generic;
using UnityEngine;

public class Tray : PickupObject
{
    /// <summary>
    /// Inspector pairs of order type and mesh, copied into the shared dictionary in Awake.
    /// </summary>
    [SerializeField] private TrayMeshes[] trayMeshes;

    /// <summary>
    /// Shared by every Tray. The first tray to register an order type sets its mesh, and later
    /// duplicates of that type are ignored.
    /// </summary>
    public static Dictionary<OrderType, Mesh> trayMeshDictionary;
    /// <summary>
    /// Bit set of the items placed on this tray, built up with OR by TrayTrigger and masked out of
    /// the customer's order in Update.
    /// </summary>
    public OrderType orderCarrying;

    private CustomerActiveQueue activeQueue;

    /// <summary>
    /// Cast to int to index the list of customers at the counter, which picks the one customer this
    /// tray previews.
    /// </summary>
    public Side side;
    public bool isAccepted = false;

    private void Awake()
    {
        // Unity calls only this Awake on a Tray, so the base class setup runs through this call.
        base.Awake();

        // Finds nothing if no queue exists yet; Update then keeps searching every frame until one
        // is found.
        activeQueue = FindObjectOfType<CustomerActiveQueue>();

        // Only the first tray to wake creates the dictionary, and trays woken later add to that
        // same instance.
        if (trayMeshDictionary == null)
        {
            trayMeshDictionary = new Dictionary<OrderType, Mesh>();
        }

        // Runs for every tray, and the ContainsKey check turns repeated types into no-ops instead
        // of letting Add throw on a duplicate key.
        for (int i = 0; i < trayMeshes.Length; i++)
        {
            if (!trayMeshDictionary.ContainsKey(trayMeshes[i].orderType))
            {
                trayMeshDictionary.Add(trayMeshes[i].orderType, trayMeshes[i].mesh);
            }
        }

        isAccepted = false;
    }

    public void Update()
    {
        // Clears every slot's preview before anything is drawn, so an item that is no longer
        // needed shows nothing this frame.
        for (int i = 0; i < transform.childCount; i++)
        {
            if (transform.GetChild(i).CompareTag("TrayTrigger"))
            {
                // The preview mesh sits on the slot's first child; setting it to null hides that
                // preview.
                transform.GetChild(i).transform.GetChild(0).GetComponent<MeshFilter>().mesh = null;
            }
        }

        if (activeQueue != null)
        {
            // An empty list means no customer is at any counter, so the cleared previews stay
            // blank.
            if (activeQueue.GetCustomersAtCounter().Count > 0)
            {
                // The entry for this side can be null or destroyed when that spot is empty, and
                // Unity's object test is then false.
                if (activeQueue.GetCustomersAtCounter()[(int)side])
                {
                    // The order component is read from the customer's first child; if it has none,
                    // nothing is drawn.
                    if (activeQueue.GetCustomersAtCounter()[(int)side].transform.GetChild(0))
                    {
                        if (activeQueue.GetCustomersAtCounter()[(int)side].transform.GetChild(0).GetComponent<CustomerOrder>())
                        {
                            // Masking out the carried bits leaves what the order still lacks. If
                            // the tray holds the whole order, the result is NONE and nothing is
                            // drawn; an item on the tray that was not ordered adds no bit.
                            OrderType orderType = activeQueue.GetCustomersAtCounter()[(int)side].transform.GetChild(0).GetComponent<CustomerOrder>().GetOrderItem() & ~orderCarrying;
                            // Example in bits: an order of 0110 with 0100 carried gives 0110 &
                            // 1011 = 0010, so only that one item is drawn. A remainder that
                            // matches none of the listed values reaches no case, and the slots
                            // stay blank from the clearing above.
                            switch (orderType)
                            {
                                // The tray already holds the whole order, so the previews stay
                                // cleared.
                                case OrderType.NONE:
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
                                case OrderType.FRIES_LARGE:
                                case OrderType.DOUBLE_BURGER:
                                case OrderType.CHEESE_BURGER:
                                case OrderType.KETCHUP_BURGER:
                                case OrderType.MUSTARD_BURGER:
                                case OrderType.TOMATO_BURGER:
                                    // Single items are drawn on child 0 only. The dictionary
                                    // lookup throws if no tray registered this type in its
                                    // trayMeshes.
                                    transform.GetChild(0).transform.GetChild(0).GetComponent<MeshFilter>().mesh = trayMeshDictionary[orderType];
                                    // The scale is read through child 0's TrayTrigger. Its table
                                    // is static, so any trigger returns the same value, but child
                                    // 0 must still carry a TrayTrigger.
                                    transform.GetChild(0).transform.GetChild(0).localScale = transform.GetChild(0).GetComponent<TrayTrigger>().GetDictionaryScale(orderType);
                                    break;

                                #region DynamicDuos

                                // Combos are split across two slots: the burger part on child 0
                                // and the side on child 1. The tray therefore needs at least two
                                // children, as GetChild throws for an index out of range.
                                case OrderType.DYNAMIC_DUO_SMALL:
                                    transform.GetChild(0).transform.GetChild(0).GetComponent<MeshFilter>().mesh = trayMeshDictionary[OrderType.ORIGINAL_BURGER];
                                    // Child 1 gets the fries of the combo's size.
                                    transform.GetChild(1).transform.GetChild(0).GetComponent<MeshFilter>().mesh = trayMeshDictionary[OrderType.FRIES_SMALL];

                                    // Both scales are looked up through child 0's TrayTrigger,
                                    // because the scale table is shared by every trigger.
                                    transform.GetChild(0).transform.GetChild(0).localScale = transform.GetChild(0).GetComponent<TrayTrigger>().GetDictionaryScale(OrderType.ORIGINAL_BURGER);
                                    transform.GetChild(1).transform.GetChild(0).localScale = transform.GetChild(0).GetComponent<TrayTrigger>().GetDictionaryScale(OrderType.FRIES_SMALL);
                                    break;

                                // The same layout as the small duo, with medium fries on child 1.
                                case OrderType.DYNAMIC_DUO_MEDIUM:
                                    transform.GetChild(0).transform.GetChild(0).GetComponent<MeshFilter>().mesh = trayMeshDictionary[OrderType.ORIGINAL_BURGER];
                                    transform.GetChild(1).transform.GetChild(0).GetComponent<MeshFilter>().mesh = trayMeshDictionary[OrderType.FRIES_MEDIUM];

                                    transform.GetChild(0).transform.GetChild(0).localScale = transform.GetChild(0).GetComponent<TrayTrigger>().GetDictionaryScale(OrderType.ORIGINAL_BURGER);
                                    transform.GetChild(1).transform.GetChild(0).localScale = transform.GetChild(0).GetComponent<TrayTrigger>().GetDictionaryScale(OrderType.FRIES_MEDIUM);
                                    break;

                                // The same layout again, with large fries on child 1.
                                case OrderType.DYNAMIC_DUO_LARGE:
                                    transform.GetChild(0).transform.GetChild(0).GetComponent<MeshFilter>().mesh = trayMeshDictionary[OrderType.ORIGINAL_BURGER];
                                    transform.GetChild(1).transform.GetChild(0).GetComponent<MeshFilter>().mesh = trayMeshDictionary[OrderType.FRIES_LARGE];

                                    transform.GetChild(0).transform.GetChild(0).localScale = transform.GetChild(0).GetComponent<TrayTrigger>().GetDictionaryScale(OrderType.ORIGINAL_BURGER);
                                    transform.GetChild(1).transform.GetChild(0).localScale = transform.GetChild(0).GetComponent<TrayTrigger>().GetDictionaryScale(OrderType.FRIES_LARGE);
                                    break;

                                #endregion DynamicDuos

                                #region MeatFlusher

                                // Every meat flusher case draws DOUBLE_BURGER on child 0 and
                                // changes only the drink on child 1, which matches the flavour and
                                // size in the case name.
                                case OrderType.MEAT_FLUSHER_COLA_SMALL:
                                    transform.GetChild(0).transform.GetChild(0).GetComponent<MeshFilter>().mesh = trayMeshDictionary[OrderType.DOUBLE_BURGER];
                                    transform.GetChild(1).transform.GetChild(0).GetComponent<MeshFilter>().mesh = trayMeshDictionary[OrderType.SMALL_COLA];

                                    // The double burger scale and the drink scale both come from
                                    // the shared table, read through child 0's trigger.
                                    transform.GetChild(0).transform.GetChild(0).localScale = transform.GetChild(0).GetComponent<TrayTrigger>().GetDictionaryScale(OrderType.DOUBLE_BURGER);
                                    transform.GetChild(1).transform.GetChild(0).localScale = transform.GetChild(0).GetComponent<TrayTrigger>().GetDictionaryScale(OrderType.SMALL_COLA);
                                    break;

                                // Medium cola on child 1.
                                case OrderType.MEAT_FLUSHER_COLA_MEDIUM:
                                    transform.GetChild(0).transform.GetChild(0).GetComponent<MeshFilter>().mesh = trayMeshDictionary[OrderType.DOUBLE_BURGER];
                                    transform.GetChild(1).transform.GetChild(0).GetComponent<MeshFilter>().mesh = trayMeshDictionary[OrderType.MEDIUM_COLA];

                                    transform.GetChild(0).transform.GetChild(0).localScale = transform.GetChild(0).GetComponent<TrayTrigger>().GetDictionaryScale(OrderType.DOUBLE_BURGER);
                                    transform.GetChild(1).transform.GetChild(0).localScale = transform.GetChild(0).GetComponent<TrayTrigger>().GetDictionaryScale(OrderType.MEDIUM_COLA);
                                    break;

                                // Large cola on child 1.
                                case OrderType.MEAT_FLUSHER_COLA_LARGE:
                                    transform.GetChild(0).transform.GetChild(0).GetComponent<MeshFilter>().mesh = trayMeshDictionary[OrderType.DOUBLE_BURGER];
                                    transform.GetChild(1).transform.GetChild(0).GetComponent<MeshFilter>().mesh = trayMeshDictionary[OrderType.LARGE_COLA];

                                    transform.GetChild(0).transform.GetChild(0).localScale = transform.GetChild(0).GetComponent<TrayTrigger>().GetDictionaryScale(OrderType.DOUBLE_BURGER);
                                    transform.GetChild(1).transform.GetChild(0).localScale = transform.GetChild(0).GetComponent<TrayTrigger>().GetDictionaryScale(OrderType.LARGE_COLA);
                                    break;

                                // Orange variants: the same slots, with an orange drink of the
                                // listed size on child 1.
                                case OrderType.MEAT_FLUSHER_ORANGE_SMALL:
                                    transform.GetChild(0).transform.GetChild(0).GetComponent<MeshFilter>().mesh = trayMeshDictionary[OrderType.DOUBLE_BURGER];
                                    transform.GetChild(1).transform.GetChild(0).GetComponent<MeshFilter>().mesh = trayMeshDictionary[OrderType.SMALL_ORANGE];

                                    transform.GetChild(0).transform.GetChild(0).localScale = transform.GetChild(0).GetComponent<TrayTrigger>().GetDictionaryScale(OrderType.DOUBLE_BURGER);
                                    transform.GetChild(1).transform.GetChild(0).localScale = transform.GetChild(0).GetComponent<TrayTrigger>().GetDictionaryScale(OrderType.SMALL_ORANGE);
                                    break;

                                // Medium orange on child 1.
                                case OrderType.MEAT_FLUSHER_ORANGE_MEDIUM:
                                    transform.GetChild(0).transform.GetChild(0).GetComponent<MeshFilter>().mesh = trayMeshDictionary[OrderType.DOUBLE_BURGER];
                                    transform.GetChild(1).transform.GetChild(0).GetComponent<MeshFilter>().mesh = trayMeshDictionary[OrderType.MEDIUM_ORANGE];

                                    transform.GetChild(0).transform.GetChild(0).localScale = transform.GetChild(0).GetComponent<TrayTrigger>().GetDictionaryScale(OrderType.DOUBLE_BURGER);
                                    transform.GetChild(1).transform.GetChild(0).localScale = transform.GetChild(0).GetComponent<TrayTrigger>().GetDictionaryScale(OrderType.MEDIUM_ORANGE);
                                    break;
                                // Large orange on child 1.
                                case OrderType.MEAT_FLUSHER_ORANGE_LARGE:
                                    transform.GetChild(0).transform.GetChild(0).GetComponent<MeshFilter>().mesh = trayMeshDictionary[OrderType.DOUBLE_BURGER];
                                    transform.GetChild(1).transform.GetChild(0).GetComponent<MeshFilter>().mesh = trayMeshDictionary[OrderType.LARGE_ORANGE];

                                    transform.GetChild(0).transform.GetChild(0).localScale = transform.GetChild(0).GetComponent<TrayTrigger>().GetDictionaryScale(OrderType.DOUBLE_BURGER);
                                    transform.GetChild(1).transform.GetChild(0).localScale = transform.GetChild(0).GetComponent<TrayTrigger>().GetDictionaryScale(OrderType.LARGE_ORANGE);
                                    break;

                                // Grape variants follow the same pattern, with a grape drink on
                                // child 1.
                                case OrderType.MEAT_FLUSHER_GRAPE_SMALL:
                                    transform.GetChild(0).transform.GetChild(0).GetComponent<MeshFilter>().mesh = trayMeshDictionary[OrderType.DOUBLE_BURGER];
                                    transform.GetChild(1).transform.GetChild(0).GetComponent<MeshFilter>().mesh = trayMeshDictionary[OrderType.SMALL_GRAPE];

                                    transform.GetChild(0).transform.GetChild(0).localScale = transform.GetChild(0).GetComponent<TrayTrigger>().GetDictionaryScale(OrderType.DOUBLE_BURGER);
                                    transform.GetChild(1).transform.GetChild(0).localScale = transform.GetChild(0).GetComponent<TrayTrigger>().GetDictionaryScale(OrderType.SMALL_GRAPE);
                                    break;

                                // Medium grape on child 1.
                                case OrderType.MEAT_FLUSHER_GRAPE_MEDIUM:
                                    transform.GetChild(0).transform.GetChild(0).GetComponent<MeshFilter>().mesh = trayMeshDictionary[OrderType.DOUBLE_BURGER];
                                    transform.GetChild(1).transform.GetChild(0).GetComponent<MeshFilter>().mesh = trayMeshDictionary[OrderType.MEDIUM_GRAPE];

                                    transform.GetChild(0).transform.GetChild(0).localScale = transform.GetChild(0).GetComponent<TrayTrigger>().GetDictionaryScale(OrderType.DOUBLE_BURGER);
                                    transform.GetChild(1).transform.GetChild(0).localScale = transform.GetChild(0).GetComponent<TrayTrigger>().GetDictionaryScale(OrderType.MEDIUM_GRAPE);
                                    break;

                                // Large grape on child 1.
                                case OrderType.MEAT_FLUSHER_GRAPE_LARGE:
                                    transform.GetChild(0).transform.GetChild(0).GetComponent<MeshFilter>().mesh = trayMeshDictionary[OrderType.DOUBLE_BURGER];
                                    transform.GetChild(1).transform.GetChild(0).GetComponent<MeshFilter>().mesh = trayMeshDictionary[OrderType.LARGE_GRAPE];

                                    transform.GetChild(0).transform.GetChild(0).localScale = transform.GetChild(0).GetComponent<TrayTrigger>().GetDictionaryScale(OrderType.DOUBLE_BURGER);
                                    transform.GetChild(1).transform.GetChild(0).localScale = transform.GetChild(0).GetComponent<TrayTrigger>().GetDictionaryScale(OrderType.LARGE_GRAPE);
                                    break;

                                    #endregion MeatFlusher
                            }
                        }
                    }
                }
            }
        }
        else
        {
            // Retried every frame until a CustomerActiveQueue exists, so the previews start as
            // soon as one is in the scene.
            activeQueue = FindObjectOfType<CustomerActiveQueue>();
        }
    }
}
