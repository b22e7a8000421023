/*
 * Fills a table with decorative customers at its waypoints once, on Start. It picks the spawn rule
 * from the game manager's current scene: the main menu uses a fixed chance per seat, and a game
 * level uses a chance that grows with the level number. Each spawned customer takes its waypoint's
 * position and rotation, gets one of the first five customer types at random, and is parented to
 * the table. Nothing spawns when the waypoint list is empty, no prefab is set, no manager is
 * found, or the scene is neither of the two handled.
 */
using System.Collections.Generic;
using UnityEngine;

public class EnvironmentTable : MonoBehaviour
{
    // where on the table do we spawn our customers at
    [SerializeField] private List<Transform> customerWaypoints;

    // The environment customer prefab
    [SerializeField] private GameObject customerPrefab;

    // Start is called before the first frame update
    void Start()
    {
        if ( customerWaypoints.Count > 0 )
        {
            if ( customerPrefab )
            {
                GameManager lManager = Operator.GetGameManager();

                if ( lManager )
                {
                    int lLevel = lManager.GetCurrentLevelDataNumber();

                    switch ( lManager.GetCurrentLevel() )
                    {
                        case BuildSceneIndex.MAIN_MENU:
                            // spawn customers
                            SetupMainMenuTable();
                            break;
                        case BuildSceneIndex.GAME_LEVEL:
                            // spawn customers dependent on the level
                            SetupGameLevelTable(lLevel);
                            break;
                    }
                }
            }
        }
    }

    // setup the main menu table with customers
    private void SetupMainMenuTable()
    {
        foreach ( Transform lWaypoint in customerWaypoints )
        {
            // 30% to generate a character
            if(Random.Range(1, 11) > 7)
            {
                GameObject lCustomerObj    = Instantiate(customerPrefab);
                lCustomerObj.transform.position = lWaypoint.transform.position;
                lCustomerObj.transform.rotation = lWaypoint.transform.rotation;

                // The integer Range excludes its upper bound, so the index is 0 to 4 and only the
                // first five CustomerTypes values can come up.
                int                        lCustomerIndex = Random.Range(0,5);
                EnvironmentCustomer lCustomer = lCustomerObj.GetComponent<EnvironmentCustomer>();

                if ( lCustomer )
                {
                    lCustomer.UpdateCharacter((CustomerTypes)lCustomerIndex);
                }

                // Parenting after placement keeps the world pose already copied from the waypoint,
                // and the customers are destroyed along with the table.
                lCustomerObj.transform.parent = transform;
            }
        }
    }

    // setup the game level table with customers
    private void SetupGameLevelTable(int currentlevelid)
    {
        // Level 0 and negative levels get an empty table.
        if ( currentlevelid > 0)
        {
            foreach ( Transform lWaypoint in customerWaypoints )
            {
                // The roll runs from 0 to level+2 and must beat floor((level+2)*0.675). Level 1
                // rolls 0-3 against 2 (1 in 4), level 2 rolls 0-4 against 2 (2 in 5), and level 5
                // rolls 0-7 against 4 (3 in 8).
                if ( Random.Range(0, currentlevelid + 3) > Mathf.FloorToInt((currentlevelid + 2) * 0.675f) )
                {
                    GameObject lCustomerObj = Instantiate(customerPrefab);
                    lCustomerObj.transform.position = lWaypoint.transform.position;
                    lCustomerObj.transform.rotation = lWaypoint.transform.rotation;

                    int                        lCustomerIndex = Random.Range(0, 5);
                    EnvironmentCustomer lCustomer = lCustomerObj.GetComponent<EnvironmentCustomer>();

                    if ( lCustomer )
                    {
                        lCustomer.UpdateCharacter((CustomerTypes)lCustomerIndex);
                    }

                    lCustomerObj.transform.parent = transform;
                }
            }
        }
    }
}
