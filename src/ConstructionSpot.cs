/*
 * Starts a burger at this spot by spawning a bottom bun prefab, and clears the started flag when
 * constructed food leaves its trigger.
 */
using UnityEngine;

public class ConstructionSpot : MonoBehaviour
{
    [HideInInspector]
    public bool constructionStarted = false;

    /// <summary>
    /// Accepts only BOTTOM_BUN and loads the prefab from Resources under the enum's name. It
    /// returns false for other ingredients or when no such prefab is found.
    /// </summary>
    public bool AddFoodItem(BurgerIngredientTypes newFoodIngredient)
    {
        if (newFoodIngredient == BurgerIngredientTypes.BOTTOM_BUN)
        {
            //Check if it has a prefab to spawn.
            if (Resources.Load("Prefabs/Food/Burger/" + BurgerIngredientTypes.BOTTOM_BUN.ToString()))
            {
                //Spawn the object.
                GameObject myitem = Instantiate(Resources.Load("Prefabs/Food/Burger/" + BurgerIngredientTypes.BOTTOM_BUN.ToString()) as GameObject, transform.position, Quaternion.identity);
                // Marks the spot in use; OnTriggerExit clears the flag once the tagged food
                // leaves.
                constructionStarted = true;
                myitem?.GetComponent<ConstructedFoodType>().SetConstructedFoodType(ConstructedFoodTypes.BOTTOM_BUN);
                myitem?.GetComponent<BurgerType>().SetCookedType(CookedType.NONE);
                return true;
            }
            //Return false.
            else
            {
                return false;
            }
        }
        //Return false.
        else
        {
            return false;
        }
    }

    private void OnTriggerExit(Collider other)
    {
        if (other.CompareTag("ConstructedFood"))
        {
            constructionStarted = false;
        }
    }
}
