/*
 * At start, shows a random leading run of each tray list and hides the rest. Random.Range(0,
 * Count) yields 0 to Count-1, and the test is i <= shown, so at least one and at most all trays
 * appear. For example, 3 trays give 1 to 3 visible.
 */
using System.Collections.Generic;
using UnityEngine;

public class TrashBinTrays : MonoBehaviour
{
    [SerializeField]
    private List<GameObject> leftTrays;
    [SerializeField]
    private List<GameObject> rightTrays;

	// Start is called before the first frame update
	void Start()
    {
		int leftTraysShown = Random.Range(0, leftTrays.Count);
		int rightTraysShown = Random.Range(0, rightTrays.Count);

		for(int i = 0; i < leftTrays.Count; i++)
		{
			leftTrays[i].SetActive(i <= leftTraysShown);
		}

		for (int i = 0; i < rightTrays.Count; i++)
		{
			rightTrays[i].SetActive(i <= rightTraysShown);
		}
	}
}
