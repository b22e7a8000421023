/*
 * Builds the burger game's prefabs in memory: the single-grill station, the ingredient station,
 * and the fire, materials, burger combinations and clips that the burger code loads by path. Each
 * public builder first makes the item prefabs it hands out, then builds the station through Make
 * and sets private fields by name with Wire.Set. BurgerResources registers the patty materials,
 * and BurgerPatty loads them back by the same paths. So BurgerResources must run before
 * BurgerStation builds a patty. Burger combinations are flag unions built by OR, so a combination
 * stands for a set of parts, whatever order they were added in.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using TMPro;
using Valve.VR.InteractionSystem;

public static partial class Prefabs
{
    /// <summary>
    /// Each burger prefab is registered under this folder plus its combination's ToString, which is
    /// how the burger code finds the prefab for a combination.
    /// </summary>
    const string BurgerFolder = "Prefabs/Food/Burger/";
    /// <summary>
    /// Folder of the three patty materials; BurgerResources registers them under it and BurgerPatty
    /// loads them back through the same paths.
    /// </summary>
    const string BurgerMaterials = "Materials/Food/Burger/";

    /// <summary>
    /// The burgers of the menu, each built in the order the parts go on. Every combination on the
    /// way has a prefab; any other combination has none, so Burger refuses the ingredient that
    /// would make it. Ketchup or mustard squirted right after the second patty also has a prefab,
    /// since Burger spawns sauced burgers without asking first.
    /// </summary>
    static readonly ConstructedFoodTypes[][] BurgerRecipes =
    {
        new[] { ConstructedFoodTypes.BOTTOM_BUN, ConstructedFoodTypes.PATTY, ConstructedFoodTypes.TOP_BUN },
        new[] { ConstructedFoodTypes.BOTTOM_BUN, ConstructedFoodTypes.PATTY, ConstructedFoodTypes.SECOND_PATTY, ConstructedFoodTypes.TOP_BUN },
        new[] { ConstructedFoodTypes.BOTTOM_BUN, ConstructedFoodTypes.PATTY, ConstructedFoodTypes.CHEESE, ConstructedFoodTypes.TOP_BUN },
        new[] { ConstructedFoodTypes.BOTTOM_BUN, ConstructedFoodTypes.PATTY, ConstructedFoodTypes.TOMATO, ConstructedFoodTypes.TOP_BUN },
        new[] { ConstructedFoodTypes.BOTTOM_BUN, ConstructedFoodTypes.PATTY, ConstructedFoodTypes.KETCHUP, ConstructedFoodTypes.TOP_BUN },
        new[] { ConstructedFoodTypes.BOTTOM_BUN, ConstructedFoodTypes.PATTY, ConstructedFoodTypes.MUSTARD, ConstructedFoodTypes.TOP_BUN },
        new[] { ConstructedFoodTypes.BOTTOM_BUN, ConstructedFoodTypes.PATTY, ConstructedFoodTypes.SECOND_PATTY, ConstructedFoodTypes.KETCHUP },
        new[] { ConstructedFoodTypes.BOTTOM_BUN, ConstructedFoodTypes.PATTY, ConstructedFoodTypes.SECOND_PATTY, ConstructedFoodTypes.MUSTARD },
    };

    /// <summary>
    /// The single-grill burger station: the grill and its station, a patty dispenser, the bun
    /// spawn points, the ketchup and mustard bottles, the fire extinguisher and the fire alarm.
    /// </summary>
    public static GameObject BurgerStation()
    {
        // The item prefabs are made before the station so its lambda can wire them in; this one
        // cost display is shared by the patty dispenser and both bun spawn points.
        GameObject costDisplay = BurgerCostDisplay();
        GameObject patty = BurgerPatty();
        GameObject bottomBun = BurgerIngredient("Bottom Bun", BurgerIngredientTypes.BOTTOM_BUN);
        GameObject topBun = BurgerIngredient("Top Bun", BurgerIngredientTypes.TOP_BUN);
        return Make("Burger Station Single Grill", root =>
        {
            GrillStation station = root.AddComponent<GrillStation>();
            List<AudioSource> channels = new List<AudioSource>();
            // Two cook-sound children, each with a non-looping 1 s clip (44100 samples), fill the
            // station's myAudioChannels list.
            for (int i = 0; i < 2; i++)
            {
                channels.Add(BurgerSound(Wire.Child(root, "Cook Sound " + i), "FIN_Grill_Good_Cook_01", 1f, false));
            }
            Wire.Set(station, "myAudioChannels", channels);

            // The grill is a trigger box one unit above the station root and refers back to the
            // station that owns the cook channels.
            GameObject grill = Wire.Child(root, "Grill", typeof(BoxCollider), typeof(NewBurgerGrill));
            grill.transform.localPosition = new Vector3(0f, 1f, 0f);
            grill.GetComponent<BoxCollider>().isTrigger = true;
            Wire.Set(grill.GetComponent<NewBurgerGrill>(), "myStationReference", station);

            // Dispenser hands back the BurgerPattySpawn it built; its object is moved beside the
            // grill and given a trigger Pull child that refers back to that same spawn.
            BurgerPattySpawn spawn = Dispenser(root, "Patty Dispenser", patty, BurgerIngredientTypes.PATTY, 0.15f, costDisplay);
            GameObject dispenser = spawn.gameObject;
            dispenser.transform.localPosition = new Vector3(1f, 1f, 0f);
            GameObject pull = Wire.Child(dispenser, "Pull", typeof(BoxCollider), typeof(BurgerPattySpawnPull));
            pull.GetComponent<BoxCollider>().isTrigger = true;
            Wire.Set(pull.GetComponent<BurgerPattySpawnPull>(), "mySpawnReference", spawn);

            // Both bun points sit left of the grill, 0.3 apart on x, each with its own bun prefab
            // and the shared cost display.
            BurgerIngredientPoint(root, "Bottom Bun Spawn Point", bottomBun, BurgerIngredientTypes.BOTTOM_BUN, new Vector3(-1f, 1f, 0f), costDisplay);
            BurgerIngredientPoint(root, "Top Bun Spawn Point", topBun, BurgerIngredientTypes.TOP_BUN, new Vector3(-1.3f, 1f, 0f), costDisplay);

            // Ketchup and mustard are built identically; only the name and position differ.
            BurgerCondiment(root, "Ketchup", new Vector3(0.5f, 1f, 0.4f));
            BurgerCondiment(root, "Mustard", new Vector3(0.7f, 1f, 0.4f));

            // The extinguisher is a throwable body with a looping 2 s sound; its spray, button and
            // handle are children.
            GameObject extinguisher = Wire.Child(root, "Fire Extinguisher", typeof(BoxCollider), typeof(Rigidbody), typeof(Throwable));
            extinguisher.transform.localPosition = new Vector3(1.6f, 0.5f, 0.4f);
            BurgerSound(extinguisher, "FIN_Fire_Ext_Loop_01", 2f, true);
            GameObject spray = Wire.Child(extinguisher, "Spray", typeof(ParticleSystem));
            spray.tag = "Fire Extinguisher";
            // Wire.Set hands back the component it was given, so the FireExtinguisher is added,
            // given the spray's particles and kept for the button listeners in one step.
            FireExtinguisher fireExtinguisher = Wire.Set(extinguisher.AddComponent<FireExtinguisher>(), "particleSystem", spray.GetComponent<ParticleSystem>());
            GameObject button = Wire.Child(extinguisher, "Button", typeof(Interactable), typeof(HoverButton));
            button.transform.localPosition = new Vector3(0f, 0.5f, 0f);
            // Holding the button in sprays: the push calls OnButtonUp (which starts the spray), letting go OnButtonDown (which stops it).
            button.GetComponent<HoverButton>().onButtonDown.AddPersistentListener(fireExtinguisher.OnButtonUp);
            button.GetComponent<HoverButton>().onButtonUp.AddPersistentListener(fireExtinguisher.OnButtonDown);
            // The handle gets the button's transform and a rotation range from 0 to -25.
            FireExtinguisherHandle handle = Wire.Child(extinguisher, "Handle", typeof(FireExtinguisherHandle)).GetComponent<FireExtinguisherHandle>();
            Wire.Set(handle, "buttonTransform", button.transform);
            Wire.Set(handle, "startRotation", 0f);
            Wire.Set(handle, "endRotation", -25f);

            // The alarm light starts disabled; the alarm is found by its "Fire Alarm" tag and
            // loops a 2 s clip.
            GameObject alarm = Wire.Child(root, "Fire Alarm", typeof(Light));
            alarm.tag = "Fire Alarm";
            alarm.transform.localPosition = new Vector3(0f, 2.5f, 0.5f);
            alarm.GetComponent<Light>().enabled = false;
            BurgerSound(alarm, "FIN_Fire_Alarm_01", 2f, true);
            alarm.AddComponent<FireAlarm>();
        });
    }

    /// <summary>
    /// The burger ingredient station: a counter top to build on, a plate spawn, a construction spot
    /// and the cheese and tomato stacks.
    /// </summary>
    public static GameObject BurgerIngredientStation()
    {
        // The plate prefab: a solid body tagged "Plate" with a child trigger tagged
        // "PlateTrigger"; the plate spawn below is given it.
        GameObject plate = Make("Plate", p =>
        {
            p.tag = "Plate";
            p.AddComponent<BoxCollider>();
            p.AddComponent<Rigidbody>();
            p.AddComponent<Plate>();
            GameObject trigger = Wire.Child(p, "Plate Trigger", typeof(BoxCollider));
            trigger.tag = "PlateTrigger";
            trigger.GetComponent<BoxCollider>().isTrigger = true;
        });
        GameObject cheese = BurgerIngredient("Cheese", BurgerIngredientTypes.CHEESE);
        GameObject tomato = BurgerIngredient("Tomato", BurgerIngredientTypes.TOMATO);
        return Make("Burger Ingredient Station", root =>
        {
            // The counter top is a solid box tagged "Counter" at height 0.9, just under the 1.0
            // height of the plate spawn, construction spot and stacks.
            GameObject counter = Wire.Child(root, "Counter Top", typeof(BoxCollider));
            counter.tag = "Counter";
            counter.transform.localPosition = new Vector3(0f, 0.9f, 0f);

            // The plate spawn is a trigger at x -0.6 and places the plate prefab at its own child
            // point's transform.
            GameObject plates = Wire.Child(root, "Plate Spawn", typeof(BoxCollider), typeof(PlateSpawn));
            plates.transform.localPosition = new Vector3(-0.6f, 1f, 0f);
            plates.GetComponent<BoxCollider>().isTrigger = true;
            Wire.Set(plates.GetComponent<PlateSpawn>(), "plate", plate);
            Wire.Set(plates.GetComponent<PlateSpawn>(), "spawnPosition", Wire.Child(plates, "Plate Spawn Point").transform);

            // The construction spot is a trigger box at the centre of the station.
            GameObject spot = Wire.Child(root, "Construction Spot", typeof(BoxCollider), typeof(ConstructionSpot));
            spot.transform.localPosition = new Vector3(0f, 1f, 0f);
            spot.GetComponent<BoxCollider>().isTrigger = true;

            // Cheese and tomato stacks sit to the right, 0.3 apart on x and 0.3 back.
            BurgerStack(root, "Cheese Stack", cheese, new Vector3(0.5f, 1f, 0.3f));
            BurgerStack(root, "Tomato Stack", tomato, new Vector3(0.8f, 1f, 0.3f));
        });
    }

    /// <summary>
    /// What the burger code loads by path: the fire, a burger for each combination of the menu's
    /// recipes, the burger materials and the one-shot clips played through the audio pool.
    /// </summary>
    static void BurgerResources()
    {
        // The fire is registered under "Prefabs/Group Fire": a trigger box with a looping 3 s
        // sound, two flame particle children at a tenth of unit scale, particlesCountToExtinguish
        // 20 and peakScale 1.
        Resources.Register("Prefabs/Group Fire", Make("Group Fire", root =>
        {
            root.AddComponent<BoxCollider>().isTrigger = true;
            BurgerSound(root, "FIN_Fire_Loop_01", 3f, true);
            Wire.Set(root.AddComponent<Fire>(), "particlesCountToExtinguish", 20);
            Wire.Set(root.GetComponent<Fire>(), "peakScale", 1f);
            GameObject flames = Wire.Child(root, "Flames");
            for (int i = 0; i < 2; i++)
            {
                Wire.Child(flames, "Flame " + i, typeof(ParticleSystem)).transform.localScale = new Vector3(0.1f, 0.1f, 0.1f);
            }
        }));

        // Each material uses the Standard shader and is named after the last part of its path, so
        // the registered path and the material's name match.
        foreach (string name in new[] { "Raw Burger Material", "Cooked Burger Material", "Burnt Burger Material" })
        {
            Resources.Register(BurgerMaterials + name, new Material(Shader.Find("Standard")) { name = name });
        }

        // Each recipe's parts are ORed in order and every running value is kept, so each prefix of
        // a recipe becomes a combination; the set drops prefixes that recipes share. Example: the
        // cheese recipe gives BOTTOM_BUN, BOTTOM_BUN|PATTY, BOTTOM_BUN|PATTY|CHEESE and the full
        // four-part burger, and its first two are already in the set from the first recipe.
        HashSet<ConstructedFoodTypes> combinations = new HashSet<ConstructedFoodTypes>();
        foreach (ConstructedFoodTypes[] recipe in BurgerRecipes)
        {
            ConstructedFoodTypes burger = ConstructedFoodTypes.NONE;
            foreach (ConstructedFoodTypes part in recipe)
            {
                burger |= part;
                combinations.Add(burger);
            }
        }
        // One prefab per distinct combination, including the lone bottom bun, registered under the
        // combination's ToString name, which BurgerPrefab also gives the object.
        foreach (ConstructedFoodTypes burger in combinations)
        {
            Resources.Register(BurgerFolder + burger.ToString(), BurgerPrefab(burger));
        }

        // Each one-shot clip is blank and mono: 22050 samples at 44100 Hz, half a second.
        foreach (string clip in new[] { "FIN_Fire_Start_01", "FIN_Fire_Ext_Start_01", "FIN_Fire_Ext_End_01", "FIN_Right_Ingredient_01" })
        {
            Resources.Register("Audio Clips/" + clip, AudioClip.Create(clip, 22050, 1, 44100, false));
        }
    }

    /// <summary>A burger of this combination, its parts' flags already set.</summary>
    static GameObject BurgerPrefab(ConstructedFoodTypes combination)
    {
        return Make(combination.ToString(), root =>
        {
            // The root is tagged "ConstructedFood" and holds its combination in BurgerType; the
            // child box, tagged "InnerConstructedFood", is a trigger-only second volume.
            root.tag = "ConstructedFood";
            root.AddComponent<BoxCollider>();
            root.AddComponent<Rigidbody>();
            root.AddComponent<MeshRenderer>();
            root.AddComponent<BurgerType>().SetConstructedFoodType(combination);
            root.AddComponent<Burger>();
            // The analytics name comes from BurgerItemType, so only three combinations report a
            // named burger.
            FoodAnalytics(root, BurgerItemType(combination), false);
            GameObject inner = Wire.Child(root, "Inner", typeof(BoxCollider));
            inner.tag = "InnerConstructedFood";
            inner.GetComponent<BoxCollider>().isTrigger = true;
        });
    }

    /// <summary>The analytics' name for a burger: the three burgers they list, NONE for any other combination.</summary>
    static SpawnItemType BurgerItemType(ConstructedFoodTypes combination)
    {
        // The cases are flag unions, so each matches one exact set of parts; a subset or superset
        // falls to default. Example: the tomato burger, BOTTOM_BUN|PATTY|TOMATO|TOP_BUN, matches
        // no case and gives NONE, as do the double patty with ketchup and the lone
        // BOTTOM_BUN|PATTY.
        switch (combination)
        {
            case ConstructedFoodTypes.BOTTOM_BUN | ConstructedFoodTypes.PATTY | ConstructedFoodTypes.TOP_BUN:
                return SpawnItemType.SINGLE_PATTY_BURGER;
            case ConstructedFoodTypes.BOTTOM_BUN | ConstructedFoodTypes.PATTY | ConstructedFoodTypes.SECOND_PATTY | ConstructedFoodTypes.TOP_BUN:
                return SpawnItemType.DOUBLE_PATTY_BURGER;
            case ConstructedFoodTypes.BOTTOM_BUN | ConstructedFoodTypes.PATTY | ConstructedFoodTypes.CHEESE | ConstructedFoodTypes.TOP_BUN:
                return SpawnItemType.SINGLE_PATTY_CHEESE_BURGER;
            default:
                return SpawnItemType.NONE;
        }
    }

    /// <summary>
    /// A raw patty: the pickup part with its mesh, and a child grill side (collider, cook timer,
    /// burn report, smoke) with the cook bars above it. Good at 10 s, burnt at 20 s, on fire at 30 s.
    /// </summary>
    static GameObject BurgerPatty()
    {
        return Make("Burger Patty", root =>
        {
            root.AddComponent<BoxCollider>();
            root.AddComponent<Rigidbody>();
            MeshRenderer mesh = root.AddComponent<MeshRenderer>();
            // The raw material is loaded from the path BurgerResources registers, so
            // BurgerResources must run before any patty is built.
            mesh.sharedMaterial = Resources.Load(BurgerMaterials + "Raw Burger Material") as Material;
            FoodItem food = root.AddComponent<FoodItem>();
            // The pickup starts RAW, and the ItemSpawn is pointed at this FoodItem.
            food.myFoodType = new FoodType { myFoodIngredientType = BurgerIngredientTypes.PATTY, myCookedType = CookedType.RAW };
            Wire.Set(root.AddComponent<ItemSpawn>(), "myPickupObjectReferece", food);
            FoodAnalytics(root, SpawnItemType.BURGER_PATTY, true);

            // The GrillableItem sits on the grill side child but is given the root's MeshRenderer
            // and all three materials; the side's burn report is typed as a patty.
            GameObject side = Wire.Child(root, "Grill Side", typeof(BoxCollider), typeof(ParticleSystem), typeof(BurntFoodAnalytics), typeof(GrillableItem));
            Wire.Set(side.GetComponent<BurntFoodAnalytics>(), "myType", SpawnItemType.BURGER_PATTY);
            GrillableItem grillable = side.GetComponent<GrillableItem>();
            Wire.Set(grillable, "myMeshReference", mesh);
            Wire.Set(grillable, "uncookedMaterial", Resources.Load(BurgerMaterials + "Raw Burger Material"));
            Wire.Set(grillable, "goodCookedMaterial", Resources.Load(BurgerMaterials + "Cooked Burger Material"));
            Wire.Set(grillable, "failCookedMaterial", Resources.Load(BurgerMaterials + "Burnt Burger Material"));
            Wire.Set(grillable, "goodCookTime", 10f);
            Wire.Set(grillable, "failCookTime", 20f);
            Wire.Set(grillable, "fireCookTime", 30f);
            // The cook bars are Images under one RectTransform, each child named like the
            // GrillableItem field it is set into, e.g. "topFailCook".
            GameObject bars = Wire.Child(root, "Cook UI", typeof(RectTransform));
            Wire.Set(grillable, "myUI", bars.GetComponent<RectTransform>());
            foreach (string bar in new[] { "topGoodCook", "topFailCook", "topFireCook" })
            {
                Wire.Set(grillable, bar, Wire.Child(bars, bar, typeof(Image)).GetComponent<Image>());
            }
        });
    }

    /// <summary>A bun, cheese or tomato slice: a pickup that joins burgers, thin so it stacks; the analytics name none of them.</summary>
    static GameObject BurgerIngredient(string name, BurgerIngredientTypes type)
    {
        return Make(name, root =>
        {
            root.transform.localScale = new Vector3(0.1f, 0.03f, 0.1f);
            root.AddComponent<BoxCollider>();
            root.AddComponent<Rigidbody>();
            root.AddComponent<MeshRenderer>();
            // Set up like the patty's pickup, a FoodItem that its ItemSpawn refers to, but with
            // CookedType.NONE instead of RAW, a FiveSecondRule, and no grill side or analytics.
            FoodItem food = root.AddComponent<FoodItem>();
            food.myFoodType = new FoodType { myFoodIngredientType = type, myCookedType = CookedType.NONE };
            Wire.Set(root.AddComponent<ItemSpawn>(), "myPickupObjectReferece", food);
            root.AddComponent<FiveSecondRule>();
        });
    }

    /// <summary>
    /// A spawn point: a trigger tagged "SpawnPoint" at position, with the item prefab, respawnTime
    /// 1, its ingredient type and a cost UI that CostUI builds under the point from the shared cost
    /// display.
    /// </summary>
    static void BurgerIngredientPoint(GameObject parent, string name, GameObject item, BurgerIngredientTypes type, Vector3 position, GameObject costDisplay)
    {
        GameObject point = Wire.Child(parent, name, typeof(BoxCollider), typeof(IngredientSpawnPoint));
        point.tag = "SpawnPoint";
        point.transform.localPosition = position;
        point.GetComponent<BoxCollider>().isTrigger = true;
        IngredientSpawnPoint spawn = point.GetComponent<IngredientSpawnPoint>();
        Wire.Set(spawn, "spawnPrefab", item);
        Wire.Set(spawn, "respawnTime", 1f);
        Wire.Set(spawn, "mySpawnType", type);
        Wire.Set(spawn, "myCostUI", CostUI(point, costDisplay));
    }

    /// <summary>
    /// A stack that spawns item with spawnCount 3, passed as a uint (3u), and RespawnDelay 0.5.
    /// </summary>
    static void BurgerStack(GameObject parent, string name, GameObject item, Vector3 position)
    {
        GameObject stack = Wire.Child(parent, name, typeof(IngredientSpawn));
        stack.transform.localPosition = position;
        Wire.Set(stack.GetComponent<IngredientSpawn>(), "itemToSpawn", item);
        Wire.Set(stack.GetComponent<IngredientSpawn>(), "spawnCount", 3u);
        Wire.Set(stack.GetComponent<IngredientSpawn>(), "RespawnDelay", 0.5f);
    }

    /// <summary>A squeeze bottle: its particles carry its name ("Ketchup" or "Mustard") onto the burger they hit.</summary>
    static void BurgerCondiment(GameObject parent, string name, Vector3 position)
    {
        // Tagged "Condiment": a body with particles and a non-looping half-second squirt clip. The
        // same KetchupBottle component serves both sauces, with bottleSprayCount 5.
        GameObject bottle = Wire.Child(parent, name, typeof(BoxCollider), typeof(Rigidbody), typeof(ParticleSystem));
        bottle.tag = "Condiment";
        bottle.transform.localPosition = position;
        BurgerSound(bottle, "FIN_Condiment_Squirt_01", 0.5f, false);
        Wire.Set(bottle.AddComponent<KetchupBottle>(), "bottleSprayCount", 5);
    }

    /// <summary>
    /// One cost display prefab (TextMeshProUGUI plus CostDisplay) is made per BurgerStation call
    /// and shared by its dispenser and both bun points.
    /// </summary>
    static GameObject BurgerCostDisplay()
    {
        return Make("Cost Display", p =>
        {
            p.AddComponent<TextMeshProUGUI>();
            p.AddComponent<CostDisplay>();
        });
    }

    /// <summary>An audio source on target with a blank clip of that length.</summary>
    static AudioSource BurgerSound(GameObject target, string clip, float seconds, bool loop)
    {
        // The clip is blank mono at 44100 Hz with 44100 × seconds samples, truncated to int. A 2 s
        // loop gives 88200 samples and 0.5 s gives 22050. It takes the clip name passed in.
        AudioSource source = target.AddComponent<AudioSource>();
        source.clip = AudioClip.Create(clip, (int)(44100 * seconds), 1, 44100, false);
        source.loop = loop;
        return source;
    }
}
