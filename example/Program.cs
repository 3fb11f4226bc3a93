/*
 * Builds the whole scene in code and then plays it. Helpers create each GameObject and set its
 * component fields: the title menu, scene-wide managers, four tagged players with their inputs, a
 * main camera and four inset cameras. Scripts on an active object wake as soon as they are added,
 * so their fields are set after Awake but before Start, which runs only in the first Host.Frame.
 * The loop then steps Host.Frame at 1/60 s, sends menu events on chosen frames and prints a status
 * line once a second, until Application.Quit sets Host.quitRequested.
 */
using System;
using System.Linq;
using Rewired;
using UnityEngine;
using UnityEngine.EventSystems;

/// <summary>
/// Does Unity's part for the scripts in src/: builds the scene (title menu and arena), delivers
/// the input and menu events, and runs the loop at 60 frames a second until the game quits.
/// </summary>
public static class Program
{
    /// <summary>
    /// The parent is set before localPosition, so x and y are relative to the parent when one is
    /// given; the GameObject constructor adds every object made here to Host.Scene.
    /// </summary>
    static GameObject Make(string name, float x, float y, Transform parent = null)
    {
        var go = new GameObject(name);
        go.transform.parent = parent;
        go.transform.localPosition = new Vector3(x, y, 0);
        return go;
    }

    static CrEventTrigger MenuItem(string label, float y, Action onSubmit)
    {
        var go = Make(label, 0, y);
        go.AddComponent<tk2dTextMesh>().text = label;
        // Inactive until its fields are set, as a scene is loaded before the scripts wake.
        go.SetActive(false);
        var place = go.AddComponent<moveToPlace>();
        place.initialPosition = new Vector3(0, -30, 0);
        place.time = 1.5f;
        place.speed = 2;
        place.endSpeed = 1;
        place.beginOffset = 1;
        var trigger = go.AddComponent<CrEventTrigger>();
        // The callback drops the event data and calls onSubmit, so the Play and Quit items differ
        // only in that action.
        trigger.triggers.Add(new EventTrigger.Entry { eventID = EventTriggerType.Submit, callback = e => onSubmit() });
        go.SetActive(true);
        return trigger;
    }

    static FollowPlayers MainCamera()
    {
        var go = Make("Main Camera", 0, 0);
        go.tag = "MainCamera";
        go.AddComponent<Camera>();
        var follow = go.AddComponent<FollowPlayers>();
        follow.minSize = 10;
        follow.maxSize = 60;
        follow.minZoom = 40;
        follow.maxZoom = 55;
        // Spans x from -150 to 150 and y from -80 to 80; all four players start inside it.
        follow.playArea = new Rect(-150, -80, 300, 160);
        follow.background = Make("Background", 0, 0, go.transform).transform;
        return follow;
    }

    static GameObject Player(string name, float x, float y)
    {
        var go = Make(name, x, y);
        // GameManager counts living players by this tag, among active objects only.
        go.tag = "Player";
        go.AddComponent<Collider2D>();
        // This controller's Start fetches the input component, which ParryBot or ChaseBot adds
        // only after Player returns; that works because Start waits for the first Host.Frame, and
        // a player left with no input would throw in Update.
        var controller = go.AddComponent<BasePlayerController>();
        controller.speed = 10;
        controller.parryTime = 0.5f;
        var avatar = Make(name + " avatar", 0, 0, go.transform);
        avatar.AddComponent<tk2dSprite>();
        avatar.AddComponent<tk2dSpriteAnimator>();
        go.AddComponent<PlayerAnimator>().avatar = avatar.transform;
        return go;
    }

    static void ParryBot(GameObject player)
    {
        var input = player.AddComponent<ParryOnlyInput>();
        input.closeThreshold = 3;
    }

    static void ChaseBot(GameObject player, GameObject target)
    {
        player.AddComponent<MoveTowardsPlayerInput>().target = target.transform;
    }

    public static void Main()
    {
        // Title menu
        var title = Make("Title", 0, 10);
        // The first read of renderer.material copies sharedMaterial, so it has to be set; a null
        // one would throw there.
        title.AddComponent<Renderer>().sharedMaterial = new Material();
        title.AddComponent<fadeTitle>().maxFade = 1;
        var fader = Make("Fader", 0, 0);
        fader.AddComponent<Renderer>().sharedMaterial = new Material();
        fader.AddComponent<fadeFader>().fromColor = Color.black;
        var exit = Make("Exit", 0, 0).AddComponent<ExitWhenCalled>();
        // The GameManager is created further down, but this lambda runs only when Play is
        // submitted, and by then Instance finds it.
        var play = MenuItem("Play", 0, () => GameManager.Instance.gameStarted = true);
        var quit = MenuItem("Quit", -4, exit.QuitGame);
        var volume = Make("Volume", 0, -8);
        Make("Volume label", 0, 0, volume.transform).AddComponent<tk2dTextMesh>().text = "^cf00fVolume";
        var slider = volume.AddComponent<CRUIslider>();
        var volumeTrigger = volume.AddComponent<EventTrigger>();
        volumeTrigger.triggers.Add(new EventTrigger.Entry { eventID = EventTriggerType.Select, callback = e => slider.OnSelect() });
        volumeTrigger.triggers.Add(new EventTrigger.Entry { eventID = EventTriggerType.Deselect, callback = e => slider.OnDeselect() });

        // Arena
        Make("GameManager", 0, 0).AddComponent<GameManager>();
        var clusters = Make("Clusters", 0, 0).AddComponent<ClusterManager>();
        Make("Hits", 0, 0).AddComponent<MoveOnHit>();
        var flash = Make("Punch flash", 0, 0);
        flash.AddComponent<ParticleSystem>();
        flash.AddComponent<ClosePunchFlash>();
        var p1 = Player("Player 1", -125, 0);
        var p2 = Player("Player 2", -112, 6);
        var p3 = Player("Player 3", 115, 0);
        var p4 = Player("Player 4", 125, -4);
        ParryBot(p1);
        ChaseBot(p2, p1);
        ParryBot(p3);
        ChaseBot(p4, p1);
        var mainCamera = MainCamera();
        Make("Far hills", 0, -20).AddComponent<followMainCamera>().amountX = 0.5f;
        var insets = new Camera[4];
        for (int i = 0; i < insets.Length; i++)
        {
            var go = Make("Inset camera " + i, 0, 0);
            insets[i] = go.AddComponent<Camera>();
            var follow = go.AddComponent<FollowCluster>();
            follow.clusterId = i;
            // mask is set by reflection, which also reaches a non-public field; a misspelt name
            // would throw here.
            Host.SetField(follow, "mask", Make("Mask " + i, 0, 0, go.transform).transform);
            go.AddComponent<FollowPlayerOnScreen>();
            go.AddComponent<EnableOnPlay>().kind = EnableOnPlay.ScriptKind.Camera;
        }

        for (int frame = 0; !Host.quitRequested; frame++)
        {
            switch (frame)
            {
                // Time.frameCount is 30 at this point, so the press is set for frame 31, the one
                // that Host.Frame below runs: the button reads as down in that single frame.
                case 30: ReInput.controllers.PressAnyButton(); break;
                case 40: play.OnPointerEnter(new PointerEventData()); play.OnSelect(new BaseEventData()); break;
                case 80: play.OnPointerExit(new PointerEventData()); play.OnDeselect(new BaseEventData()); quit.OnPointerEnter(new PointerEventData()); volumeTrigger.OnSelect(new BaseEventData()); break;
                case 120: quit.OnPointerExit(new PointerEventData()); volumeTrigger.OnDeselect(new BaseEventData()); play.OnPointerClick(new PointerEventData()); break;
                case 900: quit.OnPointerClick(new PointerEventData()); break;
            }
            // With the 0.02 s fixed step and a time scale of 1, six frames of 1/60 s add up to 0.1
            // s, so FixedUpdate runs five times in every six frames.
            Host.Frame(1f / 60);
            if (frame % 60 == 59)
            {
                // Takes cluster ids 0 to 3, the same ids given to the inset cameras, and leaves
                // inactive clusters out of the list.
                var sizes = Enumerable.Range(0, 4).Select(clusters.getCluster).Where(c => c.isActive()).Select(c => c.getSize());
                var labels = new[] { play.gameObject, quit.gameObject, volume }.Select(g => g.transform.GetComponentInChildren<tk2dTextMesh>().text);
                var cameras = insets.Select(c => (c.enabled ? "on " : "off ") + c.rect);
                Console.WriteLine("{0,2}s camera {1} size {2:F1} split {3} clusters [{4}] labels [{5}] insets [{6}]",
                    (frame + 1) / 60, mainCamera.transform.position, mainCamera.GetComponent<Camera>().orthographicSize,
                    mainCamera.useSplitScreen, string.Join(", ", sizes), string.Join(" | ", labels), string.Join(" | ", cameras));
            }
        }
        Console.WriteLine("Quit.");
    }
}
