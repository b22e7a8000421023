/*
 * Accumulates one scene's sales, tips and expenses plus the highest and lowest single sale, and
 * publishes itself in Operator while enabled so SceneEndGame can read the totals. Outside a game
 * level, as reported by the game manager, it disables itself.
 */
using UnityEngine;
using Valve.VR.InteractionSystem;

public class SceneScoreTracking : MonoBehaviour
{
	private bool isGameLevel = false;
	private int currentLevelIndex = -1;
	private float totalScore = 0f;
	private float totalTips = 0f;
	private float totalExpenses = 0f;

	/// <summary>
	/// Sentinels until the first sale: highest reads float.MinValue and lowest float.MaxValue.
	/// </summary>
	private float highestSingleScore = float.MinValue;
	private float lowestSingleScore = float.MaxValue;

	void Start()
	{
		GameManager tempmanager = Operator.GetGameManager();
		if (tempmanager)
		{
			if (tempmanager.GetCurrentLevel() == BuildSceneIndex.GAME_LEVEL)
			{
				isGameLevel = true;
				currentLevelIndex = tempmanager.GetCurrentLevelDataNumber();
				totalScore = 0f;
			}
			else
			{
				isGameLevel = false;
				this.enabled = false;
				currentLevelIndex = -1;
			}
		}

		highestSingleScore = float.MinValue;
		lowestSingleScore = float.MaxValue;
	}

	private void OnEnable()
	{
		Operator.SetActiveSceneScoreTracker(this);
	}

	private void OnDisable()
	{
		// Clears the slot only if it still points here, so a newer tracker stays registered.
		if(Operator.GetActiveSceneScoreTracker() == this)
		{
			Operator.SetActiveSceneScoreTracker(null);
		}
	}

	private void OnDestroy()
	{
		if (Operator.GetActiveSceneScoreTracker() == this)
		{
			Operator.SetActiveSceneScoreTracker(null);
		}
	}
	public void CompletedLevel()
	{
		if (isGameLevel)
		{
			if (currentLevelIndex > -1)
			{
			}
		}
	}

	public void AddNewScore(float newvalue, float newtip)
	{
		totalScore += newvalue;
		totalTips += newtip;

		// Extremes use sale plus tip: AddNewScore(10, 2) then AddNewScore(4, 0) gives highest 12
		// and lowest 4, with totals of 14 sale and 2 tip.
		float totalSale = newvalue + newtip;

		// high score
		highestSingleScore = (totalSale > highestSingleScore) ? totalSale : highestSingleScore;
		// low score
		lowestSingleScore = (totalSale < lowestSingleScore) ? totalSale : lowestSingleScore;
	}

	public void AddNewExpense(float newvalue)
	{
		totalExpenses += newvalue;
	}

	public float GetSceneTotalSale()
	{
		return totalScore;
	}

	public float GetSceneTotalTip()
	{
		return totalTips;
	}

	public float GetSceneTotalExpenses()
	{
		return totalExpenses;
	}

	public float GetHighestSingleSale()
	{
		return highestSingleScore;
	}

	public float GetLowestSingleSale()
	{
		return lowestSingleScore;
	}
}
