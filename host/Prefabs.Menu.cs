using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Audio;
using UnityEngine.UI;
using UnityEngine.Video;
using Valve.VR.InteractionSystem;
using TMPro;

public static partial class Prefabs
{
    /// <summary>The game's audio mixer asset with its exposed volumes, made afresh at each start.</summary>
    public static AudioMixer Mixer { get; private set; }

    static void MenuResources()
    {
        Mixer = new AudioMixer();
        Mixer.name = "Game Mixer";
        Resources.Register("Audio Clips/FIN_Phone_Lock_01", AudioClip.Create("FIN_Phone_Lock_01", 22050, 1, 44100, false));
    }

    /// <summary>
    /// What the startup scene holds beside the game manager and the title: the saved volumes and the
    /// audio pool, the splash images that turn the game manager on when shown, the 3D splash logos
    /// ending in the dissolve that shows the title, and the old button that loads the next scene.
    /// The game manager and the title start off.
    /// </summary>
    public static void Startup()
    {
        GameObject manager = GameObject.Find("Game Manager");
        GameObject title = GameObject.Find("Title Logo");
        manager.SetActive(false);
        title.SetActive(false);

        GameObject audioSettings = Wire.Child(null, "Audio Settings", typeof(LoadAudioSettings));
        Wire.Set(audioSettings.GetComponent<LoadAudioSettings>(), "audioMixer", Mixer);
        Wire.Set(audioSettings.GetComponent<LoadAudioSettings>(), "audioPrefab", Make("Pooled Audio", p =>
        {
            p.AddComponent<AudioSource>();
            p.AddComponent<AudioPoolObject>();
        }));

        GameObject splashCanvas = Wire.Child(null, "Splash Canvas", typeof(SplashController));
        List<Image> images = new List<Image>();
        foreach (string name in new[] { "Studio Logo", "Team Logo" })
        {
            GameObject image = Wire.Child(splashCanvas, name, typeof(Image));
            image.SetActive(false);
            images.Add(image.GetComponent<Image>());
        }
        Wire.Set(splashCanvas.GetComponent<SplashController>(), "gameManagerReference", manager);
        Wire.Set(splashCanvas.GetComponent<SplashController>(), "splashLogos", images);

        GameObject splashLogos = Wire.Child(null, "Splash Logos", typeof(SplashLogos));
        List<SplashLogo> logos = new List<SplashLogo>();
        foreach (string name in new[] { "Engine Logo", "School Logo", "Team Badge" })
        {
            GameObject logo = Wire.Child(splashLogos, name, typeof(MeshRenderer), typeof(BoxCollider), typeof(Rigidbody));
            logo.GetComponent<Rigidbody>().isKinematic = true;
            logo.SetActive(false);
            SplashLogo entry = new SplashLogo();
            entry.logo = logo;
            entry.transparentMaterial = MenuMaterial(name + " Fade");
            entry.solidMaterial = MenuMaterial(name + " Solid");
            logos.Add(entry);
        }
        // The third logo fades a mesh of its own along with it.
        Wire.Child(logos[2].logo, "Badge Rim", typeof(MeshRenderer)).GetComponent<MeshRenderer>().sharedMaterial = MenuMaterial("Badge Rim");
        GameObject dissolve = Wire.Child(splashLogos, "Dissolve Splash", typeof(Animator), typeof(DissolveSplash));
        Wire.Set(dissolve.GetComponent<DissolveSplash>(), "title", title);
        dissolve.SetActive(false);
        SplashLogo last = new SplashLogo();
        last.logo = dissolve;
        logos.Add(last);
        Wire.Set(splashLogos.GetComponent<SplashLogos>(), "gameManagerReference", manager.GetComponent<GameManager>());
        Wire.Set(splashLogos.GetComponent<SplashLogos>(), "splashLogos", logos);

        GameObject loadButton = Wire.Child(null, "Scene Load Button", typeof(Image), typeof(HoverButton), typeof(ScreenLoadButton));
        Wire.Set(loadButton.GetComponent<ScreenLoadButton>(), "sceneLoadButton", loadButton.GetComponent<HoverButton>());
    }

    /// <summary>
    /// What the main menu scene holds beside its scene controller: the lever that brings the level
    /// select, options and credits panels into view, the tablet (home, level select, options,
    /// credits and lock screens, and the tutorial video screen), the level tiles seen through the
    /// level select camera, the tutorial video player and the quit button.
    /// </summary>
    public static void MainMenu()
    {
        SceneController controller = Object.FindObjectOfType<SceneController>();

        // The lever's panels: the one at z 2 is in view, the others wait behind it.
        GameObject levelSelectPanel = Wire.Child(null, "Level Select Panel");
        GameObject optionsPanel = Wire.Child(null, "Options Panel");
        GameObject creditsPanel = Wire.Child(null, "Credits Panel");
        levelSelectPanel.transform.position = new Vector3(0f, 1.5f, 2f);
        optionsPanel.transform.position = new Vector3(0f, 1.5f, 3.5f);
        creditsPanel.transform.position = new Vector3(0f, 1.5f, 5f);

        GameObject lever = Wire.Child(null, "Menu Lever");
        lever.transform.position = new Vector3(1.2f, 1f, 1f);
        GameObject handle = Wire.Child(lever, "Lever Handle", typeof(Interactable), typeof(LinearMapping), typeof(LinearDrive), typeof(SwitchMenu));
        LinearDrive leverDrive = handle.GetComponent<LinearDrive>();
        leverDrive.startPosition = Wire.Child(lever, "Lever Top").transform;
        leverDrive.endPosition = Wire.Child(lever, "Lever Bottom").transform;
        leverDrive.endPosition.localPosition = new Vector3(0f, -0.4f, 0f);
        leverDrive.linearMapping = handle.GetComponent<LinearMapping>();
        SwitchMenu switchMenu = handle.GetComponent<SwitchMenu>();
        Wire.Set(switchMenu, "levelSelect", levelSelectPanel);
        Wire.Set(switchMenu, "options", optionsPanel);
        Wire.Set(switchMenu, "credits", creditsPanel);
        Wire.Set(switchMenu, "position1", 2f);
        Wire.Set(switchMenu, "position2", 3.5f);
        Wire.Set(switchMenu, "position3", 5f);

        // The lever's level select: one button per level, laid out by the game.
        GameObject grid = Wire.Child(levelSelectPanel, "Level Grid", typeof(LevelSelector));
        Wire.Set(grid.GetComponent<LevelSelector>(), "mySceneControllerReference", controller);
        Wire.Set(grid.GetComponent<LevelSelector>(), "myCanvasReference", Wire.Child(grid, "Canvas", typeof(RectTransform)).transform);
        Wire.Set(grid.GetComponent<LevelSelector>(), "levelButton", LevelButtonPrefab());

        // The lever's options: a slider per mixer channel, running along x.
        VolumeKnobs[] channels = { VolumeKnobs.MASTER, VolumeKnobs.SFX, VolumeKnobs.BGM };
        for (int i = 0; i < channels.Length; i++)
        {
            GameObject track = Wire.Child(optionsPanel, channels[i] + " Slider Track");
            track.transform.localPosition = new Vector3(0f, 0.3f - 0.3f * i, 0f);
            GameObject slider = Wire.Child(track, channels[i] + " Slider", typeof(Interactable), typeof(LinearMapping), typeof(LinearDrive), typeof(VolumeChannelSlider));
            LinearDrive drive = slider.GetComponent<LinearDrive>();
            drive.startPosition = Wire.Child(track, "Slider Start").transform;
            drive.endPosition = Wire.Child(track, "Slider End").transform;
            drive.startPosition.localPosition = new Vector3(-0.5f, 0f, 0f);
            drive.endPosition.localPosition = new Vector3(0.5f, 0f, 0f);
            Wire.Set(slider.GetComponent<VolumeChannelSlider>(), "audioMixer", Mixer);
            Wire.Set(slider.GetComponent<VolumeChannelSlider>(), "volumeKnob", channels[i]);
        }

        GameObject credits = Wire.Child(creditsPanel, "Credits Roll", typeof(Animator), typeof(CreditsRoll));
        Wire.Set(credits.GetComponent<CreditsRoll>(), "renderTexture", MenuMaterial("Credits Render Texture"));

        GameObject videoPlayer = Wire.Child(null, "Tutorial Video Player", typeof(VideoPlayer));
        videoPlayer.tag = "TutorialVideoPlayer";

        // The tiles the level select camera shows, one per level, spaced by the game.
        GameObject levelCamera = Wire.Child(null, "Level Select Camera");
        levelCamera.transform.position = new Vector3(0f, -20f, 0f);
        GameObject tiles = Wire.Child(levelCamera, "Level Tiles", typeof(CanvasMovement));
        tiles.transform.localPosition = new Vector3(0f, 0f, 5f);
        for (int i = 0; i < LevelData.GetLevelCount(); i++)
        {
            LevelTile(tiles, i);
        }

        Tablet();

        GameObject quit = Wire.Child(null, "Quit Button", typeof(Image), typeof(Button), typeof(MenuFunctions));
        quit.transform.position = new Vector3(-1.2f, 1f, 1f);
        Wire.Set(quit.GetComponent<MenuFunctions>(), "finalDialogue", Wire.Child(quit, "Final Dialogue", typeof(TextMeshProUGUI)));
        quit.GetComponent<Button>().onClick.AddPersistentListener(quit.GetComponent<MenuFunctions>().Exit);
    }

    /// <summary>
    /// The tablet: picking it up pauses and shows the home screen, putting it down locks it. The
    /// home screen's buttons open the level select (arrows and a start button under the tiles'
    /// picture), the options and the credits; the start button plays the level's tutorial on the
    /// video screen, whose skip button (or the video's end) loads the level.
    /// </summary>
    static void Tablet()
    {
        GameObject tabletObject = Wire.Child(null, "Tablet", typeof(BoxCollider), typeof(Rigidbody), typeof(VelocityEstimator),
            typeof(Interactable), typeof(Throwable), typeof(InteractableHoverEvents), typeof(Tablet));
        tabletObject.transform.position = new Vector3(0.4f, 1f, 0.6f);
        Tablet tablet = tabletObject.GetComponent<Tablet>();

        GameObject home = Wire.Child(tabletObject, "Home Screen", typeof(TabletButtons));
        GameObject levelSelect = Wire.Child(tabletObject, "Level Select Screen", typeof(NewLevelSelect));
        GameObject options = Wire.Child(tabletObject, "Options Screen");
        GameObject creditsScreen = Wire.Child(tabletObject, "Credits Screen", typeof(TabletCredit));
        GameObject lockScreen = Wire.Child(tabletObject, "Lock Screen", typeof(Image));
        GameObject homeButton = Wire.Child(tabletObject, "Home Button", typeof(Image), typeof(Button));
        GameObject videoScreen = Wire.Child(tabletObject, "Video Screen", typeof(Animator), typeof(VideoScreen));
        videoScreen.SetActive(false);
        Wire.Set(tablet, "homeScreen", home);
        Wire.Set(tablet, "levelSelect", levelSelect);
        Wire.Set(tablet, "optionsMenu", options);
        Wire.Set(tablet, "creditsMenu", creditsScreen);
        Wire.Set(tablet, "lockScreen", lockScreen);
        Wire.Set(tablet, "homeButton", homeButton);
        Wire.Set(tablet, "videoScreen", videoScreen);
        Wire.Set(tablet, "selectionSound", AudioClip.Create("Tablet Select", 11025, 1, 44100, false));

        InteractableHoverEvents events = tabletObject.GetComponent<InteractableHoverEvents>();
        events.onAttachedToHand.AddPersistentListener(tablet.Pause);
        events.onDetachedFromHand.AddPersistentListener(tablet.UnPause);

        GameObject[] screens = { home, levelSelect, options, creditsScreen };
        foreach (GameObject screen in screens)
        {
            GameObject shown = screen;
            GameObject button = shown == home ? homeButton : Wire.Child(home, shown.name.Replace(" Screen", "") + " Button", typeof(Image), typeof(Button));
            button.GetComponent<Button>().onClick.AddPersistentListener(tablet.SelectionSound);
            button.GetComponent<Button>().onClick.AddPersistentListener(() =>
            {
                foreach (GameObject other in screens)
                {
                    other.SetActive(other == shown);
                }
            });
        }

        // The level select: the arrows move along the tiles, start plays the tutorial, play loads at once.
        foreach (Side side in new[] { Side.LEFT, Side.RIGHT })
        {
            GameObject arrow = Wire.Child(levelSelect, (side == Side.LEFT ? "Left" : "Right") + " Arrow", typeof(Image), typeof(Button), typeof(LevelSelectArrow));
            Wire.Set(arrow.GetComponent<LevelSelectArrow>(), "mySide", side);
            arrow.GetComponent<Button>().onClick.AddPersistentListener(arrow.GetComponent<LevelSelectArrow>().MoveLevelButton);
        }
        Wire.Child(levelSelect, "Tiles Picture", typeof(Image));
        GameObject start = Wire.Child(levelSelect, "Start Button", typeof(Image), typeof(Button), typeof(NewLevelSelectButton));
        NewLevelSelectButton startButton = start.GetComponent<NewLevelSelectButton>();
        Wire.Set(startButton, "myLevelSelect", levelSelect.GetComponent<NewLevelSelect>());
        Wire.Set(startButton, "videoScreen", videoScreen);
        // Indexed by the one-based level number, so slot 0 stays empty.
        VideoClip[] tutorials = new VideoClip[LevelSelectArrow.maxLevel + 1];
        for (int i = 1; i < tutorials.Length; i++)
        {
            tutorials[i] = new VideoClip();
            tutorials[i].name = "Tutorial Day " + i;
        }
        Wire.Set(startButton, "tutorials", tutorials);
        start.GetComponent<Button>().onClick.AddPersistentListener(startButton.LoadLevel);
        GameObject play = Wire.Child(levelSelect, "Play Button", typeof(Image), typeof(Button));
        play.GetComponent<Button>().onClick.AddPersistentListener(startButton.LoadMyLevel);

        // The video screen: its first child skips, and that child's third shows the loading text.
        GameObject skip = Wire.Child(videoScreen, "Skip Video", typeof(Animator), typeof(Image), typeof(Button), typeof(SkipVideo));
        Wire.Child(skip, "Skip Icon", typeof(Image));
        Wire.Child(skip, "Skip Label", typeof(TextMeshProUGUI)).GetComponent<TextMeshProUGUI>().text = "Skip";
        Wire.Child(skip, "Loading Text", typeof(TextMeshProUGUI));
        Wire.Child(videoScreen, "Video Picture", typeof(Image));
        skip.GetComponent<Button>().onClick.AddPersistentListener(videoScreen.GetComponent<VideoScreen>().LoadLevel);
    }

    /// <summary>A level tile; its children follow LevelTile's order: number, three stars, lock, story, high score, day.</summary>
    static void LevelTile(GameObject tiles, int level)
    {
        GameObject tile = Wire.Child(tiles, "Level Tile " + (level + 1), typeof(LevelTile));
        Wire.Child(tile, "Level Number", typeof(TextMeshPro));
        Wire.Child(tile, "One Star", typeof(MeshRenderer));
        Wire.Child(tile, "Two Star", typeof(MeshRenderer));
        Wire.Child(tile, "Three Star", typeof(MeshRenderer));
        Wire.Child(tile, "Lock", typeof(MeshRenderer));
        Wire.Child(tile, "Story", typeof(TextMeshPro));
        Wire.Child(tile, "Highscore", typeof(TextMeshPro));
        Wire.Child(tile, "Day", typeof(TextMeshPro)).GetComponent<TextMeshPro>().text = "Day " + (level + 1);
    }

    /// <summary>The lever's level button: border, three stars, highlight and number; a click loads its level.</summary>
    static GameObject LevelButtonPrefab()
    {
        return Make("Level Button", root =>
        {
            root.AddComponent<RectTransform>();
            root.AddComponent<Image>();
            root.AddComponent<Button>();
            LevelSelectButton button = root.AddComponent<LevelSelectButton>();
            Wire.Set(button, "oneStar", Wire.Child(root, "One Star", typeof(Image)).GetComponent<Image>());
            Wire.Set(button, "twoStar", Wire.Child(root, "Two Star", typeof(Image)).GetComponent<Image>());
            Wire.Set(button, "threeStar", Wire.Child(root, "Three Star", typeof(Image)).GetComponent<Image>());
            Wire.Set(button, "myHighlightReference", Wire.Child(root, "Highlight", typeof(Image)));
            Wire.Child(root, "Number", typeof(Text));
            root.GetComponent<Button>().onClick.AddPersistentListener(button.LoadMyLevel);
        });
    }

    /// <summary>
    /// The OPTIONS_COUNTER station: the options station with a volume knob per mixer channel and the
    /// SFX and BGM bars, and the start panel whose pull handle starts the shift when yanked up to
    /// its ceiling stop and pauses when it drops onto the register.
    /// </summary>
    public static GameObject OptionsCounter()
    {
        return Make("Options Counter", root =>
        {
            root.AddComponent<MeshRenderer>();

            GameObject stationObject = Wire.Child(root, "Options Station", typeof(BoxCollider), typeof(OptionsStation));
            stationObject.transform.localPosition = new Vector3(0f, 0.9f, 0f);
            OptionsStation station = stationObject.GetComponent<OptionsStation>();
            Wire.Set(station, "myAudioMixerReference", Mixer);
            Wire.Set(station, "masterVolume", "masterVolume");
            Wire.Set(station, "sfxVolume", "sfxVolume");
            Wire.Set(station, "bgmVolume", "bgmVolume");
            Wire.Set(station, "mySFXAudio", TestSound(stationObject, "SFX Test"));
            Wire.Set(station, "myBGMAudio", TestSound(stationObject, "BGM Test"));
            Wire.Set(station, "mySFXBar", Wire.Child(stationObject, "SFX Bar", typeof(Image)).GetComponent<Image>());
            Wire.Set(station, "myBGMBar", Wire.Child(stationObject, "BGM Bar", typeof(Image)).GetComponent<Image>());

            VolumeKnobs[] channels = { VolumeKnobs.MASTER, VolumeKnobs.SFX, VolumeKnobs.BGM };
            for (int i = 0; i < channels.Length; i++)
            {
                string name = channels[i] == VolumeKnobs.MASTER ? "Master" : channels[i].ToString();
                GameObject knobObject = Wire.Child(stationObject, name + " Knob",
                    typeof(BoxCollider), typeof(Interactable), typeof(CircularDrive), typeof(VolumeKnob));
                knobObject.transform.localPosition = new Vector3(-0.3f + 0.3f * i, 0.1f, -0.3f);
                knobObject.GetComponent<CircularDrive>().axisOfRotation = CircularDrive.Axis_t.ZAxis;
                VolumeKnob knob = knobObject.GetComponent<VolumeKnob>();
                Wire.Set(knob, "myStationReference", station);
                Wire.Set(knob, "myKnob", channels[i]);
                Wire.Set(knob, "myCircularDrive", knobObject.GetComponent<CircularDrive>());
                Wire.Set(knob, "minValue", 0f);
                Wire.Set(knob, "maxValue", 180f);
            }

            GameObject panel = Wire.Child(root, "Start Panel");
            panel.transform.localPosition = new Vector3(0f, 1.6f, 0.3f);
            TextMeshProUGUI panelText = Wire.Child(panel, "Panel Text", typeof(TextMeshProUGUI)).GetComponent<TextMeshProUGUI>();
            panelText.text = "PULL TO START";
            GameObject pull = Wire.Child(panel, "Pull Handle", typeof(BoxCollider), typeof(Rigidbody), typeof(VelocityEstimator),
                typeof(Interactable), typeof(Throwable), typeof(InteractableHoverEvents), typeof(PickupObject), typeof(StartPanelPullHandle));
            pull.transform.localPosition = new Vector3(0f, -0.4f, 0f);
            pull.GetComponent<Rigidbody>().isKinematic = true;
            Wire.Set(pull.GetComponent<StartPanelPullHandle>(), "panelText", panelText);
            Wire.Child(panel, "Ceiling", typeof(BoxCollider)).transform.localPosition = new Vector3(0f, 0.3f, 0f);
            Wire.Child(root, "Cash Register", typeof(BoxCollider), typeof(MeshRenderer)).transform.localPosition = new Vector3(0f, 1f, 0.3f);
        });
    }

    /// <summary>
    /// The level's menu parts (the scene holds them, as they point at its controller): the food menu
    /// spot that puts up the day's menu in place of the scene's default one, and the hanging pause
    /// menu with its restart and main menu options.
    /// </summary>
    public static void LevelMenu(SceneController controller)
    {
        GameObject spot = Wire.Child(null, "Food Menu Spot", typeof(SpawnMenu));
        spot.transform.position = new Vector3(-2.5f, 1.8f, 2f);
        GameObject[] menus = new GameObject[LevelData.GetLevelCount()];
        for (int i = 0; i < menus.Length; i++)
        {
            int day = i + 1;
            menus[i] = Make("Food Menu Day " + day, p =>
            {
                p.tag = "PanelFood";
                p.AddComponent<MeshRenderer>();
                Wire.Child(p, "Menu Text", typeof(TextMeshPro)).GetComponent<TextMeshPro>().text = "Day " + day + " Menu";
            });
        }
        Wire.Set(spot.GetComponent<SpawnMenu>(), "menuList", menus);
        GameObject defaultMenu = Wire.Child(null, "Food Menu", typeof(MeshRenderer));
        defaultMenu.tag = "PanelFood";
        defaultMenu.transform.position = spot.transform.position;

        GameObject pauseMenu = Wire.Child(null, "Pause Menu", typeof(BoxCollider), typeof(Rigidbody), typeof(VelocityEstimator),
            typeof(Interactable), typeof(Throwable), typeof(InteractableHoverEvents), typeof(DraggableMenu));
        pauseMenu.transform.position = new Vector3(2.5f, 2f, 2f);
        Wire.Set(pauseMenu.GetComponent<DraggableMenu>(), "chain", Wire.Child(pauseMenu, "Chain", typeof(MeshRenderer)));
        Wire.Set(pauseMenu.GetComponent<DraggableMenu>(), "minValue", 1.2f);
        Wire.Set(pauseMenu.GetComponent<DraggableMenu>(), "maxValue", 2.4f);

        GameObject restart = Wire.Child(pauseMenu, "Restart Option", typeof(Image), typeof(Button), typeof(RestartGameButton));
        Wire.Set(restart.GetComponent<RestartGameButton>(), "myGameControllerReference", controller);
        restart.GetComponent<Button>().onClick.AddPersistentListener(restart.GetComponent<RestartGameButton>().RestartTheGame);

        GameObject mainMenu = Wire.Child(pauseMenu, "Main Menu Option", typeof(BoxCollider), typeof(Image), typeof(Button), typeof(ReturnToMainMenuOption));
        mainMenu.GetComponent<BoxCollider>().isTrigger = true;
        Wire.Set(mainMenu.GetComponent<ReturnToMainMenuOption>(), "highlightReference", Wire.Child(mainMenu, "Highlight", typeof(Image)));
        mainMenu.GetComponent<Button>().onClick.AddPersistentListener(mainMenu.GetComponent<ReturnToMainMenuOption>().ReturnToMainMenu);
    }

    static AudioSource TestSound(GameObject parent, string name)
    {
        AudioSource source = Wire.Child(parent, name, typeof(AudioSource)).GetComponent<AudioSource>();
        source.clip = AudioClip.Create(name, 44100, 1, 44100, false);
        return source;
    }

    static Material MenuMaterial(string name)
    {
        Material material = new Material(Shader.Find("Standard"));
        material.name = name;
        return material;
    }
}
