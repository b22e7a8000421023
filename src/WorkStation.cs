using UnityEngine;

public class WorkStation : MonoBehaviour
{
    // Start is called before the first frame update
    void Start()
    {
        
    }

    // Update is called once per frame
    void Update()
    {
        
    }
    [SerializeField]
    GameObject greenBlockPrefab;
    [SerializeField]
    Vector3 greenBlockSpawnPoint;
    [SerializeField]
    GameObject redBlockPrefab;
    [SerializeField]
    Vector3 redBlockSpawnPoint;

    /// <summary>
    /// To be called when the ingredient machine pulls a new ingredient
    /// </summary>
    /// <param name="newString"></param>
    public void NewIngredientPulled(string newString)
    {
        if (newString.ToUpper().CompareTo("RED")==0) //spawn a red block
        {
            GameObject newBlock = Instantiate(redBlockPrefab);

            // The block is parented to the station so that the spawn point is read in the
            // station's local space.
            newBlock.transform.parent = transform;
            newBlock.transform.localPosition = redBlockSpawnPoint;

        }
        if(newString.ToUpper().CompareTo("GREEN")==0) //spawn a green block
        {
            GameObject newBlock = Instantiate(greenBlockPrefab);

            newBlock.transform.parent = transform;
            newBlock.transform.localPosition = greenBlockSpawnPoint;

        }

    }


}
