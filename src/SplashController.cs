/*
 * Shows a list of UI splash images one at a time, fading each out as its countdown nears zero.
 * When the index passes the last image, LateUpdate activates the referenced game manager object.
 * Update owns the index and timer and LateUpdate only reads the index, so activation happens in
 * the same frame the last image is hidden. An empty list activates the manager on the first
 * LateUpdate.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class SplashController : MonoBehaviour
{
	//////
	//exposed fields

	[SerializeField]
	private GameObject gameManagerReference = null;

	[SerializeField]
	private List<Image> splashLogos = new List<Image>();

	[SerializeField]
	[Range(0.25f, 5f)]
	private float splashImageTime = 2f;

	//////
	//local fields
	private int currentSplashLogoIndex = 0;
	private float currentSplashTimer = 0f;
	//////

	// Start is called before the first frame update
	void Start()
    {
		currentSplashLogoIndex = 0;

		if (currentSplashLogoIndex < splashLogos.Count)
		{
			// The first image always gets 2 seconds; later images use splashImageTime.
			currentSplashTimer = 2f;
		}
    }

    // Update is called once per frame
    void Update()
    {
		if (currentSplashLogoIndex < splashLogos.Count)
		{
			if (!splashLogos[currentSplashLogoIndex].gameObject.activeSelf)
			{
				splashLogos[currentSplashLogoIndex].gameObject.SetActive(true);
			}

			// The image is hidden only once the timer has gone below zero, so it stays one frame
			// past reaching zero.
			if (currentSplashTimer < 0)
			{
				splashLogos[currentSplashLogoIndex].gameObject.SetActive(false);

				currentSplashLogoIndex++;
				currentSplashTimer = splashImageTime;
			}
			else
			{
                currentSplashTimer -= Time.deltaTime;
                // Lerp clamps the timer to 0..1, so alpha stays 1 until the last second and then
                // falls linearly; a timer of 0.5 gives alpha 0.5.
                splashLogos[currentSplashLogoIndex].color = new Color(1, 1, 1, Mathf.Lerp(0f, 1f, currentSplashTimer));
            }
		}
    }

	private void LateUpdate()
	{
		if (currentSplashLogoIndex >= splashLogos.Count)
		{
			if (gameManagerReference)
			{
				gameManagerReference.SetActive(true);
			}
		}
	}
}
