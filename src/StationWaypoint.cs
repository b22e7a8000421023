/*
 * A placement slot that creates one station prefab, chosen by a StationTypes value, at its own
 * pose. It registers the new station with the calling SceneController and starts it. NONE or any
 * unlisted type places an empty filler shaped by the slot's facing: long for north or south, side
 * for east or west, corner for diagonals. Burger grills are turned half a turn after placement.
 * Grills, fryers and drink stations start through IStationStartup, while the two-slot counter and
 * the ingredient station start their spawners directly. Other counters and the ice cream and
 * options stations are only placed, and an unassigned prefab leaves the slot empty and returns
 * null.
 */
using UnityEngine;

public class StationWaypoint : MonoBehaviour
{
    /// <summary>
    /// Picks the shape of the empty filler and is reported by GetStationPlacement.
    /// </summary>
    [SerializeField] private CardinalDirections myDirection;

    [Header("SERVICE COUNTERS")]
    [SerializeField] private GameObject serviceCounterDouble = null;
    [SerializeField] private GameObject serviceCounterTriple = null;
    [SerializeField] private GameObject serviceCounterQuad = null;

    [Header("BURGER GRILLS")]
    [SerializeField] private GameObject burgerStationSingle = null;
    [SerializeField] private GameObject burgerStationDouble = null;
    [SerializeField] private GameObject burgerStationTriple = null;
    [SerializeField] private GameObject burgerStationQuad = null;

    [Header("BURGER INGREDIENTS")]
    [SerializeField] private GameObject burgerIngredientStation = null;

    [Header("FRY STATIONS")]
    [SerializeField] private GameObject fryStationSingle = null;
    [SerializeField] private GameObject fryStationDouble = null;

    [Header("DRINK STATIONS")]
    [SerializeField] private GameObject drinkStationSingle = null;
    [SerializeField] private GameObject drinkStationDouble = null;

    [Header("ICE CREAM STATIONS")]
    [SerializeField] private GameObject iceCreamStationSingle = null;
    [SerializeField] private GameObject iceCreamStationDouble = null;

    [Header("OPTIONS COUNTER")]
    [SerializeField] private GameObject optionsCounter = null;

    [Header("EMPTY STATIONS")]
    [SerializeField] private GameObject emptyLongStation = null;
    [SerializeField] private GameObject emptySideStation = null;
    [SerializeField] private GameObject emptyCornerStation = null;

    /// <summary>
    /// Set once SetStation has placed a station here.
    /// </summary>
    private bool isStationLoaded = false;

    /// <summary>
    /// Deliberately empty; all setup happens in SetStation.
    /// </summary>
    private void Awake()
    {
    }

    /// <summary>
    /// Returns the new instance, or null when the matching prefab is unassigned. Each call creates
    /// a new instance without removing an earlier one, and the loaded flag is set by any success
    /// and never cleared.
    /// </summary>
    public GameObject SetStation(StationTypes newStationType, SceneController callingcontroller)
    {
        GameObject newStation = null;

        switch (newStationType)
        {
            // Unknown station types fall through to the empty filler.
            default:   
            case StationTypes.NONE:
                switch (myDirection)
                {
                    // A facing outside the listed directions is treated like north or south and
                    // gets the long filler.
                    default:
                    case CardinalDirections.NORTH:
                    case CardinalDirections.SOUTH:
                        if (emptyLongStation)
                        {
                            newStation = GameObject.Instantiate(emptyLongStation);
                            RepositionNewStation(callingcontroller, newStation);
                        }
                        break;

                    case CardinalDirections.EAST:
                    case CardinalDirections.WEST:
                        if (emptySideStation)
                        {
                            newStation = GameObject.Instantiate(emptySideStation);
                            RepositionNewStation(callingcontroller, newStation);
                        }
                        break;

                    case CardinalDirections.NORTHEAST:
                    case CardinalDirections.SOUTHEAST:
                    case CardinalDirections.SOUTHWEST:
                    case CardinalDirections.NORTHWEST:
                        if (emptyCornerStation)
                        {
                            newStation = GameObject.Instantiate(emptyCornerStation);
                            RepositionNewStation(callingcontroller, newStation);
                        }
                        break;
                }
                break;

            case StationTypes.SERVICE_COUNTER_TWOSLOT: //SERIVCE_COUNTER
                if (serviceCounterDouble)
                {
                    newStation = GameObject.Instantiate(serviceCounterDouble);
                    // The station is moved into place before its spawners start, so they start at
                    // its final position.
                    RepositionNewStation(callingcontroller, newStation);

                    //Starts up all begin spawning items
                    BurgerPattySpawn[] burgerPattyspawn = newStation.GetComponentsInChildren<BurgerPattySpawn>();

                    foreach (BurgerPattySpawn item in burgerPattyspawn)
                    {
                        if (item == null) { continue; }
                        item.StartUp();
                    }
                }

                break;

            case StationTypes.SERIVCE_COUNTER_THREESLOT: //SERIVCE_COUNTER
                if (serviceCounterTriple)
                {
                    newStation = GameObject.Instantiate(serviceCounterTriple);
                    RepositionNewStation(callingcontroller, newStation);
                }

                break;

            case StationTypes.SERVICE_COUNTER_FOURSLOT: //SERIVCE_COUNTER
                if (serviceCounterQuad)
                {
                    newStation = GameObject.Instantiate(serviceCounterQuad);
                    RepositionNewStation(callingcontroller, newStation);
                }

                break;

            case StationTypes.BURGER_STATION_SINGLE_GRILL:  //BURGER STATION

                if (burgerStationSingle)
                {
                    newStation = GameObject.Instantiate(burgerStationSingle);
                    RepositionNewStation(callingcontroller, newStation);
                    // RepositionNewStation overwrites the rotation with the waypoint's, so this
                    // half turn about the station's own y axis must come after it. The grill then
                    // faces opposite to the waypoint.
                    newStation.transform.Rotate(0f, 180f, 0f);
                    InitializeBurgerPattySpawn(newStation);
                }
                break;

                case StationTypes.BURGER_STATION_DOUBLE_GRILL:  //BURGER STATION
                if (burgerStationDouble)
                {
                    newStation = GameObject.Instantiate(burgerStationDouble);
                    RepositionNewStation(callingcontroller, newStation);
                    newStation.transform.Rotate(0f, 180f, 0f);
                    InitializeBurgerPattySpawn(newStation);
                }
                break;

                case StationTypes.BURGER_STATION_TRIPLE_GRILL:  //BURGER STATION
                if (burgerStationTriple)
                {
                    newStation = GameObject.Instantiate(burgerStationTriple);
                    RepositionNewStation(callingcontroller, newStation);
                    newStation.transform.Rotate(0f, 180f, 0f);
                    InitializeBurgerPattySpawn(newStation);
                }
                break;

            case StationTypes.BURGER_STATION_QUAD_GRILL:  //BURGER STATION
                if (burgerStationQuad)
                {
                    newStation = GameObject.Instantiate(burgerStationQuad);
                    RepositionNewStation(callingcontroller, newStation);
                    newStation.transform.Rotate(0f, 180f, 0f);
                    InitializeBurgerPattySpawn(newStation);
                }
                break;

            case StationTypes.BURGER_INGREDIENTS_STATION:   //BURGER INGREDIENT STATION
                if (burgerIngredientStation)
                {
                    newStation = GameObject.Instantiate(burgerIngredientStation);
                    RepositionNewStation(callingcontroller, newStation);

                    //Starts up all begin spawning items
                    IngredientSpawn[] ingredientSpawns = newStation.GetComponentsInChildren<IngredientSpawn>();

                    if(ingredientSpawns.Length > 0)
                    {
                        foreach (IngredientSpawn item in ingredientSpawns)
                        {
                            // Skips entries that are already destroyed before starting the rest.
                            if (item == null) { continue; }
                            item.StartUp();
                        }
                    }
                }
                break;

            case StationTypes.FRYER_STATION_SINGLE: //FRY STATION
                if (fryStationSingle)
                {
                    newStation = GameObject.Instantiate(fryStationSingle);
                    RepositionNewStation(callingcontroller, newStation);
                    // Fryers are started through the root component only.
                    StartupFryStation(newStation);
                }
                break;

            case StationTypes.FRYER_STATION_DOUBLE: //FRY STATION
                if (fryStationDouble)
                {
                    newStation = GameObject.Instantiate(fryStationDouble);
                    RepositionNewStation(callingcontroller, newStation);
                    StartupFryStation(newStation);
                }
                break;

            case StationTypes.DRINK_STATION_SINGLE: //DRINK STATION
                if (drinkStationSingle)
                {
                    newStation = GameObject.Instantiate(drinkStationSingle);
                    RepositionNewStation(callingcontroller, newStation);
                    // Drink stations start the root and every child that implements
                    // IStationStartup.
                    StartupDrinkStation(newStation);
                }
                break;

            case StationTypes.DRINK_STATION_DOUBLE: //DRINK STATION
                if (drinkStationDouble)
                {
                    newStation = GameObject.Instantiate(drinkStationDouble);
                    RepositionNewStation(callingcontroller, newStation);
                    StartupDrinkStation(newStation);
                }
                break;

                case StationTypes.ICECREAM_STATION_SINGLE: //ICECREAM STATION
                if (iceCreamStationSingle)
                {
                    newStation = GameObject.Instantiate(iceCreamStationSingle);
                    // Ice cream stations are placed but not started here.
                    RepositionNewStation(callingcontroller, newStation);
                }
                break;

            case StationTypes.ICECREAM_STATION_DOUBLE: //ICECREAM STATION
                if (iceCreamStationDouble)
                {
                    newStation = GameObject.Instantiate(iceCreamStationDouble);
                    RepositionNewStation(callingcontroller, newStation);
                }
                break;

            case StationTypes.OPTIONS_COUNTER:
                if(optionsCounter)
                {
                    newStation = GameObject.Instantiate(optionsCounter);
                    RepositionNewStation(callingcontroller, newStation);
                }
                break;
        }

        // Marks the slot as used when any station, an empty filler included, was created.
        if (newStation) { isStationLoaded = true; }

        return newStation;
    }

    /// <summary>
    /// Starts only the first IStationStartup on the root object; children are not reached.
    /// </summary>
    private static void StartupFryStation(GameObject newstation)
    {
        IStationStartup startUp = newstation.GetComponent<IStationStartup>();
        if (startUp != null)
        {
            startUp.StartUp(0f);
        }
    }

    /// <summary>
    /// GetComponentsInChildren includes the root, so both the station and its parts receive
    /// StartUp(0).
    /// </summary>
    private static void StartupDrinkStation(GameObject newstation)
    {
        IStationStartup[] startups = newstation.GetComponentsInChildren<IStationStartup>();
        foreach (IStationStartup startup in startups)
        {
            if (startup != null)
            {
                startup.StartUp(0f);
            }
        }
    }

    /// <summary>
    /// Same walk as StartupDrinkStation: the root and all children implementing IStationStartup
    /// start with 0.
    /// </summary>
    private static void InitializeBurgerPattySpawn(GameObject newstation)
    {
        IStationStartup[] startUps = newstation.GetComponentsInChildren<IStationStartup>();
        foreach (IStationStartup startUp in startUps)
        {
            if (startUp != null)
            {
                startUp.StartUp(0f);
            }
        }
    }

    /// <summary>
    /// Copies the waypoint's world position and rotation but forces a scale of one. No parent is
    /// set, so the station stays at the scene root and is tracked only through the SceneController
    /// list.
    /// </summary>
    private void RepositionNewStation(SceneController callingcontroller, GameObject newstation)
    {
        if (newstation)
        {
            newstation.transform.position = transform.position;
            newstation.transform.rotation = transform.rotation;
            newstation.transform.localScale = Vector3.one;

            if (callingcontroller)
            {
                callingcontroller.AddNewObjectToSceneList(newstation);
            }
        }
    }

    /// <summary>
    /// Lets a caller choose a station that fits this slot's facing.
    /// </summary>
    public CardinalDirections GetStationPlacement()
    {
        return myDirection;
    }

    /// <summary>
    /// True once any call has placed an object here.
    /// </summary>
    public bool IsStationSet()
    {
        return isStationLoaded;
    }
}
