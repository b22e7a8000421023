/*
 * Sets up a spawned customer from its type. SetCustomerType computes the wait time from LevelData
 * and a random patience factor, enables one of four serialized character models, and passes the
 * chosen model to the movement component for its voice. Each Activate method records the active
 * model and gender and may pick the alternate material set. TurnOnNormalState and TurnOnAngryState
 * then swap the model's skin material from CustomerMaterials according to those fields. The
 * material list is fetched in SetCustomerType, so both state switches do nothing before it has
 * been called.
 */
using UnityEngine;

public class CustomerTypeSelector : MonoBehaviour
{
    [Header("CUSTOMER TYPE SETTINGS")]
    [SerializeField] GameObject defaultCustomer = null;
    [SerializeField] GameObject laxCustomer = null;
    [SerializeField] GameObject generousCustomer = null;
    [SerializeField] GameObject impatientCustomer = null;

    /// <summary>
    /// Written by the Activate methods and read by the state switches; isVariant selects the _2
    /// materials.
    /// </summary>
    bool isMale = false;
    CustomerMaterials myMaterialList = null;
    bool isVariant = false;
    CharacterModel activeModel = CharacterModel.NONE;
    /// <summary>
    /// myModel is passed by ref, so when no model is activated the caller's value stays unchanged;
    /// maxWaitTime and patienceLevel are always written.
    /// </summary>
    public void SetCustomerType(CustomerTypes newcustomer, out float maxWaitTime, out float patienceLevel, ref CharacterModel myModel, CustomerMovement myMovementReference)
    {
        if(myMaterialList == null) { myMaterialList = GetComponent<CustomerMaterials>(); }
        float defaultMin = 1.0f;
        float defaultMax = 1.0f;
        //Write in the customer type information here
        maxWaitTime = LevelData.GetCustomerWaitTime(newcustomer);
        LevelData.GetCustomerPatienceLevels(newcustomer, out defaultMin, out defaultMax);
        patienceLevel = Random.Range(defaultMin, defaultMax);
        maxWaitTime *= patienceLevel;

        //Then override models if we have custom ones.
        switch (newcustomer)
        {
            // Each case checks the field before activating because the Activate methods use it
            // without a null check.
            case CustomerTypes.IMPATIENT:
                if(impatientCustomer) { myModel = ActivateCatModel(); }
                break;
            case CustomerTypes.LAX:
                if (laxCustomer) { myModel = ActivateWeirdguyModel(); }
                break;
            case CustomerTypes.GENEROUS:
                if (generousCustomer) { myModel = ActivateGirlModel(); }
                break;
            // Stingy customers get a random model out of all four. Random.Range with ints excludes
            // 4, giving 0 to 3. A draw that hits an unassigned model is retried, up to 10 draws,
            // after which myModel keeps its incoming value.
            case CustomerTypes.STINGY:
                bool isModelSet = false;
                int failsafe = 10;
                do
                {
                    switch (Random.Range(0, 4))
                    {
                        case 0:
                            if (defaultCustomer) { isModelSet = true; myModel = ActivateGuyModel(); }
                            break;
                        case 1:
                            if (generousCustomer) { isModelSet = true; myModel = ActivateGirlModel(); }
                            break;
                        case 2:
                            if (laxCustomer) { isModelSet = true; myModel = ActivateWeirdguyModel(); }
                            break;
                        case 3:
                            if (impatientCustomer) { isModelSet = true; myModel = ActivateCatModel(); }
                            break;
                    }
                    failsafe--;
                }
                while (!isModelSet && failsafe > 0);
                break;
            case CustomerTypes.DEFAULT:
            default:

                //Just use the default model for the game
                if (defaultCustomer) { myModel = ActivateGuyModel(); }
                break;
        }
        
        // Runs after the switch so the voice matches the model finally chosen, or the incoming one
        // if none was set.
        if (myMovementReference) { myMovementReference.SetVoice(myModel); }
    }

    /// <summary>
    /// Enables the model, records it as active, and rolls the variant only when both the alternate
    /// normal and alternate angry materials exist. Otherwise isVariant keeps its current value. It
    /// then applies the normal material.
    /// </summary>
    private CharacterModel ActivateGuyModel()
    {
        defaultCustomer.gameObject.SetActive(true);
        isMale = true;
        activeModel = CharacterModel.GUY;
        if (myMaterialList)
        {
            if (myMaterialList.GetMaterial(CustomerMaterialList.GUY_NORMAL_2))
            {
                if (myMaterialList.GetMaterial(CustomerMaterialList.GUY_ANGRY_2))
                {
                    // 0 to 999 holds 500 even values, so the variant is picked with even odds.
                    isVariant = Random.Range(0, 1000) % 2 == 0 ? true : false;
                }
            }
        }
        TurnOnNormalState();
        return activeModel;
    }
    private CharacterModel ActivateGirlModel()
    {
        generousCustomer.gameObject.SetActive(true);
        isMale = false;
        activeModel = CharacterModel.GIRL;
        if (myMaterialList)
        {
            if (myMaterialList.GetMaterial(CustomerMaterialList.GIRL_NORMAL_2))
            {
                if (myMaterialList.GetMaterial(CustomerMaterialList.GIRL_ANGRY_2))
                {
                    isVariant = Random.Range(0, 1000) % 2 == 0 ? true : false;
                }
            }
        }
        TurnOnNormalState();
        return activeModel;
    }
    private CharacterModel ActivateWeirdguyModel()
    {
        laxCustomer.gameObject.SetActive(true);
        isMale = true;
        activeModel = CharacterModel.WERID_GUY;
        if (myMaterialList)
        {
            if (myMaterialList.GetMaterial(CustomerMaterialList.WEIRDGUY_NORMAL_2))
            {
                if (myMaterialList.GetMaterial(CustomerMaterialList.WEIRDGUY_ANGRY_2))
                {
                    isVariant = Random.Range(0, 1000) % 2 == 0 ? true : false;
                }
            }
        }
        TurnOnNormalState();
        return activeModel;
    }
    private CharacterModel ActivateCatModel()
    {
        impatientCustomer.gameObject.SetActive(true);
        // The cat model picks its gender at random, with even odds over 0 to 99.
        isMale = Random.Range(0, 100) % 2 == 0 ? true : false;
        activeModel = CharacterModel.CAT;
        if (myMaterialList)
        {
            if (myMaterialList.GetMaterial(CustomerMaterialList.CAT_NORMAL_2))
            {
                if (myMaterialList.GetMaterial(CustomerMaterialList.CAT_ANGRY_2))
                {
                    isVariant = Random.Range(0, 1000) % 2 == 0 ? true : false;
                }
            }
        }
        TurnOnNormalState();
        return activeModel;
    }
    /// <summary>
    /// Reports the gender recorded by the last Activate call; false before any model has been
    /// activated.
    /// </summary>
    public bool IsMale()
    {
        return isMale;
    }

    /// <summary>
    /// Gives the active model's first SkinnedMeshRenderer, searched through its hierarchy, the
    /// normal material of the chosen set. Does nothing without a material list or without an active
    /// model.
    /// </summary>
    public void TurnOnNormalState()
    {
        if(myMaterialList)
        {
            SkinnedMeshRenderer skinRenderer;
            switch (activeModel)
            {
                case CharacterModel.GUY:
                    if (defaultCustomer)
                    {
                        // Searches the model's children too, like the angry state, so a renderer
                        // on a child of the model gets its normal material back.
                        skinRenderer = defaultCustomer.GetComponentInChildren<SkinnedMeshRenderer>();
                        if (skinRenderer) 
                        {
                            skinRenderer.material = myMaterialList.GetMaterial(isVariant ?
                                                                               CustomerMaterialList.GUY_NORMAL_2 :
                                                                               CustomerMaterialList.GUY_NORMAL);
                        }
                    }
                    break;
                case CharacterModel.WERID_GUY:
                    if (laxCustomer)
                    {
                        skinRenderer = laxCustomer.GetComponentInChildren<SkinnedMeshRenderer>();
                        if (skinRenderer) 
                        {
                            skinRenderer.material = myMaterialList.GetMaterial(isVariant ?
                                                                               CustomerMaterialList.WEIRDGUY_NORMAL_2 :
                                                                               CustomerMaterialList.WEIRDGUY_NORMAL);
                        }
                    }
                    break;
                case CharacterModel.GIRL:
                    if (generousCustomer)
                    {
                        skinRenderer = generousCustomer.GetComponentInChildren<SkinnedMeshRenderer>();
                        if (skinRenderer) 
                        {
                            skinRenderer.material = myMaterialList.GetMaterial(isVariant ?
                                                                               CustomerMaterialList.GIRL_NORMAL_2 :
                                                                               CustomerMaterialList.GIRL_NORMAL);
                        }
                    }
                    break;
                case CharacterModel.CAT:
                    if (impatientCustomer)
                    {
                        skinRenderer = impatientCustomer.GetComponentInChildren<SkinnedMeshRenderer>();
                        if (skinRenderer) 
                        {
                            skinRenderer.material = myMaterialList.GetMaterial(isVariant ?
                                                                               CustomerMaterialList.CAT_NORMAL_2 :
                                                                               CustomerMaterialList.CAT_NORMAL);
                        }
                    }
                    break;
                default:
                    break;
            }
        }
    }
    /// <summary>
    /// Same lookup as TurnOnNormalState but with the angry materials, so the two calls can switch
    /// the same model back and forth.
    /// </summary>
    public void TurnOnAngryState()
    {
        if (myMaterialList)
        {
            SkinnedMeshRenderer skinRenderer;
            switch (activeModel)
            {
                case CharacterModel.GUY:
                    if (defaultCustomer)
                    {
                        skinRenderer = defaultCustomer.GetComponentInChildren<SkinnedMeshRenderer>();
                        if (skinRenderer) 
                        { 
                            skinRenderer.material = myMaterialList.GetMaterial(isVariant ?
                                                                               CustomerMaterialList.GUY_ANGRY_2 :
                                                                               CustomerMaterialList.GUY_ANGRY);
                        }
                    }
                    break;
                case CharacterModel.WERID_GUY:
                    if (laxCustomer)
                    {
                        skinRenderer = laxCustomer.GetComponentInChildren<SkinnedMeshRenderer>();
                        if (skinRenderer) 
                        {
                            skinRenderer.material = myMaterialList.GetMaterial(isVariant ?
                                                                               CustomerMaterialList.WEIRDGUY_ANGRY_2 :
                                                                               CustomerMaterialList.WEIRDGUY_ANGRY);
                        }
                    }
                    break;
                case CharacterModel.GIRL:
                    if (generousCustomer)
                    {
                        skinRenderer = generousCustomer.GetComponentInChildren<SkinnedMeshRenderer>();
                        if (skinRenderer) 
                        {
                            skinRenderer.material = myMaterialList.GetMaterial(isVariant ?
                                                                               CustomerMaterialList.GIRL_ANGRY_2 :
                                                                               CustomerMaterialList.GIRL_ANGRY);
                        }
                    }
                    break;
                case CharacterModel.CAT:
                    if (impatientCustomer)
                    {
                        skinRenderer = impatientCustomer.GetComponentInChildren<SkinnedMeshRenderer>();
                        if (skinRenderer) 
                        {
                            skinRenderer.material = myMaterialList.GetMaterial(isVariant ?
                                                                               CustomerMaterialList.CAT_ANGRY_2 :
                                                                               CustomerMaterialList.CAT_ANGRY);
                        }
                    }
                    break;
                default:
                    break;
            }
        }
    }
}
