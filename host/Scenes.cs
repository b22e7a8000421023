/*
 * Registers the startup, main menu and game level scenes with the scene manager, pairing each with
 * a build method that creates its root objects and fills in references between components by field
 * name. Register also registers the assets loaded through Resources. BuildStartup creates the game
 * manager and the title logo with its hover and press listeners, then calls into Prefabs for the
 * remaining startup content and the player rig. BuildGameLevel builds the clock, the end-of-game
 * panel, the customer queue and six station waypoints, then hands all of them to the
 * SceneController last. Points and StationWaypoint are helpers that create positioned children and
 * waypoint objects.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Audio;
using UnityEngine.Events;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using TMPro;
using Valve.VR.InteractionSystem;

/// <summary>
/// The part the engine's scene files play: registers the build's scenes by the indices that
/// BuildSceneIndex names, each creating its root objects with their serialized references.
/// </summary>
public static class Scenes
{
    /// <summary>
    /// The startup scene uses index 0, given here as a constant. The other two scenes take their
    /// indices from BuildSceneIndex.
    /// </summary>
    public const int Startup = 0;

    public static void Register()
    {
        SceneManager.RegisterScene(Startup, "Startup", BuildStartup);
        SceneManager.RegisterScene((int)BuildSceneIndex.MAIN_MENU, "Main Menu", BuildMainMenu);
        SceneManager.RegisterScene((int)BuildSceneIndex.GAME_LEVEL, "Game Level", BuildGameLevel);
        // Resources are registered in this same call, so a single Register covers both the scenes
        // and the assets loaded by path.
        Prefabs.RegisterResources();
    }

    static void BuildStartup()
    {
        Wire.Child(null, "Game Manager", typeof(GameManager));
        // The title: hovered by a hand it shows its hover, pressed it starts its animation (a call with no argument).
        GameObject titleObject = Wire.Child(null, "Title Logo", typeof(Animator), typeof(Interactable), typeof(InteractableHoverEvents), typeof(HoverButton), typeof(TitleLogo));
        TitleLogo title = titleObject.GetComponent<TitleLogo>();
        // Hover begin and hover end go straight to TitleLogo's StartHover and EndHover, as
        // persistent listeners like those a serialized scene carries.
        titleObject.GetComponent<InteractableHoverEvents>().onHandHoverBegin.AddPersistentListener(title.StartHover);
        titleObject.GetComponent<InteractableHoverEvents>().onHandHoverEnd.AddPersistentListener(title.EndHover);
        titleObject.GetComponent<HoverButton>().onButtonDown.AddPersistentListener(hand => title.PlayGame());
        Prefabs.Startup();
        // The player rig is created in the startup scene, after the title and the rest of the
        // startup content.
        Prefabs.PlayerRig();
    }

    static void BuildMainMenu()
    {
        // The main menu's controller object carries only the controller and station placement,
        // without the game level's end-game, order and scoring components.
        Wire.Child(null, "Scene Controller", typeof(SceneController), typeof(SceneStationPlacement));
        Wire.Child(null, "Room Light", typeof(Light));
        // The floor is tagged Floor, as in the game level, but this room light is left untagged.
        Wire.Child(null, "Floor", typeof(BoxCollider)).tag = "Floor";
        Prefabs.MainMenu();
        Prefabs.MainMenuTutorials();
        Prefabs.MainMenuEnvironment();
    }

    static void BuildGameLevel()
    {
        // One object carries the controller and five companion components. The controller's score
        // reference is later taken from this same object.
        GameObject controllerObject = Wire.Child(null, "Scene Controller", typeof(SceneController), typeof(SceneStationPlacement),
            typeof(SceneEndGame), typeof(SceneCustomerOrderTracking), typeof(SceneScoreTracking), typeof(GameScore));
        SceneController controller = controllerObject.GetComponent<SceneController>();

        GameObject clockObject = Wire.Child(null, "Game Clock", typeof(GameClock));
        Wire.Set(clockObject.GetComponent<GameClock>(), "minuteHand", Wire.Child(clockObject, "Minute Hand").transform);
        Wire.Set(clockObject.GetComponent<GameClock>(), "hourHand", Wire.Child(clockObject, "Hour Hand").transform);
        // The clock's two hands are bare children, while the timer child carries the Image that
        // GameClock receives.
        Wire.Set(clockObject.GetComponent<GameClock>(), "myTimerBackImage", Wire.Child(clockObject, "Timer", typeof(Image)).GetComponent<Image>());

        GameObject panel = Wire.Child(null, "End Of Game Panel", typeof(EndGameButtons));
        EndGameButtons buttons = panel.GetComponent<EndGameButtons>();
        // Each tuple pairs a field name on EndGameButtons with the method its button calls. The
        // same string names both the child object and the field. For example, "restartLevelButton"
        // becomes a child whose Button click calls RestartTheGame and which is stored in
        // EndGameButtons.restartLevelButton.
        foreach ((string name, UnityAction press) in new (string, UnityAction)[] {
            ("restartLevelButton", buttons.RestartTheGame), ("nextLevelButton", buttons.StartNextLevel), ("mainMenuButton", buttons.ReturnToMainMenu) })
        {
            GameObject button = Wire.Child(panel, name, typeof(Button));
            button.GetComponent<Button>().onClick.AddPersistentListener(press);
            Wire.Set(buttons, name, button);
        }
        // The three star objects are bare children, each stored in the EndGameButtons field of the
        // same name.
        foreach (string name in new[] { "oneStar", "twoStar", "threeStar" })
        {
            Wire.Set(buttons, name, Wire.Child(panel, name));
        }
        // These child names matter beyond the fields. At the end of a run, the start-up code finds
        // finalScoreText under End Of Game Panel by name and prints its text.
        foreach (string name in new[] { "finalScoreText", "greatCustomerCountText", "averageCustomerCountText", "angryCustomerCountText" })
        {
            Wire.Set(buttons, name, Wire.Child(panel, name, typeof(TextMeshProUGUI)).GetComponent<TextMeshProUGUI>());
        }
        GameObject ticker = Wire.Child(panel, "Ticker Tape", typeof(TickerTape));
        // tickerText receives a prefab, not a scene object, holding only a TextMeshProUGUI.
        Wire.Set(ticker.GetComponent<TickerTape>(), "tickerText", EngineLoop.CreatePrefab("Ticker Text", p => p.AddComponent<TextMeshProUGUI>()));
        ParticleSystem confetti = Wire.Child(panel, "Confetti", typeof(ParticleSystem)).GetComponent<ParticleSystem>();

        GameObject queueObject = Wire.Child(null, "Customer Queue", typeof(CustomerActiveQueue));
        CustomerActiveQueue queue = queueObject.GetComponent<CustomerActiveQueue>();
        Wire.Set(queue, "mySceneControllerReference", controller);
        // There are two service counter spots and four waiting line spots. The audio channel lists
        // below match those counts, two and four.
        Wire.Set(queue, "serviceCounterWaypoints", Points(queueObject, "Service Counter Spot", new Vector3(-1f, 0f, 2f), new Vector3(1f, 0f, 2f)));
        Wire.Set(queue, "waitingLineWaypoints", Points(queueObject, "Waiting Line Spot",
            new Vector3(0f, 0f, 4f), new Vector3(0f, 0f, 5f), new Vector3(0f, 0f, 6f), new Vector3(0f, 0f, 7f)));
        // The departing spots sit on either side, at x = -6 and x = 6.
        Wire.Set(queue, "departingWaypoints", Points(queueObject, "Departing Spot", new Vector3(-6f, 0f, 3f), new Vector3(6f, 0f, 3f)));
        Wire.Set(queue, "serviceCounterAudioChannels", new List<AudioMixerGroup> { new AudioMixerGroup(), new AudioMixerGroup() });
        Wire.Set(queue, "waitingLineAudioChannels", new List<AudioMixerGroup> { new AudioMixerGroup(), new AudioMixerGroup(), new AudioMixerGroup(), new AudioMixerGroup() });
        Wire.Set(queue, "customerTypePrefabs", Prefabs.Customers());

        GameObject remaining = Wire.Child(null, "Customer Remaining Display", typeof(CustomerRemainingDisplay));
        Wire.Set(remaining.GetComponent<CustomerRemainingDisplay>(), "displayText", Wire.Child(remaining, "Text", typeof(Text)).GetComponent<Text>());

        // Each key is a field name on StationWaypoint. StationWaypoint sets all nine entries on
        // every waypoint, so all six waypoints share the same station prefabs.
        Dictionary<string, GameObject> stations = new Dictionary<string, GameObject>
        {
            { "serviceCounterDouble", Prefabs.ServiceCounter() },
            { "burgerStationSingle", Prefabs.BurgerStation() },
            { "burgerIngredientStation", Prefabs.BurgerIngredientStation() },
            { "fryStationSingle", Prefabs.FryStation() },
            { "drinkStationSingle", Prefabs.DrinkStation() },
            { "optionsCounter", Prefabs.OptionsCounter() },
            { "emptyLongStation", EngineLoop.CreatePrefab("Empty Long Station", p => p.AddComponent<MeshRenderer>()) },
            { "emptySideStation", EngineLoop.CreatePrefab("Empty Side Station", p => p.AddComponent<MeshRenderer>()) },
            { "emptyCornerStation", EngineLoop.CreatePrefab("Empty Corner Station", p => p.AddComponent<MeshRenderer>()) },
        };
        List<GameObject> waypoints = new List<GameObject>();
        // These six directions are built in this order, which becomes the order of the
        // controller's stationWaypoints list.
        foreach (CardinalDirections direction in new[] { CardinalDirections.NORTH, CardinalDirections.EAST, CardinalDirections.SOUTHEAST,
            CardinalDirections.SOUTH, CardinalDirections.WEST, CardinalDirections.NORTHWEST })
        {
            waypoints.Add(StationWaypoint(direction, stations));
        }

        // The controller's references are set last, once every object they point to exists.
        Wire.Set(controller, "myScoreReference", controllerObject.GetComponent<GameScore>());
        Wire.Set(controller, "myGameClockReferece", clockObject.GetComponent<GameClock>());
        Wire.Set(controller, "endOfGamePanel", panel);
        Wire.Set(controller, "endOfGameReference", buttons);
        Wire.Set(controller, "endOfGameConfettiShoots", new List<ParticleSystem> { confetti });
        Wire.Set(controller, "stationWaypoints", waypoints);
        Wire.Set(controller, "myCustomerQueueReference", queue);

        // Unlike the main menu's light, this one is tagged Light.
        Wire.Child(null, "Room Light", typeof(Light)).tag = "Light";
        Wire.Child(null, "Floor", typeof(BoxCollider)).tag = "Floor";
        // The level menu is built with the controller, then the rest of the level's content.
        Prefabs.LevelMenu(controller);
        Prefabs.GameLevel();
    }

    static List<GameObject> Points(GameObject parent, string name, params Vector3[] positions)
    {
        List<GameObject> points = new List<GameObject>();
        // Children are named by index; for example, the waiting line gives "Waiting Line Spot 0"
        // to "Waiting Line Spot 3". Positions are set in world space, and the list keeps the order
        // of the arguments.
        for (int i = 0; i < positions.Length; i++)
        {
            GameObject point = Wire.Child(parent, name + " " + i);
            point.transform.position = positions[i];
            points.Add(point);
        }
        return points;
    }

    static GameObject StationWaypoint(CardinalDirections direction, Dictionary<string, GameObject> stations)
    {
        // Each waypoint is a root object named after its enum value, for example "Station Waypoint
        // NORTH".
        GameObject point = Wire.Child(null, "Station Waypoint " + direction, typeof(StationWaypoint));
        Wire.Set(point.GetComponent<StationWaypoint>(), "myDirection", direction);
        foreach (KeyValuePair<string, GameObject> station in stations)
        {
            // Each dictionary key is assigned as a field on the waypoint's StationWaypoint, so a
            // key that matches no field there goes unwired.
            Wire.Set(point.GetComponent<StationWaypoint>(), station.Key, station.Value);
        }
        return point;
    }
}
