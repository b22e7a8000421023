using UnityEngine;

/// <summary>
/// Shows one of four child models for a customer type and records which model was chosen.
/// </summary>
public class EnvironmentCustomer : MonoBehaviour
{
    [Header("CUSTOMER TYPE SETTINGS")]
    [SerializeField]
    private GameObject defaultCustomer = null;
    [SerializeField]
    private GameObject laxCustomer = null;
    [SerializeField]
    private GameObject generousCustomer = null;
    [SerializeField]
    private GameObject impatientCustomer = null;

    private CharacterModel myModel = CharacterModel.NONE;

    /// <summary>
    /// All models start hidden so that UpdateCharacter only has to switch one on.
    /// </summary>
    private void Awake()
    {
        // ensure everything is off in this prefab
        if (impatientCustomer)
        {
            impatientCustomer.SetActive(false);
        }

        if (defaultCustomer)
        {
            defaultCustomer.SetActive(false);
        }

        if (laxCustomer)
        {
            laxCustomer.SetActive(false);
        }

        if (generousCustomer)
        {
            generousCustomer.SetActive(false);
        }
    }

    /// <summary>
    /// Call this once: it switches models on but never off, so a second call can leave two visible.
    /// </summary>
    public void UpdateCharacter(CustomerTypes newcustomer)
    {
        // Select from up to 4 classes, start off by picking which one we want
        switch (newcustomer)
        {
            // if the customer is impatient, keep things interesting by assigning the cat. Cats are impatient!
            case CustomerTypes.IMPATIENT:
                {
                    // When the model for a type is unassigned, nothing is shown and myModel keeps
                    // its last value.
                    if (impatientCustomer)
                    {
                        impatientCustomer.SetActive(true);
                        myModel = CharacterModel.CAT;
                    }
                }
                break;
            // if they're lax, keep things interesting by assigning the weird full body guy after that.
            case CustomerTypes.LAX:
                {
                    if (laxCustomer)
                    {
                        laxCustomer.SetActive(true);
                        myModel = CharacterModel.WERID_GUY;
                    }
                }
                break;
            // few more you say? okay do you want a girl gamer?
            case CustomerTypes.GENEROUS:
                {
                    if (generousCustomer)
                    {
                        generousCustomer.SetActive(true);
                        myModel = CharacterModel.GIRL;
                    }
                }
                break;
            // stingy customers get any of the models at random
            case CustomerTypes.STINGY:
                {
                    // Caps the random picks at 10 so a prefab with no models assigned cannot loop
                    // forever.
                    int memoryguard = 10;

                    do
                    {
                        switch (Random.Range(0, 4))
                        {
                            case 0:
                                {
                                    if (defaultCustomer)
                                    {
                                        defaultCustomer.SetActive(true);
                                        // Setting this to -1 (then 0 after the decrement) ends the
                                        // loop once a model is shown.
                                        memoryguard = -1;
                                        myModel = CharacterModel.GUY;
                                    }
                                }
                                break;
                            case 1:
                                {
                                    if (generousCustomer)
                                    {
                                        generousCustomer.SetActive(true);
                                        memoryguard = -1;
                                        myModel = CharacterModel.GIRL;
                                    }
                                }
                                break;
                            case 2:
                                {
                                    if (laxCustomer)
                                    {
                                        laxCustomer.SetActive(true);
                                        memoryguard = -1;
                                        myModel = CharacterModel.WERID_GUY;
                                    }
                                }
                                break;
                            case 3:
                                {
                                    if (impatientCustomer)
                                    {
                                        impatientCustomer.SetActive(true);
                                        memoryguard = -1;
                                        myModel = CharacterModel.CAT;
                                    }
                                }
                                break;
                        }

                        // With no pick this goes down by one; after 10 misses nothing is shown.
                        memoryguard--; // stop after a model is picked or the tries run out
                    } while (memoryguard > 0);
                }
                break;
            // and lastly, a regular ol' guy, nobody special.
            case CustomerTypes.DEFAULT:
                {
                    if (defaultCustomer)
                    {
                        defaultCustomer.SetActive(true);
                        myModel = CharacterModel.GUY;
                    }
                }
                break;
        }

        // the hat colour follows the type too
        CustomerHat myHat = GetComponentInChildren<CustomerHat>();
        if (myHat)
        {
            myHat.ChangeHat(newcustomer);
        }
    }
}
