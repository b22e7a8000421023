using UnityEngine;

/// <summary>
/// Starts the scene's credits roll when this object is enabled and stops it when disabled, doing
/// nothing if Operator returns no credits controller.
/// </summary>
public class TabletCredit : MonoBehaviour
{
	private void OnEnable()
	{
		CreditsRoll temproll = Operator.GetSceneCreditController();
		if (temproll)
		{
			temproll.StartCredits();
		}
	}

	private void OnDisable()
	{
		CreditsRoll temproll = Operator.GetSceneCreditController();
		if (temproll)
		{
			temproll.StopCredits();
		}
	}
}
