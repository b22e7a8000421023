/*
 * Builds the player rig and the main menu's tutorial stations from empty objects that carry the
 * game's components, and registers the highlight asset that is loaded by path. PlayerRig creates
 * the root Player and its head, then calls PlayerHand once per side. Each hand gets a model holder
 * whose HandController receives four hand models from HandModel, through field names built from
 * the side's prefix. MainMenuTutorials calls TutorialStation twice; each call builds a bot, two
 * linked hover buttons from HoverButton, and a separate tutorial point that refers back to the
 * bot. References are filled in by field name through Wire.Set, so these strings must match the
 * components' fields exactly, and the compiler does not check them.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using TMPro;
using Valve.VR;
using Valve.VR.InteractionSystem;

public static partial class Prefabs
{
    /// <summary>The tutorial points' layer, the one PlayerTutorialLookAt's ray looks for.</summary>
    public const int TutorialLayer = 12;

    /// <summary>
    /// The player in the startup scene, which stays loaded under every level: the head, both hands
    /// with their four hand models each (open or pointing, with or without the watch), the editor-only
    /// fallback, and the Steam functions object.
    /// </summary>
    public static void PlayerRig()
    {
        // Player is a root object with no parent. The head and both hands are its children, so the
        // positions set on them below are local to it.
        GameObject player = Wire.Child(null, "Player", typeof(VRControllerInput));
        GameObject head = Wire.Child(player, "VRCamera", typeof(PlayerHeadActivator), typeof(PlayerTutorialLookAt));
        // Tagged MainCamera so that lookups by that tag find the head object.
        head.tag = "MainCamera";
        // The head sits 1.7 units up. The hands, at 1.2, sit half a unit lower and 0.3 ahead of
        // it.
        head.transform.localPosition = new Vector3(0f, 1.7f, 0f);
        // The enum sets Hand.handType, and the lowercase prefix chooses the HandController fields.
        // For example, "left" plus "HandWatchOpen" names the field leftHandWatchOpen.
        PlayerHand(player, "LeftHand", SteamVR_Input_Sources.LeftHand, "left", new Vector3(-0.3f, 1.2f, 0.3f));
        PlayerHand(player, "RightHand", SteamVR_Input_Sources.RightHand, "right", new Vector3(0.3f, 1.2f, 0.3f));
        Wire.Child(player, "No VR Fallback", typeof(OnlyEditor));

        // Steam Functions is a second root object, not under Player.
        Wire.Child(null, "Steam Functions", typeof(SteamFuctions), typeof(AchievementTracker));
    }

    static void PlayerHand(GameObject player, string name, SteamVR_Input_Sources side, string prefix, Vector3 position)
    {
        GameObject handObject = Wire.Child(player, name, typeof(Hand), typeof(VRHandActivator), typeof(BoxCollider));
        handObject.transform.localPosition = position;
        Hand hand = handObject.GetComponent<Hand>();
        hand.handType = side;
        // VRHandActivator is given the Hand on its own object through the myHand field.
        Wire.Set(handObject.GetComponent<VRHandActivator>(), "myHand", hand);
        // A 0.1-unit trigger cube, so the hand registers overlaps without blocking other
        // colliders.
        BoxCollider touch = handObject.GetComponent<BoxCollider>();
        touch.isTrigger = true;
        touch.size = new Vector3(0.1f, 0.1f, 0.1f);

        // The model holder is a child of the hand, so it moves with it. Its Tip child supplies
        // HandController's myTip transform.
        GameObject model = Wire.Child(handObject, name + " Model", typeof(HandController));
        HandController controller = model.GetComponent<HandController>();
        Wire.Set(controller, "myTip", Wire.Child(model, "Tip").transform);
        // Two watch and two bare models are built, all inactive. The boolean passed to HandModel
        // decides whether a watch is added.
        Wire.Set(controller, prefix + "HandWatchOpen", HandModel(model, name + " Watch Open", true));
        Wire.Set(controller, prefix + "HandWatchPoint", HandModel(model, name + " Watch Point", true));
        Wire.Set(controller, prefix + "HandBareOpen", HandModel(model, name + " Bare Open", false));
        Wire.Set(controller, prefix + "HandBarePoint", HandModel(model, name + " Bare Point", false));
    }

    /// <summary>A hand model, off until HandController turns it on; the watch ones wear a HandWatch.</summary>
    static GameObject HandModel(GameObject parent, string name, bool watch)
    {
        GameObject model = Wire.Child(parent, name, typeof(MeshRenderer));
        if (watch)
        {
            // The watch is a child of the model, so it shows and hides with it. Its minute and
            // hour hands are two further children of the watch.
            GameObject face = Wire.Child(model, "Watch", typeof(HandWatch));
            Wire.Set(face.GetComponent<HandWatch>(), "minuteHand", Wire.Child(face, "Minute Hand").transform);
            Wire.Set(face.GetComponent<HandWatch>(), "hourHand", Wire.Child(face, "Hour Hand").transform);
        }
        // The model is deactivated only after its children exist, so the whole subtree starts
        // hidden.
        model.SetActive(false);
        return model;
    }

    /// <summary>
    /// The main menu's tutorial points (on the tutorial layer, to the player's left and right), each
    /// with its bot, text box and previous/next hover buttons. The bots' text pages are missing like
    /// the art: placeholder pages stand in.
    /// </summary>
    public static void MainMenuTutorials()
    {
        // The two stations mirror each other at x = -2.5 and x = 2.5. Both stand 2.5 ahead, at the
        // head's 1.7 height.
        TutorialStation("Left", new Vector3(-2.5f, 1.7f, 2.5f), new List<string> { "Hi.", "Bye." });
        TutorialStation("Right", new Vector3(2.5f, 1.7f, 2.5f), new List<string> { "One.", "Two." });
    }

    static void TutorialStation(string name, Vector3 position, List<string> pages)
    {
        GameObject bot = Wire.Child(null, "Tutorial Bot " + name, typeof(MeshRenderer), typeof(TutorialBotText), typeof(TutorialBotBodyFlicker));
        // The bot sits 0.5 lower and 0.5 further out than its point. For the left station at
        // (-2.5, 1.7, 2.5), it lands at (-2.5, 1.2, 3.0).
        bot.transform.position = position + new Vector3(0f, -0.5f, 0.5f);
        // The renderer gets two material slots of its own. The flicker component is given three
        // further, separate materials below.
        bot.GetComponent<MeshRenderer>().sharedMaterials = new Material[] { new Material(Shader.Find("Standard")), new Material(Shader.Find("Standard")) };
        TutorialBotBodyFlicker flicker = bot.GetComponent<TutorialBotBodyFlicker>();
        Wire.Set(flicker, "bodyMaterial", new Material(Shader.Find("Standard")));
        Wire.Set(flicker, "accessoryMaterial", new Material(Shader.Find("Standard")));
        Wire.Set(flicker, "highlightMaterial", new Material(Shader.Find("Standard")));

        TutorialBotText text = bot.GetComponent<TutorialBotText>();
        // The page list is passed over as is, and each station receives two pages.
        Wire.Set(text, "myTextFields", pages);
        Wire.Set(text, "myTextBox", Wire.Child(bot, "Text Box", typeof(TextMeshProUGUI)).GetComponent<TextMeshProUGUI>());
        Wire.Set(text, "myTextOutline", Wire.Child(bot, "Text Outline", typeof(Image)).GetComponent<Image>());
        TutorialHoverButton next = HoverButton(bot, "Next Button", TutorialButton.NEXT, text, new Vector3(0.3f, 0f, 0f));
        TutorialHoverButton previous = HoverButton(bot, "Previous Button", TutorialButton.PREVIOUS, text, new Vector3(-0.3f, 0f, 0f));
        // Each button refers to the other through myOpponent. Both buttons must therefore exist
        // before either reference is set.
        Wire.Set(next, "myOpponent", previous);
        Wire.Set(previous, "myOpponent", next);
        Wire.Set(text, "nextButton", next.gameObject);
        Wire.Set(text, "previousButton", previous.gameObject);

        // The point is a separate root object, not a child of the bot. It sits at the station's
        // own position with a 0.5 cube collider, and myTutorialBot links it back to the bot.
        GameObject point = Wire.Child(null, "Tutorial Point " + name, typeof(BoxCollider), typeof(TutorialPoint));
        point.layer = TutorialLayer;
        point.transform.position = position;
        point.GetComponent<BoxCollider>().size = new Vector3(0.5f, 0.5f, 0.5f);
        Wire.Set(point.GetComponent<TutorialPoint>(), "myTutorialBot", bot);
    }

    static TutorialHoverButton HoverButton(GameObject bot, string name, TutorialButton type, TutorialBotText text, Vector3 offset)
    {
        // Buttons are children of the bot, placed 0.3 either side along local x. Their colliders
        // are triggers, so they register overlaps without blocking.
        GameObject button = Wire.Child(bot, name, typeof(Image), typeof(BoxCollider), typeof(TutorialHoverButton));
        button.transform.localPosition = offset;
        button.GetComponent<BoxCollider>().isTrigger = true;
        TutorialHoverButton hover = button.GetComponent<TutorialHoverButton>();
        // myBotReference points at the bot's TutorialBotText, and buttonType tells NEXT from
        // PREVIOUS.
        Wire.Set(hover, "myBotReference", text);
        Wire.Set(hover, "buttonType", type);
        return hover;
    }

    /// <summary>The highlight that HighlighterSystem loads by path (tagged for VRControllerInput to clear).</summary>
    static void PlayerResources()
    {
        // Make hands the new root to this lambda, which adds the tag and both mesh components. The
        // result is registered under the path the game passes to Resources.
        Resources.Register("Prefabs/HighlightObject", Make("HighlightObject", root =>
        {
            root.tag = "Highlighter";
            root.AddComponent<MeshFilter>();
            root.AddComponent<MeshRenderer>();
        }));
    }
}
