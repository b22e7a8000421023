using UnityEngine;

public class SpawnMenu : MonoBehaviour
{
    [SerializeField] private GameObject[] menuList;

    // Start is called before the first frame update
    void Start()
    {

        //the default menu prefabs will have food items that count towards maximum possible food
        //deleting it for a new spawn should neutralize any potential values as well
        GameObject[] menus = GameObject.FindGameObjectsWithTag("PanelFood");
        // Removes the menus already placed in the scene so their food does not count twice.
        foreach (GameObject m in menus)
        {
            Destroy(m);
        }

        //in team 2021 game, the game scenes are a loadable menu
        if (Operator.GetGameManager()?.GetCurrentLevel() == BuildSceneIndex.GAME_LEVEL)
        {
            //grab the stored number from the last level to load and create that level's menu
            Instantiate(menuList[(Operator.GetGameManager().GetCurrentLevelDataNumber())],
                this.transform.position, Quaternion.Euler(0.0f, 90.0f, 0.0f));
        }
    }
}
