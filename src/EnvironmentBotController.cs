using System.Collections;
using UnityEngine;

// attched to the environment
public class EnvironmentBotController : MonoBehaviour
{
    /// <summary>
    /// Spawns worker bots on timed queues, polling the game state once a second until play starts
    /// or the main menu is found.
    /// </summary>
    [SerializeField]
    private GameObject workerBotPrefab = null;
    private System.Collections.Generic.Queue<GameObject> workerBotQueue = null; // bots waiting to appear
    /// <summary>
    /// Parallel to workerBotQueue: each delay is paired with the bot dequeued next.
    /// </summary>
    private System.Collections.Generic.Queue<float> workerBotDelay = null;

    private bool isGameStarted = false; // has the level started
    private bool isQueueLoading = false;
    private bool isQueueReady = false;
    /// <summary>
    /// Starts at 1, so the first check for the game manager and clock happens one second in.
    /// </summary>
    private float gameStartedTimer = 1.0f;

    private float currentTimer = 0.0f;
    private float nextBotTimer = 0.0f;

    private bool isMainMenu = false;

    void Awake()
    {
        isGameStarted = false;
        isQueueLoading = false;
        isQueueReady = false;
        gameStartedTimer = 1.0f;
        currentTimer = 0.0f;
        nextBotTimer = 0.0f;
    }

    // Update is called once per frame
    void Update()
    {
        // we don't really need to go through much
        if (isGameStarted || isMainMenu)
        {
            // either load the queues or make sure it's done.
            if (isQueueLoading)
            {
                // LoadQueues spreads instantiation across frames; nothing is dequeued until it
                // sets isQueueReady.
                if (isQueueReady)
                {
                    // times up, drop the timer otherwise wait.
                    currentTimer += Time.deltaTime;
                    // In game, currentTimer is never reset, so each queued delay is an absolute
                    // time since the queues became ready.
                    if (currentTimer > nextBotTimer)
                    {
                        if (workerBotDelay.Count > 0)
                        {
                            // make sure we have bots left...
                            if (workerBotQueue.Count > 0)
                            {
                                // pick a new delay so they all don't appear at the same time
                                nextBotTimer = workerBotDelay.Dequeue();

                                // activate the next bot
                                GameObject botObject = workerBotQueue.Dequeue();
                                botObject.SetActive(true);

                                // adjust the bot to start play
                                EnvironmentBot botscript = botObject.GetComponent<EnvironmentBot>();
                                if (botscript)
                                {
                                    // To prevent a lag spike, we refreshed and reused the pool. No new instantiations!
                                    // isMainMenu toggles this off when it's fully operational, during game, off since this script will be destroyed
                                    if (isMainMenu)
                                    {
                                        // In the main menu the bot only hides itself and is
                                        // re-queued with a new 30 to 45 second delay, so the pool
                                        // loops forever.
                                        botscript.StartPlay(false);

                                        // throw it on the back of the stack...
                                        workerBotQueue.Enqueue(botObject);
                                        workerBotDelay.Enqueue(Random.Range(30.0f, 45.0f)); // reset the timer, we'll deal with this later
                                        // The reset makes main menu delays relative to the last
                                        // spawn.
                                        currentTimer = 0.0f;
                                    }
                                    // During game, it's gotta go...surprise!!
                                    else
                                    {
                                        // In game each bot is used once and destroyed when it
                                        // finishes.
                                        botscript.StartPlay(true);
                                    }
                                }
                            }
                        }
                    }
                }
                else
                {

                }
            }
            // load up the stack of bots and check back on this
            else
            {
                isQueueLoading = true;
                // The loading flag is set before the coroutine starts so Update starts it only
                // once.
                StartCoroutine(LoadQueues());
            }
        }
        // wait for something from GameManager that is in charge of this event happening
        else
        {
            if (gameStartedTimer < 0.0f)
            {
                GameManager gm = Operator.GetGameManager();
                if (gm)
                {
                    // Both values are read again on every poll, so either one can start spawning.
                    isMainMenu = gm.GetCurrentLevel() == BuildSceneIndex.MAIN_MENU;
                }

                // Next, do we kill it off in game?
                GameClock myclock = Operator.GetSceneGameClock();
                if (myclock)
                {
                    isGameStarted = myclock.IsGameStarted();
                    // The poll only restarts when a clock was found; otherwise it runs again on
                    // the next frame.
                    gameStartedTimer = 1.0f;
                }
            }
            else
            {
                gameStartedTimer -= Time.deltaTime;
            }
        }
    }

    IEnumerator LoadQueues()
    {
        // Create the bots!
        if (workerBotPrefab)
        {
            // which level are we on so we can adjust difficulty?
            GameManager tempscript = Operator.GetGameManager();
            if (tempscript)
            {
                // setup the queue, base it off one 1, bot per level
                float nextdelaytime = Random.Range(20.0f, 45.0f);
                // At least 1, so totalbotcount and the division below never see zero.
                int levelid = Mathf.Max(tempscript.GetCurrentLevelDataNumber(), 1);

                // base two bots one level, itterate upwards to 3, start close to 1
                int totalbotcount = levelid * Random.Range(1, 3); // pick any number between
                float maxleveltime = LevelData.GetLevelTimeLimit(levelid);
                // E.g. a 300 second limit with 6 bots gives 50, so each gap is max(38 to 50, 25 to
                // 50).
                float splittime = maxleveltime / totalbotcount;

                // Create both Queues AFTER the timer to prevent a massive freeze.
                workerBotQueue = new System.Collections.Generic.Queue<GameObject>();
                workerBotDelay = new System.Collections.Generic.Queue<float>();
                // The first bot comes out after 20 to 45 seconds; later delays build up from that
                // same start.
                nextBotTimer = nextdelaytime;

                yield return null;

                // load up the queues the more the merrier, coroutine will split it up for loading
                for (int i = 0; i < totalbotcount; i++)
                {
                    // Gaps add up, so bot delays keep increasing and match the absolute timer in
                    // Update.
                    nextdelaytime += Mathf.Max(Random.Range(38.0f, 50.0f), Random.Range(splittime * 0.5f, splittime));
                    GameObject workerObject = Instantiate(workerBotPrefab, new Vector3(15.0f, 10.0f, 10.0f), Quaternion.identity);
                    workerBotQueue.Enqueue(workerObject);
                    // In the main menu each bot gets its own relative delay instead.
                    workerBotDelay.Enqueue(isMainMenu ? Random.Range(30.0f, 45.0f) : nextdelaytime);
                    // Turned off at once so pooled bots stay hidden until they are dequeued.
                    workerObject.SetActive(false);

                    // Yields once per bot, so each instantiation gets its own frame.
                    yield return null;
                }

                // voilla
                isQueueReady = true;
            }
        }

        yield return null;
    }
}
