using System;
using System.Reflection;
using UnityEngine;
using Xunit;

// The stand-in's scene is static: the tests run one at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Lays objects out as a scene load does (inactive, components added, fields set, then activated)
/// in a fresh scene for each test.
/// </summary>
public abstract class Scene
{
    protected Scene()
    {
        PlayerLoop.Clear();
        UnityEngine.Random.InitState(3);
        LevelFinishGlobal.st = new LevelFinishGlobal();
        // Every scene of the game has its main camera, which the sheep's sprites face.
        GameObject go = Make("Main Camera", new Vector3(0, 10, -10));
        go.tag = "MainCamera";
        go.transform.rotation = Quaternion.Euler(45, 0, 0);
        go.AddComponent<Camera>().orthographic = true;
        go.SetActive(true);
    }

    protected static GameObject Make(string name, Vector3 position, Transform parent = null)
    {
        GameObject go = new GameObject(name);
        if (parent == null)
            go.SetActive(false);
        go.transform.parent = parent;
        go.transform.position = position;
        return go;
    }

    /// <summary>
    /// A trigger sphere holding T, left inactive for its fields to be set.
    /// </summary>
    protected static T Zone<T>(Vector3 position, float radius = 1f) where T : Component
    {
        GameObject go = Make(typeof(T).Name, position);
        SphereCollider sphere = go.AddComponent<SphereCollider>();
        sphere.radius = radius;
        sphere.isTrigger = true;
        return go.AddComponent<T>();
    }

    // [SerializeField] private fields, which the scene file sets in the engine.
    protected static void Set(object component, string field, object value)
    {
        component.GetType().GetField(field, BindingFlags.Instance | BindingFlags.NonPublic).SetValue(component, value);
    }

    protected static Sheep MakeSheep(Vector3 position, Action<Sheep> setup = null)
    {
        GameObject go = Make("Sheep", position);
        go.tag = "Sheep";
        go.AddComponent<SphereCollider>();
        go.AddComponent<Rigidbody>();
        GameObject visual = Make("Visual", position, go.transform);
        Sheep sheep = go.AddComponent<Sheep>();
        sheep.SpeedPaturage = new AnimationCurve(new Keyframe(0, 0), new Keyframe(1, 2), new Keyframe(2, 0));
        sheep.SpeedWhitle = 2f;
        sheep.jumpInVehicule = new AnimationCurve(new Keyframe(0, 0), new Keyframe(0.5f, 1), new Keyframe(1, 0));
        sheep.animator = visual.AddComponent<Animator>();
        visual.AddComponent<SheepShortCut>().sheep = sheep;
        visual.AddComponent<LookAtCamera>();
        sheep.whool = visual.AddComponent<SpriteRenderer>();
        if (setup != null)
            setup(sheep);
        go.SetActive(true);
        return sheep;
    }

    protected static void Frames(int count, float deltaTime = 0.05f)
    {
        for (int i = 0; i < count; i++)
            PlayerLoop.Step(deltaTime);
    }

    // A tap: OnMouseDown then OnMouseUp on the touched object.
    protected static void Tap(GameObject touched)
    {
        touched.SendMessage("OnMouseDown");
        touched.SendMessage("OnMouseUp");
    }

    protected static void Near(Vector3 expected, Vector3 actual)
    {
        Assert.True(Vector3.Distance(expected, actual) < 1e-3f, "expected " + expected + ", got " + actual);
    }

    protected static AudioSource OneShot(AudioClip clip)
    {
        return Array.Find(UnityEngine.Object.FindObjectsOfType<AudioSource>(), s => s.clip == clip && s.isPlaying);
    }
}
