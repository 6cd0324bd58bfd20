// A plain stand-in for the Unity engine, not the engine: what the scripts call, and the host's part.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine;

public enum KeyCode { Mouse0 }
public enum SendMessageOptions { DontRequireReceiver }
public struct Quaternion { public static Quaternion identity; }
public struct Ray { public Vector3 origin; }
public struct RaycastHit { public Vector3 point; public Transform transform; }

public struct Vector3
{
    public float x, y, z;
    public Vector3(float x, float y, float z) { this.x = x; this.y = y; this.z = z; }
    public static Vector3 up => new(0, 1, 0);
    public static Vector3 down => new(0, -1, 0);
    internal float this[int i] => i == 0 ? x : i == 1 ? y : z;
    public static Vector3 operator +(Vector3 a, Vector3 b) => new(a.x + b.x, a.y + b.y, a.z + b.z);
    public static Vector3 operator *(Vector3 a, float d) => new(a.x * d, a.y * d, a.z * d);
    public static Vector3 Lerp(Vector3 a, Vector3 b, float t) { t = Math.Clamp(t, 0, 1); return a * (1 - t) + b * t; }
}

public class Object
{
    public static Object Instantiate(Object original, Vector3 position, Quaternion rotation)
    {
        var o = (GameObject)original;
        var g = new GameObject(o.name + "(Clone)") { tag = o.tag };
        g.transform.position = position;
        g.transform.rotation = rotation;
        foreach (var c in o.components)
        {
            var k = (Component)c.MemberwiseClone();
            k.gameObject = g;
            if (k is MonoBehaviour m) m.started = false;
            g.components.Add(k);
        }
        return g;
    }

    public static void Destroy(Object obj)
    {
        // Removes the object from the scene at once; Unity only destroys it at the end of the
        // current frame.
        GameObject.all.Remove((GameObject)obj);
    }
}

public class GameObject : Object
{
    public static readonly List<GameObject> all = new(); // Host: the scene
    internal readonly List<Component> components = new();
    internal bool alive => all.Contains(this);
    public string name, tag = "Untagged";
    public readonly Transform transform;
    public bool activeSelf { get; private set; } = true;

    // Host: a prefab stays out of the scene.
    public GameObject(string name, bool prefab = false)
    {
        this.name = name;
        transform = new Transform { gameObject = this };
        if (!prefab) all.Add(this);
    }

    public void SetActive(bool value) => activeSelf = value;
    public T AddComponent<T>() where T : Component, new() { var c = new T { gameObject = this }; components.Add(c); return c; }
    public T GetComponent<T>() where T : Component => components.OfType<T>().FirstOrDefault();
    /// <summary>
    /// A tag that is not defined gives an empty array here, unlike Unity, which throws.
    /// </summary>
    public static GameObject[] FindGameObjectsWithTag(string tag) => Live().Where(g => g.tag == tag).ToArray();
    internal static IEnumerable<GameObject> Live() => all.ToArray().Where(g => g.alive && g.activeSelf);
    internal static IEnumerable<T> Live<T>() where T : Behaviour => Live().SelectMany(g => g.components.OfType<T>()).Where(b => b.enabled).ToArray();
    public void SendMessage(string methodName, SendMessageOptions options) => Send(methodName);

    internal void Send(string message, params object[] args)
    {
        foreach (var m in components.OfType<MonoBehaviour>().ToArray())
            if (alive) m.Call(message, args);
    }
}

public class Component : Object
{
    public GameObject gameObject { get; internal set; }
    public Transform transform => gameObject.transform;
    public string tag => gameObject.tag;
    public T GetComponent<T>() where T : Component => gameObject.GetComponent<T>();
}

public class Transform : Component { public Vector3 position; public Quaternion rotation; }
public class Behaviour : Component { public bool enabled = true; }
public class Collider : Behaviour { }
/// <summary>
/// Prints "sound:" and the object's name instead of playing audio as Unity does.
/// </summary>
public class AudioSource : Behaviour { public void Play() => Console.WriteLine("sound: " + gameObject.name); }

public class BoxCollider : Collider
{
    public Vector3 size; // centred on its object

    internal bool Overlaps(BoxCollider o) =>
        Enumerable.Range(0, 3).All(i => Math.Abs(transform.position[i] - o.transform.position[i]) < (size[i] + o.size[i]) / 2);

    // Distance along the ray to this box; null on a miss.
    internal float? Hit(Ray ray)
    {
        Vector3 p = transform.position, o = ray.origin;
        float z = p.z - size.z / 2 - o.z;
        return Math.Abs(o.x - p.x) < size.x / 2 && Math.Abs(o.y - p.y) < size.y / 2 && z + size.z >= 0 ? Math.Max(z, 0) : null;
    }
}

public class Camera : Behaviour
{
    /// <summary>
    /// Takes the first enabled Camera whatever its tag; Unity's main needs the MainCamera tag.
    /// </summary>
    public static Camera main => GameObject.Live<Camera>().FirstOrDefault();
    /// <summary>
    /// Uses the screen x and y as world x and y with no projection, unlike Unity, which maps pixels
    /// through the camera.
    /// </summary>
    public Ray ScreenPointToRay(Vector3 p) => new() { origin = new(p.x, p.y, transform.position.z) };
}

public static class Physics
{
    public static bool Raycast(Ray ray, out RaycastHit hit)
    {
        var (b, t) = GameObject.Live<BoxCollider>().Select(b => (b, t: b.Hit(ray))).Where(h => h.t != null).MinBy(h => h.t);
        hit = new RaycastHit { point = ray.origin + new Vector3(0, 0, t ?? 0), transform = b?.transform };
        return b != null;
    }
}

public class WaitForSeconds { internal float seconds; public WaitForSeconds(float seconds) => this.seconds = seconds; }
public class Coroutine { internal MonoBehaviour owner; internal IEnumerator routine; internal float wait; }

public class MonoBehaviour : Behaviour
{
    internal static readonly List<Coroutine> running = new();
    internal bool started;

    public Coroutine StartCoroutine(IEnumerator routine)
    {
        var c = new Coroutine { owner = this, routine = routine };
        running.Add(c);
        Step(c);
        return c;
    }

    internal static void Step(Coroutine c)
    {
        if (c.routine.MoveNext()) c.wait = (c.routine.Current as WaitForSeconds)?.seconds ?? 0;
        else running.Remove(c);
    }

    internal void Call(string message, object[] args)
    {
        var f = GetType().GetMethod(message, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
        f?.Invoke(this, f.GetParameters().Length == 0 ? null : args);
    }
}

public static class Time
{
    public static float deltaTime { get; private set; }
    public static float timeScale = 1;
    static HashSet<(BoxCollider, BoxCollider)> touching = new();

    // Host: one frame of the given real seconds.
    public static void Frame(float seconds)
    {
        deltaTime = seconds * timeScale;
        Input.Frame();
        var routines = MonoBehaviour.running.ToArray();
        var scripts = GameObject.Live().SelectMany(g => g.components.OfType<MonoBehaviour>()).ToArray();
        foreach (var m in scripts.Where(m => m.enabled && !m.started))
        {
            m.started = true;
            m.Call("Start", null);
        }
        if (Input.GetMouseButtonDown(0) && Physics.Raycast(Camera.main.ScreenPointToRay(Input.mousePosition), out var hit))
            hit.transform.gameObject.Send("OnMouseDown");
        foreach (var m in scripts.Where(m => m.gameObject.alive && m.enabled && m.started)) m.Call("Update", null);
        foreach (var c in routines)
            if (c.owner.gameObject.alive && c.owner.gameObject.activeSelf && (c.wait -= deltaTime) <= 1e-4f) MonoBehaviour.Step(c);
        MonoBehaviour.running.RemoveAll(c => !c.owner.gameObject.alive);
        var boxes = GameObject.Live<BoxCollider>();
        var now = boxes.SelectMany((a, i) => boxes.Skip(i + 1).Where(a.Overlaps).Select(b => (a, b))).ToHashSet();
        // Any newly overlapping pair of boxes gets OnTriggerEnter here, with no Rigidbody or
        // isTrigger needed as in Unity, and no exit message is ever sent.
        foreach (var (a, b) in now.Except(touching))
        {
            a.gameObject.Send("OnTriggerEnter", b);
            b.gameObject.Send("OnTriggerEnter", a);
        }
        touching = now;
    }
}

public static class Input
{
    public static Vector3 mousePosition;
    public static bool held; // Host: the mouse button is down
    static bool down, wasHeld;

    internal static void Frame() { down = held && !wasHeld; wasHeld = held; }
    /// <summary>
    /// Ignores the key and reports whether the mouse is held; Unity checks the given key.
    /// </summary>
    public static bool GetKey(KeyCode key) => held;
    public static bool GetMouseButtonDown(int button) => button == 0 && down;
}

public static class Application
{
    public static Action<int> builder; // Host: builds level i
    public static int loadedLevel { get; private set; }

    public static void LoadLevel(int index)
    {
        foreach (var g in GameObject.all.ToArray()) Object.Destroy(g);
        loadedLevel = index;
        builder(index);
    }
}
