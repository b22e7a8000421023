/*
 * Finishes a round in one call: it marks the round ended through the caller's out flags, totals
 * sale, tip and expenses from the active SceneScoreTracking, stops the clock and customer queue,
 * and rates the total against the level's star thresholds. Rating and score go to analytics and
 * the save data, a pass also opens the next level, and then the end panel, its ticker and the
 * results buttons are shown, with confetti on any pass.
 */
using System.Collections.Generic;
using UnityEngine;
using Valve.VR.InteractionSystem;

public class SceneEndGame : MonoBehaviour
{
	public void EndGameTime(out bool isGameEnded, 
							out bool isGameStarted, 
							out bool startTheGame, 
							out bool resetGame, 
							out float currentGameScore, 
							GameClock myGameClockReferece,
							CustomerActiveQueue myCustomerQueueReference,
							int currentlevel,
							GameObject endOfGamePanel,
							EndGameButtons endOfGameReference,
							LevelRequirement currentLevelRequirements,
							SceneCustomerOrderTracking myCustomerOrderTrackingReference,
							List<ParticleSystem> endOfGameConfettiShoots)
	{
		// Stays -1 when there is no clock, and that -1 is what analytics and the results screen
		// receive.
		float newTimeExpired = -1f;

		isGameEnded = true;
		isGameStarted = false;

		startTheGame = false;
		resetGame = false;

		currentGameScore = 0f;

		// get the new score while we have valid memory
		SceneScoreTracking ScoreFromLevel = Operator.GetActiveSceneScoreTracker();

		if (ScoreFromLevel)
		{
			// Expenses are added as stored, so they lower the total only if recorded as negative
			// amounts.
			currentGameScore = ScoreFromLevel.GetSceneTotalSale() + ScoreFromLevel.GetSceneTotalTip() + ScoreFromLevel.GetSceneTotalExpenses();
		}

		// stop the timer and get the computation from it
		if (myGameClockReferece)
		{
			myGameClockReferece.StopTheClock();
			newTimeExpired = myGameClockReferece.GetTimeExpired();
		}

		// shut down the queue
		if (myCustomerQueueReference)
		{
			myCustomerQueueReference.EndGame();
		}

		// update level status
		LevelCompletedState finalScore = LevelCompletedState.CLOSED;

		// With thresholds 10, 20 and 30 a total of 15 rates ONESTAR and 35 THREESTAR; below
		// oneStar the state stays CLOSED and the level is logged as failed.
		if (currentGameScore >= currentLevelRequirements.oneStar)
		{
			// continue to open the next level
			if (currentGameScore >= currentLevelRequirements.threeStar)
			{
				finalScore = LevelCompletedState.THREESTAR;
			}
			else
			{
				if (currentGameScore >= currentLevelRequirements.twoStar)
				{
					finalScore = LevelCompletedState.TWOSTAR;
				}
				else
				{
					finalScore = LevelCompletedState.ONESTAR;
				}
			}

			DataAnalyticsManager.LevelCompleted(currentlevel, finalScore);
			LevelData.UpdateLevelCompletionState(currentlevel, finalScore);
			// Level data numbers are treated as consecutive: passing level n unlocks n + 1.
			LevelData.UpdateLevelCompletionState(currentlevel + 1, LevelCompletedState.OPENED);
		}
		else
		{
			// record the level failed
			DataAnalyticsManager.LevelFailed(currentlevel);
		}

		// set the result and save the data out
		DataAnalyticsManager.CompletionScoreForLevel(currentlevel, currentGameScore);
		DataAnalyticsManager.CompletionTimeForLevel(currentlevel, newTimeExpired);

		LevelData.UpdateLevelCompletionScore(currentlevel, currentGameScore);
		LevelData.SaveOutGameSaveData();

		if (endOfGamePanel)
		{
			endOfGamePanel.SetActive(true);
		}

		// there is a text tweener that needs to complete
		TickerTape myTicker = endOfGamePanel ? endOfGamePanel.GetComponentInChildren<TickerTape>() : null;
		if (myTicker)
		{
			myTicker.EndGame();
		}

		if (endOfGameReference)
		{
			CustomerHappinessSet currentHappiness = new CustomerHappinessSet();

			if (myCustomerOrderTrackingReference)
			{
				currentHappiness = myCustomerOrderTrackingReference.GetCustomerHappiness();
			}
			else
			{
				currentHappiness.angryCustomers = 0;
				currentHappiness.averageCustomers = 0;
				currentHappiness.greatCustomers = 0;
			}

			// Without a tracker the totals show as zero, like the level score above.
			endOfGameReference.SetScore(newTimeExpired, ScoreFromLevel ? ScoreFromLevel.GetSceneTotalSale() : 0f, ScoreFromLevel ? ScoreFromLevel.GetSceneTotalTip() : 0f, ScoreFromLevel ? ScoreFromLevel.GetSceneTotalExpenses() : 0f, currentHappiness, finalScore);
		}

		// Compares by enum order, so any rating at or above ONESTAR fires every confetti system.
		if (finalScore >= LevelCompletedState.ONESTAR)
		{
			if (endOfGameConfettiShoots.Count > 0)
			{
				foreach (ParticleSystem ps in endOfGameConfettiShoots)
				{
					ps.Play(true);
				}
			}
		}
	}
}
