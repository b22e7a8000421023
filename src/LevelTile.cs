/*
 * Sets up one tile on the level-select strip from its place among its siblings: sibling index i
 * stands for level i + 1. The tile sits at x = 6.5 * i and shows that level's story, top score and
 * completion state from LevelData. Awake fills a static story table shared by every tile, Start
 * places the tile and toggles its children, and Update scales the tile toward full size only while
 * LevelSelectArrow's selection points at it. Children are fetched by Child enum value, so their
 * order under each tile must match the enum.
 */
using TMPro;
using UnityEngine;

public class LevelTile : MonoBehaviour
{
    /// <summary>
    /// Shared by all tiles; its starting length of 1 never equals the required length, so the first
    /// Awake always rebuilds it.
    /// </summary>
    private static string[] LevelStories = new string[1];

    /// <summary>
    /// Each value is a child index under the tile, e.g. STORY is child 5 and DAY child 7, so
    /// reordering children in the hierarchy means reordering this enum.
    /// </summary>
    private enum Child
    {
        LEVEL_NUMBER,
        ONESTAR,
        TWOSTAR,
        THREESTAR,
        LOCK,
        STORY,
        HIGHSCORE,
        DAY
    };
    /// <summary>
    /// Target scale, chosen again every frame in Update.
    /// </summary>
    private Vector3 desiredScale;

    private void Awake()
    {
        // Stories are built once and shared; they are rebuilt only when the array length no longer
        // matches the level count, or twelve when there are fewer levels.
        if(LevelStories.Length != Mathf.Max(LevelData.GetLevelCount(), 12)|| LevelStories == null)
        {
            // Twelve stories are written below, so the array holds at least twelve, and any level
            // past 12 keeps a null story.
            LevelStories = new string[Mathf.Max(LevelData.GetLevelCount(), 12)];
            // Index k holds the story for level k + 1, matching the tile at sibling index k.
            LevelStories[0] = "There's only one way to kick things off at your new job and that's by learning how to make the all-time classic, Original Burger. If you're gonna start somewhere this is the best way to start. Especially considering this is the only burger we can serve.";
            LevelStories[1] = "It looks like you're getting the hang of this. Not only that, but it looks like we made just enough money to double things up. It's time to bring in the long-forgotten menu item, the double burger. With this bad boy, you'll be asking for seconds.";
            LevelStories[2] = "Things are starting to pick up. It is time to bring back all the long forgotten burgers. Make sure you don't burn anything!";
            LevelStories[3] = "The restaurant is finally picking things up. Our ratings on Felp are going up. We can finally bring back the fryer. You just can't have a burger place without one. Well, maybe you can with one-star reviews.";
            LevelStories[4] = "Yesterday was just a Fry-day to get the customers eager. I hope you're ready because the customers are going to be expecting more than just fries this time around.";
            LevelStories[5] = "Thanks to your hard work we can finally bring in the Soda Machine.   Now the customers don't have to go to the gas station every time they get a burger. Actually, we're gonna be the gas station in the situation. We've got to get you ready for the big bad orders.";
            LevelStories[6] = "I think it's about time we started serving up normal orders. Even if we do have a broken fryer. The number of customers we've gotten here ever since you've joined has been nothing to scoff at. Burgers and soda are perfectly fine.";
            LevelStories[7] = "Good news, the fryer is working again. Bad news, the stove is busted. You're going to have to make do with fries and soda, today. This should be the last time that we have to fix any of the appliances. ";
            LevelStories[8] = "We've come pretty far thanks to your hard work and dedication. Now it's time to serve it all fries, burgers, and soda. If this thing goes off without a hitch we can safely say that we're a normal burger joint";
            LevelStories[9] = "You did some great work yesterday. Now I think it's time we see how much of an expert you are. You're not just gonna be a sitting duck at the kitchen anymore. This time around we're going to be switching things up.";
            LevelStories[10] = "We decided that it's about time we bring something new to the menu. You've proven yourself to be a skilled cashier and chef so it's only fitting that we bring this in. The new order will be called, the Dynamic Duo. Don't think you can slack off today, you're gonna be working to the bone!";
            LevelStories[11] = "I finally see some hope now. This is no time to stop. Time for the Meat Flusher combo to take this joint to the next level. ";
        }
    }

    /// <summary>
    /// The level number text is written last, after the children are hidden, and still applies to a
    /// hidden child; the tile at index 0 shows "1".
    /// </summary>
    private void Start()
    {
        // Example: the tile at index 3 goes to x = 19.5, one 6.5 step per index, the same step
        // LevelSelectArrow applies per press.
        transform.localPosition = new Vector3(6.5f * transform.GetSiblingIndex(), transform.localPosition.y, transform.localPosition.z);

        // Tiles past the table keep the story text they already have, and tiles past index 11 in a
        // larger table get a null story.
        if (transform.GetSiblingIndex() < LevelStories.Length)
            transform.GetChild((int)Child.STORY).GetComponent<TextMeshPro>().text = LevelStories[transform.GetSiblingIndex()];
        // A top score of zero or less counts as no score and is shown as dashes.
        if (LevelData.GetLevelTopScore(transform.GetSiblingIndex()) <= 0)
            transform.GetChild((int)Child.HIGHSCORE).GetComponent<TextMeshPro>().text = "Highscore: ---";
        else
            transform.GetChild((int)Child.HIGHSCORE).GetComponent<TextMeshPro>().text = "Highscore: $" + LevelData.GetLevelTopScore(transform.GetSiblingIndex());

        LevelCompletedState levelState = LevelData.GetLevelCompletionState(transform.GetSiblingIndex());

        // Every child is hidden first, so each case below only has to switch on what it shows.
        for (int i = 0; i < transform.childCount; i++)
        {
            transform.GetChild(i).gameObject.SetActive(false);
        }

        // The day label shows for every state, including locked levels.
        transform.GetChild((int)Child.DAY).gameObject.SetActive(true);

        // Stars add up, e.g. TWOSTAR shows the first and second star but not the third. CLOSED
        // shows only the lock besides the day label, and a state not listed leaves just the day
        // label.
        switch (levelState)
        {
            case LevelCompletedState.CLOSED:
                transform.GetChild((int)Child.LOCK).gameObject.SetActive(true);
                break;
            case LevelCompletedState.OPENED:
                transform.GetChild((int)Child.LEVEL_NUMBER).gameObject.SetActive(true);
                transform.GetChild((int)Child.LOCK).gameObject.SetActive(false);
                transform.GetChild((int)Child.STORY).gameObject.SetActive(true);
                transform.GetChild((int)Child.HIGHSCORE).gameObject.SetActive(true);
                break;
            case LevelCompletedState.ONESTAR:
                transform.GetChild((int)Child.LEVEL_NUMBER).gameObject.SetActive(true);
                transform.GetChild((int)Child.ONESTAR).gameObject.SetActive(true);
                transform.GetChild((int)Child.LOCK).gameObject.SetActive(false);
                transform.GetChild((int)Child.STORY).gameObject.SetActive(true);
                transform.GetChild((int)Child.HIGHSCORE).gameObject.SetActive(true);
                break;
            case LevelCompletedState.TWOSTAR:
                transform.GetChild((int)Child.LEVEL_NUMBER).gameObject.SetActive(true);
                transform.GetChild((int)Child.ONESTAR).gameObject.SetActive(true);
                transform.GetChild((int)Child.TWOSTAR).gameObject.SetActive(true);
                transform.GetChild((int)Child.LOCK).gameObject.SetActive(false);
                transform.GetChild((int)Child.STORY).gameObject.SetActive(true);
                transform.GetChild((int)Child.HIGHSCORE).gameObject.SetActive(true);
                break;
            case LevelCompletedState.THREESTAR:
                transform.GetChild((int)Child.LEVEL_NUMBER).gameObject.SetActive(true);
                transform.GetChild((int)Child.ONESTAR).gameObject.SetActive(true);
                transform.GetChild((int)Child.TWOSTAR).gameObject.SetActive(true);
                transform.GetChild((int)Child.THREESTAR).gameObject.SetActive(true);
                transform.GetChild((int)Child.LOCK).gameObject.SetActive(false);
                transform.GetChild((int)Child.STORY).gameObject.SetActive(true);
                transform.GetChild((int)Child.HIGHSCORE).gameObject.SetActive(true);
                break;
        }

        // Level Number
        transform.GetChild((int)Child.LEVEL_NUMBER).GetComponent<TextMeshPro>().text = "" + (transform.GetSiblingIndex() + 1);
    }

    /// <summary>
    /// levelNumber is 1-based and sibling indexes are 0-based, hence the -1: with levelNumber 2
    /// only the tile at index 1 aims for full size, and all others aim for half.
    /// </summary>
    void Update()
    {
        // Grow the level the player is targeting
        if ((LevelSelectArrow.levelNumber - 1) == transform.GetSiblingIndex())
            desiredScale = Vector3.one;
        else
            desiredScale = new Vector3(0.5f, 0.5f, 0.5f);

        // Lerping by Time.deltaTime * 2 closes a fixed share of the remaining gap each frame, so
        // the scale eases in and never quite arrives; at 60 fps that share is about 3.3%.
        transform.localScale = Vector3.Lerp(transform.localScale, desiredScale, Time.deltaTime * 2.0f);
    }
}
