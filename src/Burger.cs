/*
 * Manages a burger being assembled from ingredients. Each accepted ingredient or condiment adds
 * its flag to the attached BurgerType. A prefab whose name matches the combined flags is then
 * spawned at the same position and given copies of the flags and cooked state, and this object is
 * deactivated. AddFoodItem handles dropped ingredients and OnParticleCollision handles ketchup or
 * mustard spray, and both follow that spawn-and-replace path. Update keeps the rigidbody frozen
 * while it sits on a construction spot and is not held. The BurgerType is cached in Awake, and
 * every other method relies on that cache.
 */
using UnityEngine;

[RequireComponent(typeof(ConstructedFoodType))]
public class Burger : PickupObject
{

    private bool isOnConstructionSpot = false;
    private Vector3 lastConstructionSpotPosition;

    /// <summary>
    /// Copied from the replaced burger to its replacement; condiments are only accepted while it is
    /// PATTY.
    /// </summary>
    public BurgerIngredientTypes lastIngredient;
    private BurgerType myBurgerType;

    /// <summary>
    /// Calls the base Awake first, then sets the tag and caches the BurgerType used by every
    /// ingredient check below.
    /// </summary>
    protected override void Awake()
    {
        base.Awake();
        tag = "ConstructedFood";
        myBurgerType = GetComponent<BurgerType>();
    }

    private void Update()
    {
        UpdateRigidbodyState();
    }

    private void OnTriggerEnter(Collider other)
    {
    }

    private void OnTriggerExit(Collider other)
    {
    }

    /// <summary>
    /// Returns true only when the ingredient was accepted and the burger was replaced by a new
    /// prefab; false means no replacement happened. It refuses an ingredient when the top bun is
    /// already on, when a patty is not COOKED, or when a third patty arrives.
    /// </summary>
    public bool AddFoodItem(FoodType newBurgerIngredient)
    {
        if (myBurgerType.CheckIngredient(BurgerOptions.TOP_BUN))
        {
            return false;
        }

        if (newBurgerIngredient.myFoodIngredientType == BurgerIngredientTypes.PATTY)
        {
            if (newBurgerIngredient.myCookedType != CookedType.COOKED)
            {
                return false;
            }
        }

        BurgerOptions constructedFood = BurgerOptions.NONE;

        // Non-patty ingredients map to BurgerOptions by their numeric value, so the two enums must
        // share values for those ingredients.
        if (newBurgerIngredient.myFoodIngredientType != BurgerIngredientTypes.PATTY)
        {
            constructedFood = (BurgerOptions)newBurgerIngredient.myFoodIngredientType;
        }
        else
        {
            // Patties fill slots in order: the first sets PATTY, the second SECOND_PATTY, and with
            // both set a further patty is refused.
            if (myBurgerType.CheckIngredient(BurgerOptions.SECOND_PATTY))
            {
                return false;
            }
            else if (myBurgerType.CheckIngredient(BurgerOptions.PATTY))
            {
                constructedFood = BurgerOptions.SECOND_PATTY;
            }
            else
            {
                constructedFood = BurgerOptions.PATTY;
            }
        }

        // Flags are added before the prefab lookup so the looked-up name describes the burger with
        // the new ingredient; they are taken out again below if no such prefab exists.
        myBurgerType.AddIngredient(constructedFood);
        myBurgerType.AddCookedType(newBurgerIngredient.myCookedType);

        if (Debug.isDebugBuild)
        {
            Debug.Log("Prefab creating: " + myBurgerType.GetConstructedFoodType().ToString());
        }
        // The prefab must be named exactly as the combined flag value prints, so a combination
        // with no matching prefab counts as an invalid build.
        if (Resources.Load("Prefabs/Food/Burger/" + myBurgerType.GetConstructedFoodType().ToString()) != null)
        {
            GameObject burger = Instantiate(Resources.Load("Prefabs/Food/Burger/" + myBurgerType.GetConstructedFoodType().ToString()) as GameObject, transform.position, Quaternion.identity);
            // The new instance gets the combined flags and cooked state instead of its prefab
            // defaults, then picks its material from that cooked state.
            burger.GetComponent<BurgerType>().SetConstructedFoodType(myBurgerType.GetConstructedFoodType());
            burger.GetComponent<BurgerType>().SetCookedType(myBurgerType.GetCookedType());
            burger.GetComponent<Burger>().ChangeMaterial();
            burger.GetComponent<Burger>().lastIngredient = newBurgerIngredient.myFoodIngredientType;

            // Deactivated rather than destroyed, so this object stops updating once its
            // replacement exists.
            gameObject.SetActive(false);

            return true;
        }
        else
        {
            //Not a valid burger creation. Fail gracefully
            myBurgerType.SubtractIngredient(constructedFood);
            // Removes both additions made above before reporting failure.
            myBurgerType.SubtractCookedType(newBurgerIngredient.myCookedType);
            return false;
        }
    }

    /// <summary>
    /// Off a construction spot, or while held, the body moves freely; resting on a spot, it is put
    /// back at the stored position with no rotation and fully frozen, every frame.
    /// </summary>
    private void UpdateRigidbodyState()
    {
        if (!isOnConstructionSpot)
        {
            myRigidbody.constraints = RigidbodyConstraints.None;
        }
        else
        {
            if (!isHeld)
            {
                transform.position = lastConstructionSpotPosition;
                transform.rotation = Quaternion.identity;

                myRigidbody.constraints = RigidbodyConstraints.FreezeAll;
            }
            else
            {
                myRigidbody.constraints = RigidbodyConstraints.None;
            }
        }
    }

    /// <summary>
    /// NONE and RAW share the raw material; a cooked value matching none of the cases leaves the
    /// current material in place.
    /// </summary>
    public void ChangeMaterial()
    {
        switch (myBurgerType.GetCookedType())
        {
            case CookedType.NONE:
            case CookedType.RAW:
                GetComponent<MeshRenderer>().material = Resources.Load("Materials/Food/Burger/Raw Burger Material") as Material;
                break;
            case CookedType.COOKED:
                GetComponent<MeshRenderer>().material = Resources.Load("Materials/Food/Burger/Cooked Burger Material") as Material;
                break;
            case CookedType.BURNT:
                GetComponent<MeshRenderer>().material = Resources.Load("Materials/Food/Burger/Burnt Burger Material") as Material;
                break;
        }
    }

    /// <summary>
    /// Spray only counts when the sprayed object is tagged Condiment, is named exactly Ketchup or
    /// Mustard, and a patty was the last ingredient. The two sauces exclude each other, so once
    /// either one is on the burger further spray does nothing.
    /// </summary>
    private void OnParticleCollision(GameObject other)
    {
        if (other.CompareTag("Condiment") == true)
        {
            if (lastIngredient == BurgerIngredientTypes.PATTY)
            {
                if (other.name == "Ketchup")
                {
                    if (!myBurgerType.CheckIngredient(BurgerOptions.KETCHUP) && !myBurgerType.CheckIngredient(BurgerOptions.MUSTARD))
                    {
                        myBurgerType.AddIngredient(BurgerOptions.KETCHUP);

                        // Same replacement path as AddFoodItem, with lastIngredient kept as PATTY
                        // on the new burger.
                        GameObject burger = Instantiate(Resources.Load("Prefabs/Food/Burger/" + myBurgerType.GetConstructedFoodType().ToString()) as GameObject, transform.position, Quaternion.identity);
                        burger.GetComponent<BurgerType>().SetConstructedFoodType(myBurgerType.GetConstructedFoodType());
                        burger.GetComponent<BurgerType>().SetCookedType(myBurgerType.GetCookedType());
                        burger.GetComponent<Burger>().ChangeMaterial();
                        burger.GetComponent<Burger>().lastIngredient = lastIngredient;

                        gameObject.SetActive(false);
                    }
                }
                else if (other.name == "Mustard")
                {
                    if (!myBurgerType.CheckIngredient(BurgerOptions.MUSTARD) && !myBurgerType.CheckIngredient(BurgerOptions.KETCHUP))
                    {
                        myBurgerType.AddIngredient(BurgerOptions.MUSTARD);

                        GameObject burger = Instantiate(Resources.Load("Prefabs/Food/Burger/" + myBurgerType.GetConstructedFoodType().ToString()) as GameObject, transform.position, Quaternion.identity);
                        burger.GetComponent<BurgerType>().SetConstructedFoodType(myBurgerType.GetConstructedFoodType());
                        burger.GetComponent<BurgerType>().SetCookedType(myBurgerType.GetCookedType());
                        burger.GetComponent<Burger>().ChangeMaterial();
                        burger.GetComponent<Burger>().lastIngredient = lastIngredient;

                        gameObject.SetActive(false);
                    }
                }
            }
        }
    }
}
