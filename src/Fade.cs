/*
 * Fades a UI Image toward a target color by easing part of the remaining gap each step until
 * DrinkCup.Color32Equals matches; hiding fades before deactivating, and showing activates first so
 * the fade is seen.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine.UI;
using UnityEngine;

public class Fade : MonoBehaviour
{
    Image myImage;

    void Awake()
    {
        myImage = GetComponent<Image>();
    }

    public IEnumerator FadeColor(Color32 fadeTo, bool active)
    {
        if (!active)
        {
            while (!DrinkCup.Color32Equals(myImage.color, fadeTo))
            {
                yield return new WaitForSeconds(Time.deltaTime);
                // Each step closes deltaTime*4 of the remaining gap, about 6.7% at 60 fps.
                myImage.color = Color.Lerp(myImage.color, fadeTo, Time.deltaTime * 4);
            }
            gameObject.SetActive(active);
        }
        if (active)
        {
            gameObject.SetActive(active);
            while (!DrinkCup.Color32Equals(myImage.color, fadeTo))
            {
                yield return new WaitForSeconds(Time.deltaTime);
                myImage.color = Color.Lerp(myImage.color, fadeTo, Time.deltaTime * 4);
            }
        }
    }
}
