/*
 * FryStation builds the fry station prefab. It first builds the shared basket, cost display and
 * rocket particle prefabs once, then wires them into every child that needs them. The fryer points
 * at its oil, the basket prefab and its spawn point, and the oil holds its own attach point,
 * audio, bubbles and rocket prefab. The hopper holds its piles and prompts, and the pile points
 * back at the hopper. The three box spawns each get their own fry box prefab from FryBoxPrefab. At
 * the end, the root's FryStation receives the list of box spawns and a list holding the one fryer.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Audio;
using UnityEngine.UI;
using TMPro;

public static partial class Prefabs
{
    /// <summary>
    /// The fry station (FRYER_STATION_SINGLE): one fryer with its oil (which launches other food
    /// dropped in it, trailing rocket particles) and basket, the fry spawn that
    /// loads an empty basket, the hopper with its pile, and a spawn point for each fry box size.
    /// StationWaypoint starts it through the root's FryStation.
    /// </summary>
    public static GameObject FryStation()
    {
        // These three are made before the station, outside its build callback, so every part below
        // refers to the same instances.
        GameObject basket = FryBasketPrefab();
        GameObject costDisplay = FryCostDisplayPrefab();
        GameObject rocket = Make("Rocket Particles", p => p.AddComponent<ParticleSystem>());
        return Make("Fry Station", root =>
        {
            FryStation station = root.AddComponent<FryStation>();

            GameObject fryerObject = Wire.Child(root, "Fryer", typeof(Fryer));
            fryerObject.transform.localPosition = new Vector3(-0.6f, 0.9f, 0f);
            GameObject oilObject = Wire.Child(fryerObject, "Fry Oil", typeof(BoxCollider), typeof(FryOil), typeof(AudioSource));
            oilObject.tag = "Oil";
            oilObject.GetComponent<BoxCollider>().isTrigger = true;
            AudioSource sizzle = oilObject.GetComponent<AudioSource>();
            // 88200 samples at 44100 Hz in mono make a two-second sizzle, looped.
            sizzle.clip = AudioClip.Create("Fryer Sizzle", 88200, 1, 44100, false);
            sizzle.loop = true;
            FryOil oil = oilObject.GetComponent<FryOil>();
            // The attach point is a child of the oil, so it moves with the oil object.
            Wire.Set(oil, "myAttachPoint", Wire.Child(oilObject, "Basket Attach Point").transform);
            Wire.Set(oil, "myAudio", sizzle);
            Wire.Set(oil, "myBubblesParticles", Wire.Child(oilObject, "Bubbles", typeof(ParticleSystem)).GetComponent<ParticleSystem>());
            Wire.Set(oil, "rocketParticlePrefab", rocket);
            GameObject basketSpawnPoint = Wire.Child(fryerObject, "Basket Spawn Point");
            basketSpawnPoint.transform.localPosition = new Vector3(0f, 0.3f, 0.4f);
            Fryer fryer = fryerObject.GetComponent<Fryer>();
            Wire.Set(fryer, "myOilReference", oil);
            Wire.Set(fryer, "fryBasketPrefab", basket);
            Wire.Set(fryer, "fryBasketSpawnPoint", basketSpawnPoint.transform);
            Wire.Set(fryer, "fryBasketAudioOutput", new AudioMixerGroup());

            GameObject spawnObject = Wire.Child(root, "Fry Spawn", typeof(BoxCollider), typeof(FrySpawn), typeof(SpawnCostUI));
            spawnObject.transform.localPosition = new Vector3(0f, 0.9f, 0f);
            spawnObject.GetComponent<BoxCollider>().isTrigger = true;
            Wire.Set(spawnObject.GetComponent<SpawnCostUI>(), "costDisplayPrefab", costDisplay);
            Wire.Set(spawnObject.GetComponent<FrySpawn>(), "myCostUI", spawnObject.GetComponent<SpawnCostUI>());

            GameObject hopperObject = Wire.Child(root, "Fry Hopper", typeof(BoxCollider), typeof(FryHopper));
            hopperObject.transform.localPosition = new Vector3(0.6f, 0.9f, 0f);
            hopperObject.tag = "Hopper";
            hopperObject.GetComponent<BoxCollider>().isTrigger = true;
            FryHopper hopper = hopperObject.GetComponent<FryHopper>();
            Wire.Set(hopper, "largeFryPile", Wire.Child(hopperObject, "Large Fry Pile", typeof(MeshRenderer)));
            Wire.Set(hopper, "mediumFryPile", Wire.Child(hopperObject, "Medium Fry Pile", typeof(MeshRenderer)));
            Wire.Set(hopper, "smallFryPile", Wire.Child(hopperObject, "Small Fry Pile", typeof(MeshRenderer)));
            // The u suffix makes these counts uint values: a maximum of 60, with 30 and 20 for the
            // large and medium pile counts.
            Wire.Set(hopper, "maxFryCount", 60u);
            Wire.Set(hopper, "largeFryCount", 30u);
            Wire.Set(hopper, "mediumFryCount", 20u);
            Wire.Set(hopper, "smallBoxUI", Wire.Child(hopperObject, "Small Box Prompt", typeof(Image)));
            Wire.Set(hopper, "mediumBoxUI", Wire.Child(hopperObject, "Medium Box Prompt", typeof(Image)));
            Wire.Set(hopper, "largeBoxUI", Wire.Child(hopperObject, "Large Box Prompt", typeof(Image)));
            // The pile is a trigger under the hopper and holds a reference back to the hopper.
            GameObject pile = Wire.Child(hopperObject, "Fry Pile", typeof(BoxCollider), typeof(FryPile));
            pile.GetComponent<BoxCollider>().isTrigger = true;
            Wire.Set(pile.GetComponent<FryPile>(), "myHopperReference", hopper);

            List<FryBoxSpawn> boxSpawns = new List<FryBoxSpawn>();
            FriesSize[] sizes = { FriesSize.SMALL, FriesSize.MEDIUM, FriesSize.LARGE };
            // These three arrays line up by index with sizes: SMALL takes 10 fries and
            // EMPTY_SMALL_FRY_BOX, and LARGE takes 30 fries and EMPTY_LARGE_FRY_BOX. The loop runs
            // over sizes.Length, so all three arrays must keep the same length and order.
            uint[] fills = { 10u, 20u, 30u };
            SpawnItemType[] emptyTypes = { SpawnItemType.EMPTY_SMALL_FRY_BOX, SpawnItemType.EMPTY_MEDIUM_FRY_BOX, SpawnItemType.EMPTY_LARGE_FRY_BOX };
            for (int i = 0; i < sizes.Length; i++)
            {
                // The enum name is turned into title case, e.g. "MEDIUM" becomes "M" + "edium",
                // giving "Medium". This needs a name of at least one character.
                string size = sizes[i].ToString().Substring(0, 1) + sizes[i].ToString().Substring(1).ToLower();
                GameObject boxSpawnObject = Wire.Child(root, size + " Fry Box Spawn", typeof(BoxCollider), typeof(FryBoxSpawn), typeof(SpawnCostUI));
                boxSpawnObject.tag = "SpawnPoint";
                boxSpawnObject.GetComponent<BoxCollider>().isTrigger = true;
                // The box spawns stand in a row at x 1.2, with z values -0.3, 0 and 0.3.
                boxSpawnObject.transform.localPosition = new Vector3(1.2f, 0.9f, -0.3f + 0.3f * i);
                Wire.Set(boxSpawnObject.GetComponent<SpawnCostUI>(), "costDisplayPrefab", costDisplay);
                FryBoxSpawn boxSpawn = boxSpawnObject.GetComponent<FryBoxSpawn>();
                Wire.Set(boxSpawn, "mySize", sizes[i]);
                // Each pass builds a separate box prefab, e.g. "Large Fry Box" with 30 fries.
                Wire.Set(boxSpawn, "myFoodItemPrefab", FryBoxPrefab(size + " Fry Box", sizes[i], fills[i], emptyTypes[i]));
                Wire.Set(boxSpawn, "myCostUI", boxSpawnObject.GetComponent<SpawnCostUI>());
                boxSpawns.Add(boxSpawn);
            }

            Wire.Set(station, "myFryBoxSpawnPoints", boxSpawns);
            // The station takes a list of fryers, and here it holds only the one fryer.
            Wire.Set(station, "myFryerReference", new List<Fryer> { fryer });
        });
    }

    /// <summary>The fry basket: a pickup that takes a load of fries at the fry spawn and cooks it in the oil.</summary>
    static GameObject FryBasketPrefab()
    {
        return Make("Fry Basket", root =>
        {
            root.tag = "Basket";
            root.AddComponent<BoxCollider>();
            FryBasket basket = root.AddComponent<FryBasket>();
            // This analytics component is given the uncooked fries item type.
            Wire.Set(root.AddComponent<BurntFoodAnalytics>(), "myType", SpawnItemType.UNCOOKED_FRIES);
            AudioSource alert = root.AddComponent<AudioSource>();
            // The alert clip is one second of mono audio at 44100 Hz.
            alert.clip = AudioClip.Create("Fries Done", 44100, 1, 44100, false);
            Wire.Set(basket, "myAudio", alert);
            Wire.Set(basket, "myFryParticle", Wire.Child(root, "Fry Particle", typeof(ParticleSystem)).GetComponent<ParticleSystem>());
            // Two fries meshes stand for the basket's load, and the materials below are for them.
            Wire.Set(basket, "friesMeshRepresentation", new List<MeshRenderer>
            {
                Wire.Child(root, "Fries A", typeof(MeshRenderer)).GetComponent<MeshRenderer>(),
                Wire.Child(root, "Fries B", typeof(MeshRenderer)).GetComponent<MeshRenderer>(),
            });
            Wire.Set(basket, "uncookedFries", FryMaterial("Uncooked Fries", new Color(1f, 0.95f, 0.7f, 1f)));
            Wire.Set(basket, "cookedFries", FryMaterial("Cooked Fries", new Color(1f, 0.75f, 0.2f, 1f)));
            Wire.Set(basket, "burntFries", FryMaterial("Burnt Fries", new Color(0.3f, 0.15f, 0.05f, 1f)));
            // The good cook time is 10 and the fail time is 20, each with its own timer image.
            Wire.Set(basket, "goodCookTime", 10f);
            Wire.Set(basket, "failCookTime", 20f);
            Wire.Set(basket, "goodCookTimer", Wire.Child(root, "Good Cook Timer", typeof(Image)).GetComponent<Image>());
            Wire.Set(basket, "failCookTimer", Wire.Child(root, "Fail Cook Timer", typeof(Image)).GetComponent<Image>());
        });
    }

    /// <summary>An empty fry box of one size; it fills with that many fries from the hopper's pile.</summary>
    static GameObject FryBoxPrefab(string name, FriesSize size, uint fryCount, SpawnItemType emptyType)
    {
        return Make(name, root =>
        {
            root.tag = "FryBox";
            root.AddComponent<BoxCollider>();
            Wire.Set(root.AddComponent<FriesType>(), "myFriesSize", size);
            FryBox box = root.AddComponent<FryBox>();
            // A box has a single fries mesh, which is wrapped in a list.
            Wire.Set(box, "myFryMeshs", new List<MeshRenderer> { Wire.Child(root, "Fries", typeof(MeshRenderer)).GetComponent<MeshRenderer>() });
            Wire.Set(box, "filledFryCount", fryCount);
            FoodAnalytics(root, emptyType, true);
        });
    }

    /// <summary>The floating cost text a SpawnCostUI shows.</summary>
    static GameObject FryCostDisplayPrefab()
    {
        return Make("Fry Cost Display", root =>
        {
            root.AddComponent<TextMeshProUGUI>();
            root.AddComponent<CostDisplay>();
        });
    }

    static Material FryMaterial(string name, Color color)
    {
        // Each call makes a new Standard material with the given colour, so the three fry states
        // never share one.
        Material material = new Material(Shader.Find("Standard"));
        material.name = name;
        material.SetColor("_Color", color);
        return material;
    }
}
