/*
 * Fills fry boxes that are dragged through a pile of fries. Three index-aligned lists hold, per
 * tracked box, the object, its last seen position and the drag distance built up so far. Entries
 * are added on enter, or on stay if missing, updated every physics step in OnTriggerStay, and
 * removed on exit or after a successful fill. When the built-up distance reaches a quarter of the
 * pile's world X scale, the box is filled from the hopper's current fries and the number used is
 * removed from the hopper.
 */
using System.Collections.Generic;
using UnityEngine;

public class FryPile : MonoBehaviour
{
    [SerializeField]
    private FryHopper myHopperReference;

    /// <summary>
    /// All three lists must keep the same length and order, so every Add and RemoveAt below touches
    /// each one at the same index.
    /// </summary>
    private List<GameObject> currentDraggingObjects;
    private List<Vector3> currentDraggingPositions;
    private List<float> currentDraggingDistances;

    private float fillDragDistance;

    private void Awake()
    {
        currentDraggingObjects = new List<GameObject>();
        currentDraggingDistances = new List<float>();
        currentDraggingPositions = new List<Vector3>();

        // For example, a world X scale of 2 gives 0.5 units. It is computed once here, so
        // rescaling the pile later has no effect.
        fillDragDistance = transform.lossyScale.x * 0.25f;
    }

    private void OnEnable()
    {
    }

    private void OnTriggerEnter(Collider other)
    {
        if(other.CompareTag("FryBox"))
        {
            // The duplicate check keeps one entry per box even when several of its colliders
            // enter.
            bool isDuplicate = false;
            var fryBoxObject = other.gameObject;
            if(fryBoxObject)
            {
                foreach (var droppedObject in currentDraggingObjects)
                {
                    if (droppedObject == fryBoxObject)
                    {
                        isDuplicate = true;
                        break;
                    }
                }
                if(!isDuplicate)
                {
                    currentDraggingObjects.Add(fryBoxObject);
                    currentDraggingDistances.Add(0);
                    currentDraggingPositions.Add(fryBoxObject.transform.position);
                }
            }
        }
    }
    private void OnTriggerStay(Collider other)
    {
        if (other.CompareTag("FryBox"))
        {
            var fryBoxObject = other.gameObject;
            if (fryBoxObject)
            {
                var fryScript = fryBoxObject.GetComponent<FryBox>();
                // Objects without FryBox, and boxes already filled, are skipped; any entry they
                // have stays until they exit.
                if(!fryScript || fryScript.IsFilled())
                {
                    return;
                }

                bool isDuplicate = false;
                var droppedObjectCount = currentDraggingObjects.Count;
                int j = 0;
                // The loop leaves j at the matching index, which the update and removal below
                // reuse.
                for(; j < droppedObjectCount; ++j)
                {
                    if (currentDraggingObjects[j] == fryBoxObject)
                    {
                        isDuplicate = true;
                        break;
                    }
                }
                if (isDuplicate)
                {
                    // Each step adds the distance moved since the last step, so only a box dragged
                    // through the pile fills.
                    var distance = (currentDraggingPositions[j] - fryBoxObject.transform.position).magnitude;
                    currentDraggingPositions[j] = fryBoxObject.transform.position;
                    currentDraggingDistances[j] += distance;

                    // With a threshold of 0.5, steps of 0.2, 0.2 and 0.15 add up to 0.55 and
                    // trigger a fill on the third step.
                    if (currentDraggingDistances[j] >= fillDragDistance)
                    {
                        uint consumedCount = fryScript.FillBox(myHopperReference.GetCurrentFries());
                        // If nothing was used, the entry stays above the threshold and the fill is
                        // tried again on the next step.
                        if (consumedCount != 0)
                        {
                            myHopperReference.RemoveFries(consumedCount);

                            // Dropping the entry means an unfilled box that is still inside is
                            // re-added below with a distance of zero.
                            currentDraggingObjects.RemoveAt(j);
                            currentDraggingDistances.RemoveAt(j);
                            currentDraggingPositions.RemoveAt(j);
                        }
                    }
                }
                else
                {
                    // Restarts tracking for a box whose entry was removed after a fill, with zero
                    // distance from its current position.
                    currentDraggingObjects.Add(fryBoxObject);
                    currentDraggingDistances.Add(0);
                    currentDraggingPositions.Add(fryBoxObject.transform.position);
                }
            }
        }
    }
    private void OnTriggerExit(Collider other)
    {
        if (other.CompareTag("FryBox"))
        {
            var fryBoxObject = other.gameObject;
            if (fryBoxObject)
            {
                bool hasFryBox = false;

                var droppedObjectCount = currentDraggingObjects.Count;
                int j = 0;
                for (; j < droppedObjectCount; ++j)
                {
                    if (currentDraggingObjects[j] == fryBoxObject)
                    {
                        hasFryBox = true;
                        break;
                    }
                }
                // Boxes that were never tracked leave the lists unchanged.
                if (hasFryBox)
                {
                    currentDraggingObjects.RemoveAt(j);
                    currentDraggingDistances.RemoveAt(j);
                    currentDraggingPositions.RemoveAt(j);
                }
            }
        }
    }
}
