/*
 * Plays up to three 3D logos in sequence, then shows a fourth entry. currentLogo is both the state
 * and the list index. State -1 waits startDelay, then moves this object to the MainCamera height,
 * or to 1.5 if no camera is tagged. States 0 to 2 each run load, appear, stay and launch phases,
 * driven by the loadNextLogo, isLogoAppearing and isLogoStaying flags. Each launched logo is
 * thrown by physics and destroyed 4 seconds later while the next one loads. Reaching state 3
 * indexes entry 3, so the list needs four entries by then.
 */
using System.Collections.Generic;
using UnityEngine;

public class SplashLogos : MonoBehaviour
{
	//////
	//exposed fields

	[SerializeField]
	private GameManager gameManagerReference = null;

	[SerializeField]
	private List<SplashLogo> splashLogos = new List<SplashLogo>();

	[SerializeField]
	[Range(0.25f, 20f)]
	private float logoStayDelay = 2.25f;

	[SerializeField]
	[Range(0.25f, 20f)]
	private float logoAppearDelay = 1.75f;

	[SerializeField]
	[Range(0.5f, 20f)]
	private float departingForce = 4f;
	//////

	//////
	//local fields
	private int currentLogo = -1;
	/// <summary>
	/// Counts down from logoStayDelay during the stay phase.
	/// </summary>
	private float currentLogoStayDelay = -1f;
	/// <summary>
	/// Counts up from 0 during the appear phase.
	/// </summary>
	private float currentLogoAppearDelay = -1f;
	/// <summary>
	/// Phase flags: load runs when loadNextLogo is set; otherwise appear or stay runs. When all
	/// three are false, the state advances on the next frame.
	/// </summary>
	private bool loadNextLogo = true;
	private bool isLogoAppearing = false;
	private bool isLogoStaying = false;

	private float startDelay = 0.1f;
	private float finalDelay = 1f;
    //////

	// Update is called once per frame
	void Update()
    {
        // With an empty list the sequence never starts.
        if (splashLogos.Count > 0)
		{
            switch (currentLogo)
			{
				case -1:
					if (startDelay < 0f)
					{
						currentLogo++;
						// Only the camera's height is used; X and Z are placed at the origin.
						GameObject tempcamera = GameObject.FindGameObjectWithTag("MainCamera");
						if (tempcamera)
						{
							transform.position = new Vector3(0, tempcamera.transform.position.y, 0);
						}
						else
						{
							transform.position = new Vector3(0, 1.5f, 0);
						}
					}
					else
					{
						startDelay -= Time.deltaTime;
					}
					break;

				case 0:
					if (loadNextLogo)
					{
						loadNextLogo = false;

						isLogoAppearing = true;
						currentLogoAppearDelay = 0f;

						// Load phase: the logo is activated with its transparent material, tinted
						// opaque black, so the appear phase starts from black.
						splashLogos[0].logo.SetActive(true);
						MeshRenderer rend;
						rend = splashLogos[0].logo.GetComponent<MeshRenderer>();
						if (rend)
						{
							float colorvalue = Mathf.Clamp(
								(currentLogoAppearDelay / logoAppearDelay), 0f, 1f);

							rend.material = splashLogos[0].transparentMaterial;
							rend.material.SetColor("_Color", new Color(0, 0, 0, 1));
						}
					}
					else if (isLogoAppearing)
					{
						currentLogoAppearDelay += Time.deltaTime;
						MeshRenderer rend;
						rend = splashLogos[0].logo.GetComponent<MeshRenderer>();
						// Once appear time reaches logoAppearDelay, the logo switches to its solid
						// material at full white and the stay timer starts.
						if (currentLogoAppearDelay >= logoAppearDelay)
						{
							isLogoAppearing = false;
							isLogoStaying = true;

							currentLogoStayDelay = logoStayDelay;

							if (rend)
							{
								float colorvalue = Mathf.Clamp(
									(currentLogoAppearDelay / logoAppearDelay), 0f, 1f);

								rend.material = splashLogos[0].solidMaterial;
								rend.material.SetColor("_Color", new Color(1, 1, 1, 1));
							}
						}
						else
						{
							if (rend)
							{
								float colorvalue = Mathf.Clamp(
									(currentLogoAppearDelay / logoAppearDelay), 0f, 1f);

								// All four channels equal the fraction of appear time elapsed;
								// with logoAppearDelay 1.75, after 0.875 seconds the colour is 0.5
								// grey at half alpha.
								rend.material.SetColor("_Color", new Color(colorvalue, colorvalue, colorvalue, colorvalue));
							}
						}
					}
					else if (isLogoStaying)
					{
						currentLogoStayDelay -= Time.deltaTime;

						// The stay phase ends on the first frame the timer goes negative.
						if (currentLogoStayDelay < 0)
						{
							isLogoStaying = false;

							// LAUNCH THE LOGO OBJECT!
							Rigidbody temprigidbody = splashLogos[0].logo.GetComponent<Rigidbody>();
							if (temprigidbody)
							{
								LaunchLogo(temprigidbody);
							}

							// The 4-second delay leaves the launched logo flying while the next
							// state begins.
							Destroy(splashLogos[0].logo, 4f);
						}
					}
					else
					{
						// This branch runs the frame after launch, when no phase flag is set, and
						// resets for the next index.
						isLogoAppearing = false;
						isLogoStaying = false;

						loadNextLogo = true;

						currentLogo++;
					}
					break;

				// Same sequence as state 0, applied to the second entry.
				case 1:
					if (loadNextLogo)
					{
						loadNextLogo = false;

						isLogoAppearing = true;
						currentLogoAppearDelay = 0f;

						splashLogos[1].logo.SetActive(true);
						MeshRenderer rend;
						rend = splashLogos[1].logo.GetComponent<MeshRenderer>();
						if (rend)
						{
							float colorvalue = Mathf.Clamp(
								(currentLogoAppearDelay / logoAppearDelay), 0f, 1f);

							rend.material = splashLogos[1].transparentMaterial;
							rend.material.SetColor("_Color", new Color(0, 0, 0, 1));
						}
					}
					else if (isLogoAppearing)
					{
						currentLogoAppearDelay += Time.deltaTime;
						MeshRenderer rend;
						rend = splashLogos[1].logo.GetComponent<MeshRenderer>();
						if (currentLogoAppearDelay >= logoAppearDelay)
						{
							isLogoAppearing = false;
							isLogoStaying = true;

							currentLogoStayDelay = logoStayDelay;

							if (rend)
							{
								float colorvalue = Mathf.Clamp(
									(currentLogoAppearDelay / logoAppearDelay), 0f, 1f);

								rend.material = splashLogos[1].solidMaterial;
								rend.material.SetColor("_Color", new Color(1, 1, 1, 1));
							}
						}
						else
						{
							if (rend)
							{
								float colorvalue = Mathf.Clamp(
									(currentLogoAppearDelay / logoAppearDelay), 0f, 1f);

								rend.material.SetColor("_Color", new Color(colorvalue, colorvalue, colorvalue, colorvalue));
							}
						}
					}
					else if (isLogoStaying)
					{
						currentLogoStayDelay -= Time.deltaTime;

						if (currentLogoStayDelay < 0)
						{
							isLogoStaying = false;

							// LAUNCH THE LOGO OBJECT!
							Rigidbody pizzastampRigidBody = splashLogos[1].logo.GetComponent<Rigidbody>();
							if (pizzastampRigidBody)
							{
								LaunchLogo(pizzastampRigidBody);
							}

							Destroy(splashLogos[1].logo, 4f);
						}
					}
					else
					{
						isLogoAppearing = false;
						isLogoStaying = false;

						loadNextLogo = true;

						currentLogo++;
					}
					break;
				// Same sequence for the third entry, except its first child's renderer is tinted
				// in step, so that logo needs at least one child.
				case 2:
					if (loadNextLogo)
					{
						loadNextLogo = false;

						isLogoAppearing = true;
						currentLogoAppearDelay = 0f;

						splashLogos[2].logo.SetActive(true);
						MeshRenderer rend;
						rend = splashLogos[2].logo.GetComponent<MeshRenderer>();
						if (rend)
						{
							float colorvalue = Mathf.Clamp(
								(currentLogoAppearDelay / logoAppearDelay), 0f, 1f);

							rend.material = splashLogos[2].transparentMaterial;
							rend.material.SetColor("_Color", new Color(0, 0, 0, 1));
						}
					}
					else if (isLogoAppearing)
					{
						currentLogoAppearDelay += Time.deltaTime;
						MeshRenderer rend;
						rend = splashLogos[2].logo.GetComponent<MeshRenderer>();
						if (currentLogoAppearDelay >= logoAppearDelay)
						{
							isLogoAppearing = false;
							isLogoStaying = true;

							currentLogoStayDelay = logoStayDelay;

							if (rend)
							{
								float colorvalue = Mathf.Clamp(
									(currentLogoAppearDelay / logoAppearDelay), 0f, 1f);

								rend.material = splashLogos[2].solidMaterial;
								rend.material.SetColor("_Color", Color.white);

								// The child keeps its own material and only has its colour set to
								// match.
								MeshRenderer childRend = splashLogos[2].logo.transform.GetChild(0).GetComponent<MeshRenderer>();
								if (childRend)
								{
									childRend.material.SetColor("_Color", Color.white);
								}
							}
						}
						else
						{
							if (rend)
							{
								float colorvalue = Mathf.Clamp(
									(currentLogoAppearDelay / logoAppearDelay), 0f, 1f);

								
								Color newcolor =new Color(colorvalue, colorvalue, colorvalue, colorvalue);

								rend.material.SetColor("_Color", newcolor);

								MeshRenderer childRend = splashLogos[2].logo.transform.GetChild(0).GetComponent<MeshRenderer>();
								if (childRend)
								{
									childRend.material.SetColor("_Color", newcolor);
								}
								
							}
						}
					}
					else if (isLogoStaying)
					{
						currentLogoStayDelay -= Time.deltaTime;

						if (currentLogoStayDelay < 0)
						{
							isLogoStaying = false;

							// LAUNCH THE LOGO OBJECT!
							Rigidbody temprigidbody = splashLogos[2].logo.GetComponent<Rigidbody>();
							if (temprigidbody)
							{
								LaunchLogo(temprigidbody);
							}
							
							Destroy(splashLogos[2].logo, 4f);
						}
					}
					else
					{
						isLogoAppearing = false;
						isLogoStaying = false;

						loadNextLogo = true;

						currentLogo++;
					}
					break;
				// Terminal state: the fourth entry is activated again every frame, and nothing
				// advances from here.
				case 3:
					splashLogos[3].logo.gameObject.SetActive(true);
					break;
			}
		}
    }

	//function to launch the logo object at the end of its destined blink out of existence/appearance
	private void LaunchLogo(Rigidbody temprigidbody)
	{
		// The integer overload of Random.Range excludes its maximum, so direction is 0 to 3: up,
		// left, right or forward along +Z.
		int direction = Random.Range(0, 4);
		// Turning off kinematic hands the logo to the physics engine so the force can move it.
		temprigidbody.isKinematic = false;
		switch (direction)
		{
			case 0:
				// VelocityChange ignores mass, so the logo immediately gains departingForce units
				// per second in that direction.
				temprigidbody.AddForce(new Vector3(0f, departingForce, 0f), ForceMode.VelocityChange);
				break;
			case 1:
				temprigidbody.AddForce(new Vector3(-departingForce, 0f, 0f), ForceMode.VelocityChange);
				break;
			case 2:
				temprigidbody.AddForce(new Vector3(departingForce, 0f, 0f), ForceMode.VelocityChange);
				break;
			case 3:
				temprigidbody.AddForce(new Vector3(0f, 0f, departingForce), ForceMode.VelocityChange);
				break;
		}
	}
}
