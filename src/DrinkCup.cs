/*
 * Tracks how full a pickup drink cup is and shows the fill by moving and scaling a fill mesh
 * between two marker transforms. The flavour arrives as either a colour or a DrinkSelection. The
 * first one received locks in the fill material and colour, and each AddDrinkFluid call adds one
 * unit. At 80% of maxFillAmount the stored colour is matched against the global flavour colours to
 * set the DrinkType's flavour, and IsFilled uses the same threshold. FillAlert subscribers are
 * notified when a unit takes the cup above 90%.
 */
using Valve.VR.InteractionSystem;
using UnityEngine;

public class DrinkCup : PickupObject
{
    [Header("DRINK SETTINGS")]
    [SerializeField] private GameObject myDrinkFillReference = null;
    [SerializeField] private MeshRenderer myDrinkFillMeshReference = null;
    [SerializeField] private Transform drinkEmptyPosition = null;
    [SerializeField] private Transform drinkFilledPosition = null;
    /// <summary>
    /// Number of fluid units in a full cup. OnValidate keeps it at 1 or more in the Inspector so
    /// the fill ratios below never divide by zero.
    /// </summary>
    [SerializeField] private int maxFillAmount = 0;

    [Header("FILL SETTINGS")]
    [SerializeField]
    private Material colaDrinkMaterial;
    [SerializeField]
    private Material orangeDrinkMaterial;
    [SerializeField]
    private Material grapeDrinkMaterial;
    /// <summary>
    /// Color.clear means no flavour has been chosen yet; both SetDrinkColor overloads act only
    /// while it holds that value.
    /// </summary>
    private Color32 myFilledDrinkColor;
    private int currentFillAmount;

    [SerializeField]
    private DrinkSize drinkSize;

    public delegate void _FillAlert();
    public event _FillAlert FillAlert;

    private void Awake()
    {
        base.Awake();
        currentFillAmount = 0;
        myFilledDrinkColor = Color.clear;
        UpdateFillDisplay();
    }

    private void OnValidate()
    {
        if (maxFillAmount < 1)
        {
            maxFillAmount = 1;
        }
    }

    private void UpdateFillDisplay()
    {
        // Example: 3 of 10 units gives 0.3, placing the fill 30% of the way from the empty marker
        // to the filled one in both position and scale.
        float fillPercentage = Mathf.Clamp((float)currentFillAmount / (float)maxFillAmount, 0.0f, 1.0f);
        if (myDrinkFillReference)
        {
            if (drinkEmptyPosition && drinkFilledPosition)
            {
                Vector3 position = Vector3.Lerp(drinkEmptyPosition.localPosition, drinkFilledPosition.localPosition, fillPercentage);
                Vector3 scale = Vector3.Lerp(drinkEmptyPosition.localScale, drinkFilledPosition.localScale, fillPercentage);

                myDrinkFillReference.transform.localPosition = position;
                myDrinkFillReference.transform.localScale = scale;
            }
        }
    }
    public void SetDrinkColor(Color32 newcolor)
    {
        // Only the first colour sticks; later calls with another colour are ignored, so the cup
        // keeps the flavour it was first filled with.
        if (myFilledDrinkColor == Color.clear)
        {
            myFilledDrinkColor = newcolor;
            if (myDrinkFillMeshReference)
            {
                if (!myDrinkFillMeshReference.enabled)
                {
                    myDrinkFillMeshReference.enabled = true;
                }

                if(colaDrinkMaterial && myFilledDrinkColor.Equals(GlobalConstants.COLA))
                {
                    myDrinkFillMeshReference.material = colaDrinkMaterial;
                }
                else if(orangeDrinkMaterial && myFilledDrinkColor.Equals(GlobalConstants.ORANGE))
                {
                    myDrinkFillMeshReference.material = orangeDrinkMaterial;
                }
                else if(grapeDrinkMaterial && myFilledDrinkColor.Equals(GlobalConstants.GRAPE))
                {
                    myDrinkFillMeshReference.material = grapeDrinkMaterial;
                }
                else
                {
                    // A colour that matches no assigned flavour material tints the current
                    // material instead.
                    myDrinkFillMeshReference.material.SetColor("_Color", myFilledDrinkColor);
                }     
            }
        }
    }

    public void SetDrinkColor(DrinkSelection newcolor)
    {
        if (myFilledDrinkColor == Color.clear)
        {
            if (myDrinkFillMeshReference)
            {
                switch (newcolor)
                {
                    case DrinkSelection.NONE:
                        break;
                    case DrinkSelection.COLA:
                        if (colaDrinkMaterial)
                        {
                            myDrinkFillMeshReference.material = colaDrinkMaterial;
                        }
                        break;
                    case DrinkSelection.ORANGE:
                        if(orangeDrinkMaterial)
                        {
                            myDrinkFillMeshReference.material = orangeDrinkMaterial;
                        }
                        break;
                    case DrinkSelection.GRAPE:
                        if (grapeDrinkMaterial)
                        {
                            myDrinkFillMeshReference.material = grapeDrinkMaterial;
                        }
                        break;
                }

                // Reads the colour back from the material just assigned, so the checks in
                // SetConstructedFoodType match only if that material's _Color equals the matching
                // global constant. With NONE the existing material is kept and its colour is still
                // recorded.
                myFilledDrinkColor = myDrinkFillMeshReference.material.GetColor("_Color");
                if(!myDrinkFillMeshReference.enabled)
                {
                    myDrinkFillMeshReference.enabled = true;
                }
            }
        }
    }

    public void AddDrinkFluid()
    {
        // A full cup ignores further fluid, so neither the flavour check nor the alert runs again.
        if(currentFillAmount < maxFillAmount)
        {
            currentFillAmount++;
            if(currentFillAmount > maxFillAmount)
            {
                currentFillAmount = maxFillAmount;
            }

            SetConstructedFoodType();

            // Fires for every unit that leaves the ratio above 0.9. With maxFillAmount 10 that is
            // only the tenth unit, because 9/10 is exactly 0.9.
            if ((float)currentFillAmount / (float)maxFillAmount > 0.9f)
            {
                FillAlert?.Invoke();
            }

            UpdateFillDisplay();
        }
    }

    public void AddDrinkFluid(Color32 newcolor)
    {
        SetDrinkColor(newcolor);
        AddDrinkFluid();
    }

    public void AddDrinkFluid(DrinkSelection newcolor)
    {
        SetDrinkColor(newcolor);
        AddDrinkFluid();
    }

    private void SetConstructedFoodType()
    {
        DrinkType myDrink = GetComponent<DrinkType>();
        // Example: with maxFillAmount 10 the flavour is set from the eighth unit on. Once it is
        // set, IsEmptyDrink turns false and the flavour no longer changes.
        if(currentFillAmount >= maxFillAmount * 0.8f)
        {
            if(myDrink.IsEmptyDrink())
            {
                if (Color32Equals(GlobalConstants.COLA, myFilledDrinkColor))
                {
                    myDrink.myConstructedFoodTypes = ConstructedFoodTypes.COLA;
                }
                else if (Color32Equals(GlobalConstants.GRAPE, myFilledDrinkColor))
                {
                    myDrink.myConstructedFoodTypes = ConstructedFoodTypes.GRAPE;
                }
                else if (Color32Equals(GlobalConstants.ORANGE, myFilledDrinkColor))
                {
                    myDrink.myConstructedFoodTypes = ConstructedFoodTypes.ORANGE;
                }
            }
        }
    }

    public static bool Color32Equals(Color32 colora, Color32 colorb)
    {
        if(colora.r == colorb.r && colora.g == colorb.g && colora.b == colorb.b && colora.a == colorb.a)
        {
            return true;
        }
        else
        {
            // Logs each mismatch in debug builds, so a grape fill logs once for the failed cola
            // comparison before it matches.
            if(Debug.isDebugBuild)
            {
                Debug.Log("Color did not match, n: " + colora + " m: " + colorb);
            }
            return false;
        }
    }

    public bool IsFilled()
    {
        // Same 80% threshold as the flavour assignment, e.g. 8 of 10 units counts as filled.
        return (float)currentFillAmount / (float)maxFillAmount >= 0.8f;
    }
}
