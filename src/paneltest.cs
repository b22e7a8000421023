/*
 * Whenever this object is enabled, fills finalScoreText with a fixed score summary.
 */
using TMPro;
using UnityEngine;
using UnityEngine.UI;

public class paneltest : MonoBehaviour
{
    [SerializeField] private TextMeshProUGUI finalScoreText = null;


    private void OnEnable()
    {
        float monies = 50.0f;
        float tippies = 2.0f;
        float costies = -1.0f;
        float cashmoney = monies + tippies + costies;
        int sec = 33;
        int min = 33;
        // With the fixed values, the total is 50 + 2 - 1 = 51, expenses print as -$ followed by
        // 1.00, and the time prints as 33:33.
        finalScoreText.text = string.Format("Sales:\t\t{0}\nTips:\t\t\t{1}\nExpenses:\t\t-${2}\nGrand Total:\t{3}\nTotal Time:\t\t{4}:{5}",
            monies.ToString("C2"), tippies.ToString("C2"), Mathf.Abs(costies).ToString("N2"),
            ((cashmoney >= 0.0f) ? cashmoney.ToString("C2") : string.Format("-${0}",Mathf.Abs(cashmoney).ToString("N2"))),
            min.ToString("D2"), sec.ToString("D2"));
    }
}
