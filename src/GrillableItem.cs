/*
 * Tracks how long one food piece has cooked and moves it through raw, cooked, burnt and burning
 * stages. A GrillStation drives it: AddUpdateListener subscribes CookingUpdate to the station's
 * GrillUpdate event, and each call adds the passed delta to currentCookTime. That time is compared
 * with three thresholds, which swap the mesh material, set the parent FoodItem's cooked type and
 * fill three UI bars. RemoveUpdateListener keeps currentCookTime, so a piece moved to another
 * grill continues the same count.
 */
using UnityEngine;

public class GrillableItem : MonoBehaviour
{
    [Header("UI SETTINGS")]
    [SerializeField] private RectTransform myUI = null;
    [SerializeField] private UnityEngine.UI.Image topGoodCook = null;
    [SerializeField] private UnityEngine.UI.Image topFailCook = null;
    [SerializeField] private UnityEngine.UI.Image topFireCook = null;

    [Header("RENDER SETTINGS")]
    [SerializeField] private MeshRenderer myMeshReference;
    [SerializeField] private Material uncookedMaterial;
    [SerializeField] private Material goodCookedMaterial;
    [SerializeField] private Material failCookedMaterial;

    [Header("COOK SETTINGS")]
    [SerializeField] private float goodCookTime;
    private bool isGoodCook;
    [SerializeField] private float failCookTime;
    private bool isFailedCook;
    private float currentCookTime;
    [SerializeField] private float fireCookTime;
    private GrillStation myCurrentGrillReference;


    private ParticleSystem mySmoke = null;


    private void Awake()

    {
        currentCookTime=0;
        isFailedCook=false;
        isGoodCook=false;
    }

    private void Start()
    {
        mySmoke = this.GetComponent<ParticleSystem>();

        if (myMeshReference)
        {
            if (uncookedMaterial)
            {
                myMeshReference.material = uncookedMaterial;
            }
        }

        ResetTopUI();
    }

    private void LateUpdate()
    {
        if (myUI)
        {
            // The bars turn toward the player's head each frame, after movement. If no head is
            // found, they keep their last facing.
            GameObject newhead = Operator.GetPlayerHead();
            if (newhead) { myUI.transform.LookAt(newhead.transform.position); }
        }
    }

    private void ResetTopUI()
    {
        if (topGoodCook) { topGoodCook.fillAmount = 0; }
        if (topFailCook) { topFailCook.fillAmount = 0; }
        if (topFireCook) { topFireCook.fillAmount = 0; }
    }

    private void UpdateUI()
    {
        // InverseLerp clamps to 0..1, so each bar fills only inside its own window. With good 10,
        // fail 20, fire 30 and 15 s cooked, the bars read 1, 0.5 and 0.
        if (topGoodCook) { topGoodCook.fillAmount = Mathf.InverseLerp(0, goodCookTime, currentCookTime); }
        if (topFailCook) { topFailCook.fillAmount = Mathf.InverseLerp(goodCookTime, failCookTime, currentCookTime); }
        if (topFireCook) { topFireCook.fillAmount = Mathf.InverseLerp(failCookTime, fireCookTime, currentCookTime); }
    }



    public void CookingUpdate(float newdelta)
    {
        if (isFailedCook)
        {
            currentCookTime += newdelta;

            if (currentCookTime > fireCookTime)
            {
                // The fire spawns at this piece's position. The whole parent object is destroyed,
                // and OnDestroy then drops the grill subscription.
                Instantiate(Resources.Load("Prefabs/Group Fire") as GameObject, this.transform.position, Quaternion.Euler(0, 0, 0));
                Destroy(this.transform.parent.gameObject);
            }
            else
            {
                UpdateUI();
            }
        }
        else
        {
            currentCookTime += newdelta;

            // This is tested before the good threshold, so one large delta that passes both marks
            // the item burnt directly. It runs once, because isFailedCook sends later calls to the
            // branch above.
            if (currentCookTime > failCookTime)
            {
                isFailedCook=true;

                this.GetComponentInParent<FoodItem>().myFoodType.myCookedType = CookedType.BURNT;
                if (myMeshReference)
                {
                    if (failCookedMaterial)
                    {
                        myMeshReference.material = failCookedMaterial;
                    }
                }

                BurntFoodAnalytics analytics = this.GetComponent<BurntFoodAnalytics>();
                if (analytics)
                {
                    analytics.BurntCookingFood();
                    // The component is removed after 0.125 s, so the burnt event is reported once
                    // per item.
                    Destroy(analytics, 0.5f / 4.0f);
                }
            }
            else if (currentCookTime > goodCookTime)
            {
                // isGoodCook makes the material swap, food type change and sound happen once, not
                // on every tick past the threshold.
                if (isGoodCook)
                {

                }
                else
                {
                    isGoodCook = true;

                    this.GetComponentInParent<FoodItem>().myFoodType.myCookedType = CookedType.COOKED;

                    if (myMeshReference)
                    {
                        if (goodCookedMaterial)
                        {
                            myMeshReference.material = goodCookedMaterial;
                        }
                    }

                    if (myCurrentGrillReference) { myCurrentGrillReference.PlayGoodCookSound(); }
                }

            }
            else
            {
                // Nothing Happens
            }

            UpdateUI();
        }
    }

    public float GetGoodCookState()
    {
        // This is the fraction of the way to cooked: 5 of 10 s gives 0.5, and anything past
        // goodCookTime stays 1.
        return Mathf.Clamp((currentCookTime / goodCookTime), 0, 1);
    }
    public float GetFailCookState()
    {
        float FailTime = 0;
        // It stays 0 until the item has turned cooked. With good 10 and fail 20, 15 s gives 0.5.
        if (isGoodCook)
        {
            FailTime = Mathf.Clamp(((currentCookTime - goodCookTime) / (failCookTime - goodCookTime)), 0, 1);
        }
        return FailTime;
    }
    public bool IsGoodCook()
    {
        return isGoodCook;
    }
    public bool IsFailedCook()
    {
        return isFailedCook;
    }

    public bool AddUpdateListener(GrillStation newreference)
    {
        bool isCorrect = false;

        if (newreference)
        {
            // Removing first stops a repeat call from subscribing twice, which would double the
            // cooking rate. Removing an absent handler does nothing.
            newreference.GrillUpdate -= new GrillStation._GrillUpdate(this.CookingUpdate);
            newreference.GrillUpdate += new GrillStation._GrillUpdate(this.CookingUpdate);

            myCurrentGrillReference = newreference;

            if (mySmoke) { mySmoke.Play(); }

            isCorrect=true;
        }

        return isCorrect;
    }

    public bool RemoveUpdateListener(GrillStation newreference)
    {
        bool isCorrect = false;

        if (newreference)
        {
            newreference.GrillUpdate -= new GrillStation._GrillUpdate(this.CookingUpdate);
            myCurrentGrillReference = null;

            if (mySmoke) { mySmoke.Stop(true, ParticleSystemStopBehavior.StopEmitting); }

            // The bars empty, but currentCookTime is kept, and the next CookingUpdate refills them
            // from that time.
            ResetTopUI();

            isCorrect = true;
        }

        return isCorrect;
    }

    private void OnDestroy()
    {
        if (myCurrentGrillReference)
        {
            // Unsubscribing stops the station's event from calling into this destroyed component.
            myCurrentGrillReference.GrillUpdate -= new GrillStation._GrillUpdate(this.CookingUpdate);
        }
    }
}
