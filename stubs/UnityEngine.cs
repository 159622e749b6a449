// Stand-in for the Unity engine, which can't run here: only the members that the game's scripts,
// the console example and the tests call. A scene is a plain list of objects; Engine.Frame plays
// one frame the way the engine does.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine;

public class Object
{
    public string name;

    // Copies the object and its components into the scene; references to the original's own
    // components point at the copy's.
    public static GameObject Instantiate(GameObject original, Vector3 position, Quaternion rotation)
    {
        GameObject copy = new GameObject(original.name + "(Clone)") { tag = original.tag, activeSelf = original.activeSelf };
        copy.transform.position = position;
        copy.transform.rotation = rotation;
        copy.transform.localScale = original.transform.localScale;
        copy.components = original.components.Select(c => c.Clone(copy)).ToList();
        foreach (Component component in copy.components)
        {
            foreach (FieldInfo field in component.GetType().GetFields(Engine.members))
            {
                if (field.GetValue(component) is Component own && own.gameObject == original)
                {
                    field.SetValue(component, copy.components[original.components.IndexOf(own)]);
                }
            }
        }
        return copy;
    }

    public static void Destroy(Object obj, float t = 0)
    {
        // Destroying a component removes its whole GameObject in this stub; Unity removes just
        // that component.
        GameObject gameObject = obj as GameObject ?? ((Component)obj).gameObject;
        if (t <= 0)
        {
            // Removal is immediate here, while Unity destroys only after the current Update loop.
            Engine.objects.Remove(gameObject);
        }
        else
        {
            Engine.delayed.Add((gameObject, Time.time + t));
        }
    }

    public static T[] FindObjectsOfType<T>() where T : Component => Engine.objects.Where(g => g.activeSelf).SelectMany(g => g.components.OfType<T>()).ToArray();
}

public class GameObject : Object
{
    public string tag;
    public Transform transform;
    internal List<Component> components = new List<Component>();

    public bool activeSelf { get; internal set; } = true;

    // Made with a name, it joins the scene.
    public GameObject(string name)
    {
        this.name = name;
        transform = new Transform { gameObject = this };
        Engine.objects.Add(this);
    }

    /// <summary>
    /// Only the flag changes: unlike Unity, no OnEnable or OnDisable is called.
    /// </summary>
    public void SetActive(bool value) => activeSelf = value;

    public T AddComponent<T>() where T : Component, new()
    {
        T component = new T { gameObject = this };
        components.Add(component);
        return component;
    }

    public T GetComponent<T>() => components.OfType<T>().FirstOrDefault();

    public static GameObject Find(string name) => Engine.objects.FirstOrDefault(g => g.activeSelf && g.name == name);

    // Calls the method, private ones too, on each MonoBehaviour that has it.
    public void SendMessage(string methodName, object value = null)
    {
        // Behaviours without the method are skipped silently, where Unity's default logs an error
        // when nothing receives the message.
        foreach (MonoBehaviour behaviour in components.OfType<MonoBehaviour>().ToList())
        {
            Engine.Call(behaviour, methodName, value);
        }
    }
}

public class Component : Object
{
    public GameObject gameObject;
    internal bool started;

    public Transform transform => gameObject.transform;

    public string tag => gameObject.tag;

    public T GetComponent<T>() => gameObject.GetComponent<T>();

    internal Component Clone(GameObject copy)
    {
        Component clone = (Component)MemberwiseClone();
        clone.gameObject = copy;
        clone.started = false;
        return clone;
    }
}

public class Behaviour : Component { }

public class MonoBehaviour : Behaviour { }

public class Transform : Component
{
    public Vector3 position, localScale = new Vector3(1, 1, 1);
    public Quaternion rotation;

    // Moves in local space: the move is turned by the z rotation.
    public void Translate(Vector3 translation)
    {
        double angle = rotation.eulerAngles.z * Math.PI / 180;
        position.x += (float)(translation.x * Math.Cos(angle) - translation.y * Math.Sin(angle));
        position.y += (float)(translation.x * Math.Sin(angle) + translation.y * Math.Cos(angle));
        position.z += translation.z;
    }
}

public struct Vector2(float x, float y)
{
    public float x = x, y = y;
}

public struct Vector3(float x, float y, float z)
{
    public float x = x, y = y, z = z;

    public static Vector3 down => new Vector3(0, -1, 0);

    public static Vector3 operator *(Vector3 v, float d) => new Vector3(v.x * d, v.y * d, v.z * d);
}

public struct Quaternion
{
    public Vector3 eulerAngles;

    public static Quaternion identity => new Quaternion();

    public static Quaternion Euler(float x, float y, float z) => new Quaternion { eulerAngles = new Vector3(x, y, z) };
}

public static class Random
{
    static System.Random random = new System.Random();

    public static void InitState(int seed) => random = new System.Random(seed);

    // Both ends can come.
    public static float Range(float min, float max) => (float)(min + (max - min) * (random.Next(int.MaxValue) / (double)(int.MaxValue - 1)));

    // The max never comes.
    public static int Range(int min, int max) => random.Next(min, max);
}

public static class Time
{
    public static float deltaTime = 0.02f, fixedDeltaTime = 0.02f, time;
}

public class Camera : Behaviour
{
    public float orthographicSize, aspect;

    public static Camera main => Engine.objects.FirstOrDefault(g => g.tag == "MainCamera")?.GetComponent<Camera>();
}

public static class Debug
{
    public static void Log(object message) => Console.WriteLine(message);

    public static void LogError(object message) => Console.WriteLine(message);
}

public class Animator : Behaviour
{
    public List<string> triggers = new List<string>();

    public void SetTrigger(string name)
    {
        triggers.Add(name);
        Console.WriteLine("Animator " + gameObject.name + ": " + name);
    }
}

public class AudioSource : Behaviour
{
    public float pitch = 1;
}

public class Collider2D : Behaviour { }

public class Sprite : Object { }

public static class Application
{
    public static bool quitRequested;

    public static void Quit() => quitRequested = true;
}

// The host's part: the scene's objects and the frames.
public static class Engine
{
    public static List<GameObject> objects = new List<GameObject>();
    internal static List<(GameObject, float)> delayed = new List<(GameObject, float)>();
    internal const BindingFlags members = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic;
    static HashSet<(GameObject, GameObject)> touching = new HashSet<(GameObject, GameObject)>();

    public static void Frame()
    {
        Time.time += Time.deltaTime;
        foreach (MonoBehaviour behaviour in Object.FindObjectsOfType<MonoBehaviour>().Where(b => !b.started))
        {
            behaviour.started = true;
            Call(behaviour, "Start");
        }
        // FixedUpdate runs once per frame here; Unity runs it on its own fixed step, zero or more
        // times per frame.
        Send("FixedUpdate");
        GameObject[] bodies = objects.Where(g => g.activeSelf && g.GetComponent<Collider2D>() != null).ToArray();
        HashSet<(GameObject, GameObject)> now = new HashSet<(GameObject, GameObject)>();
        for (int i = 0; i < bodies.Length; i++)
        {
            for (int j = i + 1; j < bodies.Length; j++)
            {
                Transform a = bodies[i].transform, b = bodies[j].transform;
                // Touching is an overlap of boxes sized by localScale, ignoring rotation, and
                // needs no Rigidbody2D, which Unity's trigger messages do.
                if (Math.Abs(a.position.x - b.position.x) < (a.localScale.x + b.localScale.x) / 2 && Math.Abs(a.position.y - b.position.y) < (a.localScale.y + b.localScale.y) / 2)
                {
                    now.Add((bodies[i], bodies[j]));
                }
            }
        }
        foreach ((GameObject a, GameObject b) in now.Except(touching))
        {
            a.SendMessage("OnTriggerEnter2D", b.GetComponent<Collider2D>());
            b.SendMessage("OnTriggerEnter2D", a.GetComponent<Collider2D>());
        }
        touching = now;
        Send("Update");
        foreach ((GameObject, float) due in delayed.Where(d => d.Item2 <= Time.time).ToList())
        {
            delayed.Remove(due);
            objects.Remove(due.Item1);
        }
    }

    internal static void Call(MonoBehaviour behaviour, string methodName, object value = null)
    {
        MethodInfo method = behaviour.GetType().GetMethod(methodName, members);
        method?.Invoke(behaviour, method.GetParameters().Length == 0 ? null : new[] { value });
    }

    static void Send(string methodName)
    {
        foreach (GameObject gameObject in objects.Where(g => g.activeSelf).ToList())
        {
            gameObject.SendMessage(methodName);
        }
    }
}
