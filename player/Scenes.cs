// The host's part of the app: each scene built in code, with only the objects, tags, components,
// inspector values and placeholder clips that the scripts look up. The tests build scenes here too.
using System;
using UnityEngine;
using Vuforia;

public static class Scenes
{
    /// <summary>
    /// Name of the scene that Main loads first.
    /// </summary>
    public const string First = "Verify";

    /// <summary>Registers every scene with the engine stand-in.</summary>
    public static void Register()
    {
        // Keys are scene names; each value builds that scene from an empty hierarchy.
        Host.Scenes["Verify"] = Verify;
        Host.Scenes["Menu"] = Menu;
        Host.Scenes["Loading"] = () => Make("Loading").AddComponent<Loading>();
        Host.Scenes["smartTOmap"] = () => Make("smartTOmap").AddComponent<smartTOmap>();
        Host.Scenes["mapTOsmart"] = () => Make("mapTOsmart").AddComponent<mapTOsmart>();
        // The two switch scenes hold only one object, named button1 or button2, carrying the
        // component of the same name.
        Host.Scenes["smartTOevent"] = () => Make("button1").AddComponent<button1>();
        Host.Scenes["eventTOsmart"] = () => Make("button2").AddComponent<button2>();
        Host.Scenes["globalsmart"] = GlobalSmart;
        Host.Scenes["globalevent"] = GlobalEvent;
        Host.Scenes["OceanMap"] = OceanMap;
    }

    /// <summary>
    /// The tag is set only when one is given, and a null parent leaves the object at the top of the
    /// hierarchy.
    /// </summary>
    static GameObject Make(string name, string tag = null, Transform parent = null)
    {
        var go = new GameObject(name);
        if (tag != null) go.tag = tag;
        go.transform.parent = parent;
        return go;
    }

    /// <summary>
    /// The clip is whatever Resources.Load returns cast to AudioClip, so it is null when the load
    /// gives nothing or a texture; the source is added but not started.
    /// </summary>
    static AudioSource Sound(GameObject go, string clip, bool loop = false)
    {
        var source = go.AddComponent<AudioSource>();
        source.clip = Resources.Load(clip) as AudioClip;
        source.loop = loop;
        return source;
    }

    /// <summary>
    /// Each (name, length, mode) becomes a clip added under its own name, and the first one added
    /// becomes the default clip; with playAutomatically false none starts by itself, and with true
    /// the Animation plays that first clip in Awake.
    /// </summary>
    static Animation Clips(GameObject go, bool playAutomatically, params (string name, float length, WrapMode mode)[] clips)
    {
        var animation = go.AddComponent<Animation>();
        animation.playAutomatically = playAutomatically;
        foreach (var (name, length, mode) in clips)
            animation.AddClip(new AnimationClip(name, length) { wrapMode = mode }, name);
        return animation;
    }

    static void Body(GameObject go)
    {
        go.AddComponent<MeshRenderer>();
        go.AddComponent<BoxCollider>();
    }

    /// <summary>The marker prefab's placeholder plane, which its TurnOffBehaviour removes at run time.</summary>
    static void Plane(GameObject marker)
    {
        marker.AddComponent<MeshRenderer>();
        marker.AddComponent<MeshFilter>();
        marker.AddComponent<TurnOffBehaviour>();
    }

    static GameObject Camera(string name)
    {
        // Tagged MainCamera, the tag that Unity's Camera.main looks for.
        var camera = Make(name, "MainCamera");
        camera.AddComponent<Camera>();
        return camera;
    }

    static void Verify()
    {
        Camera("ARCamera").AddComponent<VuforiaBehaviour>();
        var screen = Make("Verify_Screen");
        Sound(screen, "Sound/click");
        screen.AddComponent<Verify_Screen>();
        Make("CheckLockState", null, screen.transform).AddComponent<CheckLockState>();
        // Each marker's name, tag and TrackableName are the same string, for example
        // FrameMarker00.
        foreach (var card in new[] { "FrameMarker00", "FrameMarker01" })
        {
            var marker = Make(card, card);
            marker.AddComponent<MarkerBehaviour>().TrackableName = card;
            marker.AddComponent<Alredex_Marker_DefaultTrackableEventHandler>();
            Plane(marker);
        }
    }

    /// <summary>Start and Help are boxes in front of the camera: a tap at (500, 380) meets Start, (500, 480) Help.</summary>
    static void Menu()
    {
        Camera("Main Camera");
        // One 3-second looping clip, ani01, which is left stopped.
        Clips(Make("Menu_Animation"), false, ("ani01", 3f, WrapMode.Loop)).gameObject.AddComponent<Menu_Animation>();
        var buttons = Make("Menu_Button");
        Clips(buttons, false, ("start", 1f, WrapMode.Once), ("help", 1f, WrapMode.Once));
        Sound(buttons, "Sound/click");
        buttons.AddComponent<Menu_Button>();
        // Boxes 4 wide and 1.5 high, centred at y -1.5 and -3.5, span -2.25 to -0.75 and -4.25 to
        // -2.75, so the two never overlap.
        foreach (var (tag, y) in new[] { ("Start", -1.5f), ("Help", -3.5f) })
        {
            var button = Make(tag, tag);
            button.transform.localPosition = new Vector3(0, y, 10);
            button.AddComponent<BoxCollider>().size = new Vector3(4, 1.5f, 1);
        }
        var language = Make("Language_Button");
        Sound(language, "Sound/click");
        language.AddComponent<Language_Button>();
    }

    static void OceanMap()
    {
        Camera("Main Camera");
        var home = Make("Home");
        Sound(home, "Sound/click");
        home.AddComponent<Home_Button>();
    }

    /// <summary>
    /// Index n - 1 gives the script for card n, so the order must run from 1 to 15; the same holds
    /// for walkScripts.
    /// </summary>
    static readonly Type[] contentScripts =
    {
        typeof(GlobalScript_1), typeof(GlobalScript_2), typeof(GlobalScript_3), typeof(GlobalScript_4), typeof(GlobalScript_5),
        typeof(GlobalScript_6), typeof(GlobalScript_7), typeof(GlobalScript_8), typeof(GlobalScript_9), typeof(GlobalScript_10),
        typeof(GlobalScript_11), typeof(GlobalScript_12), typeof(GlobalScript_13), typeof(GlobalScript_14), typeof(GlobalScript_15),
    };

    static readonly Type[] walkScripts =
    {
        typeof(WalkScript1), typeof(WalkScript2), typeof(WalkScript3), typeof(WalkScript4), typeof(WalkScript5),
        typeof(WalkScript6), typeof(WalkScript7), typeof(WalkScript8), typeof(WalkScript9), typeof(WalkScript10),
        typeof(WalkScript11), typeof(WalkScript12), typeof(WalkScript13), typeof(WalkScript14), typeof(WalkScript15),
    };

    /// <summary>
    /// Sets a public instance field by its exact name; an unknown name makes GetField return null,
    /// so the call throws NullReferenceException, and a value of the wrong type makes SetValue
    /// throw ArgumentException.
    /// </summary>
    static void Set(object script, string field, object value) =>
        script.GetType().GetField(field).SetValue(script, value);

    /// <summary>The AR scene: cards Card1..Card15, each with its creature (ContentID and pageID N).</summary>
    static void GlobalSmart()
    {
        Camera("ARCamera").AddComponent<VuforiaBehaviour>();
        Make("TrackerCheck", "TrackerCheck").AddComponent<CheckMarkerScript>();
        var creatures = new GameObject[15];
        for (int n = 1; n <= 15; n++)
        {
            // The Target tag is how CheckMarkerScript finds this card's handler, and pageID n is
            // what GetFoundContentID(n) matches.
            var card = Make("Card" + n, "Target");
            card.AddComponent<MarkerBehaviour>().TrackableName = "Card" + n;
            card.AddComponent<DefaultTrackableEventHandler>().pageID = n;
            Plane(card);
            Sound(card, "Sound/music", true);

            // The creature hangs under its card, tagged Target1, and is kept in creatures so the
            // joystick can be given it below.
            var creature = creatures[n - 1] = Make("Creature" + n, "Target1", card.transform);
            // The fourth clip is size for cards 1 to 10 and roar for cards 11 to 15, so Creature12
            // has roar and no size.
            Clips(creature, false, ("enter", 2f, WrapMode.Once), ("wait", 1f, WrapMode.Loop), ("walk", 1f, WrapMode.Loop),
                (n <= 10 ? "size" : "roar", 1.5f, WrapMode.Once), ("eat", 1.5f, WrapMode.Once));
            creature.AddComponent<AudioSource>();
            Body(creature);
            var foot = Make("FootEffect", null, creature.transform);
            Clips(foot, false, ("step", 0.5f, WrapMode.Once));
            foot.AddComponent<MeshRenderer>();

            // Two-digit numbering: card 7 gives Sound/Content07 and card 12 gives Sound/Content12.
            string audioPath = $"Sound/Content{n:00}";
            // AddComponent(Type) returns a plain Component, so the fields are written by name
            // through Set.
            var content = creature.AddComponent(contentScripts[n - 1]);
            Set(content, "ContentID", n);
            Set(content, "audio_path", audioPath);
            var walk = creature.AddComponent(walkScripts[n - 1]);
            Set(walk, "ContentID", n);
            Set(walk, "audio_path", audioPath);
            // footEffect holds this creature's one FootEffect, and footDummy is an empty array
            // rather than null.
            Set(walk, "footEffect", new[] { foot });
            Set(walk, "footDummy", new GameObject[0]);
            creature.AddComponent<ContentIDScript>().ContentID = n;
        }

        var baseButtons = Make("GUI_base", "GUI_base");
        Sound(baseButtons, "Sound/click");
        baseButtons.AddComponent<BasebuttonScript>();
        var help = Make("GUI_event", "GUI_event");
        Sound(help, "Sound/click");
        help.AddComponent<Help_ExitScript>();
        var joyStick = Make("JoyStick", "JoyStick").AddComponent<JoyStickScript>();
        // Fields Target1 to Target15 get creatures 0 to 14 in turn, so Target5 is Creature5.
        for (int n = 1; n <= 15; n++) Set(joyStick, "Target" + n, creatures[n - 1]);

        // Scan holds a 2-second looping ani01, left stopped, and a ScanImage child with a
        // renderer.
        var scan = Make("Scan", "Scan");
        Clips(scan, false, ("ani01", 2f, WrapMode.Loop));
        Make("ScanImage", null, scan.transform).AddComponent<MeshRenderer>();

        var particle = Make("EnterParticle");
        Sound(particle, "Sound/click");
        var sparks = Make("Sparks", null, particle.transform);
        sparks.AddComponent<ParticleSystem>();
        sparks.AddComponent<MeshRenderer>();
        particle.AddComponent<EnterParticle>();
    }

    /// <summary>
    /// Position i holds TargetNum i + 1; models 1 to 10 use the scripts numbered 21 to 30, and
    /// models 11 to 15 use 11 to 15, so TargetNum 3 gets GlobalScript_1_23 and ViewportScript23.
    /// </summary>
    static readonly (Type script, Type viewport, int targetNum)[] eventModels =
    {
        (typeof(GlobalScript_1_21), typeof(ViewportScript21), 1), (typeof(GlobalScript_1_22), typeof(ViewportScript22), 2),
        (typeof(GlobalScript_1_23), typeof(ViewportScript23), 3), (typeof(GlobalScript_1_24), typeof(ViewportScript24), 4),
        (typeof(GlobalScript_1_25), typeof(ViewportScript25), 5), (typeof(GlobalScript_1_26), typeof(ViewportScript26), 6),
        (typeof(GlobalScript_1_27), typeof(ViewportScript27), 7), (typeof(GlobalScript_1_28), typeof(ViewportScript28), 8),
        (typeof(GlobalScript_1_29), typeof(ViewportScript29), 9), (typeof(GlobalScript_1_30), typeof(ViewportScript30), 10),
        (typeof(GlobalScript_1_11), typeof(ViewportScript11), 11), (typeof(GlobalScript_1_12), typeof(ViewportScript12), 12),
        (typeof(GlobalScript_1_13), typeof(ViewportScript13), 13), (typeof(GlobalScript_1_14), typeof(ViewportScript14), 14),
        (typeof(GlobalScript_1_15), typeof(ViewportScript15), 15),
    };

    /// <summary>The event scene: one model per TargetNum under the touch-rotated, pinch-scaled object.</summary>
    static void GlobalEvent()
    {
        Camera("Main Camera");
        var menu = Make("GUI_base", "GUI_base");
        Sound(menu, "Sound/click");
        menu.AddComponent<EventbuttonScript>();

        var touch = Make("TouchInteraction");
        // EventWait is the only animation in this scene with playAutomatically true, so its
        // event_wait loop starts in Awake while every model's wait clip stays stopped.
        var hint = Make("EventWait", null, touch.transform);
        Clips(hint, true, ("event_wait", 3f, WrapMode.Loop));
        hint.AddComponent<ViewportScript10>();
        foreach (var (script, viewport, targetNum) in eventModels)
        {
            // Each model sits in a holder named Model plus its TargetNum, which carries the
            // looping music, while the model itself is named after its script type, for example
            // GlobalScript_1_21.
            var holder = Make("Model" + targetNum, null, touch.transform);
            Sound(holder, "Sound/music", true);
            var model = Make(script.Name, null, holder.transform);
            Clips(model, false, ("wait", 1f, WrapMode.Loop));
            model.AddComponent<AudioSource>();
            Body(model);
            var component = model.AddComponent(script);
            // ContentID equals TargetNum, and audio_path uses the same two-digit form as in
            // GlobalSmart.
            Set(component, "ContentID", targetNum);
            Set(component, "audio_path", $"Sound/Content{targetNum:00}");
            model.AddComponent(viewport);
        }
        // Added after all the models exist, with the hint object as gameObj.
        touch.AddComponent<TouchInteractionScript>().gameObj = hint;
    }
}
