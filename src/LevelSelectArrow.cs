/*
 * Steps the level-select carousel one level left or right per button press, keeping the 1-based
 * selection in the static levelNumber, which other level-select scripts read as levelNumber - 1.
 * Each accepted step slides the first child of the object named "Level Select Camera" by 6.5 units
 * on x. LevelTile uses the same spacing between tiles, so one press shifts exactly one tile.
 */
using UnityEngine;

public class LevelSelectArrow : MonoBehaviour
{
    [SerializeField]
    private Side mySide;

    /// <summary>
    /// Shared by all arrows and kept between 1 and maxLevel by MoveLevelButton.
    /// </summary>
    public static int levelNumber = 1;
    public static int maxLevel = 12;

    private GameObject levelSelectCamera;

    private void Start()
    {
        levelSelectCamera = GameObject.Find("Level Select Camera");
    }

    public void MoveLevelButton()
    {
        if (levelSelectCamera == null)
        {
            levelSelectCamera = GameObject.Find("Level Select Camera");
            if (mySide == Side.RIGHT)
            {
                // Example: at level 3 a right press moves the canvas by -6.5 and makes it 4. At 12
                // (maxLevel) the press does nothing.
                if (levelNumber < maxLevel)
                {
                    levelSelectCamera.transform.GetChild(0).GetComponent<CanvasMovement>().MoveBy(new Vector3(-6.5f, 0, 0));
                    levelNumber++;
                }
            }
            else if (mySide == Side.LEFT)
            {
                if (levelNumber > 1)
                {
                    levelSelectCamera.transform.GetChild(0).GetComponent<CanvasMovement>().MoveBy(new Vector3(6.5f, 0, 0));
                    levelNumber--;
                }
            }
        }
        else
        {
            if (mySide == Side.RIGHT)
            {
                if (levelNumber < maxLevel)
                {
                    levelSelectCamera.transform.GetChild(0).GetComponent<CanvasMovement>().MoveBy(new Vector3(-6.5f, 0, 0));
                    levelNumber++;
                }
            }
            else if (mySide == Side.LEFT)
            {
                if (levelNumber > 1)
                {
                    levelSelectCamera.transform.GetChild(0).GetComponent<CanvasMovement>().MoveBy(new Vector3(6.5f, 0, 0));
                    levelNumber--;
                }
            }
        }
    }
}
