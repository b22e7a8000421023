/*
 * Shows a cost as red negative currency text that fades out and then destroys its object.
 */
using TMPro;
using UnityEngine;

public class CostDisplay : MonoBehaviour
{
    private TextMeshProUGUI myText = null;
    private float hoverTimer = 10f;

    private void Start()
    {
        myText = GetComponent<TextMeshProUGUI>();
    }

    private void Update()
    {
        hoverTimer -= Time.deltaTime;
        if (hoverTimer < 0f)
        {
            if (myText)
            {
                myText.text = "";
                myText.color = Color.clear;
            }
            Destroy(gameObject);
        }
        else
        {
            if (myText)
            {
                // Alpha stays at 1.65 while more than 2 s are left, reaches 1 near 1.21 s, then
                // falls to 0.
                myText.color = new Color(1f, 0f, 0f, Mathf.InverseLerp(0f, 2f, hoverTimer) * 1.65f);
            }
        }
    }

    public void UpdateCost(float newvalue)
    {
        if (myText)
        {
            // Input of either sign shows as negative, so 1.5 and -1.5 both format as a negative
            // two-decimal amount in the current culture's currency.
            newvalue = Mathf.Abs(newvalue) * -1f;
            myText.text = newvalue.ToString("C2");
            myText.color = Color.red;
        }
        else
        {
            myText = GetComponent<TextMeshProUGUI>();
            newvalue = Mathf.Abs(newvalue) * -1f;
            if (myText)
            {
                myText.text = newvalue.ToString("C2");
                myText.color = Color.red;
            }
        }
        hoverTimer = 2f;
    }
}
