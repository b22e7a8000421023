/*
 * Receives particle hits from a drink fountain and passes them to the cup as fluid units. The
 * first hit from an object carrying a DrinkFountain fixes the flavour; after that, every particle
 * collision adds one more unit.
 */
using UnityEngine;

public class DrinkFill : MonoBehaviour
{
    [SerializeField] private DrinkCup myCupReference;

    private Color32 fillColor;
    private DrinkSelection currentFlavor;

    private void Awake()
    {
        fillColor = Color.clear;
        currentFlavor = DrinkSelection.NONE;
    }

    private void LateUpdate()
    {
        // Resets the world rotation each frame so the fill surface stays level while the cup tilts.
        transform.rotation = Quaternion.identity;
    }

    private void OnParticleCollision(GameObject other)
    {
        // Hits from objects without a DrinkFountain are ignored until a flavour has been set.
        if(currentFlavor == DrinkSelection.NONE)
        {
            DrinkFountain myDrinkFountain = other.GetComponent<DrinkFountain>();
            if(myDrinkFountain)
            {
                currentFlavor = myDrinkFountain.GetCurrentFlavor();
                if (myCupReference)
                {
                    myCupReference.AddDrinkFluid(currentFlavor);
                }
            }
        }
        else
        {
            if (myCupReference)
            {
                myCupReference.AddDrinkFluid();
            }
        }
    }
}
