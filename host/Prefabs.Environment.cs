/*
 * GameLevel and MainMenuEnvironment add objects straight to the open scene, while Make builds the
 * prefabs that those scene objects then hold as references. Both entry points share WorkerBots and
 * DiningArea. GameLevel then adds the street walkers, door, departure triggers, alarm light,
 * posters, bin and ambience. The helpers at the end (Parts, Painted, Crowd, Clip) build the
 * repeated pieces. No step checks for existing objects, so each call adds a fresh, separate set.
 */
using System.Collections.Generic;
using UnityEngine;

public static partial class Prefabs
{
    /// <summary>
    /// What the game level scene holds beside its controller, clock, queue and stations: the
    /// restaurant around the player (worker bots, diner tables and their crowd noise, the street,
    /// the front door, the departure triggers, the alarm light, posters, trash bin and ambience).
    /// </summary>
    public static void GameLevel()
    {
        WorkerBots();
        DiningArea();
        Street();

        GameObject door = Wire.Child(null, "Front Door", typeof(BoxCollider), typeof(AudioSource), typeof(AutoDoor));
        // The door's trigger is 4 wide, 3 high and 2 deep, centred at z 18, so the AutoDoor reacts
        // to whatever enters that volume.
        door.transform.position = new Vector3(0f, 0f, 18f);
        door.GetComponent<BoxCollider>().isTrigger = true;
        door.GetComponent<BoxCollider>().size = new Vector3(4f, 3f, 2f);
        door.GetComponent<AudioSource>().clip = Clip("Door Slide", 1.5f);
        AutoDoor autoDoor = door.GetComponent<AutoDoor>();
        // The door halves slide between x 0.75 when closed and 2.25 when open.
        Wire.Set(autoDoor, "closePosition", new Vector3(0.75f, 0f, 0f));
        Wire.Set(autoDoor, "openPositon", new Vector3(2.25f, 0f, 0f));
        Wire.Set(autoDoor, "leftDoor", Wire.Child(door, "Left Door", typeof(MeshRenderer)));
        Wire.Set(autoDoor, "rightDoor", Wire.Child(door, "Right Door", typeof(MeshRenderer)));

        // Served customers walk to the departing spots of the customer queue, where they leave.
        foreach (float x in new[] { -6f, 6f })
        {
            // Two mirrored triggers, at x -6 and x 6, both at z 3.
            GameObject departure = Wire.Child(null, "Departure Trigger", typeof(BoxCollider), typeof(DepartingCustomer));
            departure.transform.position = new Vector3(x, 0f, 3f);
            departure.GetComponent<BoxCollider>().isTrigger = true;
        }

        GameObject alarm = Wire.Child(null, "Alarm Light", typeof(Light), typeof(RotateLight));
        alarm.transform.position = new Vector3(0f, 4f, -2f);

        GameObject posters = Wire.Child(null, "Wall Posters", typeof(WallPoster));
        // Each side gets three posters from Posters, at x -14 or x 14.
        Wire.Set(posters.GetComponent<WallPoster>(), "leftPosters", Posters(posters, "Left Poster", -14f));
        Wire.Set(posters.GetComponent<WallPoster>(), "rightPosters", Posters(posters, "Right Poster", 14f));

        GameObject bin = Wire.Child(null, "Trash Bin", typeof(TrashBinTrays));
        bin.transform.position = new Vector3(4f, 0f, 8f);
        // Four tray children per side, named "Left Tray 0" to "Left Tray 3" and likewise on the
        // right.
        Wire.Set(bin.GetComponent<TrashBinTrays>(), "leftTrays", Parts(bin, "Left Tray", 4));
        Wire.Set(bin.GetComponent<TrashBinTrays>(), "rightTrays", Parts(bin, "Right Tray", 4));

        GameObject ambience = Wire.Child(null, "Street Ambience", typeof(AudioSource), typeof(AmbientSound));
        AudioSource ambienceSource = ambience.GetComponent<AudioSource>();
        ambienceSource.clip = Clip("Street Ambience", 90f);
        ambienceSource.loop = true;
        ambienceSource.volume = 0.6f;
        // The looping 90-second ambience starts at volume 0.6, with a fade-in time of 5.
        ambience.GetComponent<AmbientSound>().fadeintime = 5f;
        // Played on awake in the scene.
        ambienceSource.Play();
    }

    /// <summary>The main menu stands in the same restaurant: its worker bots and diner tables.</summary>
    public static void MainMenuEnvironment()
    {
        WorkerBots();
        DiningArea();
    }

    /// <summary>A diner: the four customer looks (hidden until a type is given), a cap, and a tag the crowd noise counts.</summary>
    public static GameObject Diner()
    {
        return Make("Diner", root =>
        {
            root.tag = "ECustomer";
            root.AddComponent<Animator>();
            EnvironmentCustomer customer = root.AddComponent<EnvironmentCustomer>();
            root.AddComponent<EnvironmentCustomerAdjustments>();
            // One child per customer look, each with a SkinnedMeshRenderer for EnvironmentCustomer
            // to choose from.
            Wire.Set(customer, "defaultCustomer", Wire.Child(root, "Guy", typeof(SkinnedMeshRenderer)));
            Wire.Set(customer, "laxCustomer", Wire.Child(root, "Weird Guy", typeof(SkinnedMeshRenderer)));
            Wire.Set(customer, "generousCustomer", Wire.Child(root, "Girl", typeof(SkinnedMeshRenderer)));
            Wire.Set(customer, "impatientCustomer", Wire.Child(root, "Cat", typeof(SkinnedMeshRenderer)));

            CustomerHat hat = root.AddComponent<CustomerHat>();
            // One colour for each of the five customer types the hat handles.
            Wire.Set(hat, "defaultCustomer", new Color32(200, 30, 30, 255));
            Wire.Set(hat, "impatientCustomer", new Color32(230, 120, 20, 255));
            Wire.Set(hat, "laxCustomer", new Color32(40, 160, 60, 255));
            Wire.Set(hat, "generousCustomer", new Color32(220, 190, 40, 255));
            Wire.Set(hat, "stingyCustomer", new Color32(90, 90, 90, 255));
            // Painted gives the hat and its bill a Standard material each; both children are
            // created with a MeshRenderer first, as Painted requires.
            Wire.Set(hat, "hatMesh", Painted(Wire.Child(root, "Hat", typeof(MeshRenderer))));
            Wire.Set(hat, "hatBillMesh", Painted(Wire.Child(root, "Hat Bill", typeof(MeshRenderer))));
        });
    }

    static void WorkerBots()
    {
        // The bot prefab is built once, with a stack of six tray children, and is handed to the
        // scene's EnvironmentBotController.
        GameObject bot = Make("Worker Bot", root =>
        {
            root.AddComponent<Animator>();
            Wire.Set(root.AddComponent<EnvironmentBot>(), "trayStack", Parts(root, "Tray", 6));
        });
        GameObject environment = Wire.Child(null, "Environment", typeof(EnvironmentBotController));
        Wire.Set(environment.GetComponent<EnvironmentBotController>(), "workerBotPrefab", bot);
    }

    /// <summary>Two tables of four seats on each side of the dining room, and the crowd noise of each side.</summary>
    static void DiningArea()
    {
        // One diner prefab is shared by all four tables.
        GameObject diner = Diner();
        GameObject dining = Wire.Child(null, "Dining Area", typeof(TableAmbiance));
        TableAmbiance ambiance = dining.GetComponent<TableAmbiance>();
        List<GameObject> left = new List<GameObject>();
        List<GameObject> right = new List<GameObject>();
        for (int i = 0; i < 4; i++)
        {
            GameObject table = Wire.Child(dining, "Table " + i, typeof(MeshRenderer), typeof(EnvironmentTable));
            // Tables 0 and 1 sit at x -10 and tables 2 and 3 at x 10; even indices take z 9 and
            // odd ones z 14. Table 3, for example, lands at (10, 0, 14).
            table.transform.position = new Vector3(i < 2 ? -10f : 10f, 0f, 9f + (i % 2) * 5f);
            List<Transform> seats = new List<Transform>();
            for (int s = 0; s < 4; s++)
            {
                GameObject seat = Wire.Child(table, "Seat " + s);
                // Seats 0 and 2 sit at local z -1 facing 0°, and seats 1 and 3 at z +1 turned
                // 180°, so the pairs face each other across the table. Seat 3, for example, is at
                // (1, 0, 1) with a 180° turn.
                seat.transform.localPosition = new Vector3(s < 2 ? -1f : 1f, 0f, s % 2 == 0 ? -1f : 1f);
                seat.transform.localRotation = Quaternion.Euler(0f, s % 2 == 0 ? 0f : 180f, 0f);
                seats.Add(seat.transform);
            }
            Wire.Set(table.GetComponent<EnvironmentTable>(), "customerWaypoints", seats);
            Wire.Set(table.GetComponent<EnvironmentTable>(), "customerPrefab", diner);
            (i < 2 ? left : right).Add(table);
        }
        Wire.Set(ambiance, "leftSideTables", left);
        Wire.Set(ambiance, "rightSideTables", right);
        Wire.Set(ambiance, "leftAmbiance", Crowd(dining, "Left Crowd"));
        Wire.Set(ambiance, "rightAmbiance", Crowd(dining, "Right Crowd"));
    }

    /// <summary>The passers-by walking along the street in front of the restaurant.</summary>
    static void Street()
    {
        List<GameObject> walkers = new List<GameObject>();
        foreach (string name in new[] { "Passer-by Guy", "Passer-by Girl", "Passer-by Cat" })
        {
            // Each look is a separate prefab with its own Animator and SkinnedMeshRenderer;
            // OutsideCustomerQueue receives all three.
            walkers.Add(Make(name, root =>
            {
                root.AddComponent<Animator>();
                root.AddComponent<EnvironmentCustomerAdjustments>();
                root.AddComponent<SkinnedMeshRenderer>();
            }));
        }
        GameObject street = Wire.Child(null, "Street", typeof(OutsideCustomerQueue));
        Wire.Set(street.GetComponent<OutsideCustomerQueue>(), "customerPrefabs", walkers);
    }

    /// <summary>
    /// Each side's crowd source gets a 60-second clip named after it and is set to loop; nothing
    /// here starts it playing.
    /// </summary>
    static AudioSource Crowd(GameObject parent, string name)
    {
        AudioSource source = Wire.Child(parent, name, typeof(AudioSource)).GetComponent<AudioSource>();
        source.clip = Clip(name, 60f);
        source.loop = true;
        return source;
    }

    static List<GameObject> Posters(GameObject parent, string name, float x)
    {
        List<GameObject> posters = Parts(parent, name, 3);
        for (int i = 0; i < posters.Count; i++)
        {
            posters[i].tag = "Poster";
            // The posters are spaced 4 apart along z, at 8, 12 and 16, all at height 2.
            posters[i].transform.position = new Vector3(x, 2f, 8f + i * 4f);
            Painted(posters[i].AddComponent<MeshRenderer>());
        }
        return posters;
    }

    static List<GameObject> Parts(GameObject parent, string name, int count)
    {
        List<GameObject> parts = new List<GameObject>();
        for (int i = 0; i < count; i++)
        {
            // Children are named with a zero-based suffix, e.g. "Tray 0" to "Tray 5" for a count
            // of six. A count of zero returns an empty list.
            parts.Add(Wire.Child(parent, name + " " + i));
        }
        return parts;
    }

    static MeshRenderer Painted(GameObject part)
    {
        // The part must already have a MeshRenderer, since this overload reads it rather than
        // adding one.
        return Painted(part.GetComponent<MeshRenderer>());
    }

    static MeshRenderer Painted(MeshRenderer renderer)
    {
        // Each renderer gets its own new Standard material, so no two painted parts share one.
        renderer.sharedMaterial = new Material(Shader.Find("Standard"));
        return renderer;
    }

    static AudioClip Clip(string name, float seconds)
    {
        // The clip is stereo at 44100 Hz with seconds × 44100 samples per channel, truncated to an
        // int. For 90 s that is 3,969,000 samples. No sample data is written into it.
        return AudioClip.Create(name, (int)(seconds * 44100), 2, 44100, false);
    }
}
