using UnityEngine;
using UnityEngine.UI;
using TMPro;
using Valve.VR.InteractionSystem;

public static partial class Prefabs
{
    /// <summary>
    /// The drink station: three cup spawn points (small, medium, large) that charge a cup as it
    /// leaves, and a fountain whose particle stream fills the cup held in its slot (the machine) and
    /// charges the fill per second. The fountain sits on the particle system's object, as the stop
    /// callback and the cup's fill receiver find it there; the machine is its child, where the
    /// fountain looks for it.
    /// </summary>
    public static GameObject DrinkStation()
    {
        GameObject costDisplay = DrinkCostDisplay();
        GameObject smallCup = DrinkCup("Small Drink Cup", DrinkSize.SMALL, 6);
        GameObject mediumCup = DrinkCup("Medium Drink Cup", DrinkSize.MEDIUM, 8);
        GameObject largeCup = DrinkCup("Large Drink Cup", DrinkSize.LARGE, 10);

        return Make("Drink Station", root =>
        {
            root.AddComponent<MeshRenderer>();
            CupSpawn(root, "Small Cup Spawn", new Vector3(-0.4f, 1f, 0f), smallCup, DrinkSize.SMALL, costDisplay);
            CupSpawn(root, "Medium Cup Spawn", new Vector3(-0.2f, 1f, 0f), mediumCup, DrinkSize.MEDIUM, costDisplay);
            CupSpawn(root, "Large Cup Spawn", new Vector3(0f, 1f, 0f), largeCup, DrinkSize.LARGE, costDisplay);

            GameObject fountainObject = Wire.Child(root, "Drink Fountain", typeof(ParticleSystem), typeof(AudioSource), typeof(DrinkFountain));
            fountainObject.transform.localPosition = new Vector3(0.4f, 1.3f, 0f);
            DrinkFountain fountain = fountainObject.GetComponent<DrinkFountain>();
            GameObject fillCost = Wire.Child(fountainObject, "Fill Cost", typeof(SpawnCostFillUI));
            Wire.Set(fillCost.GetComponent<SpawnCostFillUI>(), "costDisplayPrefab", costDisplay);

            GameObject pushButton = Wire.Child(fountainObject, "Lever Button");
            GameObject lever = Wire.Child(fountainObject, "Lever", typeof(Tilt));
            Tilt tilt = lever.GetComponent<Tilt>();
            Wire.Set(tilt, "pushButton", pushButton.transform);
            Wire.Set(tilt, "endRotationX", -20f);

            Wire.Set(fountain, "myParticleReference", fountainObject.GetComponent<ParticleSystem>());
            fountainObject.GetComponent<AudioSource>().clip = Clip("Drink Pour", 2f);
            Wire.Set(fountain, "myAudio", fountainObject.GetComponent<AudioSource>());
            Wire.Set(fountain, "myFillCostUI", fillCost.GetComponent<SpawnCostFillUI>());
            Wire.Set(fountain, "colaColor", GlobalConstants.COLA);
            Wire.Set(fountain, "orangeColor", GlobalConstants.ORANGE);
            Wire.Set(fountain, "grapeColor", GlobalConstants.GRAPE);
            Wire.Set(fountain, "myHandle", tilt);

            GameObject slot = Wire.Child(fountainObject, "Cup Slot", typeof(BoxCollider), typeof(DrinkMachine));
            slot.GetComponent<BoxCollider>().isTrigger = true;
            slot.transform.localPosition = new Vector3(0f, -0.3f, 0f);
            GameObject attach = Wire.Child(slot, "Cup Attach Point");
            DrinkMachine machine = slot.GetComponent<DrinkMachine>();
            Wire.Set(machine, "myFountainReference", fountain);
            Wire.Set(machine, "cupAttachPoint", attach.transform);
            Wire.Set(machine, "myHandle", tilt);

            // The flavour buttons: a click calls the machine with its flavour's value, as set in the editor.
            foreach ((string name, DrinkSelection flavour) in new[] { ("Cola Button", DrinkSelection.COLA), ("Orange Button", DrinkSelection.ORANGE), ("Grape Button", DrinkSelection.GRAPE) })
            {
                Wire.Child(fountainObject, name, typeof(Image), typeof(Button)).GetComponent<Button>().onClick.AddPersistentListener(machine.ChangeFlavor, (int)flavour);
            }

            // The flavour sign's image; nothing in the game starts its FadeColor.
            Wire.Child(root, "Flavour Sign", typeof(Image), typeof(Fade));
        });
    }

    static void CupSpawn(GameObject root, string name, Vector3 position, GameObject cup, DrinkSize size, GameObject costDisplay)
    {
        GameObject point = Wire.Child(root, name, typeof(BoxCollider), typeof(SpawnCostUI), typeof(DrinkSpawnPoint));
        point.tag = "SpawnPoint";
        point.transform.localPosition = position;
        point.GetComponent<BoxCollider>().isTrigger = true;
        Wire.Set(point.GetComponent<SpawnCostUI>(), "costDisplayPrefab", costDisplay);
        DrinkSpawnPoint spawn = point.GetComponent<DrinkSpawnPoint>();
        Wire.Set(spawn, "myDrinkCupPrefab", cup);
        Wire.Set(spawn, "myCostUI", point.GetComponent<SpawnCostUI>());
        Wire.Set(spawn, "mySpawnSize", size);
    }

    /// <summary>
    /// A cup of one size, tagged as food a tray takes. Its liquid (the fill mesh, hidden until the
    /// first flavour) carries the receiver the fountain's particles hit, and is scaled between the
    /// empty and full levels. The flavour materials carry the colours the cup reads back to name
    /// its drink.
    /// </summary>
    static GameObject DrinkCup(string name, DrinkSize size, int maxFill)
    {
        return Make(name, cup =>
        {
            cup.tag = "ConstructedFood";
            cup.AddComponent<BoxCollider>();
            DrinkType type = cup.AddComponent<DrinkType>();
            type.SetDrinkSize(size);
            type.SetConstructedFoodType(ConstructedFoodTypes.UNFILLED_DRINK);
            DrinkCup drinkCup = cup.AddComponent<DrinkCup>();
            FoodAnalytics(cup, size == DrinkSize.SMALL ? SpawnItemType.SMALL_DRINK_CUP : size == DrinkSize.MEDIUM ? SpawnItemType.MEDIUM_DRINK_CUP : SpawnItemType.LARGE_DRINK_CUP, true);

            GameObject liquid = Wire.Child(cup, "Drink Fill", typeof(MeshFilter), typeof(MeshRenderer), typeof(BoxCollider), typeof(DrinkFill));
            liquid.GetComponent<MeshRenderer>().enabled = false;
            Wire.Set(liquid.GetComponent<DrinkFill>(), "myCupReference", drinkCup);
            GameObject empty = Wire.Child(cup, "Empty Level");
            empty.transform.localPosition = new Vector3(0f, 0.01f, 0f);
            empty.transform.localScale = new Vector3(1f, 0f, 1f);
            GameObject full = Wire.Child(cup, "Full Level");
            full.transform.localPosition = new Vector3(0f, 0.1f, 0f);

            Wire.Set(drinkCup, "myDrinkFillReference", liquid);
            Wire.Set(drinkCup, "myDrinkFillMeshReference", liquid.GetComponent<MeshRenderer>());
            Wire.Set(drinkCup, "drinkEmptyPosition", empty.transform);
            Wire.Set(drinkCup, "drinkFilledPosition", full.transform);
            Wire.Set(drinkCup, "maxFillAmount", maxFill);
            Wire.Set(drinkCup, "drinkSize", size);
            Wire.Set(drinkCup, "colaDrinkMaterial", DrinkMaterial("Cola", GlobalConstants.COLA));
            Wire.Set(drinkCup, "orangeDrinkMaterial", DrinkMaterial("Orange", GlobalConstants.ORANGE));
            Wire.Set(drinkCup, "grapeDrinkMaterial", DrinkMaterial("Grape", GlobalConstants.GRAPE));
        });
    }

    static Material DrinkMaterial(string name, Color32 color)
    {
        Material material = new Material(Shader.Find("Standard"));
        material.name = name;
        material.SetColor("_Color", color);
        return material;
    }

    /// <summary>The floating cost text the spawn points and the fountain show.</summary>
    static GameObject DrinkCostDisplay()
    {
        return Make("Drink Cost Display", display =>
        {
            display.AddComponent<TextMeshProUGUI>();
            display.AddComponent<CostDisplay>();
        });
    }
}
