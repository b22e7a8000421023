/*
 * When Steamworks is initialized, registers a callback that pauses the game while the Steam
 * overlay is open and unpauses it when the overlay closes. At start it logs the user's persona
 * name and sets a test achievement. SetAchievement is static, so other code can call it without an
 * instance.
 */
using Steamworks;
using UnityEngine;

public class SteamFuctions : MonoBehaviour
{
    protected Callback<GameOverlayActivated_t> m_GameOverlayActivated;

    private void OnEnable()
    {
        if (SteamManager.Initialized)
        {
            // The Callback is kept in a field so the registration stays referenced while this
            // component lives; without Steam initialized, no overlay callback is registered.
            m_GameOverlayActivated = Callback<GameOverlayActivated_t>.Create(OnGameOverlayActivated);
        }
    }
    // Start is called before the first frame update
    void Start()
    {
        if (SteamManager.Initialized)
        {
            string name = SteamFriends.GetPersonaName();
            Debug.Log(name);

            SetAchievement("TEST_01"); //Test

            SetAchievement("TEST_01");
        }
    }

    private void OnGameOverlayActivated(GameOverlayActivated_t pCallback)
    {
        // A nonzero m_bActive means the overlay opened and zero means it closed.
        if (pCallback.m_bActive != 0)
        {
            Debug.Log("Steam Overlay has been activated");
            Operator.GetGameManager().PauseGame();
        }
        else
        {
            Debug.Log("Steam Overlay has been closed");
            Operator.GetGameManager().UnPauseGame();
        }
    }

    public static void SetAchievement(string achievementID)
    {
        bool ret, pbAchieved;

        // Only the pbAchieved output decides the next step; the bool return value is not checked.
        ret = SteamUserStats.GetAchievement(achievementID, out pbAchieved);

        // An achievement already reported as unlocked is left untouched.
        if (!pbAchieved)
            SteamUserStats.SetAchievement(achievementID);
    }

}
