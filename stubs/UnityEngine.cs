// A plain stand-in for the Unity engine, not the engine: only the members that the scripts, example and tests call.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine;

public record struct Vector2(float x, float y)
{
    public static Vector2 right => new(1, 0);
    public static Vector2 operator *(Vector2 v, float f) => new(v.x * f, v.y * f);
    public static implicit operator Vector3(Vector2 v) => new(v.x, v.y, 0);
    public static implicit operator Vector2(Vector3 v) => new(v.x, v.y);
}

public record struct Vector3(float x, float y, float z)
{
    public static Vector3 operator *(Vector3 v, float f) => new(v.x * f, v.y * f, v.z * f);
    public static Vector3 operator +(Vector3 a, Vector3 b) => new(a.x + b.x, a.y + b.y, a.z + b.z);
}

public record struct Quaternion(Vector3 eulerAngles);

public class Object
{
    public static GameObject Instantiate(GameObject original, Vector3 position, Quaternion rotation)
    {
        var clone = new GameObject(original.name + "(Clone)") { tag = original.tag, layer = original.layer };
        clone.transform = new() { localPosition = position, eulerAngles = rotation.eulerAngles };
        foreach (var c in original.components) clone.components.Add(c.Clone(clone));
        return clone;
    }
}

public class GameObject : Object
{
    public string name, tag = "Untagged";
    public int layer;
    public Transform transform = new();
    public bool activeSelf = true;
    public List<Component> components = new();

    public GameObject(string name)
    {
        this.name = name;
        Engine.objects.Add(this);
    }

    /// <summary>
    /// Sets only this object's flag. Engine.Live checks activeSelf alone, so children of an
    /// inactive parent keep running, unlike Unity, where they become inactive in the hierarchy.
    /// </summary>
    public void SetActive(bool value) => activeSelf = value;

    public T AddComponent<T>() where T : Component, new()
    {
        var c = new T { gameObject = this };
        components.Add(c);
        return c;
    }

    public T GetComponent<T>() where T : Component => components.OfType<T>().FirstOrDefault();
}

public class Transform
{
    public Transform parent;
    public Vector3 localPosition, eulerAngles;
    public Vector3 position => parent == null ? localPosition : parent.position + localPosition;
    public Quaternion rotation => new(eulerAngles);
    // Objects here only turn about y, so up stays up.
    public Vector3 up => new(0, 1, 0);

    public void Translate(Vector3 v)
    {
        float a = eulerAngles.y * MathF.PI / 180, cos = MathF.Cos(a), sin = MathF.Sin(a);
        localPosition += new Vector3(v.x * cos + v.z * sin, v.y, v.z * cos - v.x * sin);
    }
}

public class Component : Object
{
    public GameObject gameObject;
    public Transform transform => gameObject.transform;
    public T GetComponent<T>() where T : Component => gameObject.GetComponent<T>();
    public T GetComponentInChildren<T>() where T : Component => GetComponent<T>()
        ?? Engine.objects.Where(o => o.transform.parent == transform).Select(o => o.GetComponent<T>()).FirstOrDefault(c => c != null);

    internal Component Clone(GameObject owner)
    {
        var copy = (Component)MemberwiseClone();
        copy.gameObject = owner;
        return copy;
    }
}

public class Behaviour : Component
{
    public bool enabled = true;
}

public class MonoBehaviour : Behaviour
{
    public void StartCoroutine(IEnumerator routine) => Engine.Resume(this, routine);
}

public class Rigidbody2D : Component
{
    public Vector2 velocity;
    /// <summary>
    /// Adds force × 0.02 with no mass, and nothing here applies gravity or moves the object by its
    /// velocity, unlike Unity's Rigidbody2D, which divides by mass, adds gravity and moves the
    /// body.
    /// </summary>
    public void AddForce(Vector2 force) => velocity = new(velocity.x + force.x * 0.02f, velocity.y + force.y * 0.02f);
}

public class Animator : Component
{
    public Dictionary<string, object> parameters = new();
    public void SetFloat(string name, float value) => parameters[name] = value;
    public void SetBool(string name, bool value) => parameters[name] = value;
    public float GetFloat(string name) => (float)parameters[name];
}

public class Collider2D : Behaviour
{
    public Vector2 size = new(1, 1);
}

public record Collision2D(GameObject gameObject);

public record WaitForSeconds(float seconds);

public static class Time
{
    public static float timeScale = 1, time, deltaTime;
}

public static class Input
{
    public static Dictionary<string, float> axes = new();
    public static HashSet<string> held = new();
    internal static HashSet<string> before = new();
    /// <summary>
    /// An axis that was never set gives 0 here, unlike Unity, which throws for an axis that is not
    /// set up.
    /// </summary>
    public static float GetAxisRaw(string axis) => axes.GetValueOrDefault(axis);
    public static bool GetButton(string button) => held.Contains(button);
    public static bool GetButtonDown(string button) => held.Contains(button) && !before.Contains(button);
}

public static class LayerMask
{
    public static string[] layers = new string[32];
    public static int NameToLayer(string name) => Array.IndexOf(layers, name);
}

public static class Physics2D
{
    public static bool Linecast(Vector2 start, Vector2 end, int layerMask) =>
        Engine.Live<Collider2D>().Any(c => (layerMask >> c.gameObject.layer & 1) == 1 && Crosses(start, end, c));

    // Separating axes: the box's two and the segment's normal.
    static bool Crosses(Vector2 a, Vector2 b, Collider2D c)
    {
        Vector2 p = c.transform.position, h = c.size * 0.5f;
        float dx = b.x - a.x, dy = b.y - a.y;
        return Math.Abs(a.x + dx / 2 - p.x) <= h.x + Math.Abs(dx) / 2 && Math.Abs(a.y + dy / 2 - p.y) <= h.y + Math.Abs(dy) / 2
            && Math.Abs(dx * (p.y - a.y) - dy * (p.x - a.x)) <= h.x * Math.Abs(dy) + h.y * Math.Abs(dx);
    }
}

public static class Mathf
{
    public static float Abs(float f) => Math.Abs(f);
}

public static class Random
{
    static System.Random random = new();
    public static float Range(float min, float max) => min + (float)random.NextDouble() * (max - min);
}

public static class Debug
{
    public static void Log(object message) => Console.Error.WriteLine(message);
}

public static class Application
{
    public static bool quit;
    public static void Quit() => quit = true;
}

public static class Engine
{
    public static List<GameObject> objects = new();
    internal static List<(MonoBehaviour owner, IEnumerator routine, float wake)> coroutines = new();
    static HashSet<MonoBehaviour> started = new();
    static HashSet<(Collider2D, Collider2D)> touching = new();

    public static void Frame(float seconds)
    {
        Time.deltaTime = seconds * Time.timeScale;
        Time.time += Time.deltaTime;
        foreach (var b in Live<MonoBehaviour>()) if (started.Add(b)) Send(b, "Start");
        Contacts();
        foreach (var b in Live<MonoBehaviour>()) Send(b, "Update");
        // Coroutines of an inactive object wait here and resume once it is active again, unlike
        // Unity, which stops them when the object is deactivated.
        var due = coroutines.Where(c => c.wake <= Time.time && c.owner.gameObject.activeSelf).ToList();
        coroutines.RemoveAll(due.Contains);
        due.ForEach(c => Resume(c.owner, c.routine));
        Input.before = new(Input.held);
    }

    // Calls a script's method, logging what it throws as the engine's console would.
    public static void Send(object target, string method, params object[] args)
    {
        try { target.GetType().GetMethod(method, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic)?.Invoke(target, args); }
        catch (TargetInvocationException e) { Console.Error.WriteLine(e.InnerException); }
    }

    internal static void Resume(MonoBehaviour owner, IEnumerator routine)
    {
        if (routine.MoveNext()) coroutines.Add((owner, routine, Time.time + ((routine.Current as WaitForSeconds)?.seconds ?? 0)));
    }

    internal static List<T> Live<T>() where T : Behaviour =>
        objects.Where(o => o.activeSelf).SelectMany(o => o.components.OfType<T>()).Where(b => b.enabled).ToList();

    // OnCollisionEnter2D on both sides of each pair that began to overlap.
    static void Contacts()
    {
        var cs = Live<Collider2D>();
        var now = cs.SelectMany((a, i) => cs.Skip(i + 1).Where(b => Overlap(a, b)).Select(b => (a, b))).ToHashSet();
        foreach (var (a, b) in now.Except(touching))
        {
            Hit(a, b);
            Hit(b, a);
        }
        touching = now;
    }

    static bool Overlap(Collider2D a, Collider2D b)
    {
        Vector3 p = a.transform.position, q = b.transform.position;
        return Math.Abs(p.x - q.x) < (a.size.x + b.size.x) / 2 && Math.Abs(p.y - q.y) < (a.size.y + b.size.y) / 2;
    }

    static void Hit(Collider2D self, Collider2D other)
    {
        foreach (var m in self.gameObject.components.OfType<MonoBehaviour>().ToList())
            if (m.enabled) Send(m, "OnCollisionEnter2D", new Collision2D(other.gameObject));
    }
}
