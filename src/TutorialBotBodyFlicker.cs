/*
 * Makes the tutorial bot's mesh blink at random by briefly putting a highlight material in both
 * renderer slots, once StartFlicker has enabled flickering. Update runs a countdown: when
 * flickerTimer drops below zero, a random roll either starts a short blink or waits 1.1 seconds
 * more, and after a blink the body and accessory materials go back and the timer restarts at 1
 * second. AdjustMeshTransparency changes the alpha of whatever materials the renderer holds at
 * that moment.
 */
using UnityEngine;
using UnityEngine.UI;

public class TutorialBotBodyFlicker : MonoBehaviour
{
    void Start()
    {
        myBody = GetComponent<MeshRenderer>();

        flickerTimer = 1.0f;
    }

    void Update()
    {
        if (canFlicker)
        {
            if (isFlickering)
            {
                if (unFlickerDelay < 0f)
                {
                    flickerTimer = 1f;
                    isFlickering = false;

                    if (myBody)
                    {
                        if (bodyMaterial)
                        {
                            if (accessoryMaterial)
                            {
                                // Materials are only restored when the renderer, body and accessory
                                // materials are all assigned; otherwise the highlight stays.
                                myBody.materials = new Material[] {bodyMaterial,accessoryMaterial};
                            }
                        }
                    }
                }
                else
                {
                    unFlickerDelay -= Time.deltaTime;
                }
            }
            else
            {
                if (flickerTimer < 0f)
                {
                    float newRandom = Random.Range(0f, 1f);

                    // flickerRandomRate is the chance a roll does not blink: at 0.8, about one
                    // roll in five blinks.
                    if (newRandom > flickerRandomRate)
                    {
                        isFlickering = true;

                        // The blink ends on the first frame after this falls below zero, so it
                        // lasts at least 0.0625 seconds.
                        unFlickerDelay = 0.0625f;

                        if (highlightMaterial)
                        {
                            if (myBody)
                            {
                                // Both slots are replaced, and every restore path writes the same
                                // two slots back, so the renderer is expected to use two
                                // materials.
                                myBody.materials = new Material[] {highlightMaterial,highlightMaterial};
                            }
                        }
                    }
                    else
                    {
                        flickerTimer = 1.1f;
                    }
                }
                else
                {
                    flickerTimer -= Time.deltaTime;
                }
            }
        }
        else
        {
            // While disabled, state is reset and a blink cut short gets the normal materials back.
            bool wasFlickering = isFlickering;
            flickerTimer = 1f;
            isFlickering = false;
            unFlickerDelay = 0f;

            if (wasFlickering && myBody)
            {
                if (bodyMaterial)
                {
                    if (accessoryMaterial)
                    {
                        myBody.materials = new Material[] { bodyMaterial, accessoryMaterial };
                    }
                }
            }
        }
    }


    public void StartFlicker()
    {
        canFlicker = true;
    }

    public void StopFlicker()
    {
        canFlicker = false;
    }

    public void AdjustMeshTransparency(float newlevel)
    {
        if (myBody)
        {
            if (bodyMaterial)
            {
                if (accessoryMaterial)
                {
                    // During a blink these are the highlight materials, so the fade lands on them
                    // and the stored body and accessory materials keep their old alpha.
                    Material[] mats = myBody.materials;

                    Color newcolor;

                    newcolor = mats[0].GetColor("_Color");
                    // Only alpha changes: a newlevel of 0.5 keeps the red, green and blue values
                    // and sets alpha to 0.5.
                    newcolor = new Color(newcolor.r, newcolor.g, newcolor.b, newlevel);
                    mats[0].SetColor("_Color", newcolor);

                    newcolor = mats[1].GetColor("_Color");
                    newcolor = new Color(newcolor.r, newcolor.g, newcolor.b, newlevel);
                    mats[1].SetColor("_Color", newcolor);


                    myBody.materials = mats;

                    // Outside a blink these faded copies are the normal materials a blink restores.
                    if (!isFlickering)
                    {
                        bodyMaterial = mats[0];
                        accessoryMaterial = mats[1];
                    }
                }
            }
        }
    }

    [SerializeField] private Material bodyMaterial = null;
    [SerializeField] private Material accessoryMaterial = null;
    [SerializeField] private Material highlightMaterial = null;

    private MeshRenderer myBody = null;
    [SerializeField] [Range(0.01f, 0.99f)] private float flickerRandomRate = 0f;
    private float flickerTimer = 0f;

    private bool isFlickering = false;
    private float unFlickerDelay = 0f;
    /// <summary>
    /// False until StartFlicker is called, so a freshly started bot does not blink.
    /// </summary>
    private bool canFlicker = false;
}
