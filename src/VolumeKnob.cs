/*
 * Maps a SteamVR CircularDrive knob's local z rotation to a volume on an OptionsStation. On enable
 * it turns the knob to the angle the station's UpdateRotation returns for this knob, limits the
 * drive to minValue through maxValue and refreshes the station's UIs. Each LateUpdate keeps the
 * angle within 0 to 180 degrees and, when it has moved more than 0.025 degrees, sends a level to
 * the master, SFX or BGM setter picked by myKnob.
 */
using UnityEngine;
using Valve.VR.InteractionSystem;


[RequireComponent(typeof(CircularDrive))]
[RequireComponent(typeof(Collider))]
public class VolumeKnob : MonoBehaviour
{
	[SerializeField] private OptionsStation myStationReference = null;
	[SerializeField] private VolumeKnobs myKnob = VolumeKnobs.NONE;
	[SerializeField] private CircularDrive myCircularDrive = null;

	[SerializeField] private float minValue = 0f;
	[SerializeField] private float maxValue = 1f;

	private float currentRotation = 0f;


	private Rigidbody myRigidbodyReference = null;


	private void OnEnable()
	{
		//START VALUE
		UpdateMyRotation();


		myRigidbodyReference = GetComponent<Rigidbody>();
		myCircularDrive = GetComponent<CircularDrive>();

		myCircularDrive.minAngle = minValue;
		myCircularDrive.maxAngle = maxValue;

		myCircularDrive.startAngle = 0f;

		myCircularDrive.limited = true;


		myStationReference.UpdateAllUIs();
	}


	private void LateUpdate()
	{
		// Angles above 300 count as turned just past zero and snap to 0; those between 180 and 300
		// snap to 180.
		if (transform.localRotation.eulerAngles.z < 0f | transform.localRotation.eulerAngles.z > 300.0f)
		{
			transform.localRotation = Quaternion.identity;
		}
		else if (transform.localRotation.eulerAngles.z > 180.0f)
		{
			transform.localRotation = Quaternion.Euler(0f, 0f, 180f);
		}


		float newRotation = transform.localRotation.eulerAngles.z;
		if (Mathf.Abs(newRotation - currentRotation) > 0.025f)
		{
			// Example: 90 degrees gives 0.5, halfway between MIN_VOLUME_LEVEL and
			// MAX_VOLUME_LEVEL.
			float newpercent = newRotation / 180f;
			newpercent = Mathf.Lerp(GlobalConstants.MIN_VOLUME_LEVEL, GlobalConstants.MAX_VOLUME_LEVEL, newpercent);

			switch (myKnob)
			{
				case VolumeKnobs.MASTER:
					myStationReference?.SetMasterVolume(newpercent);
					break;
				case VolumeKnobs.SFX:
					myStationReference?.SetSFXVolume(newpercent);
					break;
				case VolumeKnobs.BGM:
					myStationReference?.SetBGMVolume(newpercent);
					break;
				case VolumeKnobs.NONE:
					break;
			}

			currentRotation = newRotation;
		}
	}


	public void UpdateMyRotation()
	{
		if (Debug.isDebugBuild)
		{
			Debug.Log(("Checking " + myKnob.ToString() + " " + myStationReference.UpdateRotation(myKnob, minValue, maxValue)));
		}

		// Recording the applied angle as currentRotation keeps the next LateUpdate from sending it
		// back as a change.
		transform.localRotation = Quaternion.Euler(0f, 0f, myStationReference.UpdateRotation(myKnob, minValue, maxValue));
		currentRotation = transform.localRotation.eulerAngles.z;
	}


}
