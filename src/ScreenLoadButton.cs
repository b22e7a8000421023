/*
 * Loads a scene additively when its hover button is pressed, running one load at a time through a
 * coroutine.
 */
using System.Collections;
using System.Collections.Generic;
using Valve.VR.InteractionSystem;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class ScreenLoadButton : MonoBehaviour
{
    // True while no load is under way, so a press starts one only then.
    private bool isLoadingComplete = true;

    [SerializeField] private int sceneToLoadIndex = 0;

    [SerializeField] private HoverButton sceneLoadButton;

    private void Start()
    {
        // Zero or a negative value means the next scene in build order, e.g. an active scene at
        // build index 2 loads 3.
        if (!(sceneToLoadIndex > 0))
            sceneToLoadIndex = SceneManager.GetActiveScene().buildIndex + 1;

        sceneLoadButton.onButtonDown.AddListener(OnButtonDown);
    }

    private void OnButtonDown(Hand hand)
    {
        if (Debug.isDebugBuild)
        {
            Debug.Log("Button was pressed.");
        }

        if (isLoadingComplete)
            StartCoroutine(LoadNewScene(sceneToLoadIndex));
    }

    private IEnumerator LoadNewScene(int scenetoload)
    {
        isLoadingComplete = false;
        Application.backgroundLoadingPriority = ThreadPriority.High;
        AsyncOperation LoadStatusTracker = SceneManager.LoadSceneAsync(scenetoload, LoadSceneMode.Additive);

        // Unity holds progress at 0.9 while activation is off, so the loop below waits for that
        // mark before letting the scene activate.
        LoadStatusTracker.allowSceneActivation = false;

        // First wait until the game is somewhat loaded
        do
        {
            yield return null;
        }
        while (LoadStatusTracker.progress < 0.9f);

        LoadStatusTracker.allowSceneActivation = true;
        yield return null;

        do
        {
            yield return null;
        }
        while (!LoadStatusTracker.isDone);

        // Clearing the flag lets the next press start another load; one frame later the button's
        // Image is made fully transparent.
        isLoadingComplete = true;
        yield return null;
        GetComponent<Image>().color = new Color(0.0f, 0.0f, 0.0f, 0.0f);
    }
}
