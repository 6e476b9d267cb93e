// A plain stand-in for the Unity engine, from what the scripts call; Vector2 is Vector3 (z 0), Mathf is Math.
global using Vector2 = UnityEngine.Vector3;
global using Mathf = System.Math;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine;

public record struct Vector3(float x, float y, float z = 0)
{
    public static Vector3 up => new(0, 1);
    public float magnitude => MathF.Sqrt(x * x + y * y + z * z);
    public Vector3 normalized => magnitude > 0 ? this * (1 / magnitude) : default;
    public static Vector3 operator +(Vector3 a, Vector3 b) => new(a.x + b.x, a.y + b.y, a.z + b.z);
    public static Vector3 operator -(Vector3 a, Vector3 b) => a + b * -1;
    public static Vector3 operator *(Vector3 a, float d) => new(a.x * d, a.y * d, a.z * d);
    public static Vector3 Lerp(Vector3 a, Vector3 b, float t) => a + (b - a) * Math.Clamp(t, 0, 1);
    /// <summary>
    /// Prints only x and y to one decimal, unlike Unity, whose Vector3 text also shows z.
    /// </summary>
    public override string ToString() => $"({x:0.0}, {y:0.0})";
}

public enum Quaternion { identity }

public enum Color { black, red }

public static class Random
{
    public static float Range(float min, float max) => min + (float)System.Random.Shared.NextDouble() * (max - min);
}

public static class Time
{
    public static float deltaTime, timeScale = 1;
}

public enum KeyCode { R, Mouse0, Mouse1 }

public static class Input
{
    public static Dictionary<string, float> axes = new();
    public static HashSet<KeyCode> pressed = new();
    public static float GetAxis(string axisName) => axes.GetValueOrDefault(axisName);
    public static bool GetMouseButtonDown(int button) => pressed.Contains(KeyCode.Mouse0 + button);
    public static bool GetKeyDown(KeyCode key) => pressed.Contains(key);
}

public static class Debug
{
    public static void Log(object message) => Console.WriteLine(message);
}

public enum ForceMode2D { Impulse }

public class Object
{
    internal float destroyAt = float.MaxValue;

    public static GameObject Instantiate(GameObject original, Vector3 position, Quaternion rotation)
    {
        var copy = (GameObject)original.MemberwiseClone();
        var map = new Dictionary<object, object> { [original] = copy };
        copy.components = original.components.Select(c => (Component)(map[c] = c.MemberwiseClone())).ToList();
        foreach (var c in copy.components)
        {
            foreach (var f in c.GetType().GetFields().Where(f => map.ContainsKey(f.GetValue(c) ?? 0)))
            {
                f.SetValue(c, map[f.GetValue(c)]);
            }
        }
        copy.transform.position = position;
        Engine.objects.Add(copy);
        return copy;
    }

    public static void Destroy(Object obj, float t = 0) => obj.destroyAt = Engine.time + t;
}

public class GameObject : Object
{
    public string name, tag;
    public bool activeSelf = true;
    public List<Component> components = new();
    public Transform transform => (Transform)components[0];

    public GameObject(string name)
    {
        this.name = name;
        AddComponent<Transform>();
        Engine.objects.Add(this);
    }

    public T AddComponent<T>() where T : Component, new()
    {
        components.Add(new T { gameObject = this });
        return (T)components.Last();
    }

    public T GetComponent<T>() => components.OfType<T>().FirstOrDefault();
    public void SetActive(bool value) => activeSelf = value;
    public static GameObject Find(string name) => Engine.objects.Find(o => o.activeSelf && o.name == name);
}

public class Component : Object
{
    public GameObject gameObject;
    public Transform transform => gameObject.transform;
    public string tag => gameObject.tag;
    public T GetComponent<T>() => gameObject.GetComponent<T>();
}

public class Transform : Component
{
    public Vector3 position;
    public Transform parent;
}

public class MonoBehaviour : Component
{
}

public class Rigidbody2D : Component
{
    public float drag;
    public Vector3 velocity;
    public void AddForce(Vector2 force, ForceMode2D mode) => velocity += force;
}

public class Collider2D : Component
{
    public Vector2 size = new(1, 1);
}

public class Animator : Component
{
    public string state;
    public void Play(string stateName) => state = stateName;
}

public class AudioSource : Component
{
    public int plays;
    public void Play() => plays++;
}

public static class Engine
{
    public static List<GameObject> objects = new();
    public static float time;
    static HashSet<(Collider2D a, Collider2D b)> touching = new();
    static HashSet<MonoBehaviour> started = new();

    public static void Step(float seconds)
    {
        time += Time.deltaTime = seconds * Time.timeScale;
        var live = objects.Where(o => o.activeSelf).SelectMany(o => o.components).ToList();
        var behaviours = live.OfType<MonoBehaviour>().ToList();
        behaviours.Where(started.Add).ToList().ForEach(b => Send(b, "Start"));
        behaviours.ForEach(b => Send(b, "Update"));
        foreach (var body in live.OfType<Rigidbody2D>())
        {
            body.transform.position += body.velocity * Time.deltaTime;
            body.velocity *= 1 / (1 + body.drag * Time.deltaTime);
        }
        var colliders = live.OfType<Collider2D>();
        // Every overlapping pair of colliders counts, unlike Unity, which sends OnTriggerEnter2D
        // only when one of the two colliders is a trigger.
        var now = colliders.SelectMany(a => colliders.Where(b => a != b && Overlap(a, b)).Select(b => (a, b))).ToHashSet();
        now.Except(touching).ToList().ForEach(p => p.a.gameObject.components.ToList().ForEach(c => Send(c, "OnTriggerEnter2D", p.b)));
        touching = now;
        objects.RemoveAll(o => o.destroyAt <= time);
        objects.ForEach(o => o.components.RemoveAll(c => c.destroyAt <= time));
    }

    /// <summary>
    /// Only non-public instance methods are found, so a public Start, Update or OnTriggerEnter2D is
    /// never called here, unlike Unity, which calls them either way.
    /// </summary>
    static void Send(Component c, string method, params object[] args) => c.GetType().GetMethod(method, BindingFlags.Instance | BindingFlags.NonPublic)?.Invoke(c, args);

    static bool Overlap(Collider2D a, Collider2D b)
    {
        var gap = a.transform.position - b.transform.position;
        return Math.Abs(gap.x) * 2 < a.size.x + b.size.x && Math.Abs(gap.y) * 2 < a.size.y + b.size.y;
    }
}
