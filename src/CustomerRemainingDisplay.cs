/*
 * Shows the remaining customer count on a UI Text in game levels. Start asks Operator's
 * GameManager for the current level: on the main menu it deactivates every descendant and clears
 * its Operator registration, otherwise it registers itself and shows 0. Other code then pushes
 * counts through UpdateCustomerRemainingCount, and SetGameOver blanks the text.
 */
using UnityEngine;
using UnityEngine.UI;
using TMPro;
using Valve.VR;

public class CustomerRemainingDisplay : MonoBehaviour
{
    [SerializeField] private Text displayText = null;
    private bool isGameLevel = false;
    private int remainingCustomerCount = 0;
    void Start()
    {
        GameManager gmRef = Operator.GetGameManager();
        // Without a GameManager neither branch runs, so isGameLevel stays false and later counts
        // are stored but not shown.
        if (gmRef)
        {
            if(gmRef.GetCurrentLevel() == BuildSceneIndex.MAIN_MENU)
            {
                DisableChildren(transform);
                Operator.SetCustomerRemainingDisplay(null);
            }
            else
            {
                isGameLevel = true;
                Operator.SetCustomerRemainingDisplay(this);

                remainingCustomerCount = 0;
                UpdateCustomerRemainingCount(remainingCustomerCount);
            }
        }
    }


    public void UpdateCustomerRemainingCount(int newcount)
    {
        remainingCustomerCount = newcount;

        if (isGameLevel)
        {
            if (displayText)
            {
                displayText.text = string.Format("Customer\nRemaining\n\n{0}", remainingCustomerCount);
            }
        }
    }

    public void SetGameOver()
    {
        if(displayText)
        {
            displayText.text = "";
        }
    }

    private void DisableChildren(Transform newparent)
    {
        for(int i = 0;i<newparent.childCount;i++)
        {
            // Recursing first deactivates a child's descendants before the child itself.
            DisableChildren(newparent.GetChild(i));
            newparent.GetChild(i).gameObject.SetActive(false); 
        }
    }

    private void OnDestroy()
    {
        if (Operator.GetCustomerRemainingDisplay() == this)
        {
            Operator.SetCustomerRemainingDisplay(null);
        }
    }
}
