/*
 * Owns the game session and moves play between scenes loaded additively by build index.
 * LoadNewLevel records the target and fills the next-level station, customer, order, time and
 * score data from LevelData. It then runs two coroutines at once. UnloadCurrentGameScene fades the
 * lights, ambient colour and poster emission out, unloads the scene and saves. LoadNextGameScene
 * waits on isprevioussceneunloaded and loadingBarCurrentUnload, then loads, activates and wires
 * the new scene's SceneController and fades its lighting in. isLoading makes the getters report
 * the incoming level, and pause events are raised through PauseGame and UnPauseGame.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;
using Random = UnityEngine.Random;

public class GameManager : MonoBehaviour
{
    /// <summary>
    /// Signature shared by both pause events; subscribers take no arguments and return nothing.
    /// </summary>
    public delegate void _PauseEvent();

    //Declared
    public event _PauseEvent PauseGameHandler;
    public event _PauseEvent UnPauseGameHandler;

    /// <summary>
    /// Build index of the scene that is loaded and active, or -1 before the first load finishes;
    /// UnloadCurrentGameScene only fades and unloads when this is above -1.
    /// </summary>
    int currentLevelID;
    /// <summary>
    /// The LevelData entry the active level was built from; copied from nextLevelDataNumber once
    /// the new scene is found.
    /// </summary>
    int currentLevelDataNumber;
    BuildSceneIndex currentLevelIndex;
    /// <summary>
    /// Handle of the active scene, used for the root-object scans and for the unload call.
    /// </summary>
    Scene currentGameScene;

    /// <summary>
    /// Build index requested by LoadNewLevel; -1 means nothing is to be loaded, and
    /// LoadNextGameScene then goes straight to clearing the bars.
    /// </summary>
    int nextLevelID = -1;
    int nextLevelDataNumber;
    /// <summary>
    /// Level data staged by PreloadNextLevelData and handed to the SceneController after a
    /// GAME_LEVEL scene loads. The lists are empty and the time limit is -1 when the target is not
    /// a game level.
    /// </summary>
    List<StationList> nextStationList;
    List<CustomerList> nextCustomerList;
    List<OrderType> nextFoodOrderList;
    float nextLevelTimeLimit;
    LevelRequirement nextLevelScoreRequirement;

    /// <summary>
    /// Progress values for the transition: each max field is 1 while its operation runs and 0
    /// otherwise, and each current field copies AsyncOperation.progress every frame.
    /// </summary>
    float loadingBarMaxLoad;
    float loadingBarMaxUnload;
    float loadingBarCurrentLoad;
    /// <summary>
    /// Also works as a signal: LoadNextGameScene waits until this is back to 0, which happens only
    /// at the end of UnloadCurrentGameScene.
    /// </summary>
    float loadingBarCurrentUnload;

    /// <summary>
    /// Kept as a field so a pending unload is reused instead of started twice; cleared once the
    /// unload reports isDone.
    /// </summary>
    AsyncOperation unloadSceneWorker = null;

    bool isPaused;
    /// <summary>
    /// True from the BuildSceneIndex LoadNewLevel overload until LoadNextGameScene ends; it blocks
    /// further loads through that overload and makes the getters report the incoming level.
    /// </summary>
    bool isLoading;
    /// <summary>
    /// Gate between the two loading coroutines: false while the old scene is being torn down, true
    /// once UnloadCurrentGameScene finishes.
    /// </summary>
    bool isprevioussceneunloaded = true;

    private void Awake()
    {
        // Registers this manager globally before the rest of setup runs; OnDestroy clears the
        // registration.
        Operator.SetGameManager(this);
        DataAnalyticsManager.StartGame();
        Application.backgroundLoadingPriority = ThreadPriority.Low;

        isLoading = false;
        isPaused = false;

        Application.backgroundLoadingPriority = ThreadPriority.Normal;
        
        // The staging fields are reset before LevelData.InitialSetup so no earlier values reach
        // the first preload.
        nextLevelID = -1;
        nextStationList = new List<StationList>();
        nextCustomerList = new List<CustomerList>();
        nextFoodOrderList = new List<OrderType>();
        nextLevelTimeLimit = -1;
        nextLevelScoreRequirement = new LevelRequirement();

        //First time levels must be loaded to initialize 
        LevelData.InitialSetup();

        // No scene counts as current yet, so a later unload pass has nothing to fade or unload.
        currentLevelID = -1;

        currentLevelIndex = BuildSceneIndex.NONE;

        //Load start menu
        nextLevelID = 0;
        
        //Need to reset all the loading bars to zero
        ResetUILoadingBars();
        // Build index 0 is staged and its data preloaded here, but Awake starts no load coroutine;
        // PreloadNextLevelData reads LevelData only if 0 equals GAME_LEVEL.
        PreloadNextLevelData();
    }

    private void OnApplicationPause(bool pause)
    {
        // Only a change of state raises an event, so repeated notifications from the platform call
        // PauseGame or UnPauseGame once each.
        if (pause)
        {
            if (!isPaused)
            {
                PauseGame();
                isPaused = true;
            }
        }
        else
        {
            if (isPaused)
            {
                UnPauseGame();
                isPaused = false;
            }
        }
    }

    private void OnDestroy()
    {
        // Clears the global reference set in Awake and closes the analytics session it opened.
        Operator.SetGameManager(null);
        DataAnalyticsManager.EndGame();
    }

    public void PauseGame()
    {
        // Raises the event only when it has subscribers. Unlike OnApplicationPause, this does not
        // check isPaused, so a second call fires the handlers again.
        if (PauseGameHandler != null)
        {
            PauseGameHandler();
        }
        isPaused = true;
    }

    public void UnPauseGame()
    {
        if (UnPauseGameHandler != null)
        {
            UnPauseGameHandler();
        }
        isPaused = false;
    }

    /// <summary>
    /// This overload neither checks nor sets isLoading; only the BuildSceneIndex overload guards
    /// against overlapping loads. The target and data number must be set before
    /// PreloadNextLevelData reads them.
    /// </summary>
    public void LoadNewLevel(int levelid, int leveldatanumber)
    {
        nextLevelID = levelid;
        nextLevelDataNumber = leveldatanumber;

        ResetUILoadingBars();
        PreloadNextLevelData();
        //Unload the current scene
        
         StartCoroutine(UnloadCurrentGameScene());

        // StartCoroutine runs the unload up to its first yield. When a level is current, the flag
        // is forced false here as well, so the load coroutine started next waits for the unload to
        // finish. With no current level, the unload runs through at once, saves, and leaves the
        // flag true.
        if (currentLevelID > -1)
        {
            isprevioussceneunloaded = false;
        }
        //Load the next scene
        StartCoroutine(LoadNextGameScene());

    }
    /// <summary>
    /// Rejects a request while a load is in progress; isLoading is reset at the end of
    /// LoadNextGameScene.
    /// </summary>
    public void LoadNewLevel(BuildSceneIndex newlevel, int leveldatanumber)
    {
        if (!isLoading)
        {
            isLoading = true;
            LoadNewLevel((int)newlevel, leveldatanumber);
        }
    }

    /// <summary>
    /// Relies on the enum order: values from 0 up to GAME_LEVEL are reported, and anything else
    /// comes back as NONE. While loading it reports the target, so a nextLevelID of -1 gives NONE.
    /// </summary>
    public BuildSceneIndex GetCurrentLevel()
    {
        if (isLoading == true)
        {
            return (BuildSceneIndex)((nextLevelID <= (int)BuildSceneIndex.GAME_LEVEL && nextLevelID > -1) ? nextLevelID : (int)BuildSceneIndex.NONE);
        }
        return (BuildSceneIndex)(((int)currentLevelIndex <= (int)BuildSceneIndex.GAME_LEVEL && (int)currentLevelIndex > -1) ? (int)currentLevelIndex : (int)BuildSceneIndex.NONE);
    }

    /// <summary>
    /// Unlike the other getters, this ignores isLoading and keeps returning the old ID until the
    /// new scene is found.
    /// </summary>
    public int GetCurrentLevelID()
    {
        return currentLevelID;
    }

    /// <summary>
    /// While loading, this already returns the requested data number, matching GetCurrentLevel.
    /// </summary>
    public int GetCurrentLevelDataNumber()
    {
        if (isLoading == true)
        {
            return nextLevelDataNumber;
        }
        return currentLevelDataNumber;
    }
    
    /// <summary>
    /// Called before each transition so all progress values start from zero.
    /// </summary>
    void ResetUILoadingBars()
    {
        loadingBarCurrentLoad = 0f;
        loadingBarCurrentUnload = 0f;

        loadingBarMaxLoad = 0f;
        loadingBarMaxUnload = 0f;
        
    }

    /// <summary>
    /// Clears the staging fields first so data from an earlier game level never carries over to a
    /// menu scene. LevelData is read only when the target is GAME_LEVEL, keyed by
    /// nextLevelDataNumber.
    /// </summary>
    void PreloadNextLevelData()
    {
        nextStationList = new List<StationList>();
        nextCustomerList = new List<CustomerList>();
        nextLevelTimeLimit = -1f;
        nextFoodOrderList = new List<OrderType>();
        nextLevelScoreRequirement = new LevelRequirement();

        //If we are going to one of the levels, we need to preload its data, as this will be required for the SceneController
        if (nextLevelID == (int)BuildSceneIndex.GAME_LEVEL)
        {
            //Store relevant level data
            nextStationList = LevelData.GetLevelStationData(nextLevelDataNumber);
            nextCustomerList = LevelData.GetLevelCustomerData(nextLevelDataNumber);
            nextFoodOrderList = LevelData.GetLevelFoodOrderItemData(nextLevelDataNumber);
            nextLevelTimeLimit = LevelData.GetLevelTimeLimit(nextLevelDataNumber);
            nextLevelScoreRequirement = LevelData.GetLevelRequirements(nextLevelDataNumber);
        }
        
    }

    /// <summary>
    /// When a scene is current, it gathers lights and poster renderers, fades them out, and unloads
    /// the scene. In every case it then saves game data, clears the active SceneController and sets
    /// isprevioussceneunloaded, which releases LoadNextGameScene.
    /// </summary>
    IEnumerator UnloadCurrentGameScene()
    {
        if (currentLevelID > -1)
        {
            isprevioussceneunloaded = false;
            GameObject[] sceneobjects = currentGameScene.GetRootGameObjects();
            List<Light> scenelights = new List<Light>();
            // Original colours are stored in the same order as scenelights, so index i in both
            // lists refers to the same light during the fade.
            List<Color> scenelightcolors = new List<Color>();
            List<GameObject> sceneposters = new List<GameObject>();
            
            foreach (GameObject item in sceneobjects)
            {
                if (item != null)
                {
                    foreach (Light subitem in item.GetComponentsInChildren<Light>())
                    {
                        scenelights.Add(subitem);
                        scenelightcolors.Add(subitem.color);
                    }

                    foreach (MeshRenderer subitem in item.GetComponentsInChildren<MeshRenderer>())
                    {
                        // Only renderers on objects tagged Poster have their emission faded.
                        if (subitem.gameObject.CompareTag("Poster"))
                        {
                            sceneposters.Add(subitem.gameObject);
                        }
                    }
                }

                // Yielding once per root object spreads the component searches over several
                // frames.
                yield return null;
            }

            float lightlevel = 1f;
            float ambientcolor = 0.6f;
            Color posteremissive = Color.white;


            Light[] allscenelights = scenelights.ToArray();
            GameObject[] allsceneposters = sceneposters.ToArray();

            do
            {
                // lightlevel drops by three times the frame time, so the fade lasts about a third
                // of a second. At 60 fps each frame removes about 0.05, which takes about 20
                // frames. Lerp clamps its factor, so the last negative value still gives exactly
                // zero.
                lightlevel -= Time.deltaTime * 3;
                ambientcolor = Mathf.Lerp(0f, 0.6f, lightlevel);
                posteremissive = Color.Lerp(Color.clear, Color.white, lightlevel);
                for (int index = 0; index < allscenelights.Length; index++)
                {
                    if (allscenelights[index] != null)
                    {
                        // Fades from the colour saved before the fade toward transparent black.
                        allscenelights[index].color = Color.Lerp(Color.clear, scenelightcolors[index], lightlevel);
                    }
                }

                // Ambient light goes from 0.6 grey to black along with the lights.
                RenderSettings.ambientLight = new Color(ambientcolor, ambientcolor, ambientcolor, ambientcolor);

                for (int index = 0; index < allsceneposters.Length; index++)
                {
                    if (allsceneposters[index].activeSelf)
                    {
                        MeshRenderer tempmesh = allsceneposters[index].GetComponent<MeshRenderer>();
                        if (tempmesh != null)
                        {
                            tempmesh.material.SetColor("_EmissionColor", posteremissive);
                        }
                    }
                }

                yield return null;
            } while (lightlevel > 0f);


            // Unload progress is exposed on a 0 to 1 scale while the operation runs.
            loadingBarMaxUnload = 1f;
            //The index should be the same as the scene, currently no LOADING screens atm, all are scenes within the game
            if (unloadSceneWorker == null)
            {
                unloadSceneWorker = SceneManager.UnloadSceneAsync(currentGameScene);
            }

            if (unloadSceneWorker != null)
            {
                // The first loop copies progress until it reaches 0.9, the value Unity's async
                // operations report before completing. The second keeps copying until isDone, so
                // the scene is fully gone before the flag is set.
                do
                {
                    loadingBarCurrentUnload = unloadSceneWorker.progress;
                    yield return null;
                } while (unloadSceneWorker.progress < 0.9f);
                do
                {
                    loadingBarCurrentUnload = unloadSceneWorker.progress;
                    yield return null;
                } while (!unloadSceneWorker.isDone);
                unloadSceneWorker = null;
            }
            

        }

        // Saving and clearing the scene controller happen on every call, including the first load
        // when no scene was current.
        LevelData.SaveOutGameSaveData();
        Operator.SetActiveSceneController(null);

        // Resetting loadingBarCurrentUnload to 0 is what lets LoadNextGameScene pass its second
        // wait.
        loadingBarMaxUnload = 0f;
        loadingBarCurrentUnload = 0f;
        
        isprevioussceneunloaded = true;
        yield return null;
    }

    /// <summary>
    /// Loads the requested build index additively after the old scene is gone and makes it the
    /// active scene. It then wires the scene's SceneController according to the scene type and
    /// fades its lighting in. isLoading is cleared at the end even when no level was requested.
    /// </summary>
    IEnumerator LoadNextGameScene()
    {
        if (nextLevelID > -1)
        {
            //Wait till the last level is unloaded before loading the next scene
            yield return new WaitUntil(() => isprevioussceneunloaded);

            loadingBarMaxLoad = 1f;


            //The index should be the same as the scene, currently no LOADING screens atm
            AsyncOperation loadSceneWorker = SceneManager.LoadSceneAsync(nextLevelID, LoadSceneMode.Additive);
            // Build indices are used directly as BuildSceneIndex values, so the enum must match
            // the build order. Progress is copied each frame in two phases, as in the unload.
            do
            {
                loadingBarCurrentLoad = loadSceneWorker.progress;
                yield return null;
            } while (loadSceneWorker.progress < 0.9f);
            do
            {
                loadingBarCurrentLoad = loadSceneWorker.progress;
                yield return null;
            } while (!loadSceneWorker.isDone);

            //Wait for the end of the old scene.
            //Sometimes this lags and the pause menu can break
            yield return new WaitUntil(() => loadingBarCurrentUnload <= 0);

            // Searches all open scenes for the newly loaded one, and only then switches the
            // current fields over. SetActiveScene makes it the scene that receives new objects and
            // supplies lighting settings. If no match is found, the current fields keep their
            // previous values.
            int totalSceneCount = SceneManager.sceneCount;
            for (int sceneIndex = 0; sceneIndex < totalSceneCount; sceneIndex++)
            {
                if (SceneManager.GetSceneAt(sceneIndex) == SceneManager.GetSceneByBuildIndex(nextLevelID))
                {
                    currentLevelID = nextLevelID;
                    currentLevelIndex = (BuildSceneIndex)currentLevelID;
                    currentLevelDataNumber = nextLevelDataNumber;
                    currentGameScene = SceneManager.GetSceneAt(sceneIndex);
                    SceneManager.SetActiveScene(currentGameScene);
                    break;
                }
                yield return null;
            }


            yield return null;
            // Setup and fade-in run only once a current scene exists.
            if (currentLevelID > -1)
            {
                //Has to do this weird setup with swtich statement, as different levels might have some different properties expected in an overloaded function. Splitting this up
                SceneController tempController = null;
                GameObject[] allsceneobjects = currentGameScene.GetRootGameObjects();
                // Only MAIN_MENU and GAME_LEVEL get setup; other scene types go straight to the
                // fade-in.
                switch (currentLevelIndex)
                {
                    case BuildSceneIndex.MAIN_MENU:
                        // The menu visits every root object. A root with a SceneController is
                        // registered; any other root has each IStationStartup below it started
                        // with 0. If several roots hold a controller, the last one stays
                        // registered.
                        foreach (GameObject tempobject in allsceneobjects)
                        {
                            if (tempobject != null)
                            {
                                tempController = tempobject.GetComponent<SceneController>();
                                if (tempController != null)
                                {
                                    tempController.SetGameManagerReference(this);
                                    tempController.SetCurrentScene((BuildSceneIndex)currentLevelID);
                                    Operator.SetActiveSceneController(tempController);
                                }
                                else
                                {
                                    IStationStartup[] foundStationStartup = tempobject.GetComponentsInChildren<IStationStartup>();
                                    foreach (IStationStartup item in foundStationStartup)
                                    {
                                        item.StartUp(0f);
                                    }
                                }
                            }
                        }
                        break;
                    case BuildSceneIndex.GAME_LEVEL:
                        // Stops at the first root holding a SceneController, and the break leaves
                        // only the foreach. If none is found, tempController ends null, since each
                        // pass overwrites it.
                        foreach (GameObject tempobject in allsceneobjects)
                        {
                            if (tempobject != null)
                            {
                                tempController = tempobject.GetComponent<SceneController>();
                                if (tempController != null)
                                {
                                    tempController.SetGameManagerReference(this);
                                    tempController.SetCurrentScene((BuildSceneIndex)currentLevelID);
                                    Operator.SetActiveSceneController(tempController);
                                    break;
                                }
                            }

                            yield return null;
                        }
                        //Setup next level data after this previous setup
                        yield return null;
                        // The level data staged by PreloadNextLevelData is handed over in this
                        // order: time limit, score requirement, stations, customers, orders.
                        if (tempController != null)
                        {
                            //Defaults handled in function for each value
                            tempController.SetGameLevelTimeLimit(nextLevelTimeLimit);
                            
                            tempController.SetGameLevelRequirements(nextLevelScoreRequirement);

                            //Enabling stations required for the level
                            tempController.SetStationPlacement(nextStationList);

                            //Setup Customer Data
                            tempController.SetCustomerData(nextCustomerList);

                            //Setup the order list
                            tempController.SetOrderAvailability(nextFoodOrderList);
                        }
                        // Analytics start for the level even when no controller was found.
                        DataAnalyticsManager.StartLevel(currentLevelDataNumber);
                        break;
                }
                
                yield return new WaitForEndOfFrame();

                GameObject[] sceneobjects = currentGameScene.GetRootGameObjects();
                List<Light> scenelights = new List<Light>();
                List<GameObject> sceneposters = new List<GameObject>();

                foreach (GameObject item in sceneobjects)
                {
                    if (item != null)
                    {
                        foreach (Light subitem in item.GetComponentsInChildren<Light>())
                        {
                            scenelights.Add(subitem);
                        }

                        foreach (MeshRenderer subitem in item.GetComponentsInChildren<MeshRenderer>())
                        {
                            if (subitem.gameObject.CompareTag("Poster"))
                            {
                                sceneposters.Add(subitem.gameObject);
                            }
                        }
                    }

                    yield return null;
                }

                // The fade-in rises by one frame time per frame, lasting about one second; at 60
                // fps roughly 61 frames pass before lightlevel exceeds 1.01. The starting ambient
                // value of 0.5 is overwritten on the first frame.
                float lightlevel = 0f;
                float ambientcolor = 0.5f;
                Light[] allscenelights = scenelights.ToArray();

                // The fade-in targets are fixed colours chosen by light name, not the colours the
                // lights had in the scene.
                Color roomlight = new Color(1f, 0.9541191f, 0.9019608f, 1f);
                Color tablelight = new Color(1f, 0.8158334f, 0.35f, 1f);
                Color kitchenlight = new Color(0.9803922f, 0.9215686f, 0.7529412f, 1f);
                Color firealarmlight = new Color(1f, 0f, 0f, 1f);
                Color lamplight = new Color(1f, 0.9803922f, 0.5058824f, 1f);
                Color posteremissive = Color.clear;

                // Looping until just past 1 guarantees a frame where the clamped Lerp factor is 1,
                // so every light, the 0.6 ambient grey and the poster emission reach full value.
                do
                {
                    lightlevel += Time.deltaTime;
                    ambientcolor = Mathf.Lerp(0f, 0.6f, lightlevel);
                    posteremissive = Color.Lerp(Color.clear, Color.white, lightlevel);
                    for (int index = 0; index < allscenelights.Length; index++)
                    {
                        if (allscenelights[index] != null)
                        {
                            // Names must match exactly; any light not named Table Light, Room
                            // Light, Alarm Light or Lamp Light takes the kitchen colour.
                            if (allscenelights[index].gameObject.name.CompareTo("Table Light") == 0)
                            {
                                allscenelights[index].color = Color.Lerp(Color.clear, tablelight, lightlevel);
                            }
                            else if(allscenelights[index].gameObject.name.CompareTo("Room Light") == 0)
                            {
                                allscenelights[index].color = Color.Lerp(Color.clear, roomlight, lightlevel);
                            }
                            else if (allscenelights[index].gameObject.name.CompareTo("Alarm Light") == 0)
                            {
                                allscenelights[index].color = Color.Lerp(Color.clear, firealarmlight, lightlevel);
                            }
                            else if (allscenelights[index].gameObject.name.CompareTo("Lamp Light") == 0)
                            {
                                allscenelights[index].color = Color.Lerp(Color.clear, lamplight, lightlevel);
                            }
                            else
                            {
                                allscenelights[index].color = Color.Lerp(Color.clear, kitchenlight, lightlevel);
                            }

                        }
                    }

                    RenderSettings.ambientLight = new Color(ambientcolor, ambientcolor, ambientcolor, ambientcolor);

                    foreach (GameObject item in sceneposters)
                    {
                        if (item.activeSelf)
                        {
                            MeshRenderer tempmesh = item.GetComponent<MeshRenderer>();
                            if (tempmesh != null)
                            {
                                tempmesh.material.SetColor("_EmissionColor", posteremissive);
                            }
                        }
                    }

                    yield return null;
                } while (lightlevel < 1.01f);


            }

            yield return null;
        }

        // Reached on both branches, so the guard in the BuildSceneIndex LoadNewLevel opens again
        // once this coroutine completes.
        loadingBarMaxLoad = 0f;
        loadingBarCurrentLoad = 0f;

        isLoading = false;
        yield return null;
    }

    /// <summary>
    /// Reflects the last PauseGame, UnPauseGame or application pause change.
    /// </summary>
    public bool Paused()
    {
        return isPaused;
    }
}
