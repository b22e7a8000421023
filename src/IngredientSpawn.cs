/*
 * Keeps a vertical stack of ingredient copies. StartUp instantiates spawnCount copies, or 5 when
 * that is zero, stacked upward from this transform; only the top copy can be grabbed and only it
 * is unfrozen. SetSpawnDelay resets currentTranslateDelta. For RespawnDelay seconds LateUpdate
 * then raises SpawnStackTranslate with offsets that add up to one item height. After that it
 * shifts the list toward the top, unlocks the new top item and places a new frozen copy at the
 * base. currentTranslateDelta is the phase timer: below RespawnDelay the stack moves, up to 10 the
 * shift happens once, and 100 means idle.
 */
using System.Collections.Generic;
using UnityEngine;

public class IngredientSpawn : MonoBehaviour, IStationStartup
{
    [SerializeField]
    private GameObject itemToSpawn;
    [SerializeField]
    private uint spawnCount;

    [SerializeField]
    private float RespawnDelay = 1.0f;

    private GameObject currentSpawn;

    /// <summary>
    /// Index 0 is the highest copy and the only one that can be grabbed; the last index sits at
    /// this transform's position.
    /// </summary>
    private List<GameObject> spawnStack;

    private float currentTranslateDelta;

    private bool IsStarted = false;

    private bool isDestroying;

    public delegate void _StackTranslate(Vector3 newmove);
    public event _StackTranslate SpawnStackTranslate;


    #region STARTUP_CHECK
    public void StartUp(float newvalue = 0.0f)
    {
        if (IsStarted == false)
        {
            IsStarted = true;

            //fill in the spawn stack list
            int spawnStackCount = -1;
            if (spawnCount == 0)
            {
                spawnStack = new List<GameObject>(5);
                spawnStackCount = 5;
            }
            else
            {
                // A nonzero spawnCount sets the stack size directly; 5 is used only when it is
                // zero.
                spawnStack = new List<GameObject>((int)spawnCount);
                spawnStackCount = (int)spawnCount;
            }
            for (int i = 0; i < spawnStackCount; ++i)
            {
                spawnStack.Add(null);
            }

            //spawn initial objects
            if (itemToSpawn)
            {
                // The prefab's local Y scale is used as the vertical spacing between copies.
                var ySize = itemToSpawn.transform.localScale.y;
                for (int i = 0; i < spawnStackCount; ++i)
                {
                    var gameobject = Instantiate(itemToSpawn);
                    if (gameobject)
                    {
                        // For example, with 3 copies and ySize 0.2, i = 0 goes to y + 0.4, i = 1
                        // to y + 0.2 and i = 2 to y + 0.
                        gameobject.transform.position = transform.position + new Vector3(0, (spawnStackCount - i - 1) * ySize, 0);
                        gameobject.transform.rotation = Quaternion.identity;

                        var spawner = gameobject.GetComponent<ItemSpawn>();
                        if(spawner)
                        {
                            spawner.SetSpawner(this);
                        }
                        var interactor = gameobject.GetComponent<Valve.VR.InteractionSystem.Interactable>();
                        if (interactor)
                        {
                            // Only the top copy gets an enabled Interactable.
                            if(i > 0)
                            {
                                interactor.enabled = false;
                            }
                            else
                            {
                                interactor.enabled = true;
                            }
                        }
                        var constraintor = gameobject.GetComponent<Rigidbody>();
                        if(constraintor)
                        {
                            if(i > 0)
                            {
                                // Lower copies are fully frozen so they hold their places until
                                // they reach the top.
                                constraintor.constraints =
                                    RigidbodyConstraints.FreezeRotation |
                                    RigidbodyConstraints.FreezePositionX |
                                    RigidbodyConstraints.FreezePositionY |
                                    RigidbodyConstraints.FreezePositionZ;
                            }
                            else
                            {
                                constraintor.constraints = RigidbodyConstraints.None;
                            }
                        }

                        spawnStack[i] = gameobject;
                    }
                }
            }

            // 100 keeps LateUpdate idle only while RespawnDelay is below 100.
            currentTranslateDelta = 100.0f;//big enough so won't trigger at start
        }
    }
    #endregion//STARTUP_CHECK

    private void LateUpdate()
    {
        if(currentTranslateDelta < RespawnDelay)
        {
            var delta = Time.deltaTime;
            // Each frame moves delta / RespawnDelay of one item height. With RespawnDelay 1 and 60
            // frames of 1/60 s, each step is 1/60 of a height, totalling about one height; the
            // last frame may overshoot slightly.
            currentTranslateDelta += delta;
            //stack move
            SpawnStackTranslate.Invoke(new Vector3(0, itemToSpawn.transform.localScale.y, 0) * delta / RespawnDelay);
        }
        else if(currentTranslateDelta < 10.0f)
        {
            // Reached once, on the frame the timer passes RespawnDelay. This step runs only if
            // RespawnDelay is below 10, because the timer stops just past RespawnDelay.
            currentTranslateDelta = 100.0f;//big enough so won't trigger again

            // Shifting overwrites slot 0, which held the copy that was taken. The last slot keeps
            // its old reference until the new copy replaces it below.
            for(int i = 1; i < spawnStack.Count; ++i)
            {
                spawnStack[i - 1] = spawnStack[i];
            }

            //enable interaction
            if(spawnStack[0])
            {
                var interactor = spawnStack[0].GetComponent<Valve.VR.InteractionSystem.Interactable>();
                if (interactor)
                {
                    interactor.enabled = true;
                }

                var constraintor = spawnStack[0].GetComponent<Rigidbody>();
                if (constraintor)
                {
                    // The new top copy becomes free to move and be grabbed.
                    constraintor.constraints = RigidbodyConstraints.None;
                }
            }

            //clone new obejct
            if (itemToSpawn)
            {
                var gameobject = Instantiate(itemToSpawn);
                if (gameobject)
                {
                    // The new copy takes the base slot and stays frozen until it reaches the top.
                    gameobject.transform.position = transform.position + new Vector3(0, 0, 0);
                    gameobject.transform.rotation = Quaternion.identity;

                    var spawner = gameobject.GetComponent<ItemSpawn>();
                    if (spawner)
                    {
                        spawner.SetSpawner(this);
                    }
                    var constraintor = gameobject.GetComponent<Rigidbody>();
                    if (constraintor)
                    {
                        constraintor.constraints =
                                    RigidbodyConstraints.FreezeRotation |
                                    RigidbodyConstraints.FreezePositionX |
                                    RigidbodyConstraints.FreezePositionY |
                                    RigidbodyConstraints.FreezePositionZ;
                    }

                    spawnStack[spawnStack.Count - 1] = gameobject;
                }
            }
        }
    }

    /// <summary>
    /// Places a single copy at this transform, tracks it in currentSpawn and links it back to this
    /// spawner.
    /// </summary>
    private void SpawnNewItem()
    {
        if(itemToSpawn)
        {
            var temp = Instantiate(itemToSpawn);
            temp.transform.position = transform.position;
            currentSpawn = temp;

            var tempspawn = currentSpawn.GetComponent<ItemSpawn>();
            if(tempspawn)
            {
                tempspawn.SetSpawner(this);
            }
        }
    }

    /// <summary>
    /// Starts the rise-and-shift cycle by putting the timer back in its moving phase; the call is
    /// ignored while isDestroying is set.
    /// </summary>
    public void SetSpawnDelay()
    {
        if(!isDestroying)
        currentTranslateDelta = 0;
    }
    /// <summary>
    /// Also removes the remaining stacked copies. The null check covers StartUp never having run.
    /// </summary>
    private void OnDestroy()
    {
        if(spawnStack == null)
        { return; }

        foreach(var spawn in spawnStack)
        {
            if(spawn)
            Destroy(spawn);
        }
    }
}
