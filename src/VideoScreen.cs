/*
 * Asks the SkipVideo on the first child to load the level, then hides this object.
 */
using UnityEngine;

public class VideoScreen : MonoBehaviour
{
	public void LoadLevel()
	{
		transform.GetChild(0).GetComponent<SkipVideo>().LoadLevel();
		this.gameObject.SetActive(false);
	}
}
