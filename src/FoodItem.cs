/*
 * Lets a loose ingredient join food that is being assembled: it can start a burger on a free
 * construction spot or on a plate, or be stacked onto an existing burger. Trigger contacts take
 * the construction spot path. Collision contacts try the burger first and then the plate, and each
 * path is retried on every stay callback until one accepts. An accepted item sets alreadyCollided
 * and deactivates itself, so it is used at most once, and none of the paths run while the item is
 * held.
 */
using UnityEngine;

public class FoodItem : PickupObject
{
    [SerializeField] public FoodType myFoodType;
    bool alreadyCollided = false;

    private void Awake()
    {
        base.Awake();
    }

    private void OnTriggerEnter(Collider other)
    {
        AddToConstructionSpot(other);
    }

    private void OnTriggerStay(Collider other)
    {
        AddToConstructionSpot(other);
    }

    /// <summary>
    /// A bottom bun let go on a free construction spot starts a burger there, as on a plate.
    /// </summary>
    private void AddToConstructionSpot(Collider other)
    {
        ConstructionSpot spot = other.GetComponent<ConstructionSpot>();
        if (!alreadyCollided && !isHeld && spot && !spot.constructionStarted)
        {
            alreadyCollided = spot.AddFoodItem(myFoodType.myFoodIngredientType);
            gameObject.SetActive(!alreadyCollided);
        }
    }

    private void OnCollisionEnter(Collision collision)
    {
        
        AddIngredientToConstructedFood(collision);
        AddFirstIngredient(collision);
        
    }

    private void OnCollisionStay(Collision collision)
    {
        
        AddIngredientToConstructedFood(collision);
        AddFirstIngredient(collision);
        
    }


    private void AddFirstIngredient(Collision other)
    {
        if (!alreadyCollided)
        {
            if (!isHeld)
            {
                if (other.gameObject.CompareTag("Plate"))
                {
                    // The accepting plate object itself is destroyed.
                    bool isColliding = other.gameObject.GetComponent<Plate>().AddFoodItem(myFoodType.myFoodIngredientType);
                    if (isColliding)
                    {
                        Destroy(other.gameObject);
                    }
                    alreadyCollided = isColliding;
                    gameObject.SetActive(!isColliding);
                }
            }
        }
    }
    private void AddIngredientToConstructedFood(Collision collision)
    {
        if (!alreadyCollided)
        {
            if (!isHeld)
            {
                if (collision.gameObject.CompareTag("ConstructedFood"))
                {
                    if (!collision.gameObject.GetComponent<Burger>().isHeld)
                    {
                        bool isColliding = collision.gameObject.GetComponent<Burger>().AddFoodItem(myFoodType);
                        if (!isColliding)
                        {
                            // A rejected ingredient gets an upward velocity change of 1.5 and up
                            // to 0.7 sideways on each horizontal axis. It stays active, so it may
                            // try again on a later contact.
                            myRigidbody.AddForce(Random.Range(-0.7f, 0.7f), 1.5f, Random.Range(-0.7f, 0.7f), ForceMode.VelocityChange);
                        }
                        else
                        {
                            AudioPool.PlayClip(Resources.Load("Audio Clips/FIN_Right_Ingredient_01") as AudioClip, transform.position);
                        }	
                        alreadyCollided = isColliding;
                        gameObject.SetActive(!isColliding);
                    }
                }
            }
        }
    }
}
