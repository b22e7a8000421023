/*
 * Hides all posters, then shows at most one per side, chosen at random, and removes this
 * component.
 */
using System.Collections.Generic;
using UnityEngine;

public class WallPoster : MonoBehaviour
{
    [SerializeField]
    private List<GameObject> leftPosters;
    [SerializeField]
    private List<GameObject> rightPosters;

    private int left = -1;
    private int right = -1;

	private void Start()
	{
		foreach (GameObject obj in leftPosters)
        {
            obj.SetActive(false);
        }

        foreach(GameObject obj in rightPosters)
        {
            obj.SetActive(false);
        }

        // The upper bound is exclusive, so a result equal to Count means that side shows nothing.
        left = Random.Range(0, leftPosters.Count + 1);
        right = Random.Range(0, rightPosters.Count + 1);

        // Equal indices, including both "none" when the lists are the same length, make one random
        // side show nothing. So the same index never shows on both sides at once.
        if(left == right)
        {
            if(Random.Range(0,2) % 2 == 0)
            {
                left = leftPosters.Count;
            }
            else
            {
                right = rightPosters.Count;
            }
        }

        if (left < leftPosters.Count)
        {
            leftPosters[left].SetActive(true);
        }

        if (right < rightPosters.Count)
        {
            rightPosters[right].SetActive(true);
        }

        // Destroy(this) removes only this component; the posters keep their state.
        Destroy(this);
	}
}
