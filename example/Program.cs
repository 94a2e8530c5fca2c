// The game's start on the stand-in engine: lays one level out in code, as the engine's scene load
// would, plays about a minute of frames, standing in for the player where the game waits on one,
// and prints what the game's objects do. Art is blank: named sprites, no pictures.
using System;
using System.Collections.Generic;
using System.Reflection;
using UnityEngine;

/// <summary>
/// Builds each scene object as an inactive root, fills in its components, then activates it; Main
/// then steps PlayerLoop and compares each frame's state with the last so that only changes are
/// printed.
/// </summary>
static class Program
{
    // A scene load makes each object inactive, adds its components, sets their fields, then
    // activates it; a child activates with its parent.
    static GameObject Make(string name, Vector3 position, Transform parent = null)
    {
        GameObject go = new GameObject(name);
        // Only a root is made inactive; a child is left as made and waits on its root, so callers
        // activate roots alone, after every component under them is filled in.
        if (parent == null)
            go.SetActive(false);
        // The parent is set before the position, so the position given is a world position, not
        // one relative to the parent.
        go.transform.parent = parent;
        go.transform.position = position;
        return go;
    }

    // [SerializeField] private fields, which the scene file sets in the engine.
    static void Set(object component, string field, object value)
    {
        // GetField searches only the component's runtime type and returns null for a missing name,
        // so SetValue then throws a NullReferenceException; a value of the wrong type makes
        // SetValue throw an ArgumentException.
        component.GetType().GetField(field, BindingFlags.Instance | BindingFlags.NonPublic).SetValue(component, value);
    }

    static Sheep MakeSheep(string name, Vector3 position, Sprite wool)
    {
        GameObject go = Make(name, position);
        go.tag = "Sheep";
        go.AddComponent<SphereCollider>();
        go.AddComponent<Rigidbody>();
        GameObject visual = Make("Visual", position, go.transform);
        // The root is still inactive, so the fields set below are in place before the sheep is
        // activated at the end.
        Sheep sheep = go.AddComponent<Sheep>();
        sheep.SpeedPaturage = new AnimationCurve(new Keyframe(0, 0), new Keyframe(1, 1), new Keyframe(3, 0));
        sheep.SpeedWhitle = 2f;
        sheep.animator = visual.AddComponent<Animator>();
        visual.AddComponent<SheepShortCut>().sheep = sheep;
        visual.AddComponent<LookAtCamera>();
        sheep.whool = visual.AddComponent<SpriteRenderer>();
        sheep.whool.sprite = wool;
        go.SetActive(true);
        return sheep;
    }

    static void Main()
    {
        // A fixed seed makes the engine's Random give the same draws on every run.
        UnityEngine.Random.InitState(1);
        Sprite white = new Sprite { name = "white" }, grey = new Sprite { name = "grey" }, black = new Sprite { name = "black" };

        GameObject floor = Make("Floor", new Vector3(0, -0.5f, 10));
        floor.layer = LayerMask.NameToLayer("Floor");
        floor.AddComponent<BoxCollider>().size = new Vector3(60, 1, 60);
        floor.SetActive(true);
        // One box of navigation mesh on the floor's top face, spanning x -30..30, y 0..1 and z
        // -20..40, with mask 1, so SamplePosition finds it only for area masks with bit 0 set,
        // such as AllAreas.
        NavMesh.AddArea(new Vector3(0, 0.5f, 10), new Vector3(60, 1, 60), 1);

        GameObject db = Make("WhoolDB", Vector3.zero);
        // The order sets WhoolDB.FindCloser's steps: FindCloser(white, black) gives grey, and only
        // FindCloser(grey, black) gives black.
        db.AddComponent<WhoolDB>().whools = new[] { white, grey, black };
        db.SetActive(true);

        GameObject shepherd = Make("Shepherd", new Vector3(0, 0.5f, 2));
        // Each sheep starts 2.5 units from the shepherd, for example (-1.5, 0.5, 0) is sqrt(1.5² +
        // 2²) = 2.5 away, which is inside this radius of 5, so the first tap can reach all three.
        shepherd.AddComponent<Whistle>().radius = 5f;
        shepherd.SetActive(true);

        GameObject cam = Make("Main Camera", new Vector3(0, 10, -8));
        // Camera.main, which LookAtCamera reads in LateUpdate, finds only an enabled camera on an
        // object tagged MainCamera.
        cam.tag = "MainCamera";
        cam.transform.rotation = Quaternion.Euler(45, 0, 0);
        cam.AddComponent<Camera>().orthographic = true;
        CameraManager cameraManager = cam.AddComponent<CameraManager>();
        cameraManager.target = shepherd.transform;
        cameraManager.aim = Make("Aim", new Vector3(0, 0, 2), cam.transform).transform;
        // The two limit corners match the floor's edges, x -30..30 and z -20..40.
        Set(cameraManager, "_limitCornerBottomLeft", Make("LimitBottomLeft", new Vector3(-30, 0, -20)).transform);
        Set(cameraManager, "_limitCornerTopRight", Make("LimitTopRight", new Vector3(30, 0, 40)).transform);
        Set(cameraManager, "_zoomMinValue", 5f);
        Set(cameraManager, "_zoomMaxValue", 5f);
        cam.SetActive(true);

        Sheep[] sheeps = { MakeSheep("Sheep 1", new Vector3(-1.5f, 0.5f, 0), white), MakeSheep("Sheep 2", new Vector3(0, 0.5f, -0.5f), white), MakeSheep("Sheep 3", new Vector3(1.5f, 0.5f, 0), white) };

        // The zone's sphere of radius 1.5 around z 8 lies across every leg of the shepherd's path.
        GameObject zone = Make("WoolZone", new Vector3(0, 0.5f, 8));
        zone.AddComponent<SphereCollider>().radius = 1.5f;
        zone.AddComponent<ChangeWhool>().whool = black;
        zone.SetActive(true);

        GameObject guide = Make("PenGuide", new Vector3(0, 0.5f, 16));
        BoxCollider guideTrigger = guide.AddComponent<BoxCollider>();
        // This trigger spans x -4..4 and z 15.5..16.5; the gate's trigger further on spans z
        // 19.5..20.5, where the shepherd's walk ends.
        guideTrigger.size = new Vector3(8, 1, 1);
        guideTrigger.isTrigger = true;
        SheepGoToTarget goToTarget = guide.AddComponent<SheepGoToTarget>();
        goToTarget.targetPosition = Make("PenTarget", new Vector3(0, 0.5f, 26), guide.transform);
        goToTarget.raduis = 1f;
        guide.SetActive(true);

        GameObject gate = Make("PenGate", new Vector3(0, 0.5f, 20));
        BoxCollider gateTrigger = gate.AddComponent<BoxCollider>();
        gateTrigger.size = new Vector3(8, 2, 1);
        gateTrigger.isTrigger = true;
        EnclosManager pen = gate.AddComponent<EnclosManager>();
        pen.on = new Sprite { name = "slot on" };
        pen.off = new Sprite { name = "slot off" };
        pen.sprites = new SpriteRenderer[3];
        // Three slots, at x -1, 0 and 1.
        for (int i = 0; i < 3; i++)
            pen.sprites[i] = Make("Slot " + i, new Vector3(i - 1, 3, 20), gate.transform).AddComponent<SpriteRenderer>();
        pen.animator = gate.AddComponent<Animator>();
        pen.animationToPlayWhenSheepEnter = "SheepIn";
        pen.animationToPlayWhenFull = "Full";
        pen.mySheep = new List<Sheep>();
        pen.max = 3;
        gate.SetActive(true);

        GameObject victory = Make("Victory", Vector3.zero);
        // Level 0 is the index Main watches in LevelFinishGlobal.st.isLevelFinish, which
        // VictoryManager.Finish sets.
        victory.AddComponent<VictoryManager>().level = 0;
        victory.SetActive(true);

        // The player: whistles, then walks the shepherd through the wool zone twice and on to the
        // pen guide, whistling again at each turn.
        Vector3[] path = { new Vector3(0, 0.5f, 13), new Vector3(0, 0.5f, 3), new Vector3(0, 0.5f, 20) };
        // Indexes path; once it reaches path.Length, the shepherd stands still and taps no more.
        int next = 0;
        // Holds default enum values, so a sheep whose first status is the enum's zero member
        // prints nothing at first, and any other prints a change from it on frame 0.
        Sheep.Statut[] status = new Sheep.Statut[sheeps.Length];
        string[] wool = Array.ConvertAll(sheeps, s => s.GetCurrentWhool());
        int penned = 0;
        bool finished = false;
        // 1200 frames of 0.05 s make 60 s of game time.
        const float dt = 0.05f;
        for (int frame = 0; frame < 1200; frame++)
        {
            PlayerLoop.Step(dt);
            if (frame == 0)
                Tap(shepherd);
            if (next < path.Length)
            {
                Vector3 toGo = path[next] - shepherd.transform.position;
                // At 2.5 units per second a frame moves 0.125 units, and Min cuts the last step to
                // what remains, so legs of 11, 10 and 17 units take 88, 80 and 136 frames, ending
                // after 15.2 s.
                shepherd.transform.position += toGo.normalized * Mathf.Min(2.5f * dt, toGo.magnitude);
                // Vector3 == allows a tolerance, so float error left by the last step still counts
                // as arrival.
                if (shepherd.transform.position == path[next])
                {
                    next++;
                    // A tap on each arrival, including the last at z 20, which makes four taps in
                    // all.
                    Tap(shepherd);
                }
            }

            for (int i = 0; i < sheeps.Length; i++)
            {
                if (sheeps[i].st != status[i])
                    Console.WriteLine("{0,6:F2}s  {1}: {2} -> {3}", Time.time, sheeps[i].name, status[i], sheeps[i].st);
                if (sheeps[i].GetCurrentWhool() != wool[i])
                    Console.WriteLine("{0,6:F2}s  {1}: wool {2} -> {3}", Time.time, sheeps[i].name, wool[i], sheeps[i].GetCurrentWhool());
                // The copies are refreshed after printing, so each change prints once.
                status[i] = sheeps[i].st;
                wool[i] = sheeps[i].GetCurrentWhool();
            }
            if (pen.mySheep.Count != penned)
            {
                penned = pen.mySheep.Count;
                Console.WriteLine("{0,6:F2}s  Pen: {1} of {2} sheep, slots {3}", Time.time, penned, pen.max, string.Join(", ", Array.ConvertAll(pen.sprites, s => s.sprite.name)));
            }
            // The finished flag keeps this line from repeating, since isLevelFinish[0] stays true
            // once set.
            if (!finished && LevelFinishGlobal.st.isLevelFinish[0])
            {
                finished = true;
                Console.WriteLine("{0,6:F2}s  Level 0 finished (pen animation {1})", Time.time, pen.animator.currentState);
            }
        }

        // The level map, a scene of its own: one map sheep and one effect per level.
        PlayerLoop.Clear();
        // LevelFinishGlobal.st is static, so the results set during the level outlive
        // PlayerLoop.Clear and are what the map reads.
        GameObject map = Make("LevelMap", Vector3.zero);
        CheckLevelFinished check = map.AddComponent<CheckLevelFinished>();
        check._sheeps = new GameObject[LevelFinishGlobal.nbLevel];
        check._fx = new GameObject[LevelFinishGlobal.nbLevel];
        for (int i = 0; i < LevelFinishGlobal.nbLevel; i++)
        {
            // Children of the inactive map root, so they all wait on the map's SetActive(true)
            // below.
            check._sheeps[i] = Make("Map sheep " + i, Vector3.zero, map.transform);
            check._fx[i] = Make("Map effect " + i, Vector3.zero, map.transform);
        }
        map.SetActive(true);
        // One frame, so the map's component runs before the objects' active flags are read.
        PlayerLoop.Step(dt);
        for (int i = 0; i < LevelFinishGlobal.nbLevel; i++)
        {
            // activeSelf reads each object's own flag, so only levels whose sheep or effect is
            // switched on are printed.
            if (check._sheeps[i].activeSelf || check._fx[i].activeSelf)
                Console.WriteLine("Level map: {0} shows{1}", check._sheeps[i].name, check._fx[i].activeSelf ? ", with " + check._fx[i].name : "");
        }
    }

    // A tap: the engine's pointer sends OnMouseDown, then OnMouseUp, to the touched object.
    static void Tap(GameObject touched)
    {
        // Touchable turns these messages into OnTouch and OnRelease while it is enabled; on the
        // shepherd, Whistle.OnTouch attaches each sheep within radius that AvailableForWhitle
        // allows, and OnRelease does nothing.
        touched.SendMessage("OnMouseDown");
        touched.SendMessage("OnMouseUp");
    }
}
