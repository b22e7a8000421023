/*
 * A physical handle whose collisions start and pause the game, tracked in two flags. Before the
 * game starts, touching an object named "Ceiling" freezes the handle, starts the game through the
 * active SceneController and clears the label. After the start, touching "Cash Register" while the
 * handle is not held pauses through the GameManager. Touching Ceiling again while paused unpauses
 * it. Objects are matched by exact GameObject name.
 */
using UnityEngine;
using TMPro;
using UnityEngine.UI;

public class StartPanelPullHandle : MonoBehaviour
{
	//////
	//EXPOSED FIELDS
	[SerializeField]
	private TextMeshProUGUI panelText = null;
	//////

	//////
	//local fields
	private bool isGameStarted = false;
	/// <summary>
	/// Only this component sets or clears this flag, so Ceiling contacts unpause only pauses that
	/// began here.
	/// </summary>
	private bool isGamePaused = false;
	//////

	private void OnCollisionEnter(Collision collision)
	{
		if (isGameStarted)
		{
			if(string.Compare(collision.gameObject.name, "Ceiling") == 0)
			{
				if (isGamePaused)
				{
					isGamePaused = false;
					Rigidbody temprigidbody = GetComponent<Rigidbody>();
					if (temprigidbody)
					{
						// Making the body kinematic leaves the handle fixed where it hit the
						// ceiling.
						temprigidbody.isKinematic = true;
					}

					if (panelText)
					{
						panelText.text = "";
					}

					//turn off the pause menu
					GameManager tempgamemanager = Operator.GetGameManager();
					if (tempgamemanager)
					{
						tempgamemanager.UnPauseGame();
					}
				}
			}
			else if (string.Compare(collision.gameObject.name, "Cash Register") == 0)
			{
				PickupObject temppickupobject = GetComponent<PickupObject>();
				if (temppickupobject)
				{
					// A pause starts only when the handle reaches the register on its own, not
					// while a hand carries it.
					if (!temppickupobject.isHeld)
					{
						isGamePaused = true;
						if (panelText)
						{
							panelText.text = "PAUSED";
							panelText.color = Color.red;
						}

						//turn on the pause menu
						GameManager tempgamemanager = Operator.GetGameManager();
						if (tempgamemanager)
						{
							tempgamemanager.PauseGame();
						}
					}

				}
			}
		}
		else
		{
			if(string.Compare(collision.gameObject.name, "Ceiling") == 0)
			{
				// The flag is set first, so every later contact takes the started branch.
				isGameStarted = true;
				//the panel pull has been yanked! Begin the game!
				Rigidbody temprigidbody = GetComponent<Rigidbody>();
				if (temprigidbody)
				{
					temprigidbody.isKinematic = true;
				}

				SceneController tempcontroller = Operator.GetActiveSceneController();

				if (tempcontroller)
				{
					tempcontroller.StartTheGame();
				}

				if (panelText)
				{
					panelText.text = "";
				}
			}
			else
			{
				// Before the start, any other contact only logs the object's name in debug builds.
				if(Debug.isDebugBuild)
				Debug.Log(collision.gameObject.name);
			}
		}
	}
}
