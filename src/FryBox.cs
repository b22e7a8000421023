/*
 * Pickup fry box that hides its fry meshes at start and becomes a filled constructed food when it
 * is offered enough fries.
 */
using System.Collections.Generic;
using Valve.VR.InteractionSystem;
using UnityEngine;

[RequireComponent(typeof(ConstructedFoodType))]
public class FryBox : PickupObject
{
    [SerializeField] private List<MeshRenderer> myFryMeshs = null;
    [SerializeField] private uint filledFryCount = 0;

    private uint fryCount;
    private int fryBoxSize;
    private bool isFilled;

    private void Start()
    {
        foreach (MeshRenderer meshRenderer in myFryMeshs)
        {
            meshRenderer.enabled = false;
        }
    }

    /// <summary>
    /// All or nothing: with filledFryCount 5, an offer of 7 uses and returns 5, while an offer of 3
    /// returns 0 and leaves the box empty.
    /// </summary>
    public uint FillBox(uint newfrycount)
    {
        uint usedFryCount = 0;
        if (newfrycount >= filledFryCount)
        {
            usedFryCount = filledFryCount;
            fryCount = filledFryCount;
            isFilled = true;
            transform.tag = "ConstructedFood";
            foreach (MeshRenderer meshRenderer in myFryMeshs)
            {
                meshRenderer.enabled = true;
            }
        }
        return usedFryCount;
    }

    public bool IsFilled()
    {
        return isFilled;
    }
}
