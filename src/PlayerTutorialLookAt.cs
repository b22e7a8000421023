using System.Collections.Generic; //#used
using UnityEngine;
using UnityEngine.SceneManagement; //#usedtempinactive

/// <summary>
/// On the main menu only, the head's forward ray keeps the tutorial point being looked at active
/// and deactivates the previous one.
/// </summary>
public class PlayerTutorialLookAt : MonoBehaviour
{
    // -- VARIABLES -- //

    //variable to contain game manager reference for scene/level check
    private GameManager gameManagerReference = null;
    //variable to hold tutorial poi reference so it can be deactiveated 
    private GameObject lookAtTutorialReference = null;


    // -- FUNCTIONS -- //

    // Update is called once per frame
    void Update()
    {
        //check to see if game manager is set up yet
        if (gameManagerReference)
        {
            //check for main menu status
            if (gameManagerReference.GetCurrentLevel() == BuildSceneIndex.MAIN_MENU)
            {
                //make a ray to see objects in front
                Ray raydirection = new Ray(transform.position, transform.forward);
                RaycastHit[] raylist;
                int layermask = 0;
                // Only layer 12 is hit, within 10 units, and triggers are ignored.
                layermask = 1 << 12; //number matches layer
                raylist = Physics.RaycastAll(raydirection, 10.0f, layermask, QueryTriggerInteraction.Ignore);

                //check to see any hits
                if (raylist.Length > 0)
                {
                    //determine which target the user most wants to look at
                    float aimdistance = float.MaxValue;
                    int bestguess = -1;
                    for (int i = 0; i < raylist.Length; i++)
                    {
                        // Picks the hit nearest along the view direction, the one not hidden
                        // behind another.
                        float tempcheck = Vector3.Dot(transform.forward, raylist[i].point - transform.position);
                        if (tempcheck < aimdistance)
                        {
                            aimdistance = tempcheck;
                            bestguess = i;
                        }
                    }

                    //used best guess to set up what player sees as the POI
                    RaycastHit lookatraycheck = raylist[bestguess];


                    //same tutorial poi check
                    if (lookAtTutorialReference == lookatraycheck.transform.gameObject)
                    {
                        //increment time
                        if (lookAtTutorialReference)
                        {
                            TutorialPoint poi = lookAtTutorialReference.GetComponent<TutorialPoint>();
                            if (poi)
                            {
                                // Activate is called every frame while the gaze stays on the same
                                // point.
                                poi.Activate(this.gameObject);
                            }
                        }
                    }
                    else //changed, reset previous and set new to update
                    {
                        if (lookAtTutorialReference)
                        {
                            TutorialPoint oldpoi = lookAtTutorialReference.GetComponent<TutorialPoint>();
                            if (oldpoi)
                            {
                                oldpoi.Deactivate();
                            }
                            lookAtTutorialReference = null;
                        }

                        lookAtTutorialReference = lookatraycheck.transform.gameObject;
                        //increment new poi
                        if (lookAtTutorialReference)
                        {
                            TutorialPoint newpoi = lookAtTutorialReference.GetComponent<TutorialPoint>();
                            if (newpoi)
                            {
                                newpoi.Activate(this.gameObject);
                            }
                        }
                    }

                }
                else //not found
                {
                    if (lookAtTutorialReference) //if previous one
                    {
                        TutorialPoint poilast = lookAtTutorialReference.GetComponent<TutorialPoint>();
                        if (poilast)
                        {
                            poilast.Deactivate();
                        }
                        lookAtTutorialReference = null;
                    }
                }
            }
        }
        else //attemp to find game manager
        {
            gameManagerReference = Operator.GetGameManager();
        }
    }



    // -- END OF CLASS -- //
}
