/*
 * Registers itself with Operator as the scene's credit controller while enabled, and starts or
 * stops the credits by setting the Animator's Play bool. On disable or destroy it clears the
 * registration only if Operator still holds this instance, so a controller registered since then
 * is left in place.
 */
using UnityEngine;


public class CreditsRoll : MonoBehaviour
{
    private Animator myDirector = null;
    [SerializeField] private Material renderTexture = null;

    void Start()
    {
        // StartCredits and StopCredits do nothing if no Animator is on this object.
        myDirector = GetComponent<Animator>();

    }

    private void OnEnable()
    {
        Operator.SetSceneCreditController(this);
    }

    private void OnDisable()
    {
        if (Operator.GetSceneCreditController() == this)
        {
            Operator.SetSceneCreditController(null);
        }
    }

    private void OnDestroy()
    {
        if (Operator.GetSceneCreditController() == this)
        {
            Operator.SetSceneCreditController(null);
        }
    }

    public void StartCredits()
    {
        if (myDirector)
        {
            myDirector.SetBool("Play", true);
        }
    }
    public void StopCredits()
    {
        if (myDirector)
        {
            myDirector.SetBool("Play", false);
        }
    }

    public Material GetRenderTexture()
    {
        if (renderTexture)
        {
            return renderTexture;
        }
        else
        {
            return null;
        }

    }
}
