/*
 * Stores the hopper's fry count and shows it two ways: one of three pile meshes, and UI markers
 * for each box size the count can fill. AddFries caps the count at maxFryCount, and RemoveFries
 * takes fries only when enough are present; both refresh the piles and markers.
 */
using UnityEngine;

public class FryHopper : MonoBehaviour
{
    #region Serialized Members
    [Header("HOPPER MESH SELECTIONS")]
    [SerializeField] private GameObject largeFryPile = null;
    [SerializeField] private GameObject mediumFryPile = null;
    [SerializeField] private GameObject smallFryPile = null;

    [Header("HOPPER SETTINGS")]
    [SerializeField] private uint maxFryCount = 0;
    [SerializeField] private uint largeFryCount = 0;
    [SerializeField] private uint mediumFryCount = 0;


    [Header("HOPPER UI SETTINGS")]
    [SerializeField] private GameObject smallBoxUI = null;
    [SerializeField] private GameObject mediumBoxUI = null;
    [SerializeField] private GameObject largeBoxUI = null;
    #endregion

    #region Private Members
    private int currentFryCount;
    #endregion

    #region Built in Methods
    private void Awake()
    {
        currentFryCount = 0;
        ToggleFryPiles(false, false, false);

        ToggleUIBoxDisplay();
    }

    /// <summary>
    /// Editor check ordering the thresholds; for example medium 30, large 20, max 10 gives large
    /// 31, then max 32.
    /// </summary>
    private void OnValidate()
    {
        if (mediumFryCount > largeFryCount)
        {
            largeFryCount = mediumFryCount + 1;
        }

        if (mediumFryCount > maxFryCount)
        {
            maxFryCount = mediumFryCount + 2;
        }

        if (largeFryCount > maxFryCount)
        {
            maxFryCount = largeFryCount + 1;
        }
    }
    #endregion

    #region Public Methods
    public void AddFries(uint newfrycount)
    {
        // Example: with maxFryCount 60, a count of 50 plus 20 is capped at 60.
        currentFryCount += (int)newfrycount;
        if (currentFryCount > maxFryCount)
        {
            currentFryCount = (int)maxFryCount;
        }

        CheckNewFryPileState();

        ToggleUIBoxDisplay();
    }

    public uint GetCurrentFries()
    {
        return (uint)currentFryCount;
    }

    public bool RemoveFries(uint newfrycount)
    {
        bool removed = false;

        // A request larger than the count removes nothing and returns false, though the markers
        // are still refreshed.
        if ((int)newfrycount <= currentFryCount)
        {
            removed = true;
            currentFryCount -= (int)newfrycount;

            CheckNewFryPileState();
        }

        ToggleUIBoxDisplay();

        return removed;
    }
    #endregion

    #region Private Methods
    /// <summary>
    /// Comparisons are strict: with mediumFryCount 20 and largeFryCount 40, counts above 40 show
    /// the large pile, 21 to 40 the medium pile, 10 to 20 the small pile and below 10 none.
    /// </summary>
    private void CheckNewFryPileState()
    {
        if (currentFryCount > largeFryCount)
        {
            ToggleFryPiles(true, false, false);
        }
        else if (currentFryCount > mediumFryCount)
        {
            ToggleFryPiles(false, true, false);
        }
        else if (currentFryCount < 10)
        {
            ToggleFryPiles(false, false, false);
        }
        else
        {
            ToggleFryPiles(false, false, true);
        }
    }

    /// <summary>
    /// A missing reference is looked up from the children instead of being set in this call.
    /// </summary>
    private void ToggleFryPiles(bool largestate, bool mediumstate, bool smallstate)
    {
        if (largeFryPile)
        {
            largeFryPile.SetActive(largestate);
        }
        else
        {
            RebuildFryPileReferences();
        }

        if (mediumFryPile)
        {
            mediumFryPile.SetActive(mediumstate);
        }
        else
        {
            RebuildFryPileReferences();
        }

        if (smallFryPile)
        {
            smallFryPile.SetActive(smallstate);
        }
        else
        {
            RebuildFryPileReferences();
        }
    }

    /// <summary>
    /// Falls back to children 0, 1 and 2 as the large, medium and small piles; GetChild throws if
    /// fewer children exist.
    /// </summary>
    private void RebuildFryPileReferences()
    {
        if (largeFryPile == null)
        {
            largeFryPile = transform.GetChild(0).gameObject;
        }

        if (mediumFryPile == null)
        {
            mediumFryPile = transform.GetChild(1).gameObject;
        }

        if (smallFryPile == null)
        {
            smallFryPile = transform.GetChild(2).gameObject;
        }
    }

    /// <summary>
    /// Markers use &gt;= while piles use &gt;, so with largeFryCount 40 a count of exactly 40
    /// lights the large marker but shows the medium pile.
    /// </summary>
    private void ToggleUIBoxDisplay()
    {
        if (largeBoxUI)
        {
            largeBoxUI.SetActive(currentFryCount >= largeFryCount);
        }
        if (mediumBoxUI)
        {
            mediumBoxUI.SetActive(currentFryCount >= mediumFryCount);
        }
        if (smallBoxUI)
        {
            smallBoxUI.SetActive(currentFryCount >= 10);
        }
    }
    #endregion
}
