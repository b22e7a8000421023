/*
 * Tallies finished customer orders by happiness and keeps the longest runs of good and bad
 * outcomes: ANGRY counts as a failure, AVERAGE and GREAT as correct service. Each outcome ends the
 * opposite run and updates both records, which SceneController and SceneEndGame read back.
 */
using UnityEngine;

public class SceneCustomerOrderTracking : MonoBehaviour
{
	private CustomerHappinessSet completedOrderHappinessLevels;

	/// <summary>
	/// Current run against best run seen; e.g. GREAT, AVERAGE, ANGRY, GREAT leaves the correct
	/// record at 2 and the failed record at 1.
	/// </summary>
	private int numberOfCustomersServedCorrectlyInARow = 0;
	private int recordOfCorrectOrderStreak = 0;

	private int numberOfCustomersFailedInARow = 0;
	private int recordOfFailedOrderStreak = 0;

	void Awake()
	{
		completedOrderHappinessLevels.angryCustomers = 0;
		completedOrderHappinessLevels.averageCustomers = 0;
		completedOrderHappinessLevels.greatCustomers = 0;
	}

	public void AddCustomerOrderCompletion(CustomerHappiness newstate)
	{
		switch(newstate)
		{
			case CustomerHappiness.ANGRY:
				{
					completedOrderHappinessLevels.angryCustomers++;

					// recalulate records
					recordOfCorrectOrderStreak = (numberOfCustomersServedCorrectlyInARow > recordOfCorrectOrderStreak) ? numberOfCustomersServedCorrectlyInARow : recordOfCorrectOrderStreak;
					numberOfCustomersServedCorrectlyInARow = 0;

					// Assigning the pre-incremented value back still adds exactly one.
					numberOfCustomersFailedInARow = ++numberOfCustomersFailedInARow;
					recordOfFailedOrderStreak = (numberOfCustomersFailedInARow > recordOfFailedOrderStreak) ? numberOfCustomersFailedInARow : recordOfFailedOrderStreak;

					break;
				}
			case CustomerHappiness.AVERAGE:
				{
					completedOrderHappinessLevels.averageCustomers++;
					numberOfCustomersServedCorrectlyInARow = ++numberOfCustomersServedCorrectlyInARow;

					recordOfCorrectOrderStreak = (numberOfCustomersServedCorrectlyInARow > recordOfCorrectOrderStreak) ? numberOfCustomersServedCorrectlyInARow : recordOfCorrectOrderStreak;
					// The failed record is settled before the failed run is reset, so a run ending
					// here is not lost.
					recordOfFailedOrderStreak = (numberOfCustomersFailedInARow > recordOfFailedOrderStreak) ? numberOfCustomersFailedInARow : recordOfFailedOrderStreak;

					numberOfCustomersFailedInARow = 0;

					break;
				}
			case CustomerHappiness.GREAT:
				{
					completedOrderHappinessLevels.greatCustomers++;
					numberOfCustomersServedCorrectlyInARow = ++numberOfCustomersServedCorrectlyInARow;

					recordOfCorrectOrderStreak = (numberOfCustomersServedCorrectlyInARow > recordOfCorrectOrderStreak) ? numberOfCustomersServedCorrectlyInARow : recordOfCorrectOrderStreak;
					recordOfFailedOrderStreak = (numberOfCustomersFailedInARow > recordOfFailedOrderStreak) ? numberOfCustomersFailedInARow : recordOfFailedOrderStreak;

					numberOfCustomersFailedInARow = 0;

					break;
				}
		}
	}

	/// <summary>
	/// Both getters return best runs, not the run in progress.
	/// </summary>
	public int GetCorrectOrderStreak()
	{
		return recordOfCorrectOrderStreak;
	}

	public int GetFailedOrderStreak()
	{
		return recordOfFailedOrderStreak;
	}

	public CustomerHappinessSet GetCustomerHappiness()
	{
		return completedOrderHappinessLevels;
	}
}
