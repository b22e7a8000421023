/*
 * Keeps sixteen Inspector-assigned materials, four looks for each of four character models, and
 * hands one back by CustomerMaterialList key. GetMaterial maps each key to its field with a switch
 * and returns the referenced asset itself rather than a copy.
 */
using UnityEngine;

//<summary>
//Stash of materials to handout to customers when they're created
//</summary>
public class CustomerMaterials : MonoBehaviour
{
    //====================================
    // GUY MATERIALS
    //====================================
    [Header("GUY SETTINGS")]
    [SerializeField]
    private Material guyNormal = null;
    /// <summary>
    /// Every slot starts null, so a slot left empty in the Inspector makes GetMaterial return null
    /// for its key.
    /// </summary>
    [SerializeField]
    private Material guyNormal2 = null;
    [SerializeField]
    private Material guyAngry = null;
    /// <summary>
    /// Each model has a normal, second normal, angry and second angry slot; nothing here tracks
    /// mood, so the caller chooses the look by the key it passes.
    /// </summary>
    [SerializeField]
    private Material guyAngry2 = null;

    //====================================
    // GIRL MATERIALS
    //====================================
    [Header("GIRL SETTINGS")]
    [SerializeField]
    private Material girlNormal = null;
    [SerializeField]
    private Material girlNormal2 = null;
    [SerializeField]
    private Material girlAngry = null;
    [SerializeField]
    private Material girlAngry2 = null;

    //====================================
    // WEIRD GUY MATERIALS
    //====================================
    [Header("WEIRDGUY SETTINGS")]
    [SerializeField]
    private Material weirdguyNormal = null;
    /// <summary>
    /// Weird guy slots follow the same four-slot pattern as the guy and girl groups and answer the
    /// WEIRDGUY_* keys.
    /// </summary>
    [SerializeField]
    private Material weirdguyNormal2 = null;
    [SerializeField]
    private Material weirdguyAngry = null;
    [SerializeField]
    private Material weirdguyAngry2 = null;

    //====================================
    // CAT MATERIALS
    //====================================
    [Header("CAT SETTINGS")]
    [SerializeField]
    private Material catNormal = null;
    [SerializeField]
    private Material catNormal2 = null;
    [SerializeField]
    private Material catAngry = null;
    [SerializeField]
    private Material catAngry2 = null;

    // ==========================
    // MATERIAL RETRIEVAL
    // ==========================
    public Material GetMaterial(CustomerMaterialList newitem)
    {
        // Defaults to null, so keys without a case and unassigned slots both come back as null;
        // callers need a null check before applying the result.
        Material tempreturn = null;

        switch (newitem)
        {
            // Cases follow the same model and look order as the fields above, one key per field;
            // for example, GIRL_ANGRY_2 returns girlAngry2.
            case CustomerMaterialList.GUY_NORMAL:
                tempreturn = guyNormal;
                break;
            case CustomerMaterialList.GUY_NORMAL_2:
                tempreturn = guyNormal2;
                break;
            case CustomerMaterialList.GUY_ANGRY:
                tempreturn = guyAngry;
                break;
            case CustomerMaterialList.GUY_ANGRY_2:
                tempreturn = guyAngry2;
                break;
            case CustomerMaterialList.GIRL_NORMAL:
                tempreturn = girlNormal;
                break;
            case CustomerMaterialList.GIRL_NORMAL_2:
                tempreturn = girlNormal2;
                break;
            case CustomerMaterialList.GIRL_ANGRY:
                tempreturn= girlAngry;
                break;
            case CustomerMaterialList.GIRL_ANGRY_2:
                tempreturn = girlAngry2;
                break;
            case CustomerMaterialList.WEIRDGUY_NORMAL:
                tempreturn = weirdguyNormal;
                break;
            case CustomerMaterialList.WEIRDGUY_NORMAL_2:
                tempreturn = weirdguyNormal2;
                break;
            case CustomerMaterialList.WEIRDGUY_ANGRY:
                tempreturn = weirdguyAngry;
                break;
            case CustomerMaterialList.WEIRDGUY_ANGRY_2:
                tempreturn = weirdguyAngry2;
                break;
            case CustomerMaterialList.CAT_NORMAL:
                tempreturn = catNormal;
                break;
            case CustomerMaterialList.CAT_NORMAL_2:
                tempreturn = catNormal2;
                break;
            case CustomerMaterialList.CAT_ANGRY:
                tempreturn = catAngry;
                break;
            case CustomerMaterialList.CAT_ANGRY_2:
                tempreturn = catAngry2;
                break;

            // Values outside the sixteen listed keys land here and keep the null.
            default:
                break;
        }

        return tempreturn;
    }
}
