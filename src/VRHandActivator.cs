/*
 * Registers its Hand with Operator once, on the first Update. On destroy it clears the left or
 * right slot matching that hand's type. GetMyHand maps the hand type to HandIDs.
 */
using UnityEngine;
using Valve.VR.InteractionSystem;

public class VRHandActivator : MonoBehaviour
{
    [SerializeField]
    private Hand myHand;

    private bool isMessageSent = false;

    // Update is called once per frame
    void Update()
    {
        if (!isMessageSent)
        {
            // The flag is set before the null check, so registration is attempted only once even
            // if myHand is unset.
            isMessageSent = true;

            if (myHand)
            {
                Operator.SetHand(myHand);
            }
        }
    }

	private void OnDestroy()
	{
		if (myHand)
		{
			// Hand types other than left or right clear nothing.
			switch (myHand.handType)
			{
				case Valve.VR.SteamVR_Input_Sources.LeftHand:
					Operator.ClearLeftHand();
					break;
				case Valve.VR.SteamVR_Input_Sources.RightHand:
					Operator.ClearRightHand();
					break;
			}
		}
	}

	public HandIDs GetMyHand()
	{
		HandIDs tempid = HandIDs.NONE;

		if (myHand)
		{
			// Any other hand type, or a missing hand, returns HandIDs.NONE.
			switch (myHand.handType)
			{
				case Valve.VR.SteamVR_Input_Sources.LeftHand:
					tempid = HandIDs.LEFT_HAND;
					break;
				case Valve.VR.SteamVR_Input_Sources.RightHand:
					tempid = HandIDs.RIGHT_HAND;
					break;
			}
		}

		return tempid;
	}
}
