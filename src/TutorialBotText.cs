/*
 * Types a cycling list of text pages into a TextMeshPro box one character at a time, holds each
 * finished page for readingDelay seconds, then clears it and types the next, wrapping to the
 * first. Three flags drive Update: startReadingLoop is a one-shot request that clears the box and
 * shows it with its outline, startTextLoop means typing is running, and pauseReadingLoop freezes
 * both Update and LateUpdate where they are. While typing, LateUpdate turns the bot toward the
 * player; otherwise it restores the rotation saved in Awake. TutorialPoint starts, pauses and
 * stops the loop, and the hover buttons skip pages.
 */
using UnityEngine;
using TMPro;
using System.Collections.Generic;
using UnityEngine.UI;

public class TutorialBotText : MonoBehaviour
{

    [SerializeField] [TextArea] private List<string> myTextFields = new List<string>();
    [SerializeField][Range(0.1f,50f)] private float readingDelay = 10f;
    [SerializeField] [Range(0.001f, 10f)] private float letterSpeed = 0.75f;

    /// <summary>
    /// Counts down while a finished page is shown; the next page starts once it goes below zero.
    /// </summary>
    private float currentReadingDelay = 0f;
    /// <summary>
    /// Counts down to the next character; it is reset to letterSpeed after each one, or 2.25 times
    /// that after punctuation.
    /// </summary>
    private float nextLetterDelay = 0f;
    private int currentLetterIndex = 0;
    private int currentTextIndex = 0;


    private bool isAtEndOfTextField = false;

    private bool startReadingLoop = false;

    private bool startTextLoop = false;

    private bool pauseReadingLoop = false;

    private GameObject playerReference = null;

    [SerializeField] private TextMeshProUGUI myTextBox = null;

    [SerializeField] private UnityEngine.UI.Image myTextOutline = null;

    private Quaternion originalRotation = Quaternion.identity;

    private TutorialBotBodyFlicker myFlickerController = null;


    [SerializeField] private GameObject nextButton = null;
    [SerializeField] private GameObject previousButton = null;

    private void Awake()
    {
        // Saved in Awake, before any LateUpdate can turn the bot, so it holds the rotation from
        // the scene.
        originalRotation = transform.rotation;
    }

    void Start()
    {
        if (myTextBox)
        {
            myTextBox.SetText("");
        }
        if (myTextOutline)
        {
            myTextOutline.enabled = false;
        }


        myFlickerController = GetComponent<TutorialBotBodyFlicker>();


        if (nextButton)
        {
            nextButton.SetActive(false);
        }
        if (previousButton)
        {
            previousButton.SetActive(false);
        }
    }


    void Update()
    {
        if (pauseReadingLoop)
        {
            //do nothing
        }
        else
        {
            if (startReadingLoop) //set this true to start automatically showing text in the field
            {
                startTextLoop = true;
                startReadingLoop = false;
                // The first character appears about letterSpeed seconds after the loop starts.
                nextLetterDelay = letterSpeed;

                if (myTextBox)
                {
                    myTextBox.text = "";
                    myTextBox.enabled = true;
                }
                if (myTextOutline)
                {
                    myTextOutline.enabled = true;
                }

            }
            else
            {
                if (startTextLoop)
                {
                    if (isAtEndOfTextField)
                    {
                        if (currentReadingDelay < 0f)
                        {
                            isAtEndOfTextField = false;
                            currentTextIndex++;
                            // After the last page the index wraps to 0, so the pages repeat for as
                            // long as the loop runs.
                            if (currentTextIndex >= myTextFields.Count)
                            {
                                currentTextIndex = 0;
                            }

                            currentLetterIndex = 0;

                            if (myTextBox)
                            {
                                myTextBox.text = "";
                            }

                            nextLetterDelay = letterSpeed;

                        }
                        else
                        {
                            currentReadingDelay -= Time.deltaTime;
                        }
                    }
                    else
                    {
                        if (nextLetterDelay < 0f)
                        {
                            if (myTextBox)
                            {
                                if (myTextFields.Count > currentTextIndex) //if currenttextindex is valid
                                {
                                    if (myTextFields[currentTextIndex].Length > currentLetterIndex) //if currentlerterindex is valid
                                    {
                                        myTextBox.text += myTextFields[currentTextIndex][currentLetterIndex];
                                    }
                                }
                            }

                            currentLetterIndex++;
                            // Once the last character is typed the hold starts at once; with
                            // readingDelay 10 the full page stays for about 10 seconds.
                            if (currentLetterIndex >= myTextFields[currentTextIndex].Length)
                            {
                                isAtEndOfTextField = true;
                                currentReadingDelay = readingDelay;
                            }
                            else
                            {
                                nextLetterDelay = letterSpeed;

                                // currentLetterIndex was already advanced, so index minus one is
                                // the character just typed; after a period with letterSpeed 0.75
                                // the next one waits about 1.69 seconds.
                                if (char.IsPunctuation(myTextFields[currentTextIndex][currentLetterIndex-1]))
                                {
                                    nextLetterDelay *= 2.25f;
                                }
                            }
                        }
                        else
                        {
                            nextLetterDelay -= Time.deltaTime;
                        }
                    }


        
                }
                else
                {
                    //do nothing
                }
            }

        }
    }
    private void LateUpdate()
    {
        if (pauseReadingLoop)
        {
            //do nothing
        }
        else
        {
            if (startTextLoop)
            {
                if (playerReference)
                {
                    transform.LookAt(playerReference.transform.position);
                    // The 90 degree turn about local y is applied after LookAt every frame, so the
                    // final facing is always a quarter turn off the direction to the player.
                    transform.Rotate(0f, 90f, 0f);
                }
            }
            else
            {
                // Outside typing the bot snaps back each frame; while paused neither branch runs,
                // so it keeps its last facing.
                transform.rotation = originalRotation;
            }
        }

    }

    public void StartReadingLoop(GameObject newplayer = null)
    {

        if (pauseReadingLoop) //were already in the text loop, jsut unpause
        {
            pauseReadingLoop = false;
        }
        else
        {
            // Does nothing while typing runs or a start is pending, so repeated calls keep the
            // current page and player.
            if (!startTextLoop)
            {
                if (!startReadingLoop)
                {
                    startReadingLoop = true;
                    if (newplayer)
                    {
                        // A null argument keeps any earlier player; with no player set the bot
                        // does not turn.
                        playerReference = newplayer;
                    }

                    if (nextButton)
                    {
                        nextButton.SetActive(true);
                    }
                    if (previousButton)
                    {
                        previousButton.SetActive(true);
                    }

                }
            }
        }
    }

    public void StopReadingLoop()
    {
        // Acts only once typing has begun; if a start is still pending, nothing is reset and the
        // next Update begins typing.
        if (startTextLoop)
        {
            startReadingLoop = false;
            startTextLoop = false;
            pauseReadingLoop = false;
            if (myTextBox)
            {
                myTextBox.text = "";
                myTextBox.enabled = false;
            }
            if (myTextOutline)
            {
                myTextOutline.enabled = false;
            }


            playerReference = null;




            currentLetterIndex = 0;
            currentTextIndex = 0;

            isAtEndOfTextField = false;
            nextLetterDelay = 0f;
            currentReadingDelay = 0f;


            if (nextButton)
            {
                nextButton.SetActive(false);
            }
            if (previousButton)
            {
                previousButton.SetActive(false);
            }
        }
    }

    public void PauseReadingLoop()
    {
        // Freezes typing, countdowns and turning in place; StartReadingLoop clears it and
        // continues on the same page and letter.
        pauseReadingLoop = true;
    }


    public void SkipTextPageForward()
    {
        // The restart request makes the next unpaused Update clear the box and type the new page
        // from its first character, and it starts typing even if the loop was not running.
        startReadingLoop = true;
        currentLetterIndex = 0;

        currentTextIndex++;
        if (currentTextIndex >= myTextFields.Count)
        {
            currentTextIndex = 0;
        }


        isAtEndOfTextField = false;
        nextLetterDelay = 0f;
        currentReadingDelay = 0f;
    }

    public void SkipTextPageBackward()
    {
        startReadingLoop = true;
        currentLetterIndex = 0;

        currentTextIndex--;
        if (currentTextIndex < 0)
        {
            // Going back from the first page wraps to the last.
            currentTextIndex = myTextFields.Count - 1;
        }


        isAtEndOfTextField = false;
        nextLetterDelay = 0f;
        currentReadingDelay = 0f;
    }
}
