/*
 * After a one-second delay, counts the active children tagged "ECustomer" under each side's
 * tables. Each side's crowd audio volume becomes that count divided by four per table, both
 * sources start playing, and the component disables itself so this runs once.
 */
using System.Collections.Generic;
using UnityEngine;

public class TableAmbiance : MonoBehaviour
{
	//a script made to determine the level of crowd noise played for each side of the 
	//main dining area of the restaurant

	[SerializeField]
	private List<GameObject> leftSideTables = new List<GameObject>();

    [SerializeField]
    private AudioSource leftAmbiance = null;

    private float leftVolume = 0f;

    [SerializeField]
	private List<GameObject> rightSideTables = new List<GameObject>();
    [SerializeField]
    private AudioSource rightAmbiance = null;

    private float rightVolume = 0f;


    /// <summary>
    /// Customers activated during the first second are included in the count.
    /// </summary>
    private float startupDelay = 1f;
    private bool isReady = false;

	private void Update()
	{
		if (isReady)
		{

		}
		else
		{
			if (startupDelay < 0f)
			{
				isReady = true;

				int totalleftcustomers = 0;
				int totalrightcustomers = 0;

				foreach (GameObject table in leftSideTables)
				{
					// Only direct children of each table are checked; deeper descendants are
					// ignored.
					int modelcount = table.transform.childCount;

					for(int i = 0; i < modelcount; i++)
					{
						if(table.transform.GetChild(i).gameObject.CompareTag("ECustomer"))
						{
							// Inactive customer models are skipped, so empty seats lower the
							// volume.
							if (table.transform.GetChild(i).gameObject.activeSelf)
							{
								totalleftcustomers++;
							}
						}
					}
				}

				// Example: 3 tables with 6 active customers give 6 / 12 = 0.5; the clamp caps the
				// volume at 1 when a table holds more than four.
				leftVolume = (float)totalleftcustomers / ((float)leftSideTables.Count * 4);
                leftVolume = Mathf.Clamp(leftVolume * 1, 0f, 1f);

				foreach (GameObject table in rightSideTables)
				{
					int modelcount = table.transform.childCount;

					for (int i = 0; i < modelcount; i++)
					{
						if (table.transform.GetChild(i).gameObject.CompareTag("ECustomer"))
						{
							if (table.transform.GetChild(i).gameObject.activeSelf)
							{
								totalrightcustomers++;
							}
						}
					}
				}

				rightVolume = (float)totalrightcustomers / (float)(rightSideTables.Count * 4);
                rightVolume = Mathf.Clamp(rightVolume * 1, 0f, 1f);

                if (leftAmbiance)
				{
					leftAmbiance.volume = leftVolume;
					leftAmbiance.Play();
				}
				if (rightAmbiance)
				{
					rightAmbiance.volume = rightVolume;
					rightAmbiance.Play();
				}

				// Disabling the component stops Update, so the volumes are never recalculated.
				this.enabled = false;
			}
			else
			{
				startupDelay -= Time.deltaTime;
			}
		}
	}
}
