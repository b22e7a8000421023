/*
 * Recolors a customer's hat and its bill to one of five Inspector-set colors, picked by customer
 * type. ChangeHat is the only entry point, and it writes the same color to both renderers so the
 * two pieces match.
 */
using UnityEngine;

//<summary>
//Changes the color of a customer's hat based on the type of customer
//</summary>
public class CustomerHat : MonoBehaviour
{
    // ========================================
    // CUSTOMER HAT SETTINGS
    // ========================================
    // Customer Color Setting
    [Header("COLOR SETTINGS")]
    [SerializeField] 
    private Color32 defaultCustomer;
    /// <summary>
    /// One color for each non-default customer type; each color is read only by its own case in
    /// ChangeHat.
    /// </summary>
    [SerializeField] 
    private Color32 impatientCustomer, laxCustomer, generousCustomer, stingyCustomer;

    //====================================
    // HAT COMPONENTS
    //====================================
    [Header("HAT SETTINGS")]
    [SerializeField] 
    private MeshRenderer hatMesh;
    [SerializeField] 
    private MeshRenderer hatBillMesh;

    //===================================
    // FUNCTIONS
    //===================================
    public void ChangeHat(CustomerTypes newcustomer)
    {
        // Reading .material gives each renderer its own material instance, so recoloring one
        // customer's hat leaves other customers that share the asset unchanged.
        switch (newcustomer)
        {
            case CustomerTypes.IMPATIENT:
                hatMesh?.material?.SetColor("_Color", impatientCustomer);
                hatBillMesh?.material?.SetColor("_Color", impatientCustomer);
                break;
            case CustomerTypes.LAX:
                hatMesh?.material?.SetColor("_Color", laxCustomer);
                hatBillMesh?.material?.SetColor("_Color", laxCustomer);
                break;
            case CustomerTypes.GENEROUS:
                hatMesh?.material?.SetColor("_Color", generousCustomer);
                hatBillMesh?.material?.SetColor("_Color", generousCustomer);
                break;
            case CustomerTypes.STINGY:
                hatMesh?.material?.SetColor("_Color", stingyCustomer);
                hatBillMesh?.material?.SetColor("_Color", stingyCustomer);
                break;
            // NONE, and any enum value without its own case, falls back to defaultCustomer.
            case CustomerTypes.NONE:
            default:
                hatMesh?.material?.SetColor("_Color", defaultCustomer);
                hatBillMesh?.material?.SetColor("_Color", defaultCustomer);
                break;
        }
    }
}
