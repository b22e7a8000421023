/*
 * Holds one drink cup under a fountain and links the fountain, the cup and a handle. Trigger
 * callbacks take up a cup whose DrinkType size is not NONE. While nobody holds it, they snap it to
 * the attach point and subscribe AutoStopFilling to the cup's FillAlert. When that cup leaves the
 * trigger, the machine drops it and stops the pour. ChangeFlavor starts or stops pouring through
 * the DrinkFountain, and a stop made mid-pour hooks ResetButtons onto the fountain's
 * PourEndUpdate, which removes itself when it fires. presentCup and presentCupSize are the state
 * the trigger callbacks set and clear and ChangeFlavor reads.
 */
using UnityEngine;

public class DrinkMachine : MonoBehaviour
{
    #region Serialized Members
    [Header("FOUNTAIN SETTINGS")]
    [SerializeField] private DrinkFountain myFountainReference = null;
    #endregion

    #region Private Members
    /// <summary>
    /// Point the cup is moved to; without it a cup can still be tracked but is never snapped or
    /// subscribed to.
    /// </summary>
    [SerializeField] private Transform cupAttachPoint = null;
    /// <summary>
    /// The tracked cup, or null when none; it is set only for a cup whose DrinkType size is not
    /// NONE, and cleared when that same object leaves the trigger.
    /// </summary>
    private GameObject presentCup = null;
    /// <summary>
    /// Size read from the last DrinkType taken up and reset to NONE on exit; ChangeFlavor uses it
    /// to choose the StartPour argument.
    /// </summary>
    private DrinkSize presentCupSize = DrinkSize.NONE;
    /// <summary>
    /// Handle whose RotationEnd is called whenever filling is stopped automatically.
    /// </summary>
    [SerializeField] private Tilt myHandle = null;
    #endregion

    #region Private Collider Methods
    private void OnTriggerEnter(Collider other)
    {
        // Only one cup is tracked at a time, so a second cup entering while one is tracked is
        // ignored here.
        if (!presentCup)
        {
            GameObject tempOtherReference = other.gameObject;
            if (tempOtherReference)
            {
                //Check if other has drink type
                DrinkType tempcupscript = tempOtherReference.GetComponent<DrinkType>();
                if (tempcupscript)
                {
                    presentCupSize = tempcupscript.GetDrinkSize();
                    // A cup reporting size NONE leaves presentCup null, so a later trigger event
                    // can still claim the slot.
                    presentCup = (presentCupSize != DrinkSize.NONE) ? tempOtherReference : null;
                    //Check if cup script
                    DrinkCup cupscript = tempOtherReference.GetComponent<DrinkCup>();
                    if (cupscript)
                    {
                        //Check if not held
                        if (!cupscript.isHeld)
                        {
                            if (cupAttachPoint)
                            {
                                // Snap the cup upright onto the attach point and zero its motion
                                // so it rests still under the fountain.
                                tempOtherReference.transform.position = cupAttachPoint.transform.position;
                                tempOtherReference.transform.rotation = Quaternion.identity;

                                Rigidbody cupbody = tempOtherReference.GetComponent<Rigidbody>();
                                if (cupbody)
                                {
                                    cupbody.velocity = Vector3.zero;
                                    cupbody.angularVelocity = Vector3.zero;
                                }

                                // With this subscription the cup's fill alert stops the pour and
                                // releases the handle.
                                AddCupEventListeners(cupscript);
                            }
                        }
                    }
                }
            }
        }
    }

    /// <summary>
    /// Runs every physics step while a collider overlaps. It keeps the tracked cup pinned upright
    /// at the attach point as long as nobody holds it. It also claims a cup that was already inside
    /// when the slot emptied, since OnTriggerEnter does not fire again for that cup.
    /// </summary>
    private void OnTriggerStay(Collider other)
    {
        GameObject tempOtherReference = other.gameObject;
        if (tempOtherReference)
        {
            if (presentCup == other.gameObject)
            {
                DrinkCup cupscript = presentCup.GetComponent<DrinkCup>();
                if (cupscript)
                {
                    if (!cupscript.isHeld)
                    {
                        if (cupAttachPoint)
                        {
                            presentCup.transform.position = cupAttachPoint.transform.position;
                            presentCup.transform.rotation = Quaternion.identity;

                            Rigidbody cupbody = presentCup.GetComponent<Rigidbody>();
                            if (cupbody)
                            {
                                cupbody.velocity = Vector3.zero;
                                cupbody.angularVelocity = Vector3.zero;
                            }

                            // Re-subscribing every step is harmless because AddCupEventListeners
                            // removes the handler before adding it, so the cup keeps one
                            // subscription.
                            AddCupEventListeners(cupscript);
                        }
                    }
                }
            }
            // As on entering, another cup is taken up only while none is tracked.
            else if (!presentCup)
            {
                //Check if other has drink type
                DrinkType tempcupscript = tempOtherReference.GetComponent<DrinkType>();
                if (tempcupscript)
                {
                    presentCupSize = tempcupscript.GetDrinkSize();
                    presentCup = (presentCupSize != DrinkSize.NONE) ? tempOtherReference : null;
                    //Check if cup script
                    DrinkCup cupscript = tempOtherReference.GetComponent<DrinkCup>();
                    if (cupscript)
                    {
                        //Check if not held
                        if (!cupscript.isHeld)
                        {
                            if (cupAttachPoint)
                            {
                                tempOtherReference.transform.position = cupAttachPoint.transform.position;
                                tempOtherReference.transform.rotation = Quaternion.identity;

                                Rigidbody cupbody = tempOtherReference.GetComponent<Rigidbody>();
                                if (cupbody)
                                {
                                    cupbody.velocity = Vector3.zero;
                                    cupbody.angularVelocity = Vector3.zero;
                                }

                                AddCupEventListeners(cupscript);
                            }
                        }
                    }
                }
            }
        }
    }

    /// <summary>
    /// Acts only when the tracked cup itself leaves; any other collider leaving is ignored.
    /// </summary>
    private void OnTriggerExit(Collider other)
    {
        if (presentCup)
        {
            if (presentCup == other.gameObject)
            {
                DrinkCup cupscript = presentCup.GetComponent<DrinkCup>();
                if (cupscript)
                {
                    // Unsubscribe before dropping the reference so a cup moved elsewhere no longer
                    // stops this machine's pour.
                    cupscript.FillAlert -= new DrinkCup._FillAlert(AutoStopFilling);
                }

                presentCup = null;
                presentCupSize = DrinkSize.NONE;
                // Pulling the cup away mid-pour stops the fountain and ends the handle rotation.
                AutoStopFilling();
            }
        }
    }
    #endregion

    #region Private Methods
    /// <summary>
    /// Removing before adding keeps exactly one AutoStopFilling subscription however often this
    /// runs; removing a handler that is not attached has no effect.
    /// </summary>
    private void AddCupEventListeners(DrinkCup tempcupscript)
    {
        tempcupscript.FillAlert -= new DrinkCup._FillAlert(AutoStopFilling);
        tempcupscript.FillAlert += new DrinkCup._FillAlert(AutoStopFilling);
    }
    #endregion

    #region Public Methods
    /// <summary>
    /// COLA, ORANGE and GRAPE switch the fountain's drink and start pouring. They pass 0 when a
    /// SMALL, MEDIUM or LARGE size is stored and 0.5 when presentCupSize is NONE. NONE or any other
    /// value only stops a pour that is running.
    /// </summary>
    public void ChangeFlavor(DrinkSelection newselection)
    {
        if (myFountainReference)
        {
            switch (newselection)
            {
                case DrinkSelection.COLA:
                case DrinkSelection.ORANGE:
                case DrinkSelection.GRAPE:
                    myFountainReference.ChangeDrink(newselection);
                    switch (presentCupSize)
                    {
                        case DrinkSize.SMALL:
                            myFountainReference.StartPour(0f);
                            break;
                        case DrinkSize.MEDIUM:
                            myFountainReference.StartPour(0f);
                            break;
                        case DrinkSize.LARGE:
                            myFountainReference.StartPour(0f);
                            break;
                        case DrinkSize.NONE:
                        default:
                            myFountainReference.StartPour(0.5f);
                            break;
                    }
                    break;

                case DrinkSelection.NONE:
                default:
                    if (myFountainReference.IsPouring())
                    {
                        // ResetButtons is attached to the end of the pour with remove-then-add, so
                        // repeated stop requests leave a single subscription.
                        myFountainReference.PourEndUpdate -= new DrinkFountain._ParticleEnd(ResetButtons);
                        myFountainReference.PourEndUpdate += new DrinkFountain._ParticleEnd(ResetButtons);
                        myFountainReference.StopPour();
                    }
                    break;
            }
        }
    }

    /// <summary>
    /// Casts the int straight to DrinkSelection; an int matching none of the named flavors reaches
    /// the default branch and only stops pouring.
    /// </summary>
    public void ChangeFlavor(int newselection)
    {
        ChangeFlavor((DrinkSelection)newselection);
    }

    /// <summary>
    /// One-shot handler: all it does is remove itself from PourEndUpdate, so it runs once per stop
    /// request.
    /// </summary>
    public void ResetButtons()
    {
        if(myFountainReference)
        {
            myFountainReference.PourEndUpdate -= new DrinkFountain._ParticleEnd(ResetButtons);
        }
    }

    /// <summary>
    /// Also called directly from OnTriggerExit; each step is skipped when its reference is unset.
    /// </summary>
    public void AutoStopFilling()
    {
        if (myFountainReference)
        {
            myFountainReference.StopPour();
        }
        if (myHandle)
        {
            myHandle.RotationEnd();
        }
    }

    /// <summary>
    /// Returns null when no cup is tracked.
    /// </summary>
    public GameObject GetDrinkCupReference()
    {
        return presentCup;
    }
    #endregion
}
