/*
 * Refills an empty basket that enters this trigger by calling LoadFries and, when a cost display
 * is set, shows the level's basket-fill cost.
 */
using UnityEngine;

public class FrySpawn : MonoBehaviour
{
    [SerializeField]
    private SpawnCostUI myCostUI = null;

    private void OnTriggerEnter(Collider other)
    {
        if(other.CompareTag("Basket"))
        {
            var tempObject = other.gameObject;
            if(tempObject)
            {
                var tempscript = tempObject.GetComponent<FryBasket>();
                if(tempscript)
                {
                    // Filled baskets pass through without being loaded or charged.
                    if(tempscript.isBasketFilled() == false)
                    {
                        tempscript.LoadFries();
                        if(myCostUI)
                        {
                            myCostUI.SpawnNewCost(LevelData.GetFoodItemValue(FoodItemValues.COST_FRY_BASKET_FILL));
                        }
                    }
                }
            }
        }
    }
}
