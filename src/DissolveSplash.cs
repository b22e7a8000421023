/*
 * Shows the title object, at once in the Editor with the Animator turned off, or later when
 * GameTitle runs.
 */
using UnityEngine;

public class DissolveSplash : MonoBehaviour
{
    [SerializeField] 
    GameObject title;

    void Start()
    {
        if (Application.isEditor)
        {
            title.SetActive(true);
            GetComponent<Animator>().enabled = false;
        }
    }

    void Update()
    {
        
    }

    public void GameTitle()
    {
        title.SetActive(true);
    }
}
