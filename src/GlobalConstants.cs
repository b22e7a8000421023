/*
 * Gathers the tuning values shared across the game: drink colours, data and save file names,
 * volume bounds, customer wait times and patience ranges, sale prices, ingredient and packaging
 * costs, and story text for levels 1 to 12. Every member is static, so callers read them directly
 * as GlobalConstants.NAME without an instance.
 */
using UnityEngine;


internal static class GlobalConstants
{
    /// <summary>
    /// Color32 cannot be a const, so these are read-only properties that build a new value on each
    /// read; callers receive their own copy and cannot change the shared colour.
    /// </summary>
    public static Color32 COLA { get { return new Color32(87, 55, 21, 255); } }
    public static Color32 ORANGE { get { return new Color32(255, 142, 63, 255); } }
    public static Color32 GRAPE { get { return new Color32(192, 31, 192, 255); } }
  /// <summary>
  /// As a compile-time integer, its value is copied into every place that uses it when that code is
  /// built.
  /// </summary>
  public const int GAMELEVEL_BUILDINDEX_OFFSET = 4; 
    /// <summary>
    /// These names are shared by every reader and writer of the matching data, so changing one
    /// points all of them at a different file.
    /// </summary>
    public const string LEVEL_DATA_FILE_NAME = "GameMemory.dll";
    
    public const string CUSTOMER_DATA_FILE_NAME = "GameUpdate.dll";
    public const string COOKING_DATA_FILE_NAME = "GameClock.dll";
    public const string GAME_SAVE_FILE_NAME = "Runtime.dll";
    public const string FOOD_ITEM_DATA_FILE_NAME = "Network.dll";

    /// <summary>
    /// Volume bounds: both are negative, with MIN lying 60 below MAX.
    /// </summary>
    public const float MAX_VOLUME_LEVEL = -20f;
    public const float MIN_VOLUME_LEVEL = -80f;
    //Customer patiences
    public const float DEFAULT_CUSTOMER_WAIT_TIME = 45f;
    /// <summary>
    /// Alongside the default of 45, the other customer types range from 30 for impatient to 60 for
    /// lax, with stingy at 40 and generous at 50.
    /// </summary>
    public const float IMPATIENT_CUSTOMER_WAIT_TIME = 30f;
    public const float LAX_CUSTOMER_WAIT_TIME = 60f;
    public const float GENEROUS_CUSTOMER_WAIT_TIME = 50f;
    public const float STINGY_CUSTOMER_WAIT_TIME = 40f;

    /// <summary>
    /// Each MIN and MAX pair bounds a range around 1. Lax and generous have the widest spans at
    /// 0.3, and impatient has the lowest floor at 0.8.
    /// </summary>
    public const float DEFAULT_CUSTOMER_PATIENCE_MIN = 0.9f;
    public const float DEFAULT_CUSTOMER_PATIENCE_MAX = 1.1f;

    public const float IMPATIENT_CUSTOMER_PATIENCE_MIN = 0.8f;
    public const float IMPATIENT_CUSTOMER_PATIENCE_MAX = 1.025f;

    public const float LAX_CUSTOMER_PATIENCE_MIN = 0.95f;
    public const float LAX_CUSTOMER_PATIENCE_MAX = 1.25f;

    public const float GENEROUS_CUSTOMER_PATIENCE_MIN = 0.85f;
    public const float GENEROUS_CUSTOMER_PATIENCE_MAX = 1.15f;

    public const float STINGY_CUSTOMER_PATIENCE_MIN = 0.825f;
    public const float STINGY_CUSTOMER_PATIENCE_MAX = 1.1f;

    //Volume Preference labels
    public const string MASTER_VOLUME_PREF = "Master Volume";
    /// <summary>
    /// These strings are lookup keys, so renaming one cuts it off from any values stored under the
    /// old key.
    /// </summary>
    public const string SFX_VOLUME_PREF = "SFX Volume";
    public const string BGM_VOLUME_PREF = "BGM Volume";

    //Burger costs
    public const float SALE_SINGLE_BURGER = 2f;
    /// <summary>
    /// A double burger sells for 3.75, less than two singles at 2 each.
    /// </summary>
    public const float SALE_DOUBLE_BURGER = 3.75f;
    
    //Add Costs
    public const float SALE_ADD_CHEESE = 0.5f;
    /// <summary>
    /// Each add-on sells for twice its ingredient cost below: cheese 0.5 against 0.25, tomato 0.4
    /// against 0.2.
    /// </summary>
    public const float SALE_ADD_TOMATO = 0.4f;
    public const float SALE_ADD_KETCHUP = 0.25f;
    public const float SALE_ADD_MUSTARD = 0.25f;

    // Fry stock prices
    public const float SALE_SMALL_FRY = 1f;
    public const float SALE_MEDIUM_FRY = 1.60f;
    public const float SALE_LARGE_FRY = 2f;

    // Drink stock prices
    public const float SALE_SMALL_DRINK = 1f;
    public const float SALE_MEDIUM_DRINK = 1.5f;
    public const float SALE_LARGE_DRINK = 2f;

    // Burger Component Costs
    public const float COST_BURGER_BOTTOM_BUN = 0.3f;
	/// <summary>
	/// Bottom bun, patty and top bun together cost 1.05, against a SALE_SINGLE_BURGER of 2.
	/// </summary>
	public const float COST_BURGER_PATTY = 0.45f;
	public const float COST_BURGER_TOP_BUN = .3f;
	public const float COST_CHEESE = .25f;
	public const float COST_TOMATO = .2f;

	// Fry Bag Costs
	public const float COST_SMALL_FRY_BOX = .25f;
	/// <summary>
	/// Box costs rise faster than fry prices: a small box costs 0.25 against a sale of 1, a large
	/// one 0.85 against 2.
	/// </summary>
	public const float COST_MEDIUM_FRY_BOX = .6f;
	public const float COST_LARGE_FRY_BOX = .85f;
	public const float COST_FRY_BASKET_FILL = .4f;

	// Drink Costs
	public const float COST_SMALL_DRINK_CUP = .3f;
	/// <summary>
	/// Cup costs climb in equal 0.3 steps from 0.3 to 0.9.
	/// </summary>
	public const float COST_MEDIUM_DRINK_CUP = .6f;
	public const float COST_LARGE_DRINK_CUP = .9f;
	public const float COST_DRINK_FILL_PER_SECOND = .1f;

	// Story
	public const string LEVEL_1_STORY = "There's only one way to kick things off at your new job and that's by learning " +
		"how to make the all-time classic, Original Burger. If you're gonna start somewhere this is the best way to start. Especially considering" +
        " this is the only burger we can serve.";
    /// <summary>
    /// Each story is built with + from literals, so the compiler folds it into one constant; the
    /// spaces at the edges of the pieces keep words apart.
    /// </summary>
    public const string LEVEL_2_STORY = "It looks like you're getting the hang of this. Not only that, but it looks like we" +
        " made just enough money to double things up. It's time to bring in the long-forgotten menu item, the double burger. With this bad boy," +
        " you'll be asking for seconds.";
    public const string LEVEL_3_STORY = "Things are starting to pick up. It is time to bring back all the long forgotten burgers. " +
        "Make sure you don't burn anything!";
    public const string LEVEL_4_STORY = "The restaurant is finally picking things up. Our ratings on Felp are going up. " +
        "We can finally bring back the fryer. You just can't have a burger place without one. Well, maybe you can with one-star reviews.";
    public const string LEVEL_5_STORY = "Yesterday was just a Fry-day to get the customers eager. I hope you're ready because the customers are going to be expecting more than just fries this time around.";
    public const string LEVEL_6_STORY = "Thanks to your hard work we can finally bring in the Soda Machine.   " +
        "Now the customers don't have to go to the gas station every time they get a burger. Actually, we're gonna be the gas station in the situation. We've got to get you ready for the big bad orders.";
    public const string LEVEL_7_STORY = "I think it's about time we started serving up normal orders. Even if we do have a broken fryer. The number of customers we've gotten here ever since you've joined has been nothing to scoff at. Burgers and soda are perfectly fine.";
    public const string LEVEL_8_STORY = "Good news, the fryer is working again. Bad news, the stove is busted. You're going to have to make do with fries and soda, today. This should be the last time that we have to fix any of the appliances. ";
    public const string LEVEL_9_STORY = "We've come pretty far thanks to your hard work and dedication. Now it's time to serve it all fries, burgers, and soda. If this thing goes off without a hitch we can safely say that we're a normal burger joint";
    public const string LEVEL_10_STORY = "You did some great work yesterday. Now I think it's time we see how much of an expert you are. You're not just gonna be a sitting duck at the kitchen anymore. This time around we're going to be switching things up.";
    public const string LEVEL_11_STORY = "We decided that it's about time we bring something new to the menu. You've proven yourself to be a skilled cashier and chef so it's only fitting that we bring this in. The new order will be called, the Dynamic Duo. Don't think you can slack off today, you're gonna be working to the bone!";
    public const string LEVEL_12_STORY = "I finally see some hope now. This is no time to stop. Time for the Meat Flusher combo to take this joint to the next level. ";

}
