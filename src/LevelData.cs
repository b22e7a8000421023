/*
 * Holds the game's level definitions, customer types, saved level progress and food prices in
 * static fields, and serves them through index- or key-based getters. InitialSetup must run before
 * any getter: it reads binary files from Unity's StreamingAssets folder in a fixed order. Level
 * definitions come first, because the number of completion records is taken from the level count.
 * Save progress and food values fall back to built-in defaults when their files are absent, while
 * a missing level or customer file is only logged in debug builds. Each file stores a count
 * followed by one packed array per field, which is turned into typed arrays with Buffer.BlockCopy.
 * Completion states and scores change in memory through the Update methods and reach disk only
 * when SaveOutGameSaveData is called.
 */
using System.Collections.Generic;
using System;
using System.IO;
using UnityEngine;



/// <summary>
/// InitialSetup fills all state here. The customer and food getters call ContainsKey on their
/// dictionaries without a null check, so they need InitialSetup to have run; the level getters
/// instead return sentinel values while their lists are null.
/// </summary>
static class LevelData
{
    /// <summary>
    /// Level definitions, indexed by level number. They are filled from the level data file (or by
    /// LoadLevelSettingsData), and the count here decides how many completion records are created.
    /// </summary>
    static List<LevelSettings> stageLevelSettings;
    /// <summary>
    /// One completion record per level, at the same index as stageLevelSettings. highestStar holds
    /// the unlock or star state, and the three scores form a descending top three, where -1 marks
    /// an empty slot.
    /// </summary>
    static List<LevelCompletedData> stageLevelCompletion;
    /// <summary>
    /// Customer behaviour keyed by customer type. It holds at most one entry per type, because it
    /// is filled with Dictionary.Add.
    /// </summary>
    static Dictionary<CustomerTypes, CustomerSettings> gameCustomerSettings;
    /// <summary>
    /// Sale and cost values for each FoodItemValues member, filled by LoadFoodItemData and read
    /// through GetFoodItemValue.
    /// </summary>
    static Dictionary<FoodItemValues, float> foodItemValueSettings;

    /// <summary>
    /// Replaces the level, customer and completion tables with empty ones and then loads each data
    /// file in turn. Calling it again therefore discards any progress held in memory that
    /// SaveOutGameSaveData has not yet written.
    /// </summary>
    public static void InitialSetup()
    {
        stageLevelSettings = new List<LevelSettings>();
        gameCustomerSettings = new Dictionary<CustomerTypes, CustomerSettings>();
        stageLevelCompletion = new List<LevelCompletedData>();
        // Without the level file, stageLevelSettings stays an empty list, so GetLevelCount returns
        // 0 and the no-save branch below creates no completion records.
        if (File.Exists(BuildLevelDataFileName()))
        {
            ReadInLevelData();
        }
        else
        {
            // Debug.isDebugBuild is true in the editor and in development builds, so a release
            // build carries on without any message and with empty tables.
            if (Debug.isDebugBuild)
            {
                Debug.LogErrorFormat("LEVEL DATA FILE MISSING: {0}", BuildLevelDataFileName());
            }
        }
        // If this file is missing, the customer dictionary stays empty and every customer getter
        // returns its hard-coded fallback. The built-in customer table in ReadInCustomerData is
        // used only when the file exists but declares no customers.
        if (File.Exists(BuildCustomerDataFileName()))
        {
            ReadInCustomerData();
        }
        else
        {
            if (Debug.isDebugBuild)
            {
                Debug.LogErrorFormat("CUSTOMER SETTINGS DATA FILE MISSING: {0}", BuildCustomerDataFileName());
            }
        }
        // The save data has to be read after the level data, because both branches size the
        // completion list from stageLevelSettings.
        if (File.Exists(BuildLevelCompletionFileName()))
        {
            ReadInGameSaveData();
        }
        else
        {
            // stageLevelSettings was assigned at the top of this method, so numlevels is the
            // number of levels loaded (0 if none). The 10 applies only when that list is null.
            int numlevels = stageLevelSettings?.Count ?? 10;
            stageLevelCompletion = new List<LevelCompletedData>(numlevels);
            for (int i = 0; i < numlevels; ++i)
            {
                LevelCompletedData tempdata = new LevelCompletedData();
                // In the editor every level starts OPENED. In a player build only level 0 does, so
                // with 3 levels the states are OPENED, CLOSED, CLOSED.
                if (Application.isEditor)
                {
                    tempdata.highestStar = LevelCompletedState.OPENED;
                }
                else
                {
                    tempdata.highestStar = ((i == 0) ? LevelCompletedState.OPENED : LevelCompletedState.CLOSED);
                }
                // -1 marks an empty score slot. Any score above -1 replaces it in
                // UpdateLevelCompletionScore.
                tempdata.topScore = -1.0f;
                tempdata.secondTopScore = -1.0f;
                tempdata.thirdTopScore = -1.0f;
                stageLevelCompletion.Add(tempdata);
            }
        }
        if (File.Exists(BuildCookingDataFileName()))
        {
        }
        else
        {
        }
        // Food values load last and do not depend on the other files. LoadFoodItemData has its own
        // fallback when its file is absent.
        LoadFoodItemData();
    }

    /// <summary>
    /// Builds three level definitions in code and appends them to stageLevelSettings, which must
    /// already be a list or the Add calls throw. The spawn settings are never assigned here, so
    /// each level keeps the default levelSpawnSettings.
    /// </summary>
    static void LoadLevelSettingsData()
    {
        LevelSettings tempsettings = new LevelSettings();
        tempsettings.levelStations = new List<StationList>();
        tempsettings.levelCustomers = new List<CustomerList>();
        tempsettings.availableOrders = new List<OrderType>();
        tempsettings.levelID = 0;
        // 60 times 7.5 gives a time limit of 450 for this level.
        tempsettings.levelTimeLimit = 60.0f * 7.5f;
        // The star thresholds rise with the star count: 1, 3 and 5 for this first level.
        tempsettings.levelStarSettings.oneStar = 1;
        tempsettings.levelStarSettings.twoStar = 3;
        tempsettings.levelStarSettings.threeStar = 5;
        // New station, customer and order lists are assigned before each level is filled, so the
        // lists built for one level are not appended to by the next.
        tempsettings.levelStations = new List<StationList>();
        tempsettings.levelStations.Add(new StationList
        {
            stationID = StationTypes.SERVICE_COUNTER_TWOSLOT,
            stationWaypoint = CardinalDirections.NORTH
        });
        tempsettings.levelStations.Add(new StationList
        {
            stationID = StationTypes.BURGER_STATION_SINGLE_GRILL,
            stationWaypoint = CardinalDirections.EAST
        });
        tempsettings.levelStations.Add(new StationList
        {
            stationID = StationTypes.BURGER_INGREDIENTS_STATION,
            stationWaypoint = CardinalDirections.SOUTHEAST
        });
        tempsettings.levelStations.Add(new StationList
        {
            stationID = StationTypes.DRINK_STATION_SINGLE,
            stationWaypoint = CardinalDirections.NORTHWEST
        });
        tempsettings.levelStations.Add(new StationList
        {
            stationID = StationTypes.FRYER_STATION_SINGLE,
            stationWaypoint = CardinalDirections.WEST
        });
        tempsettings.levelStations.Add(new StationList
        {
            stationID = StationTypes.OPTIONS_COUNTER,
            stationWaypoint = CardinalDirections.SOUTH
        });
        tempsettings.levelCustomers = new List<CustomerList>();
        // Each CustomerList entry pairs a customer type with a quantity. This level lists 6
        // DEFAULT and 2 LAX customers, 8 in total.
        CustomerList templist = new CustomerList();
        templist.customerID = CustomerTypes.DEFAULT;
        templist.quantity = 6;
        tempsettings.levelCustomers.Add(templist);
        templist = new CustomerList();
        templist.customerID = CustomerTypes.LAX;
        templist.quantity = 2;
        tempsettings.levelCustomers.Add(templist);
        tempsettings.availableOrders = new List<OrderType>();
        tempsettings.availableOrders.Add(OrderType.DYNAMIC_DUO_SMALL);
        tempsettings.availableOrders.Add(OrderType.DYNAMIC_DUO_MEDIUM);
        tempsettings.availableOrders.Add(OrderType.DYNAMIC_DUO_LARGE);
        tempsettings.availableOrders.Add(OrderType.MEAT_FLUSHER_COLA_MEDIUM);
        tempsettings.availableOrders.Add(OrderType.MEAT_FLUSHER_ORANGE_MEDIUM);
        tempsettings.availableOrders.Add(OrderType.MEAT_FLUSHER_GRAPE_MEDIUM);
        // The append happens before the second level's values are assigned, so the first level's
        // settings are stored before tempsettings is reused.
        stageLevelSettings.Add(tempsettings);

        // The second level reuses tempsettings with thresholds 2, 4 and 6. Its station list keeps
        // only the service counter, the fryer and the options counter, and it offers only fries
        // orders.
        tempsettings.levelID = 0;
        tempsettings.levelTimeLimit = 60.0f * 7.5f;
        tempsettings.levelStarSettings.oneStar = 2;
        tempsettings.levelStarSettings.twoStar = 4;
        tempsettings.levelStarSettings.threeStar = 6;
        tempsettings.levelStations = new List<StationList>();
        tempsettings.levelStations.Add(new StationList
        {
            stationID = StationTypes.SERVICE_COUNTER_TWOSLOT,
            stationWaypoint = CardinalDirections.NORTH
        });
        tempsettings.levelStations.Add(new StationList
        {
            stationID = StationTypes.FRYER_STATION_SINGLE,
            stationWaypoint = CardinalDirections.WEST
        });
        tempsettings.levelStations.Add(new StationList
        {
            stationID = StationTypes.OPTIONS_COUNTER,
            stationWaypoint = CardinalDirections.SOUTH
        });
        tempsettings.levelCustomers = new List<CustomerList>();
        templist = new CustomerList();
        templist.customerID = CustomerTypes.DEFAULT;
        templist.quantity = 5;
        tempsettings.levelCustomers.Add(templist);
        templist = new CustomerList();
        templist.customerID = CustomerTypes.LAX;
        templist.quantity = 4;
        tempsettings.levelCustomers.Add(templist);
        tempsettings.availableOrders = new List<OrderType>();
        tempsettings.availableOrders.Add(OrderType.FRIES_SMALL);
        tempsettings.availableOrders.Add(OrderType.FRIES_MEDIUM);
        tempsettings.availableOrders.Add(OrderType.FRIES_LARGE);
        stageLevelSettings.Add(tempsettings);

        // The third level uses thresholds 3, 5 and 7. It adds GENEROUS and IMPATIENT customers,
        // for 5 + 5 + 2 + 2 = 14 customers in total.
        tempsettings.levelID = 0;
        tempsettings.levelTimeLimit = 60.0f * 7.5f;
        tempsettings.levelStarSettings.oneStar = 3;
        tempsettings.levelStarSettings.twoStar = 5;
        tempsettings.levelStarSettings.threeStar = 7;
        tempsettings.levelStations = new List<StationList>();
        tempsettings.levelStations.Add(new StationList
        {
            stationID = StationTypes.SERVICE_COUNTER_TWOSLOT,
            stationWaypoint = CardinalDirections.NORTH
        });
        tempsettings.levelStations.Add(new StationList
        {
            stationID = StationTypes.BURGER_STATION_SINGLE_GRILL,
            stationWaypoint = CardinalDirections.EAST
        });
        tempsettings.levelStations.Add(new StationList
        {
            stationID = StationTypes.BURGER_INGREDIENTS_STATION,
            stationWaypoint = CardinalDirections.SOUTHEAST
        });
        tempsettings.levelStations.Add(new StationList
        {
            stationID = StationTypes.FRYER_STATION_SINGLE,
            stationWaypoint = CardinalDirections.WEST
        });
        tempsettings.levelStations.Add(new StationList
        {
            stationID = StationTypes.OPTIONS_COUNTER,
            stationWaypoint = CardinalDirections.SOUTH
        });
        tempsettings.levelCustomers = new List<CustomerList>();
        templist = new CustomerList();
        templist.customerID = CustomerTypes.DEFAULT;
        templist.quantity = 5;
        tempsettings.levelCustomers.Add(templist);
        templist = new CustomerList();
        templist.customerID = CustomerTypes.LAX;
        templist.quantity = 5;
        tempsettings.levelCustomers.Add(templist);
        templist = new CustomerList();
        templist.customerID = CustomerTypes.GENEROUS;
        templist.quantity = 2;
        tempsettings.levelCustomers.Add(templist);
        templist = new CustomerList();
        templist.customerID = CustomerTypes.IMPATIENT;
        templist.quantity = 2;
        tempsettings.levelCustomers.Add(templist);
        tempsettings.availableOrders = new List<OrderType>();
        tempsettings.availableOrders.Add(OrderType.FRIES_SMALL);
        tempsettings.availableOrders.Add(OrderType.ORIGINAL_BURGER);
        tempsettings.availableOrders.Add(OrderType.FRIES_MEDIUM);
        tempsettings.availableOrders.Add(OrderType.FRIES_LARGE);
        stageLevelSettings.Add(tempsettings);
    }

    /// <summary>
    /// Returns a newly constructed LevelSettings when the table is null or levelid is at or past
    /// its end. Only the upper bound is tested, so levelid is expected to be zero or more; the
    /// other level getters share this rule.
    /// </summary>
    public static LevelSettings GetLevelSettings(int levelid)
    {
        if (stageLevelSettings != null)
        {
            if (stageLevelSettings.Count > levelid)
            {
                return stageLevelSettings[levelid];
            }
        }
        return new LevelSettings();
    }

    /// <summary>
    /// -1 signals an unknown level. For example, levelid 5 with 3 levels loaded returns -1.
    /// </summary>
    public static float GetLevelTimeLimit(int levelid)
    {
        if (stageLevelSettings != null)
        {
            if (stageLevelSettings.Count > levelid)
            {
                return stageLevelSettings[levelid].levelTimeLimit;
            }
        }
        return -1.0f;
    }

    /// <summary>
    /// An unknown level yields a newly constructed LevelRequirement rather than null.
    /// </summary>
    public static LevelRequirement GetLevelRequirements(int levelid)
    {
        if (stageLevelSettings != null)
        {
            if (stageLevelSettings.Count > levelid)
            {
                return stageLevelSettings[levelid].levelStarSettings;
            }
        }
        return new LevelRequirement();
    }

    /// <summary>
    /// Returns the List held in the stored definition, which is a reference type, so a caller that
    /// adds or removes stations changes that level's data. Returns null for an unknown level.
    /// </summary>
    public static List<StationList> GetLevelStationData(int levelid)
    {
        if (stageLevelSettings != null)
        {
            if (stageLevelSettings.Count > levelid)
            {
                return stageLevelSettings[levelid].levelStations;
            }
        }
        return null;
    }

    /// <summary>
    /// Same lookup and null fallback as GetLevelStationData, for the level's customer list.
    /// </summary>
    public static List<CustomerList> GetLevelCustomerData(int levelid)
    {
        if (stageLevelSettings != null)
        {
            if (stageLevelSettings.Count > levelid)
            {
                return stageLevelSettings[levelid].levelCustomers;
            }
        }
        return null;
    }

    /// <summary>
    /// Returns -1 when no level table exists, whereas GetLevelCount reports 0 in the same case.
    /// </summary>
    public static int GetTotalLevelCount()
    {
        if (stageLevelSettings != null)
        {
            return stageLevelSettings.Count;
        }
        return -1;
    }

    /// <summary>
    /// The null-conditional comparison evaluates to false when stageLevelSettings is null, so a
    /// null table also ends in the null return.
    /// </summary>
    public static List<OrderType> GetLevelFoodOrderItemData(int levelid)
    {
        if (stageLevelSettings?.Count > levelid)
        {
            return stageLevelSettings?[levelid].availableOrders;
        }
        return null;
    }

    /// <summary>
    /// Returns zero when no table is loaded, which lets callers loop over the result without first
    /// checking for -1.
    /// </summary>
    public static int GetLevelCount()
    {
        return stageLevelSettings?.Count ?? 0;
    }

    /// <summary>
    /// Expects the file as: an int32 level count N; N float time limits; N one-star, N two-star and
    /// N three-star floats; N int32 station counts, then for each level its station IDs and then
    /// its waypoints; N customer counts, then for each level its IDs and quantities; N order
    /// counts, then for each level its order types; and last, four blocks of N floats for minimum
    /// spawn time, maximum spawn time, variance ratio and peak ratio. Nothing in the file marks
    /// where a block starts, so the writer must keep exactly this order.
    /// </summary>
    static void ReadInLevelData()
    {
        BinaryReader leveldatainput = new BinaryReader(File.Open(BuildLevelDataFileName(), FileMode.Open, FileAccess.Read));
        int numlevels = leveldatainput.ReadInt32();
        // Each fixed block is N times 4 bytes, so with N = 3 each block is 12 bytes.
        float[] levelTimeLimit = new float[numlevels];
        byte[] filedata = new byte[numlevels * sizeof(float)];
        // ReadBytes can return fewer bytes at the end of the stream. BlockCopy then copies only
        // what came back, and the remaining array elements stay zero.
        filedata = leveldatainput.ReadBytes(filedata.Length);
        // BlockCopy reinterprets the raw bytes as floats in the running machine's byte order,
        // whereas BinaryReader.ReadInt32, used for the count, always reads little-endian.
        System.Buffer.BlockCopy(filedata, 0, levelTimeLimit, 0, filedata.Length);
        float[] oneStars = new float[numlevels], twoStars = new float[numlevels], threeStars = new float[numlevels];
        filedata = new byte[numlevels * sizeof(float)];
        filedata = leveldatainput.ReadBytes(filedata.Length);
        System.Buffer.BlockCopy(filedata, 0, oneStars, 0, filedata.Length);
        // The two-star and three-star reads reuse filedata.Length from the previous read, which is
        // N times 4 as long as that read was complete.
        filedata = leveldatainput.ReadBytes(filedata.Length);
        System.Buffer.BlockCopy(filedata, 0, twoStars, 0, filedata.Length);
        filedata = leveldatainput.ReadBytes(filedata.Length);
        System.Buffer.BlockCopy(filedata, 0, threeStars, 0, filedata.Length);
        int[] stationCounts = new int[numlevels];
        filedata = new byte[numlevels * sizeof(int)];
        filedata = leveldatainput.ReadBytes(filedata.Length);
        System.Buffer.BlockCopy(filedata, 0, stationCounts, 0, filedata.Length);
        List<StationList[]> stageStationSettings = new List<StationList[]>();
        // The variable-length blocks follow the counts. A level with 6 stations takes 24 bytes of
        // station IDs, then 24 bytes of waypoints.
        foreach (int i in stationCounts)
        {
            StationList[] myStations = new StationList[i];
            int[] stationTemp = new int[i], waypointTemp = new int[i];
            // A count of 0 gives empty arrays and zero-length reads, so that level simply has no
            // stations.
            filedata = new byte[i * sizeof(int)];
            filedata = leveldatainput.ReadBytes(filedata.Length);
            System.Buffer.BlockCopy(filedata, 0, stationTemp, 0, filedata.Length);
            filedata = leveldatainput.ReadBytes(filedata.Length);
            System.Buffer.BlockCopy(filedata, 0, waypointTemp, 0, filedata.Length);
            for (int j=0;j<i;++j)
            {
                // File integers are cast straight to the enums with no range check, so a number
                // the enum does not define passes through unchanged.
                myStations[j].stationID = (StationTypes)stationTemp[j];
                myStations[j].stationWaypoint = (CardinalDirections)waypointTemp[j];
            }
            stageStationSettings.Add(myStations);
        }
        int[] customerCount = new int[numlevels];
        filedata = new byte[numlevels * sizeof(int)];
        filedata = leveldatainput.ReadBytes(filedata.Length);
        System.Buffer.BlockCopy(filedata, 0, customerCount, 0, filedata.Length);
        List<CustomerList[]> stageCustomerSettings = new List<CustomerList[]>();
        // Customers use the same two-block pattern: all of a level's customer IDs, then all of its
        // quantities, in matching order.
        foreach (int i in customerCount)
        {
            CustomerList[] myCustomers = new CustomerList[i];
            int[] customerIDTemp = new int[i], customerqtyTemp = new int[i];
            filedata = new byte[i * sizeof(int)];
            filedata = leveldatainput.ReadBytes(filedata.Length);
            System.Buffer.BlockCopy(filedata, 0, customerIDTemp, 0, filedata.Length);
            filedata = leveldatainput.ReadBytes(filedata.Length);
            System.Buffer.BlockCopy(filedata, 0, customerqtyTemp, 0, filedata.Length);
            for (int j = 0; j < i; ++j)
            {
                myCustomers[j].customerID = (CustomerTypes)customerIDTemp[j];
                myCustomers[j].quantity = customerqtyTemp[j];
            }
            stageCustomerSettings.Add(myCustomers);
        }
        int[] foodCount = new int[numlevels];
        filedata = new byte[numlevels * sizeof(int)];
        filedata = leveldatainput.ReadBytes(filedata.Length);
        System.Buffer.BlockCopy(filedata, 0, foodCount, 0, filedata.Length);
        List<OrderType[]> stageFoodSettings = new List<OrderType[]>();
        // Orders have a single block per level, one int32 order type each.
        foreach (int i in foodCount)
        {
            OrderType[] myFoods = new OrderType[i];
            int[] foodTemp = new int[i];
            filedata = new byte[i * sizeof(int)];
            filedata = leveldatainput.ReadBytes(filedata.Length);
            System.Buffer.BlockCopy(filedata, 0, foodTemp, 0, filedata.Length);
            for (int j = 0; j < i; ++j)
            {
                myFoods[j] =(OrderType)foodTemp[j];
            }
            stageFoodSettings.Add(myFoods);
        }
        // The four spawn-control float blocks are the last data in the file.
        float[] minSpawnTimes, maxSpawnTimes, spawnVarianceRatios, spawnPeakRatios;
        minSpawnTimes = new float[numlevels];
        maxSpawnTimes = new float[numlevels];
        spawnVarianceRatios = new float[numlevels];
        spawnPeakRatios = new float[numlevels];
        filedata = new byte[numlevels * sizeof(float)];
        filedata = leveldatainput.ReadBytes(filedata.Length);
        System.Buffer.BlockCopy(filedata, 0, minSpawnTimes, 0, filedata.Length);
        filedata = leveldatainput.ReadBytes(filedata.Length);
        System.Buffer.BlockCopy(filedata, 0, maxSpawnTimes, 0, filedata.Length);
        filedata = leveldatainput.ReadBytes(filedata.Length);
        System.Buffer.BlockCopy(filedata, 0, spawnVarianceRatios, 0, filedata.Length);
        filedata = leveldatainput.ReadBytes(filedata.Length);
        System.Buffer.BlockCopy(filedata, 0, spawnPeakRatios, 0, filedata.Length);
        // Replaces the empty list created in InitialSetup with one sized for N entries.
        stageLevelSettings = new List<LevelSettings>(numlevels);
        for (int i=0;i<numlevels;++i)
        {
            LevelSettings tempsettings = new LevelSettings();
            // In this path a level's ID equals its position in stageLevelSettings.
            tempsettings.levelID = i;
            tempsettings.levelTimeLimit = levelTimeLimit[i];
            tempsettings.levelStarSettings.oneStar = oneStars[i];
            tempsettings.levelStarSettings.twoStar = twoStars[i];
            tempsettings.levelStarSettings.threeStar = threeStars[i];
            // The per-level arrays are moved into new lists, because the LevelSettings fields and
            // the getters work with List instances.
            tempsettings.levelStations = new List<StationList>();
            foreach(StationList station in stageStationSettings[i])
            {
                tempsettings.levelStations.Add(station);
            }
            tempsettings.levelCustomers = new List<CustomerList>();
            foreach (CustomerList customer in stageCustomerSettings[i])
            {
                tempsettings.levelCustomers.Add(customer);
            }
            tempsettings.availableOrders = new List<OrderType>();
            foreach(OrderType food in stageFoodSettings[i])
            {
                tempsettings.availableOrders.Add(food);
            }
            tempsettings.levelSpawnSettings.minimumTime = minSpawnTimes[i];
            tempsettings.levelSpawnSettings.maximumTime = maxSpawnTimes[i];
            tempsettings.levelSpawnSettings.varianceRatio = spawnVarianceRatios[i];
            tempsettings.levelSpawnSettings.peakTimeRatio = spawnPeakRatios[i];
            stageLevelSettings.Add(tempsettings);
        }
        // Closing the reader also closes the FileStream it wraps.
        leveldatainput.Close();
    }

    /// <summary>
    /// Level data sits in Unity's StreamingAssets folder under the file name taken from
    /// GlobalConstants.
    /// </summary>
    static string BuildLevelDataFileName()
    {
        return Path.Combine(Application.streamingAssetsPath, GlobalConstants.LEVEL_DATA_FILE_NAME);
    }

    /// <summary>
    /// Expects an int32 customer count C, then C int32 customer IDs, then five blocks of C floats:
    /// wait time, minimum patience, maximum patience, minimum tipping and maximum tipping.
    /// </summary>
    static void ReadInCustomerData()
    {
        BinaryReader customerdatainput = new BinaryReader(File.Open(BuildCustomerDataFileName(), FileMode.Open, FileAccess.Read));
        // InitialSetup has already created the dictionary. This guard covers a call made while it
        // is still null.
        if (gameCustomerSettings == null)
        {
            gameCustomerSettings = new Dictionary<CustomerTypes, CustomerSettings>();
        }
        int numcustomers = -1;
        numcustomers = customerdatainput.ReadInt32();
        // Only a positive count reads any arrays; a count of 0 or a negative value takes the
        // built-in table in the else branch.
        if (numcustomers > 0)
        {
            // The ID block is C times 4 bytes. filedata is reallocated once for the float blocks
            // and then reused for all five, since each is also C times 4 bytes.
            byte[] filedata = new byte[numcustomers * sizeof(int)];
            int[] customerIDTemp = new int[numcustomers];
            float[] waittimes = new float[numcustomers], patientMINs = new float[numcustomers], patientMAXs = new float[numcustomers], tippingMINs = new float[numcustomers], tippingMAXs = new float[numcustomers];
            filedata = customerdatainput.ReadBytes(filedata.Length);
            System.Buffer.BlockCopy(filedata, 0, customerIDTemp, 0, filedata.Length);
            filedata = new byte[numcustomers * sizeof(float)];
            filedata = customerdatainput.ReadBytes(filedata.Length);
            System.Buffer.BlockCopy(filedata, 0, waittimes, 0, filedata.Length);
            filedata = customerdatainput.ReadBytes(filedata.Length);
            System.Buffer.BlockCopy(filedata, 0, patientMINs, 0, filedata.Length);
            filedata = customerdatainput.ReadBytes(filedata.Length);
            System.Buffer.BlockCopy(filedata, 0, patientMAXs, 0, filedata.Length);
            filedata = customerdatainput.ReadBytes(filedata.Length);
            System.Buffer.BlockCopy(filedata, 0, tippingMINs, 0, filedata.Length);
            filedata = customerdatainput.ReadBytes(filedata.Length);
            System.Buffer.BlockCopy(filedata, 0, tippingMAXs, 0, filedata.Length);
            for (int i=0;i< numcustomers;++i)
            {
                CustomerSettings tempsettings = new CustomerSettings();
                tempsettings.customerID = (CustomerTypes)customerIDTemp[i];
                tempsettings.waitTime = waittimes[i];
                tempsettings.minPatienceLevel = patientMINs[i];
                tempsettings.maxPatienceLevel = patientMAXs[i];
                tempsettings.minTippingLevel = tippingMINs[i];
                tempsettings.maxTippingLevel = tippingMAXs[i];
                // Dictionary.Add throws ArgumentException if the file lists the same customer type
                // twice, so the IDs in the file must be unique.
                gameCustomerSettings.Add(tempsettings.customerID, tempsettings);
            }
        }
        else
        {
            // This built-in table takes wait and patience values from GlobalConstants and writes
            // the tipping ranges here. For example, DEFAULT tips between 0.1 and 0.175, and
            // IMPATIENT between 0.05 and 0.3.
            CustomerSettings tempsettings = new CustomerSettings();
            tempsettings.customerID = CustomerTypes.DEFAULT;
            tempsettings.waitTime = GlobalConstants.DEFAULT_CUSTOMER_WAIT_TIME;
            tempsettings.minPatienceLevel = GlobalConstants.DEFAULT_CUSTOMER_PATIENCE_MIN;
            tempsettings.maxPatienceLevel = GlobalConstants.DEFAULT_CUSTOMER_PATIENCE_MAX;
            tempsettings.minTippingLevel = 0.1f;
            tempsettings.maxTippingLevel = 0.175f;
            gameCustomerSettings.Add(tempsettings.customerID, tempsettings);
            tempsettings = new CustomerSettings();
            tempsettings.customerID = CustomerTypes.LAX;
            tempsettings.waitTime = GlobalConstants.LAX_CUSTOMER_WAIT_TIME;
            tempsettings.minPatienceLevel = GlobalConstants.LAX_CUSTOMER_PATIENCE_MIN;
            tempsettings.maxPatienceLevel = GlobalConstants.LAX_CUSTOMER_PATIENCE_MAX;
            tempsettings.minTippingLevel = 0.125f;
            tempsettings.maxTippingLevel = 0.15f;
            gameCustomerSettings.Add(tempsettings.customerID, tempsettings);
            tempsettings = new CustomerSettings();
            tempsettings.customerID = CustomerTypes.IMPATIENT;
            tempsettings.waitTime = GlobalConstants.IMPATIENT_CUSTOMER_WAIT_TIME;
            tempsettings.minPatienceLevel = GlobalConstants.IMPATIENT_CUSTOMER_PATIENCE_MIN;
            tempsettings.maxPatienceLevel = GlobalConstants.IMPATIENT_CUSTOMER_PATIENCE_MAX;
            tempsettings.minTippingLevel = 0.05f;
            tempsettings.maxTippingLevel = 0.3f;
            gameCustomerSettings.Add(tempsettings.customerID, tempsettings);
            tempsettings = new CustomerSettings();
            tempsettings.customerID = CustomerTypes.GENEROUS;
            tempsettings.waitTime = GlobalConstants.GENEROUS_CUSTOMER_WAIT_TIME;
            tempsettings.minPatienceLevel = GlobalConstants.GENEROUS_CUSTOMER_PATIENCE_MIN;
            tempsettings.maxPatienceLevel = GlobalConstants.GENEROUS_CUSTOMER_PATIENCE_MAX;
            tempsettings.minTippingLevel = 0.15f;
            tempsettings.maxTippingLevel = 0.25f;
            gameCustomerSettings.Add(tempsettings.customerID, tempsettings);
            tempsettings = new CustomerSettings();
            tempsettings.customerID = CustomerTypes.STINGY;
            tempsettings.waitTime = GlobalConstants.STINGY_CUSTOMER_WAIT_TIME;
            tempsettings.minPatienceLevel = GlobalConstants.STINGY_CUSTOMER_PATIENCE_MIN;
            // STINGY's maximum patience is the literal 1.075 rather than a GlobalConstants entry.
            tempsettings.maxPatienceLevel = 1.075f;
            tempsettings.minTippingLevel = 0.05f;
            tempsettings.maxTippingLevel = 0.125f;
            gameCustomerSettings.Add(tempsettings.customerID, tempsettings);
        }
        customerdatainput.Close();
    }

    static string BuildCustomerDataFileName()
    {
        // The customer file sits alongside the level file in StreamingAssets.
        return Path.Combine(Application.streamingAssetsPath, GlobalConstants.CUSTOMER_DATA_FILE_NAME);
    }

    /// <summary>
    /// Returns 60 for a type with no entry.
    /// </summary>
    public static float GetCustomerWaitTime(CustomerTypes newcustomer)
    {
        float tempwaittime = 60.0f;
        if (gameCustomerSettings.ContainsKey(newcustomer))
        {
            tempwaittime = gameCustomerSettings[newcustomer].waitTime;
        }
        return tempwaittime;
    }

    /// <summary>
    /// Both outputs are 1.0 for an unknown type, so a range drawn between them always gives 1.0.
    /// </summary>
    public static void GetCustomerPatienceLevels(CustomerTypes newcustomer, out float minlevel, out float maxlevel)
    {
        if (gameCustomerSettings.ContainsKey(newcustomer))
        {
            minlevel = gameCustomerSettings[newcustomer].minPatienceLevel;
            maxlevel = gameCustomerSettings[newcustomer].maxPatienceLevel;
        }
        else
        {
            minlevel = 1.0f;
            maxlevel = 1.0f;
        }
    }

    /// <summary>
    /// Uses the same 1.0 fallback as the patience lookup. With the built-in table, GENEROUS yields
    /// 0.15 and 0.25.
    /// </summary>
    public static void GetCustomerTippingLevels(CustomerTypes newcustomer, out float minlevel, out float maxlevel)
    {
        if (gameCustomerSettings.ContainsKey(newcustomer))
        {
            minlevel = gameCustomerSettings[newcustomer].minTippingLevel;
            maxlevel = gameCustomerSettings[newcustomer].maxTippingLevel;
        }
        else
        {
            minlevel = 1.0f;
            maxlevel = 1.0f;
        }
    }

    /// <summary>
    /// Returns a new CustomerSettings filled from the stored entry. An unknown type comes back with
    /// customerID set to NONE, which callers can test for.
    /// </summary>
    public static CustomerSettings GetCustomerSettings(CustomerTypes newcustomer)
    {
        CustomerSettings tempcustomer = new CustomerSettings();
        if (gameCustomerSettings.ContainsKey(newcustomer))
        {
            tempcustomer.customerID = gameCustomerSettings[newcustomer].customerID;
            tempcustomer.waitTime = gameCustomerSettings[newcustomer].waitTime;
            tempcustomer.minPatienceLevel = gameCustomerSettings[newcustomer].minPatienceLevel;
            tempcustomer.maxPatienceLevel = gameCustomerSettings[newcustomer].maxPatienceLevel;
        }
        else
        {
            tempcustomer.customerID = CustomerTypes.NONE;
        }
        return tempcustomer;
    }

    /// <summary>
    /// The null-conditional comparison is false when no table exists. In that case, and for an id
    /// past the end, all four fields are set to -1.
    /// </summary>
    public static CustomerSpawnControls GetCustomerSpawnSettings(int levelid)
    {
        CustomerSpawnControls tempsettings = new CustomerSpawnControls();
        if (stageLevelSettings?.Count > levelid)
        {
            tempsettings = stageLevelSettings[levelid].levelSpawnSettings;
        }
        else
        {
            tempsettings.minimumTime = -1.0f;
            tempsettings.maximumTime = -1.0f;
            tempsettings.varianceRatio = -1.0f;
            tempsettings.peakTimeRatio = -1.0f;
        }
        return tempsettings;
    }

    /// <summary>
    /// Appends a default record for every level (only level 0 OPENED, all scores -1), then overlays
    /// values from the save file. The file holds an int32 count F, then F int32 completion states,
    /// then three blocks of F floats for the top, second and third scores, which is the layout
    /// SaveOutGameSaveData writes. Unlike the no-file path in InitialSetup, this path does not open
    /// extra levels in the editor.
    /// </summary>
    static void ReadInGameSaveData()
    {
        // InitialSetup leaves an empty list here, so the defaults start at index 0 and line up
        // with level numbers.
        if (stageLevelCompletion == null)
        {
            stageLevelCompletion = new List<LevelCompletedData>(stageLevelSettings?.Count ?? 10);
        }
        int numlevels = stageLevelSettings?.Count ?? 10;
        for (int i = 0; i < numlevels; ++i)
        {
            LevelCompletedData tempdata = new LevelCompletedData();
            if (i == 0)
            {
                tempdata.highestStar = LevelCompletedState.OPENED;
            }
            else
            {
                tempdata.highestStar = LevelCompletedState.CLOSED;
            }
            tempdata.topScore = -1.0f;
            tempdata.secondTopScore = -1.0f;
            tempdata.thirdTopScore = -1.0f;
            stageLevelCompletion.Add(tempdata);
        }
        using BinaryReader gamesaveinput = new BinaryReader(File.Open(BuildLevelCompletionFileName(), FileMode.Open, FileAccess.Read));
        // F may differ from the level count. With F = 2 and 3 levels loaded, level 2 keeps its
        // default record.
        int filenum = gamesaveinput.ReadInt32();
        byte[] filedata = new byte[filenum * sizeof(int)];
        int[] tempstates = new int[filenum];
        float[] tempscores1 = new float[filenum];
        float[] tempscores2 = new float[filenum];
        float[] tempscores3 = new float[filenum];
        filedata = gamesaveinput.ReadBytes(filedata.Length);
        Buffer.BlockCopy(filedata, 0, tempstates, 0, filedata.Length);
        filedata = new byte[filenum * sizeof(float)];
        filedata = gamesaveinput.ReadBytes(filedata.Length);
        Buffer.BlockCopy(filedata, 0, tempscores1, 0, filedata.Length);
        filedata = gamesaveinput.ReadBytes(filedata.Length);
        Buffer.BlockCopy(filedata, 0, tempscores2, 0, filedata.Length);
        filedata = gamesaveinput.ReadBytes(filedata.Length);
        Buffer.BlockCopy(filedata, 0, tempscores3, 0, filedata.Length);
        // The index goes up to the count stored in the file or the number of loaded levels,
        // whichever is smaller, so entries for levels not loaded are skipped.
        for (int i = 0; i < filenum && i < stageLevelCompletion.Count; ++i)
        {
            LevelCompletedData tempdata = new LevelCompletedData();
            // tempdata takes the level's current record, is overwritten field by field from the
            // file, and is stored back into the same slot.
            tempdata = stageLevelCompletion[i];
            // Stored state integers are cast to LevelCompletedState without validation.
            tempdata.highestStar = (LevelCompletedState)tempstates[i];
            tempdata.topScore = tempscores1[i];
            tempdata.secondTopScore = tempscores2[i];
            tempdata.thirdTopScore = tempscores3[i];
            stageLevelCompletion[i] = tempdata;
        }
        gamesaveinput.Close();
    }
    /// <summary>
    /// Writes the completion table in the layout ReadInGameSaveData expects: an int32 count, the
    /// states, then the three score blocks. When the table is null or empty nothing is written, and
    /// any existing save file stays as it was.
    /// </summary>
    public static void SaveOutGameSaveData()
    {
        if (stageLevelCompletion?.Count > 0)
        {
            // FileMode.Create truncates an existing file, so the whole table is rewritten on every
            // save. The file is written into StreamingAssets next to the read-only data files.
            BinaryWriter gamesaveoutput = new BinaryWriter(File.Open(BuildLevelCompletionFileName(), FileMode.Create, FileAccess.Write));
            gamesaveoutput.Seek(0, SeekOrigin.Begin);
            int filenum = stageLevelCompletion.Count;
            gamesaveoutput.Write(filenum);
            byte[] filedata = new byte[filenum * sizeof(int)];
            int[] tempstates = new int[filenum];
            float[] tempscores1 = new float[filenum];
            float[] tempscores2 = new float[filenum];
            float[] tempscores3 = new float[filenum];
            // Each record is split into one array per field, so each field can be written as a
            // single contiguous block.
            for (int i = 0; i < filenum; ++i)
            {
                tempstates[i] = (int)stageLevelCompletion[i].highestStar;
                tempscores1[i] = stageLevelCompletion[i].topScore;
                tempscores2[i] = stageLevelCompletion[i].secondTopScore;
                tempscores3[i] = stageLevelCompletion[i].thirdTopScore;
            }
            // BlockCopy turns the state ints into raw bytes in the machine's byte order, matching
            // the BlockCopy used when reading.
            Buffer.BlockCopy(tempstates, 0, filedata, 0, filedata.Length);
            gamesaveoutput.Write(filedata, 0, filedata.Length);
            // All three score blocks are F times 4 bytes, so one buffer serves each in turn. With
            // F = 3, each write is 12 bytes.
            filedata = new byte[filenum * sizeof(float)];
            Buffer.BlockCopy(tempscores1, 0, filedata, 0, filedata.Length);
            gamesaveoutput.Write(filedata, 0, filedata.Length);
            Buffer.BlockCopy(tempscores2, 0, filedata, 0, filedata.Length);
            gamesaveoutput.Write(filedata, 0, filedata.Length);
            Buffer.BlockCopy(tempscores3, 0, filedata, 0, filedata.Length);
            gamesaveoutput.Write(filedata, 0, filedata.Length);
            gamesaveoutput.Close();
        }
    }
    static string BuildLevelCompletionFileName()
    {
        // The save file shares the StreamingAssets folder with the definition files.
        return Path.Combine(Application.streamingAssetsPath, GlobalConstants.GAME_SAVE_FILE_NAME);
    }

    /// <summary>
    /// Any id outside 0 to Count-1, or a null table, reports CLOSED.
    /// </summary>
    public static LevelCompletedState GetLevelCompletionState(int levelid)
    {
        LevelCompletedState returnstate = LevelCompletedState.CLOSED;
        // The lifted comparison with a null count is false, which covers the case where no table
        // is loaded.
        if (levelid > -1 && levelid < stageLevelCompletion?.Count)
        {
            returnstate = stageLevelCompletion[levelid].highestStar;
        }
        return returnstate;
    }

    /// <summary>
    /// Only raises the stored state. It replaces the state when newstate is greater by enum value,
    /// so the order of the LevelCompletedState members decides what counts as progress, and a
    /// newstate equal to or below the stored one is ignored.
    /// </summary>
    public static void UpdateLevelCompletionState(int levelid, LevelCompletedState newstate)
    {
        if (levelid > -1 && levelid < stageLevelCompletion?.Count)
        {
            if (stageLevelCompletion[levelid].highestStar < newstate)
            {
                LevelCompletedData tempdata = stageLevelCompletion[levelid];
                tempdata.highestStar = newstate;
                stageLevelCompletion[levelid] = tempdata;
            }
        }
    }
    /// <summary>
    /// Keeps the three best scores in descending order by inserting newscore and shifting lower
    /// ones down, dropping the old third. For example, with 50, 30, -1 stored, 40 gives 50, 40, 30,
    /// and a later 20 changes nothing. The comparisons are strict, so a score equal to the top goes
    /// into second place: 50 then gives 50, 50, 40.
    /// </summary>
    public static void UpdateLevelCompletionScore(int levelid, float newscore)
    {
        if (levelid > -1 && levelid < stageLevelCompletion?.Count)
        {
            LevelCompletedData tempdata = stageLevelCompletion[levelid];
            if (tempdata.topScore < newscore)
            {
                tempdata.thirdTopScore = tempdata.secondTopScore;
                tempdata.secondTopScore = tempdata.topScore;
                tempdata.topScore = newscore;
            }
            else if (tempdata.secondTopScore < newscore)
            {
                tempdata.thirdTopScore = tempdata.secondTopScore;
                tempdata.secondTopScore = newscore;
            }
            else if (tempdata.thirdTopScore < newscore)
            {
                tempdata.thirdTopScore = newscore;
            }
            stageLevelCompletion[levelid] = tempdata;
        }
    }

    /// <summary>
    /// Returns 0 for an unknown level, whereas a known level with no recorded score returns -1.
    /// </summary>
    public static float GetLevelTopScore(int levelid)
    {
        float returntopscore = 0.0f;
        if (levelid > -1 && levelid < stageLevelCompletion?.Count)
        {
            returntopscore = stageLevelCompletion[levelid].topScore;
        }
        return returntopscore;
    }

    /// <summary>
    /// Same bounds handling and 0 fallback as GetLevelTopScore, for the second slot.
    /// </summary>
    public static float GetLevelSecondTopScore(int levelid)
    {
        float returntopscore = 0.0f;
        if (levelid > -1 && levelid < stageLevelCompletion?.Count)
        {
            returntopscore = stageLevelCompletion[levelid].secondTopScore;
        }
        return returntopscore;
    }

    /// <summary>
    /// Same bounds handling and 0 fallback as GetLevelTopScore, for the third slot.
    /// </summary>
    public static float GetLevelThirdTopScore(int levelid)
    {
        float returntopscore = 0.0f;
        if (levelid > -1 && levelid < stageLevelCompletion?.Count)
        {
            returntopscore = stageLevelCompletion[levelid].thirdTopScore;
        }
        return returntopscore;
    }

    static string BuildCookingDataFileName()
    {
        return Path.Combine(Application.streamingAssetsPath, "GameMemory.dll");
    }

    static string BuildFoodItemDataFilename()
    {
        // The food value file sits in StreamingAssets under a GlobalConstants name.
        return Path.Combine(Application.streamingAssetsPath, GlobalConstants.FOOD_ITEM_DATA_FILE_NAME);
    }

    /// <summary>
    /// Fills foodItemValueSettings with one float per FoodItemValues member below _COUNT. From a
    /// file it reads _COUNT packed floats in enum order; without the file, each value comes from
    /// the matching GlobalConstants entry.
    /// </summary>
    static void LoadFoodItemData()
    {
        string datafilename = BuildFoodItemDataFilename();
        foodItemValueSettings = new Dictionary<FoodItemValues, float>();
        // _COUNT serves as the member count, which requires the enum values to run 0, 1, 2 and so
        // on up to it. For example, if _COUNT were 25, the file would need to supply 100 bytes.
        int numitems = (int)FoodItemValues._COUNT;
        FoodItemValues itemtoupdate = FoodItemValues._COUNT;
        if (File.Exists(datafilename))
        {
            BinaryReader fooditemvalueinput = new BinaryReader(File.Open(datafilename, FileMode.Open, FileAccess.Read));
            float[] itemValues = new float[numitems];
            byte[] itemdata = new byte[numitems * sizeof(float)];
            itemdata = fooditemvalueinput.ReadBytes(itemdata.Length);
            // As with the other files, the floats are read in the machine's byte order, and a
            // short file leaves the trailing values at zero.
            Buffer.BlockCopy(itemdata, 0, itemValues, 0, itemdata.Length);
            for (int i = 0; i < numitems; ++i)
            {
                itemtoupdate = (FoodItemValues)i;
                // Entries at index 12 and above are stored with their sign flipped, so 0.5 in the
                // file becomes -0.5. The first 12 are kept as written.
                float tempfloat = (i < 12) ? itemValues[i] : -(itemValues[i]);
                if (foodItemValueSettings.ContainsKey(itemtoupdate))
                {
                    foodItemValueSettings[itemtoupdate] = tempfloat;
                }
                else
                {
                    foodItemValueSettings.Add(itemtoupdate, tempfloat);
                }
            }
            fooditemvalueinput.Close();
        }
        else
        {
            // This fallback stores the constants as they are, without the sign flip applied to
            // file values from index 12 up, so the stored values carry whatever sign the constants
            // have.
            for (int i = 0; i < numitems; ++i)
            {
                itemtoupdate = (FoodItemValues)i;
                // A member with no matching case gets no entry, and GetFoodItemValue then returns
                // 0 for it.
                switch (itemtoupdate)
                {
                    case FoodItemValues.SALE_SINGLE_BURGER:
                        if (foodItemValueSettings.ContainsKey(itemtoupdate))
                        {
                            foodItemValueSettings[itemtoupdate] = GlobalConstants.SALE_SINGLE_BURGER;
                        }
                        else
                        {
                            foodItemValueSettings.Add(itemtoupdate, GlobalConstants.SALE_SINGLE_BURGER);
                        }
                        break;
                    case FoodItemValues.SALE_DOUBLE_BURGER:
                        if (foodItemValueSettings.ContainsKey(itemtoupdate))
                        {
                            foodItemValueSettings[itemtoupdate] = GlobalConstants.SALE_DOUBLE_BURGER;
                        }
                        else
                        {
                            foodItemValueSettings.Add(itemtoupdate, GlobalConstants.SALE_DOUBLE_BURGER);
                        }
                        break;
                    case FoodItemValues.SALE_ADD_CHEESE:
                        if (foodItemValueSettings.ContainsKey(itemtoupdate))
                        {
                            foodItemValueSettings[itemtoupdate] = GlobalConstants.SALE_ADD_CHEESE;
                        }
                        else
                        {
                            foodItemValueSettings.Add(itemtoupdate, GlobalConstants.SALE_ADD_CHEESE);
                        }
                        break;
                    case FoodItemValues.SALE_ADD_TOMATO:
                        if (foodItemValueSettings.ContainsKey(itemtoupdate))
                        {
                            foodItemValueSettings[itemtoupdate] = GlobalConstants.SALE_ADD_TOMATO;
                        }
                        else
                        {
                            foodItemValueSettings.Add(itemtoupdate, GlobalConstants.SALE_ADD_TOMATO);
                        }
                        break;
                    case FoodItemValues.SALE_ADD_KETCHUP:
                        if (foodItemValueSettings.ContainsKey(itemtoupdate))
                        {
                            foodItemValueSettings[itemtoupdate] = GlobalConstants.SALE_ADD_KETCHUP;
                        }
                        else
                        {
                            foodItemValueSettings.Add(itemtoupdate, GlobalConstants.SALE_ADD_KETCHUP);
                        }
                        break;
                    case FoodItemValues.SALE_ADD_MUSTARD:
                        if (foodItemValueSettings.ContainsKey(itemtoupdate))
                        {
                            foodItemValueSettings[itemtoupdate] = GlobalConstants.SALE_ADD_MUSTARD;
                        }
                        else
                        {
                            foodItemValueSettings.Add(itemtoupdate, GlobalConstants.SALE_ADD_MUSTARD);
                        }
                        break;
                    case FoodItemValues.SALE_SMALL_FRY:
                        if (foodItemValueSettings.ContainsKey(itemtoupdate))
                        {
                            foodItemValueSettings[itemtoupdate] = GlobalConstants.SALE_SMALL_FRY;
                        }
                        else
                        {
                            foodItemValueSettings.Add(itemtoupdate, GlobalConstants.SALE_SMALL_FRY);
                        }
                        break;
                    case FoodItemValues.SALE_MEDIUM_FRY:
                        if (foodItemValueSettings.ContainsKey(itemtoupdate))
                        {
                            foodItemValueSettings[itemtoupdate] = GlobalConstants.SALE_MEDIUM_FRY;
                        }
                        else
                        {
                            foodItemValueSettings.Add(itemtoupdate, GlobalConstants.SALE_MEDIUM_FRY);
                        }
                        break;
                    case FoodItemValues.SALE_LARGE_FRY:
                        if (foodItemValueSettings.ContainsKey(itemtoupdate))
                        {
                            foodItemValueSettings[itemtoupdate] = GlobalConstants.SALE_LARGE_FRY;
                        }
                        else
                        {
                            foodItemValueSettings.Add(itemtoupdate, GlobalConstants.SALE_LARGE_FRY);
                        }
                        break;
                    case FoodItemValues.SALE_SMALL_DRINK:
                        if (foodItemValueSettings.ContainsKey(itemtoupdate))
                        {
                            foodItemValueSettings[itemtoupdate] = GlobalConstants.SALE_SMALL_DRINK;
                        }
                        else
                        {
                            foodItemValueSettings.Add(itemtoupdate, GlobalConstants.SALE_SMALL_DRINK);
                        }
                        break;
                    case FoodItemValues.SALE_MEDIUM_DRINK:
                        if (foodItemValueSettings.ContainsKey(itemtoupdate))
                        {
                            foodItemValueSettings[itemtoupdate] = GlobalConstants.SALE_MEDIUM_DRINK;
                        }
                        else
                        {
                            foodItemValueSettings.Add(itemtoupdate, GlobalConstants.SALE_MEDIUM_DRINK);
                        }
                        break;
                    case FoodItemValues.SALE_LARGE_DRINK:
                        if (foodItemValueSettings.ContainsKey(itemtoupdate))
                        {
                            foodItemValueSettings[itemtoupdate] = GlobalConstants.SALE_LARGE_DRINK;
                        }
                        else
                        {
                            foodItemValueSettings.Add(itemtoupdate, GlobalConstants.SALE_LARGE_DRINK);
                        }
                        break;
                    case FoodItemValues.COST_BURGER_BOTTOM_BUN:
                        if (foodItemValueSettings.ContainsKey(itemtoupdate))
                        {
                            foodItemValueSettings[itemtoupdate] = GlobalConstants.COST_BURGER_BOTTOM_BUN;
                        }
                        else
                        {
                            foodItemValueSettings.Add(itemtoupdate, GlobalConstants.COST_BURGER_BOTTOM_BUN);
                        }
                        break;
                    case FoodItemValues.COST_BURGER_PATTY:
                        if (foodItemValueSettings.ContainsKey(itemtoupdate))
                        {
                            foodItemValueSettings[itemtoupdate] = GlobalConstants.COST_BURGER_PATTY;
                        }
                        else
                        {
                            foodItemValueSettings.Add(itemtoupdate, GlobalConstants.COST_BURGER_PATTY);
                        }
                        break;
                    case FoodItemValues.COST_BURGER_TOP_BUN:
                        if (foodItemValueSettings.ContainsKey(itemtoupdate))
                        {
                            foodItemValueSettings[itemtoupdate] = GlobalConstants.COST_BURGER_TOP_BUN;
                        }
                        else
                        {
                            foodItemValueSettings.Add(itemtoupdate, GlobalConstants.COST_BURGER_TOP_BUN);
                        }
                        break;
                    case FoodItemValues.COST_CHEESE:
                        if (foodItemValueSettings.ContainsKey(itemtoupdate))
                        {
                            foodItemValueSettings[itemtoupdate] = GlobalConstants.COST_CHEESE;
                        }
                        else
                        {
                            foodItemValueSettings.Add(itemtoupdate, GlobalConstants.COST_CHEESE);
                        }
                        break;
                    case FoodItemValues.COST_TOMATO:
                        if (foodItemValueSettings.ContainsKey(itemtoupdate))
                        {
                            foodItemValueSettings[itemtoupdate] = GlobalConstants.COST_TOMATO;
                        }
                        else
                        {
                            foodItemValueSettings.Add(itemtoupdate, GlobalConstants.COST_TOMATO);
                        }
                        break;
                    case FoodItemValues.COST_SMALL_FRY_BOX:
                        if (foodItemValueSettings.ContainsKey(itemtoupdate))
                        {
                            foodItemValueSettings[itemtoupdate] = GlobalConstants.COST_SMALL_FRY_BOX;
                        }
                        else
                        {
                            foodItemValueSettings.Add(itemtoupdate, GlobalConstants.COST_SMALL_FRY_BOX);
                        }
                        break;
                    case FoodItemValues.COST_MEDIUM_FRY_BOX:
                        if (foodItemValueSettings.ContainsKey(itemtoupdate))
                        {
                            foodItemValueSettings[itemtoupdate] = GlobalConstants.COST_MEDIUM_FRY_BOX;
                        }
                        else
                        {
                            foodItemValueSettings.Add(itemtoupdate, GlobalConstants.COST_MEDIUM_FRY_BOX);
                        }
                        break;
                    case FoodItemValues.COST_LARGE_FRY_BOX:
                        if (foodItemValueSettings.ContainsKey(itemtoupdate))
                        {
                            foodItemValueSettings[itemtoupdate] = GlobalConstants.COST_LARGE_FRY_BOX;
                        }
                        else
                        {
                            foodItemValueSettings.Add(itemtoupdate, GlobalConstants.COST_LARGE_FRY_BOX);
                        }
                        break;
                    case FoodItemValues.COST_FRY_BASKET_FILL:
                        if (foodItemValueSettings.ContainsKey(itemtoupdate))
                        {
                            foodItemValueSettings[itemtoupdate] = GlobalConstants.COST_FRY_BASKET_FILL;
                        }
                        else
                        {
                            foodItemValueSettings.Add(itemtoupdate, GlobalConstants.COST_FRY_BASKET_FILL);
                        }
                        break;
                    case FoodItemValues.COST_SMALL_DRINK_CUP:
                        if (foodItemValueSettings.ContainsKey(itemtoupdate))
                        {
                            foodItemValueSettings[itemtoupdate] = GlobalConstants.COST_SMALL_DRINK_CUP;
                        }
                        else
                        {
                            foodItemValueSettings.Add(itemtoupdate, GlobalConstants.COST_SMALL_DRINK_CUP);
                        }
                        break;
                    case FoodItemValues.COST_MEDIUM_DRINK_CUP:
                        if (foodItemValueSettings.ContainsKey(itemtoupdate))
                        {
                            foodItemValueSettings[itemtoupdate] = GlobalConstants.COST_MEDIUM_DRINK_CUP;
                        }
                        else
                        {
                            foodItemValueSettings.Add(itemtoupdate, GlobalConstants.COST_MEDIUM_DRINK_CUP);
                        }
                        break;
                    case FoodItemValues.COST_LARGE_DRINK_CUP:
                        if (foodItemValueSettings.ContainsKey(itemtoupdate))
                        {
                            foodItemValueSettings[itemtoupdate] = GlobalConstants.COST_LARGE_DRINK_CUP;
                        }
                        else
                        {
                            foodItemValueSettings.Add(itemtoupdate, GlobalConstants.COST_LARGE_DRINK_CUP);
                        }
                        break;
                    case FoodItemValues.COST_DRINK_FILL_PER_SECOND:
                        if (foodItemValueSettings.ContainsKey(itemtoupdate))
                        {
                            foodItemValueSettings[itemtoupdate] = GlobalConstants.COST_DRINK_FILL_PER_SECOND;
                        }
                        else
                        {
                            foodItemValueSettings.Add(itemtoupdate, GlobalConstants.COST_DRINK_FILL_PER_SECOND);
                        }
                        break;
                }
            }
        }
    }

    /// <summary>
    /// Returns 0 for an item with no entry.
    /// </summary>
    public static float GetFoodItemValue(FoodItemValues newitem)
    {
        float returnValue = 0.0f;
        if (foodItemValueSettings.ContainsKey(newitem))
        {
            returnValue = foodItemValueSettings[newitem];
        }
        return returnValue;
    }
}
