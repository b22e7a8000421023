using UnityEngine;

// attach to a customer to adjust them slightly
public class EnvironmentCustomerAdjustments : MonoBehaviour
{
    // Start is called before the first frame update
    void Start()
    {
        // random scale each, ranges from 2.95 to 3.05 for scale.
        float newscale = Random.Range(2.95f, 3.05f);

        // random speed so animation is similar but offset and deviates a little.
        float newspeed = Random.Range(0.25f, 0.65f);

        // update the scale in all directions as Game Models are 3D objects and scale to any location
        transform.localScale = new Vector3(newscale, newscale, newscale);

        // We can either go right to the source of the animation (not wise) or use object that has it
        Animator myanimation = GetComponent<Animator>();
        // Start varies each customer's scale (2.95 to 3.05) and animation speed, then turns itself
        // off so it runs only once.
        if (myanimation)
        {
            myanimation.speed = newspeed;
        }

        // At this point, we're done!
        enabled = false;
    }
}
