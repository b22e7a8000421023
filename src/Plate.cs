/*
 * A plate that starts a burger. While it touches an object tagged Counter, AddFoodItem with
 * BOTTOM_BUN spawns a bottom-bun prefab at the plate's position and returns true, and every other
 * case returns false.
 */
using UnityEngine;

public class Plate : PickupObject
{
    private bool isOnConstructionStation = false;

    public bool AddFoodItem(BurgerIngredientTypes newFoodIngredient)
    {
        if (this.isOnConstructionStation)
        {
            if(newFoodIngredient == BurgerIngredientTypes.BOTTOM_BUN)
            {
                // The path is built from the enum name, so the resource must be named BOTTOM_BUN
                // under Prefabs/Food/Burger.
                if ((Resources.Load("Prefabs/Food/Burger/" + BurgerIngredientTypes.BOTTOM_BUN.ToString())))
                {
                    
                    GameObject newObj = Instantiate(Resources.Load("Prefabs/Food/Burger/" + BurgerIngredientTypes.BOTTOM_BUN.ToString()) as GameObject, transform.position, Quaternion.identity);
                    // The new bun is marked as a constructed BOTTOM_BUN with no cooked state.
                    newObj?.GetComponent<ConstructedFoodType>().SetConstructedFoodType(ConstructedFoodTypes.BOTTOM_BUN);
                    newObj?.GetComponent<BurgerType>().SetCookedType(CookedType.NONE);

                    return true;
                }
                else
                {
                    return false;
                }
            }
            else
            {
                return false;
            }
        }
        else
        {
            return false;
        }
    }

    private void OnCollisionEnter(Collision collision)
    {
        if (collision.gameObject.CompareTag("Counter"))
        {
            isOnConstructionStation=true;
        }
    }

    private void OnCollisionExit(Collision collision)
    {
        if (collision.gameObject.CompareTag("Counter"))
        {
            isOnConstructionStation=false;
        }
    }
}
