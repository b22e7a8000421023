/*
 * Moves the level select, options and credits panels between three depths chosen by a
 * LinearMapping value, so a slider rotates which panel sits at position1. Every frame it picks z
 * targets by band, keeps all panels on levelSelect's current x and y, and moves each panel onto
 * its target.
 */
using Valve.VR.InteractionSystem;
using UnityEngine;

public class SwitchMenu : MonoBehaviour
{
    private LinearMapping myLinearMapping;

    [SerializeField] private GameObject levelSelect;
    [SerializeField] private GameObject options;
    [SerializeField] private GameObject credits;

    [SerializeField] private float position1;
    [SerializeField] private float position2;
    [SerializeField] private float position3;

    private Vector3 levelSelectPosition;
    private Vector3 optionsPosition;
    private Vector3 creditsPosition;

    private void Awake()
    {
        myLinearMapping = GetComponent<LinearMapping>();
    }

    private void Update()
    {
        // Values in the gaps between bands, above 0.3 and below 0.4 or above 0.7 and below 0.8,
        // change no target, so the panels keep their last placement.
        if(myLinearMapping.value <= .3f)
        {
            levelSelectPosition = new Vector3(levelSelect.transform.position.x, levelSelect.transform.position.y, position1);
            optionsPosition = new Vector3(levelSelect.transform.position.x, levelSelect.transform.position.y, position2);
            creditsPosition = new Vector3(levelSelect.transform.position.x, levelSelect.transform.position.y, position3);
        }
        else if (myLinearMapping.value >= .4f && myLinearMapping.value <= .7f)
        {
            // Example: a value of 0.5 puts levelSelect at position3, options at position1 and
            // credits at position2.
            levelSelectPosition = new Vector3(levelSelect.transform.position.x, levelSelect.transform.position.y, position3);
            optionsPosition = new Vector3(levelSelect.transform.position.x, levelSelect.transform.position.y, position1);
            creditsPosition = new Vector3(levelSelect.transform.position.x, levelSelect.transform.position.y, position2);
        }
        else if (myLinearMapping.value >= .8f)
        {
            levelSelectPosition = new Vector3(levelSelect.transform.position.x, levelSelect.transform.position.y, position2);
            optionsPosition = new Vector3(levelSelect.transform.position.x, levelSelect.transform.position.y, position3);
            creditsPosition = new Vector3(levelSelect.transform.position.x, levelSelect.transform.position.y, position1);
        }

        // Translating by the difference in world space puts each panel exactly on its target.
        levelSelect.transform.Translate(levelSelectPosition - levelSelect.transform.position, Space.World);
        options.transform.Translate(optionsPosition - options.transform.position, Space.World);
        credits.transform.Translate(creditsPosition - credits.transform.position, Space.World);
    }
}
