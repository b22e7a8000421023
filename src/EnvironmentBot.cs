using UnityEngine;

// attached to the bot
public class EnvironmentBot : MonoBehaviour
{
    /// <summary>
    /// Tray objects, all hidden in OnEnable; StartPlay may show some of them again.
    /// </summary>
    [SerializeField]
    private System.Collections.Generic.List<GameObject> trayStack = null;

    /// <summary>
    /// Fetched in OnEnable, so StartPlay does nothing before the bot has been enabled.
    /// </summary>
    private Animator myDirector = null; // the animator that plays the bot's actions

    /// <summary>
    /// Set by StartPlay; it decides whether SelfDestruct destroys the object or only hides it.
    /// </summary>
    private bool canBeDestroyed = true;

    // reset the trays whenever the bot is switched on
    void OnEnable()
    {
        // make sure we're off
        foreach (GameObject trayobject in trayStack)
        {
            trayobject.SetActive(false);
        }

        myDirector = GetComponent<Animator>();
    }

    // Start the bot
    public void StartPlay(bool enabledestroy)
    {
        // do they have an empty tray or are they carrying mugs?
        int roll = Random.Range(0, 101);

        // we're either going to be killed off or not
        canBeDestroyed = enabledestroy;

        // great! pick out the reaction and action based off percentage
        if (myDirector)
        {
            // job got done, time to leave or hang out
            // typically this is a low percentage job, like 5-10% of the time.
            if (roll > 90)
            {
                // roll again to pick what happens next
                roll = Random.Range(0, 101);

                // spawned in with a tray and wants to go home
                if (roll > 50)
                {
                    // Roughly a 10% chance times 50% gives a leaving action, 10 or 20, which skips
                    // the tray setup.
                    myDirector.SetInteger("Action", Random.Range(0, 101) % 2f == 0f ? 10 : 20);
                    return;
                }
            }

            // they're just wandering the street aimlessly, favoring the wandering around
            if (roll > 50)
            {
                // Random.Range(0, 101) is 0 to 100, so the even/odd split favours action 3 by 51
                // to 50.
                myDirector.SetInteger("Action", Random.Range(0, 101) % 2f == 0f ? 3 : 4);

                // turn on the trays randomly, think of them as random stacks of boxes
                int lastpos = Random.Range(3, trayStack.Count);

                for (int i = 0; i < trayStack.Count; i++)
                {
                    // turn these objects on or off based off this selection
                    trayStack[i].SetActive(i < lastpos);
                }
            }
            // they just came into the coffee shop, maybe there's a reason they're here...and maybe not!
            else
            {
                // A second roll of 50 or below ends up here as well.
                myDirector.SetInteger("Action", Random.Range(0, 101) % 2f == 0f ? 1 : 2);
            }
        }
    }

    // prep the game object to delete itself
    public void SelfDestruct()
    {
        // destroy immediatly after the animation is complete, depending on abilities.
        if (canBeDestroyed)
        {
            // The short delay lets the calling animation event finish before the object is
            // removed.
            Destroy(gameObject, 0.125f);
        }
        else
        {
            // Only hidden, so the controller can re-enable this pooled bot from its queue.
            gameObject.SetActive(false);
        }
    }
}
