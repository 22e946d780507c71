// A plain stand-in for the Unity engine, which no registry serves: only the members that src/ calls,
// plus the small frame loop (Engine) that the example host drives. It is not the engine.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine;

public class SerializeFieldAttribute : Attribute
{
}

public struct Vector3
{
    public float x, y, z;

    public static Vector3 up => new Vector3(0, 1, 0);

    public Vector3(float x, float y, float z)
    {
        this.x = x;
        this.y = y;
        this.z = z;
    }

    public void Set(float x, float y, float z)
    {
        this = new Vector3(x, y, z);
    }

    public static Vector3 operator *(Vector3 v, float d) => new Vector3(v.x * d, v.y * d, v.z * d);

    public override string ToString() => $"({x:F2}, {y:F2}, {z:F2})";
}

// The game is 2D: a rotation is its angle about z, in degrees.
public struct Quaternion
{
    /// <summary>
    /// Turning here adds to z without wrapping, so a left turn can read -25 or past 360, whereas
    /// Unity reports eulerAngles in 0 to 360.
    /// </summary>
    public Vector3 eulerAngles;
}

public class GameObject
{
    public string tag;
    public bool activeSelf = true;
    public readonly Transform transform;
    readonly List<Component> components = new List<Component>();

    public GameObject()
    {
        transform = AddComponent<Transform>();
        Engine.objects.Add(this);
    }

    public T AddComponent<T>() where T : Component, new()
    {
        var component = new T { gameObject = this };
        components.Add(component);
        return component;
    }

    public T GetComponent<T>() => components.OfType<T>().FirstOrDefault();

    public void SetActive(bool value)
    {
        // This only flips the flag; Unity also calls OnDisable or OnEnable on the object's
        // scripts.
        activeSelf = value;
    }

    // Calls a script message (Start, Update, OnCollisionEnter2D) on each script of an active object.
    internal void Send(string message, params object[] args)
    {
        foreach (var script in components.OfType<MonoBehaviour>())
        {
            if (activeSelf)
            {
                script.GetType().GetMethod(message, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic)?.Invoke(script, args);
            }
        }
    }
}

public class Component
{
    public GameObject gameObject;

    public Transform transform => gameObject.transform;

    public T GetComponent<T>() => gameObject.GetComponent<T>();
}

public class Transform : Component
{
    public Vector3 position;
    public Quaternion rotation;

    // Moves along the object's own heading.
    public void Translate(Vector3 translation)
    {
        float angle = rotation.eulerAngles.z * MathF.PI / 180;
        float cos = MathF.Cos(angle), sin = MathF.Sin(angle);
        position = new Vector3(position.x + translation.x * cos - translation.y * sin, position.y + translation.x * sin + translation.y * cos, position.z + translation.z);
    }

    public void Rotate(float xAngle, float yAngle, float zAngle)
    {
        // Only the z angle is applied; x and y are ignored, unlike Unity, which rotates about all
        // three axes.
        rotation.eulerAngles.z += zAngle;
    }

    public void SetPositionAndRotation(Vector3 position, Quaternion rotation)
    {
        this.position = position;
        this.rotation = rotation;
    }
}

public class Rigidbody2D : Component
{
}

public class Collider2D : Component
{
}

public class Sprite
{
    public string name;
}

public class SpriteRenderer : Component
{
    public Sprite sprite;
}

public class Collision2D
{
    public GameObject gameObject;
}

public class MonoBehaviour : Component
{
    public static void print(object message)
    {
        // Unity's print logs through Debug.Log; here the text goes to standard output, so game
        // messages appear among the status lines the tests read.
        Console.WriteLine(message);
    }
}

public enum KeyCode
{
    A = 'a',
    D = 'd',
    R = 'r'
}

public static class Input
{
    internal static string held = "", last = "";

    public static bool GetKeyDown(KeyCode key) => held.Contains((char)key) && !last.Contains((char)key);

    public static bool GetKeyUp(KeyCode key) => last.Contains((char)key) && !held.Contains((char)key);
}

public static class Time
{
    /// <summary>
    /// This is fixed at one sixtieth of a second, so 120 frames always make two seconds; in Unity
    /// deltaTime is measured for each frame.
    /// </summary>
    public static float deltaTime = 1f / 60;
}

public static class Application
{
    public static void Quit()
    {
        Engine.quit = true;
    }
}

// The host's frame loop: scenes of the build settings, Start, Update, contacts and scene swaps.
public static class Engine
{
    public static readonly Dictionary<string, Action> buildSettings = new Dictionary<string, Action>();
    public static readonly List<GameObject> objects = new List<GameObject>();
    public static string activeScene;
    public static bool quit;
    internal static string nextScene;
    static readonly HashSet<(GameObject, GameObject)> touching = new HashSet<(GameObject, GameObject)>();

    public static void Start(string scene)
    {
        quit = false;
        Input.held = Input.last = "";
        Load(scene);
    }

    static void Load(string scene)
    {
        objects.Clear();
        touching.Clear();
        nextScene = null;
        activeScene = scene;
        buildSettings[scene]();
        foreach (var target in objects)
        {
            target.Send("Start");
        }
    }

    public static void Frame(string keys)
    {
        Input.last = Input.held;
        Input.held = keys;
        foreach (var target in objects)
        {
            target.Send("Update");
        }

        // Two active colliders, one of them with a Rigidbody2D, touch when their centres are less than 1 apart in x and y.
        var bodies = objects.Where(o => o.activeSelf && o.GetComponent<Collider2D>() != null).ToList();
        for (int i = 0; i < bodies.Count; i++)
        {
            for (int j = i + 1; j < bodies.Count; j++)
            {
                GameObject a = bodies[i], b = bodies[j];
                bool near = MathF.Abs(a.transform.position.x - b.transform.position.x) < 1 && MathF.Abs(a.transform.position.y - b.transform.position.y) < 1
                    && (a.GetComponent<Rigidbody2D>() != null || b.GetComponent<Rigidbody2D>() != null);
                if (!near)
                {
                    touching.Remove((a, b));
                }
                else if (touching.Add((a, b)))
                {
                    a.Send("OnCollisionEnter2D", new Collision2D { gameObject = b });
                    b.Send("OnCollisionEnter2D", new Collision2D { gameObject = a });
                }
            }
        }

        if (nextScene != null)
        {
            Load(nextScene);
        }
    }

    public static T Find<T>() where T : Component => objects.Select(o => o.GetComponent<T>()).FirstOrDefault(c => c != null);

    // Sets a field the way the engine's scene loader does, private [SerializeField] ones too.
    public static void Serialize(object target, string field, object value)
    {
        target.GetType().GetField(field, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic).SetValue(target, value);
    }
}
