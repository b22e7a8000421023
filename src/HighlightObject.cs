using UnityEngine;

//stores useful information about the highlights we want
public struct HighlightObject
{
    public bool isBeingUsed;
    public GameObject gameObject;

    /// <summary>
    /// As a struct, copies do not share ChangeUse updates; only the instance it is called on
    /// changes.
    /// </summary>
    public void ChangeUse(bool use)
    {
        isBeingUsed = use;
    }

}
