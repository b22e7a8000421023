/*
 * Builds the service counter, its tray and the customer prefabs in memory, setting private fields
 * by name through Wire.Set. ServiceCounter makes the tray, a cost display and a bottom bun first,
 * then hangs the counter, its score parts, the two tray spawn points and a bun dispenser under a
 * "Counter" child. Customers builds one set of order-bubble prefabs and passes it to all five
 * customers built by CustomerOf. On its first call it hooks a reset handler that empties static
 * caches which other classes fill from the prefabs they first see. CustomerOf cross-links each
 * customer's movement, order and pickup components.
 */
using System;
using System.Collections.Generic;
using System.Reflection;
using UnityEngine;
using UnityEngine.UI;
using TMPro;

public static partial class Prefabs
{
    /// <summary>
    /// The two-slot service counter: score bar and tape, stars with their sound, customer count, the
    /// return-to-menu triggers, a tray spawn point per side and a bun dispenser whose items cost money.
    /// </summary>
    public static GameObject ServiceCounter()
    {
        // As in BurgerStation, the item prefabs come before the counter: one tray for both spawn
        // points, plus a cost display and bottom bun for the bun dispenser. The cost display is
        // built inline here rather than through BurgerCostDisplay.
        GameObject tray = CounterTray();
        GameObject costDisplay = Make("Cost Display", p => { p.AddComponent<TextMeshProUGUI>(); p.AddComponent<CostDisplay>(); });
        GameObject bun = BurgerIngredient("Bottom Bun", BurgerIngredientTypes.BOTTOM_BUN);
        return Make("Service Counter", station =>
        {
            // The counter sits on a child of the placed station, as the options counter does.
            GameObject root = Wire.Child(station, "Counter", typeof(BoxCollider), typeof(AudioSource), typeof(ServiceCounter));
            // The counter's own AudioSource holds a 1 s star clip from Clip.
            root.GetComponent<AudioSource>().clip = Clip("Star", 1f);
            ServiceCounter counter = root.GetComponent<ServiceCounter>();
            Wire.Set(counter, "scoreBar", Wire.Child(root, "Score Bar", typeof(Image)).GetComponent<Image>());
            Wire.Set(counter, "scoreTape", Wire.Child(root, "Score Tape", typeof(RectTransform)).GetComponent<RectTransform>());
            // The score tape's travel runs from Y -0.5 to 0.5.
            Wire.Set(counter, "scoreTapeStartY", -0.5f);
            Wire.Set(counter, "scoreTapeEndY", 0.5f);
            // Each star is a child named after the field it fills, and is inactive from the start.
            foreach (string star in new[] { "oneStar", "twoStar", "threeStar" })
            {
                GameObject starObject = Wire.Child(root, star);
                starObject.SetActive(false);
                Wire.Set(counter, star, starObject);
            }
            Wire.Set(counter, "customerCount", Wire.Child(root, "Customer Count", typeof(TextMeshPro)).GetComponent<TextMeshPro>());
            // The return-to-main-menu list holds one object, a box-collider child.
            Wire.Set(counter, "returnToMainMenuObjects", new List<GameObject> { Wire.Child(root, "Return To Main Menu", typeof(BoxCollider)) });

            // One tray spawn point per side, at x -1 for LEFT and +1 for RIGHT, 1.5 forward; both
            // spawn the same tray prefab.
            foreach (Side side in new[] { Side.LEFT, Side.RIGHT })
            {
                GameObject point = Wire.Child(root, "Tray Spawn Point " + side, typeof(BoxCollider), typeof(TraySpawnPoint));
                point.transform.localPosition = new Vector3(side == Side.LEFT ? -1f : 1f, 1f, 1.5f);
                point.GetComponent<BoxCollider>().isTrigger = true;
                Wire.Set(point.GetComponent<TraySpawnPoint>(), "mySide", side);
                Wire.Set(point.GetComponent<TraySpawnPoint>(), "spawnPrefab", tray);
            }

            // Built by the same Dispenser helper as the patty dispenser, with 0.1 where the
            // patty's has 0.15.
            Dispenser(root, "Bun Dispenser", bun, BurgerIngredientTypes.BOTTOM_BUN, 0.1f, costDisplay);
        });
    }

    /// <summary>A tray with two slots (burger, then side or drink), each with its preview mesh.</summary>
    static GameObject CounterTray()
    {
        // Both lists get one entry per OrderType value, so every order type has a named preview
        // mesh and a unit scale. The Tray gets the meshes as an array, and both slots get the same
        // scales list object.
        List<TrayMeshes> meshes = new List<TrayMeshes>();
        List<TrayObjects> scales = new List<TrayObjects>();
        foreach (OrderType order in Enum.GetValues(typeof(OrderType)))
        {
            meshes.Add(new TrayMeshes { orderType = order, mesh = new Mesh { name = order + " Preview" } });
            scales.Add(new TrayObjects { orderType = order, scale = Vector3.one });
        }
        return Make("Tray", root =>
        {
            root.tag = "Tray";
            root.AddComponent<BoxCollider>();
            Wire.Set(root.AddComponent<Tray>(), "trayMeshes", meshes.ToArray());
            // Two slots, each a trigger tagged "TrayTrigger" with a Preview child that has a
            // MeshFilter and MeshRenderer.
            for (int i = 0; i < 2; i++)
            {
                GameObject slot = Wire.Child(root, "Tray Trigger " + i, typeof(BoxCollider), typeof(TrayTrigger));
                slot.tag = "TrayTrigger";
                slot.GetComponent<BoxCollider>().isTrigger = true;
                Wire.Set(slot.GetComponent<TrayTrigger>(), "trayObjects", scales);
                Wire.Child(slot, "Preview", typeof(MeshFilter), typeof(MeshRenderer));
            }
        });
    }

    /// <summary>
    /// Set once the reset handler is added, so later calls to Customers don't add it again and each
    /// reset clears the caches once.
    /// </summary>
    static bool customerCachesHooked;

    /// <summary>One customer prefab per customer type, as the level's customer queue lists them.</summary>
    public static List<CustomerPrefab> Customers()
    {
        if (!customerCachesHooked)
        {
            // CustomerUI, Tray and TrayTrigger keep look-ups in statics, filled from the first
            // prefabs they see. A new run of the game (EngineLoop.Reset destroys those prefabs)
            // starts them empty, as a new process would.
            customerCachesHooked = true;
            // The two private statics are cleared through reflection; Tray's dictionary is public
            // and cleared directly.
            EngineLoop.OnReset += () =>
            {
                typeof(CustomerUI).GetField("allOrdersUI", BindingFlags.NonPublic | BindingFlags.Static).SetValue(null, null);
                typeof(TrayTrigger).GetField("objectScales", BindingFlags.NonPublic | BindingFlags.Static).SetValue(null, null);
                Tray.trayMeshDictionary = null;
            };
        }
        // One order-bubble prefab per OrderType, built once per call; all five customers'
        // CustomerUI get this same list object.
        List<OrderUI> bubbles = new List<OrderUI>();
        foreach (OrderType order in Enum.GetValues(typeof(OrderType)))
        {
            bubbles.Add(new OrderUI { orderNumber = order, prefab = Make("Order " + order, p => p.AddComponent<MeshRenderer>()) });
        }
        List<CustomerPrefab> customers = new List<CustomerPrefab>();
        // Five customer types, each with its own prefab built by CustomerOf from the same bubbles.
        foreach (CustomerTypes type in new[] { CustomerTypes.DEFAULT, CustomerTypes.IMPATIENT, CustomerTypes.LAX, CustomerTypes.GENEROUS, CustomerTypes.STINGY })
        {
            customers.Add(new CustomerPrefab { customerID = type, prefab = CustomerOf(type, bubbles) });
        }
        return customers;
    }

    /// <summary>
    /// A customer: the root walks (CustomerMovement); its first child holds the order, type, score
    /// and analytics parts, the four looks, the order bubble, the pickup area and the anger cues.
    /// </summary>
    static GameObject CustomerOf(CustomerTypes type, List<OrderUI> bubbles)
    {
        return Make("Customer " + type, root =>
        {
            // The root carries the movement, a voice source with a 1 s arrival clip, and male and
            // female waiting clips.
            CustomerMovement movement = root.AddComponent<CustomerMovement>();
            AudioSource voice = root.AddComponent<AudioSource>();
            voice.clip = Clip("Customer Arrives", 1f);
            Wire.Set(movement, "myAudioReference", voice);
            Wire.Set(movement, "maleWaitingSound", Clip("Waiting Male", 1f));
            Wire.Set(movement, "femaleWaitingSound", Clip("Waiting Female", 1f));

            // The body child, tagged "Customer", holds the order, type, score and analytics
            // components and all the parts below.
            GameObject body = Wire.Child(root, "Body", typeof(BoxCollider), typeof(Rigidbody), typeof(CustomerOrder), typeof(CustomerTypeSelector),
                typeof(CustomerMaterials), typeof(CustomerScoreUpdating), typeof(CustomerTimeOutAnalytics), typeof(CustomerOrderCompletionAnalytics),
                typeof(CustomerHitByFoodAnalytics));
            body.tag = "Customer";
            CustomerOrder order = body.GetComponent<CustomerOrder>();
            // Movement and order refer to each other, and the order is given the body's collider.
            Wire.Set(movement, "myOrderReference", order);
            Wire.Set(order, "myMovementReference", movement);
            Wire.Set(order, "myCollider", body.GetComponent<BoxCollider>());
            // The wait colours run green at the start, yellow at the half point and red at the
            // end.
            Wire.Set(order, "waitStartColor", new Color32(0, 255, 0, 255));
            Wire.Set(order, "waitHalfPointColor", new Color32(255, 255, 0, 255));
            Wire.Set(order, "waitEndColor", new Color32(255, 0, 0, 255));

            CustomerTypeSelector selector = body.GetComponent<CustomerTypeSelector>();
            CustomerMaterials materials = body.GetComponent<CustomerMaterials>();
            // looks[i] pairs with fields[i]: guy with defaultCustomer, girl with generousCustomer,
            // weirdguy with laxCustomer, cat with impatientCustomer. Each look starts inactive.
            string[] looks = { "guy", "girl", "weirdguy", "cat" };
            string[] fields = { "defaultCustomer", "generousCustomer", "laxCustomer", "impatientCustomer" };
            for (int i = 0; i < looks.Length; i++)
            {
                // As an imported model has it, the skinned mesh sits on a child of the look.
                GameObject look = Wire.Child(body, "Look " + looks[i], typeof(Animator), typeof(CustomerAnimationController));
                Wire.Child(look, "Mesh", typeof(SkinnedMeshRenderer));
                look.SetActive(false);
                Wire.Set(selector, fields[i], look);
                // Each look gets four Standard materials, set into fields named look plus state,
                // e.g. "guyAngry2", with the material itself named "guy Angry2".
                foreach (string state in new[] { "Normal", "Normal2", "Angry", "Angry2" })
                {
                    Wire.Set(materials, looks[i] + state, new Material(Shader.Find("Standard")) { name = looks[i] + " " + state });
                }
            }

            // The order bubble's CustomerUI gets the shared bubbles list, and the order refers to
            // it.
            GameObject bubble = Wire.Child(body, "Order Bubble", typeof(CustomerUI));
            Wire.Set(bubble.GetComponent<CustomerUI>(), "orders", bubbles);
            Wire.Set(order, "myOrderUIReference", bubble.GetComponent<CustomerUI>());

            // The wait timer bar gets its own material instance rather than a shared one.
            GameObject bar = Wire.Child(body, "Wait Timer Bar", typeof(MeshRenderer));
            bar.GetComponent<MeshRenderer>().sharedMaterial = new Material(Shader.Find("Standard"));
            Wire.Set(order, "myWaitingTimerBar", bar.GetComponent<MeshRenderer>());

            // The pickup area is a trigger whose CustomerPickup is pointed at the same object's
            // collider, mesh, audio and particles. It gets green and red order colours and four 1
            // s clips, each named after its field.
            GameObject pickupObject = Wire.Child(body, "Pickup Area", typeof(BoxCollider), typeof(CustomerPickup), typeof(CustomerItemServedCorrectlyAnalytics),
                typeof(MeshRenderer), typeof(AudioSource), typeof(ParticleSystem));
            pickupObject.GetComponent<BoxCollider>().isTrigger = true;
            pickupObject.GetComponent<MeshRenderer>().sharedMaterial = new Material(Shader.Find("Standard"));
            CustomerPickup pickup = pickupObject.GetComponent<CustomerPickup>();
            Wire.Set(pickup, "myPickUpArea", pickupObject.GetComponent<BoxCollider>());
            Wire.Set(pickup, "myCustomerOrderReference", order);
            Wire.Set(pickup, "myMesh", pickupObject.GetComponent<MeshRenderer>());
            Wire.Set(pickup, "myAudio", pickupObject.GetComponent<AudioSource>());
            Wire.Set(pickup, "myParticles", pickupObject.GetComponent<ParticleSystem>());
            Wire.Set(pickup, "goodOrderColor", new Color32(0, 255, 0, 255));
            Wire.Set(pickup, "badOrderColor", new Color32(255, 0, 0, 255));
            foreach (string line in new[] { "goodOrderSoundMale", "goodOrderSoundFemale", "badOrderSoundMale", "badOrderSoundFemale" })
            {
                Wire.Set(pickup, line, Clip(line, 1f));
            }
            // With the links set earlier, movement, order and pickup now all reach one another.
            Wire.Set(order, "myPickupReference", pickup);
            Wire.Set(movement, "myPickupReference", pickup);

            // Both anger cues, the mark's animator and the smoke's particles, are tagged "Anger".
            Wire.Child(body, "Anger Mark", typeof(Animator)).tag = "Anger";
            Wire.Child(body, "Anger Smoke", typeof(ParticleSystem)).tag = "Anger";

            // The score popup plays a 1 s "Sale" clip and holds the sale and tip labels.
            CustomerScoreUpdating score = body.GetComponent<CustomerScoreUpdating>();
            GameObject popup = Wire.Child(body, "Score Popup", typeof(AudioSource));
            popup.GetComponent<AudioSource>().clip = Clip("Sale", 1f);
            Wire.Set(score, "mySound", popup.GetComponent<AudioSource>());
            // The sale label and the bad-order image are held by their constraints until the score lets them go.
            GameObject sale = Wire.Child(popup, "Sale", typeof(TextMeshProUGUI), typeof(Rigidbody2D));
            sale.GetComponent<Rigidbody2D>().constraints = RigidbodyConstraints2D.FreezeAll;
            Wire.Set(score, "mySaleSubTotal", sale.GetComponent<TextMeshProUGUI>());
            Wire.Set(score, "myScoreRigidbody", sale.GetComponent<Rigidbody2D>());
            Wire.Set(score, "myTipTotal", Wire.Child(popup, "Tip", typeof(TextMeshProUGUI)).GetComponent<TextMeshProUGUI>());
            // The bad-order image is frozen by its Rigidbody2D constraints, as the sale label is.
            GameObject bad = Wire.Child(popup, "Bad Order", typeof(Image), typeof(Rigidbody2D));
            bad.GetComponent<Rigidbody2D>().constraints = RigidbodyConstraints2D.FreezeAll;
            Wire.Set(score, "myBadImage", bad.GetComponent<Image>());
            Wire.Set(score, "myBadImageRigidbody", bad.GetComponent<Rigidbody2D>());
        });
    }
}
