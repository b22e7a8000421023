/*
 * Deactivates its game object on wake whenever running outside the Unity editor.
 */
using UnityEngine;

public class OnlyEditor : MonoBehaviour
{
	void Awake()
	{
		if (!Application.isEditor)
		{
			gameObject.SetActive(false);
		}
	}
}
