/*
 * A static registry through which scene components publish themselves and others look them up.
 * Each setter overwrites a single slot, so the latest caller wins, and getters return whatever is
 * stored, null until something is set. Static fields outlive scene loads, so components clear
 * their own slot when they go away, as SceneController and SceneScoreTracking do. The fire alarm
 * is a plain static event that TurnOnFireAlarm and TurnOffFireAlarm broadcast to whoever
 * subscribed.
 */
using UnityEngine;
using Valve.VR.InteractionSystem;

/// <summary>
/// Mainly the central system to store commonly accessed references.
/// This class 
///     - holds the latest reference to the current scene controller
///     - holds the latest reference to the current scene service counter
///     - holds references to the left and right hands of the player
///     - holds a reference to the player's head
/// </summary>
public static class Operator
{
    // real action delegates
    public delegate void _FireAlarm(bool ison);
    /// <summary>
    /// Raised with true by TurnOnFireAlarm and false by TurnOffFireAlarm; a static event keeps
    /// references to its subscribers until they remove themselves.
    /// </summary>
    public static event _FireAlarm SetFireAlarm;
    // Game Manager
    private static GameManager globalGameManager = null;
    // Current Scene Manager Components
    private static SceneController activeSceneController = null;
    /// <summary>
    /// SceneScoreTracking sets this in OnEnable and clears it only while it still points to itself.
    /// </summary>
    private static SceneScoreTracking activeSceneScoreTracker = null;
    private static ServiceCounter currentSceneServiceCounter = null;
    /// <summary>
    /// Filled by SetHand according to hand type and emptied by ClearLeftHand and ClearRightHand.
    /// </summary>
    private static Hand rightHand = null;
    private static Hand leftHand = null;
    private static GameObject playerHead = null;
    private static CustomerActiveQueue currentSceneCustomerQueue = null;
    private static CustomerRemainingDisplay currentSceneCustomerRemainingController = null;
    /// <summary>
    /// Has no initializer but, as a static reference field, starts null like the others.
    /// </summary>
    private static GameClock activeSceneGameClock;
    private static CreditsRoll sceneCreditController = null;

    // --- GAME MANAGER INTERACTION FUNCTIONS ---
    public static GameManager GetGameManager()
    {
        return globalGameManager;
    }
    /// <summary>
    /// No checks: any call, including one with null, replaces the stored reference.
    /// </summary>
    public static void SetGameManager(GameManager newreference)
    {
        globalGameManager = newreference;
    }
    // --- SCENE CONTROLLER INTERACTION FUNCTIONS
    public static SceneController GetActiveSceneController()
    {
        return activeSceneController;
    }
    /// <summary>
    /// SceneController registers itself here in Awake and sets null from its OnDestroy.
    /// </summary>
    public static void SetActiveSceneController(SceneController newreference)
    {
        activeSceneController = newreference;
    }
    public static SceneScoreTracking GetActiveSceneScoreTracker()
    {
        return activeSceneScoreTracker;
    }
    public static void SetActiveSceneScoreTracker(SceneScoreTracking newreference)
    {
        activeSceneScoreTracker = newreference;
    }
    public static ServiceCounter GetCurrentSceneServiceCounter()
    {
        return currentSceneServiceCounter;
    }
    public static void SetCurrentSceneServiceCounter(ServiceCounter newreference)
    {
        currentSceneServiceCounter = newreference;
    }
    // --- PLAYER HAND INTERACTION FUNCTIONS ---
    public static Hand GetLeftHand()
    {
        return leftHand;
    }
    public static Hand GetRightHand()
    {
        return rightHand;
    }
    public static void SetHand(Hand newreference)
    {
        // Null is ignored, and a hand whose type is neither LeftHand nor RightHand leaves both
        // slots unchanged; a second hand of the same type replaces the first.
        if (newreference != null)
        {
            switch (newreference.handType)
            {
                case Valve.VR.SteamVR_Input_Sources.LeftHand:
                    {
                        leftHand = newreference;
                        break;
                    }
                case Valve.VR.SteamVR_Input_Sources.RightHand:
                    {
                        rightHand = newreference;
                        break;
                    }
            }
        }
    }
    public static void ClearLeftHand()
    {
        leftHand = null;
    }
    public static void ClearRightHand()
    {
        rightHand = null;
    }
    // --- PLAYER HEAD INTERACTION FUNCTIONS ---
    public static GameObject GetPlayerHead()
    {
        return playerHead;
    }
    public static void SetPlayerHead(GameObject newhead)
    {
        playerHead = newhead;
    }
    public static void SetCurrentSceneCustomerQueue(CustomerActiveQueue newqueue)
    {
        currentSceneCustomerQueue = newqueue;

    }
    public static CustomerActiveQueue GetCurrentSceneCustomerQueue()
    {
        return currentSceneCustomerQueue;
    }

    public static void SetCustomerRemainingDisplay(CustomerRemainingDisplay newcontroller)
    {
        currentSceneCustomerRemainingController = newcontroller;
    }

    public static CustomerRemainingDisplay GetCustomerRemainingDisplay()
    {
        return currentSceneCustomerRemainingController;
    }

    // --- FIRE ALARM ACTIONS ---
    public static void TurnOnFireAlarm()
    {
        // With no subscribers the null-conditional call does nothing.
        SetFireAlarm?.Invoke(true);
    }
    public static void TurnOffFireAlarm()
    {
        SetFireAlarm?.Invoke(false);
    }

    public static void SetSceneGameClock(GameClock newclock)
    {
        activeSceneGameClock = newclock;
    }

    public static GameClock GetSceneGameClock()
    {
        return activeSceneGameClock;
    }

    public static void SetSceneCreditController(CreditsRoll newcontroller)
    {
        sceneCreditController = newcontroller;
    }

    public static CreditsRoll GetSceneCreditController()
    {
        return sceneCreditController;
    }

}
