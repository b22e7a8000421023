/*
 * Runs one level round. The setters feed it the game manager, scene, time limit, star
 * requirements, station layout, customers and orderable types; it wires pause events, starts the
 * clock and ends the round. Start and end are driven by flags: StartTheGame raises startTheGame,
 * LateUpdate turns it into a running clock, and the clock's expiry calls EndGameTime, which lets
 * SceneEndGame rewrite the flags. Scores go to GameScore and the service counter, whose star state
 * is re-rated on each update. While a round runs, Update periodically destroys hidden food, and
 * OnDestroy removes objects registered through AddNewObjectToSceneList.
 */
using UnityEngine;
using System.Collections.Generic;
using Valve.VR.InteractionSystem;

public class SceneController : MonoBehaviour
{
	#region Game Manager Reference
	// the game manager controller global references
	private GameManager myGameManagerReference = null;
	// current scene level
	private BuildSceneIndex myScene = BuildSceneIndex.NONE;
	#endregion


	#region UI References
	/// <summary>
	/// The service counter is not serialized; SetStationPlacement fills it by ref from the placed
	/// counter station, so it stays null until stations are placed.
	/// </summary>
	[Header("UI SETTINGS")]
	// for service counter
	private ServiceCounter myServiceCounterReference = null;
	// for game score tracking
	[SerializeField]
	private GameScore myScoreReference = null;
	// reference to game clock
	[SerializeField]
	private GameClock myGameClockReferece = null;
	#endregion


	#region End Game
	[Header("END GAME SETTINGS")]
	[SerializeField]
	private GameObject endOfGamePanel = null;
	[SerializeField]
	private EndGameButtons endOfGameReference = null;
	[SerializeField]
	private List<ParticleSystem> endOfGameConfettiShoots = new List<ParticleSystem>();
	#endregion

	#region Control Game Start And End
	private bool isPaused = false;
	/// <summary>
	/// startTheGame and resetGame are requests read in LateUpdate; isGameStarted and isGameEnded
	/// hold the round's state, and SceneEndGame rewrites all four when time runs out.
	/// </summary>
	[Header("GAME SETTINGS")]
	[SerializeField]
	private bool startTheGame = false;
	[SerializeField]
	private bool resetGame = false;
	private bool isGameStarted = false;
	private bool isGameEnded = false;
	#endregion

	#region Waypoints --- CONTROLS THE STATIONS PLACEMENTS IN THE SCENE
	[Header("WAYPOINT SETTINGS")]
	[SerializeField]
	private List<GameObject> stationWaypoints = new List<GameObject>();
	#endregion

	#region Level Tracking
	/// <summary>
	/// Sum of customer quantities from SetCustomerData; it is reset there only when customer data
	/// is actually applied.
	/// </summary>
	private float maxScore = 0f;
	private LevelRequirement currentLevelRequirements;
	private float currentLevelTimeLimit;
	#endregion
	#region Score Track
	private List<GameObject> sceneObjects;
	private float currentGameScore; // simple display of the total earn
	/// <summary>
	/// Working copy of orderable types; GetRandomOrderItem removes each pick from it.
	/// </summary>
	private List<OrderType> itemsAvailableToOrder;
	#endregion
	#region Customer References
	[Header("CUSTOMER SETTINGS")]
	[SerializeField]
	private CustomerActiveQueue myCustomerQueueReference = null;
	private SceneCustomerOrderTracking myCustomerOrderTrackingReference = null;
	#endregion
	#region End of Game Processing
	private SceneEndGame myEndGameReference = null;
	#endregion
	private SceneStationPlacement myStationPlacementReference = null;

	// Seems to me that this would be the earliest instance of a reference establishment
	void Awake()
	{
		sceneObjects = new List<GameObject>();
		inactiveObjectToCleanup = new List<GameObject>();

		currentGameScore = 0f;
		maxScore = 0f;

		// Starting at 30 seconds means the first cleanup sweep happens half a minute into a
		// started round.
		inactiveObjectTracking = 30f;
		// Registering in Awake lets other components find this controller through Operator from
		// their own Start.
		Operator.SetActiveSceneController(this);
	}

	// Start
	void Start()
	{
		// Activation first removes the handlers, so repeated calls never double-subscribe; with no
		// game manager yet nothing is wired until SetGameManagerReference repeats this.
		ActivatePauseEventListeners();

		// do a final check on ending panel
		if (endOfGamePanel)
		{
			endOfGamePanel.SetActive(false);
		}

		// clear out score trackign
		DataAnalyticsManager.ResetPerSceneScores();

		// get com references
		myCustomerOrderTrackingReference = GetComponent<SceneCustomerOrderTracking>();
		// These components may be absent; every use below checks for null first.
		myEndGameReference = GetComponent<SceneEndGame>();
		myStationPlacementReference = GetComponent<SceneStationPlacement>();
	}

	List<GameObject> inactiveObjectToCleanup;
	/// <summary>
	/// Seconds left until the next cleanup sweep, counted down in unscaled time so Time.timeScale
	/// does not affect it.
	/// </summary>
	float inactiveObjectTracking;

	void Update()
	{
		// scene cleaup due to performance
		if(myScene == BuildSceneIndex.GAME_LEVEL)
		{
			if (isGameStarted)
			{
				if(inactiveObjectTracking < 0f)
				{
					// Objects are gathered on one sweep and handled on the next one, about thirty
					// seconds later. This spreads the find and destroy work across two passes; an
					// object shown again in between is kept, one destroyed meanwhile is skipped.
					int cleanupCount = inactiveObjectToCleanup.Count;

					for(int i = 0; i < cleanupCount; i++)
					{
						if (inactiveObjectToCleanup[i] && !inactiveObjectToCleanup[i].activeSelf)
						{
							Destroy(inactiveObjectToCleanup[i]);
						}
					}

					inactiveObjectToCleanup.Clear();

					// Inactive objects are included in the search, so the hidden food can be gathered.
					FiveSecondRule[] foodItems = FindObjectsOfType<FiveSecondRule>(true);

					foreach (FiveSecondRule go in foodItems)
					{
						// The null-conditional chain skips destroyed entries; only objects
						// deactivated themselves (activeSelf false) are gathered, not ones hidden
						// only by a parent.
						if (go?.gameObject?.activeSelf == false)
						{
							inactiveObjectToCleanup.Add(go.gameObject);
						}
					}

					inactiveObjectTracking = 30f;
				}
				else
				{
					inactiveObjectTracking -= Time.unscaledDeltaTime;
				}
			}
		}
	}

	void LateUpdate()
	{
		// Start and reset requests are processed after Update, only in game levels; while a round
		// runs any request is discarded.
		if(myScene == BuildSceneIndex.GAME_LEVEL)
		{
			if (isGameStarted)
			{
				startTheGame = false;
				resetGame = false;
			}
			else
			{
				if (isGameEnded)
				{
					startTheGame = false;

					// A reset is honoured only after a round has ended and reloads the same level
					// and data number; without a game manager nothing happens.
					if (resetGame)
					{
						resetGame = false;
						myGameManagerReference?.LoadNewLevel(myGameManagerReference?.GetCurrentLevel() ?? BuildSceneIndex.NONE, myGameManagerReference?.GetCurrentLevelDataNumber() ?? -1);
					}
				}
				else
				{
					// EndGameTime is subscribed to the clock's expiry before the clock starts with
					// the stored limit; without a clock the round counts as started but never ends
					// by time.
					if (startTheGame)
					{
						isGameStarted = true;
						startTheGame = false;

						if (myGameClockReferece)
						{
							myGameClockReferece.GameTimerExpired += EndGameTime;
							myGameClockReferece.StartTheClock(currentLevelTimeLimit);
						}
					}
				}
			}
		}
	}

	private void OnEnable()
	{
		ActivatePauseEventListeners();
	}

	private void OnDisable()
	{
		DeactivatePauseEventListeners();
	}

	private void OnDestroy()
	{
		DeactivatePauseEventListeners();

		// Objects registered through AddNewObjectToSceneList are owned by this controller and
		// destroyed with it.
		if (sceneObjects?.Count > 0)
		{
			foreach (GameObject go in sceneObjects)
			{
				Destroy(go);
			}
		}

		// The Operator slot is set to null whenever this controller is destroyed.
		Operator.SetActiveSceneController(null);
	}

	#region Pause Functions
	private void ActivatePauseEventListeners()
	{
		DeactivatePauseEventListeners();

		if (myGameManagerReference)
		{
			myGameManagerReference.PauseGameHandler += Pause;
			myGameManagerReference.UnPauseGameHandler += UnPause;

			if (myGameClockReferece)
			{
				myGameManagerReference.PauseGameHandler += myGameClockReferece.Pause;
				myGameManagerReference.UnPauseGameHandler += myGameClockReferece.Unpause;
			}

			if (myCustomerQueueReference)
			{
				myGameManagerReference.PauseGameHandler += myCustomerQueueReference.Pause;
				myGameManagerReference.UnPauseGameHandler += myCustomerQueueReference.UnPause;
			}
		}
	}

	/// <summary>
	/// Removing a handler that was never added leaves a C# event unchanged, so this can run before
	/// any subscription exists.
	/// </summary>
	private void DeactivatePauseEventListeners()
	{
		if (myGameManagerReference)
		{
			myGameManagerReference.PauseGameHandler -= Pause;
			myGameManagerReference.UnPauseGameHandler -= UnPause;

			if (myGameClockReferece)
			{
				myGameManagerReference.PauseGameHandler -= myGameClockReferece.Pause;
				myGameManagerReference.UnPauseGameHandler -= myGameClockReferece.Unpause;
			}

			if (myCustomerQueueReference)
			{
				myGameManagerReference.PauseGameHandler -= myCustomerQueueReference.Pause;
				myGameManagerReference.UnPauseGameHandler -= myCustomerQueueReference.UnPause;
			}
		}
	}
	#endregion

	#region SET FUNCTIONS
	public void SetGameLevelTimeLimit(float newtimeremaining)
	{
		this.currentLevelTimeLimit = newtimeremaining;
	}

	public void SetGameLevelRequirements(LevelRequirement newlevelrequirements)
	{
		this.currentLevelRequirements = newlevelrequirements;

		// A threeStar of zero or less skips starting the counter; the counter may still be null
		// here if stations have not been placed, and placement starts it too.
		if(newlevelrequirements.threeStar > 0f)
		{
			myServiceCounterReference?.StartUp(newlevelrequirements.threeStar);
		}
	}

	// Hand CustomerData
	public void SetCustomerData(List<CustomerList> newcustomerdata)
	{
		if (newcustomerdata != null)
		{
			if (newcustomerdata?.Count > 0)
			{
				if (myCustomerQueueReference)
				{
					// Only reached when the queue exists and the list is non-empty; e.g. entries
					// with quantities 3 and 5 give maxScore 8, and LoadCustomerQueues runs once
					// after all are prepared.
					maxScore = 0f;

					foreach (CustomerList cl in newcustomerdata)
					{
						myCustomerQueueReference.PrepareCustomerQueue(cl);
						maxScore += cl.quantity;
					}

					myCustomerQueueReference.LoadCustomerQueues();
				}
			}
		}
	}

	// Game Manager Reference
	public void SetGameManagerReference(GameManager newgamemanagerreference)
	{
		this.myGameManagerReference = newgamemanagerreference;
		ActivatePauseEventListeners();
	}
	// Station Placement
	public void SetStationPlacement(List<StationList> newstationlist)
	{
		if (myStationPlacementReference)
		{
			// The stored requirements are passed along, so SetGameLevelRequirements should come
			// first; the counter found among the placed stations is written back into
			// myServiceCounterReference.
			myStationPlacementReference.SetStationPlacement(newstationlist, stationWaypoints, ref myServiceCounterReference, currentLevelRequirements, this);
		}
	}

	// Customer Order Availability
	public void SetOrderAvailability(List<OrderType> neworderlist)
	{
		// Copying keeps removals in GetRandomOrderItem off the caller's list; each call replaces
		// whatever was left.
		itemsAvailableToOrder = new List<OrderType>();

		foreach (OrderType o in neworderlist)
		{
			itemsAvailableToOrder.Add(o);
		}
	}

	public OrderType GetRandomOrderItem()
	{
		// Draws without replacement: with three types the first three calls return each once and
		// the fourth returns NONE; duplicates in the source list can still repeat, and NONE is
		// also returned before SetOrderAvailability.
		OrderType newordertype = OrderType.NONE;
		int itemcount = itemsAvailableToOrder?.Count ?? 0;

		if (itemcount > 0)
		{
			int newindex = UnityEngine.Random.Range(0, itemcount);

			newordertype = itemsAvailableToOrder[newindex];
			// prevent overlaps
			itemsAvailableToOrder.RemoveAt(newindex);
		}

		return newordertype;
	}

	// Pause / Unpause Game
	public void Pause()
	{
		// Only records the flag; the clock and customer queue pause through their own handlers on
		// the game manager's events.
		if(!isPaused)
		{
			isPaused = true;
		}
	}

	public void UnPause()
	{
		if(isPaused)
		{
			isPaused = false;
		}
	}
	#endregion

	#region Tab: Update Game Scores
	public void AddExpense(float newexpense)
	{
		// Score changes go to the optional GameScore; when it is unassigned the change is dropped.
		if(myScoreReference != null)
		{
			myScoreReference.AddExpense(newexpense);
		}
	}
	
	public void AddSale(float newsale, float newtip = 0f)
	{
		if(myScoreReference)
		{
			myScoreReference.AddSale(newsale, newtip);
		}
	}
	#endregion

	#region Tab: Add To List
	public void AddNewObjectToSceneList(GameObject newobject)
	{
		if(sceneObjects == null)
		{
			sceneObjects = new List<GameObject>();
		}

		if (newobject)
		{
			sceneObjects.Add(newobject);
		}
	}
	#endregion

	#region Tab: Game Score UI
	public void UpdateGameScore(float newvalue)
	{
		myServiceCounterReference?.UpdateScore(newvalue);

		float totalscore = myServiceCounterReference?.GetCurrentScore() ?? 0f;

		// Stars are checked from the highest down; with thresholds 10, 20 and 30 a total of 25
		// gives TWOSTAR, and below 10 the star state is left unchanged.
		if(totalscore >= currentLevelRequirements.threeStar)
		{
			myServiceCounterReference?.UpdateStarState(LevelCompletedState.THREESTAR);
		}
		else if(totalscore >= currentLevelRequirements.twoStar)
		{
			myServiceCounterReference?.UpdateStarState(LevelCompletedState.TWOSTAR);
		}
		else if(totalscore >= currentLevelRequirements.oneStar)
		{
			myServiceCounterReference?.UpdateStarState(LevelCompletedState.ONESTAR);
		}
	}
	#endregion

	#region Game Control Functions
	public void StartTheGame()
	{
		// myScene defaults to NONE, so SetCurrentScene must have set GAME_LEVEL first; the
		// customer queue starts at once, the clock in the next LateUpdate.
		if(myScene == BuildSceneIndex.GAME_LEVEL)
		{
			startTheGame = true;

			if (myCustomerQueueReference)
			{
				myCustomerQueueReference.StartGame();
			}
		}
	}

	public void EndGameTime()
	{
		if (myEndGameReference)
		{
			// SceneEndGame overwrites the four flags and the score through out parameters, leaving
			// the round ended so LateUpdate ignores start requests and accepts a reset.
			myEndGameReference.EndGameTime(out isGameEnded, 
											out isGameStarted, 
											out startTheGame, 
											out resetGame, 
											out currentGameScore, 
											myGameClockReferece, 
											myCustomerQueueReference,
											GetCurrentLevelDataNumber(),
											endOfGamePanel,
											endOfGameReference,
											currentLevelRequirements,
											myCustomerOrderTrackingReference,
											endOfGameConfettiShoots);
		}

		if (myGameClockReferece)
		{
			// Unsubscribing keeps a later expiry from running the end sequence again.
			myGameClockReferece.GameTimerExpired -= EndGameTime;
		}
	}
	#endregion

	#region Game Manager Communication
	public void LoadLevel(int newlevel, int newleveldatanumber)
	{
		myGameManagerReference?.LoadNewLevel(newlevel, newleveldatanumber);
	}
	#endregion

	#region Results Tracking Communication
	public void AddCustomerOrderCompletion(CustomerHappiness newhappiness)
	{
		if (myCustomerOrderTrackingReference)
		{
			myCustomerOrderTrackingReference.AddCustomerOrderCompletion(newhappiness);
		}
	}
	#endregion

	#region Simple Control
	public void LoadLevel(BuildSceneIndex newlevel, int newleveldatanumber)
	{
		myGameManagerReference?.LoadNewLevel(newlevel, newleveldatanumber);
	}

	public BuildSceneIndex GetCurrentSceneIndex()
	{
		// These lookups fall back to NONE or -1 when no game manager has been set.
		return myGameManagerReference?.GetCurrentLevel() ?? BuildSceneIndex.NONE;
	}

	public int GetCurrentSceneID()
	{
		return myGameManagerReference?.GetCurrentLevelID() ?? -1;
	}

	public int GetCurrentLevelDataNumber()
	{
		return myGameManagerReference?.GetCurrentLevelDataNumber() ?? -1;
	}

	public float GetTimeRemainingRatio()
	{
		float ratioRemain = -1f;

		// -1 means there is no clock.
		ratioRemain = myGameClockReferece?.GetTimeRemainingRatio() ?? -1f;

		return ratioRemain;
	}

	public void SetCurrentScene(BuildSceneIndex newscene)
	{
		this.myScene = newscene;
	}

	public int GetCorrectOrderStreak()
	{
		// Returns the best run recorded, not the run in progress, and 0 without a tracker.
		if(myCustomerOrderTrackingReference)
		{
			return myCustomerOrderTrackingReference.GetCorrectOrderStreak();
		}

		return 0;
	}

	public int GetFailedOrderStreak()
	{
		if(myCustomerOrderTrackingReference)
		{
			return myCustomerOrderTrackingReference.GetFailedOrderStreak();
		}

		return 0;
	}
	#endregion
}
