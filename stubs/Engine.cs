// Stand-in for the Unity engine: what the game's scripts call, plus Engine and Input.Press for the host.
using System;
using System.Buffers.Binary;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using StbImageWriteSharp;
using UnityEngine.Experimental.Rendering;
using UnityEngine.SceneManagement;

namespace UnityEngine;

public class Object
{
    public string name;

    // A field that points into the original points into the copy.
    public static GameObject Instantiate(GameObject original, Vector3 position, Quaternion rotation)
    {
        var copy = new GameObject(original.name, true);
        var mine = new Dictionary<Object, Object> { [original] = copy, [original.transform] = copy.transform };
        // Only the object's own components are copied, not its child objects, unlike Unity, which
        // also clones the children.
        foreach (var c in original.components.Skip(1)) copy.components.Add((Component)(mine[c] = c.CopyTo(copy)));
        foreach (var c in copy.components)
            foreach (var f in c.GetType().GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic))
                if (f.GetValue(c) is Object o && mine.TryGetValue(o, out var own)) f.SetValue(c, own);
        (copy.transform.position, copy.transform.rotation, copy.transform.localScale) = (position, rotation, original.transform.localScale);
        // The copy's scripts get OnEnable but no Awake, unlike Unity, which calls Awake first.
        copy.Enter();
        return copy;
    }

    public static void Destroy(GameObject obj) => Engine.doomed.Add(obj);

    public static T[] FindObjectsOfType<T>() where T : Component => Engine.objects.Where(o => o.activeInHierarchy).SelectMany(o => o.components.OfType<T>()).ToArray();
}

public class GameObject : Object
{
    internal readonly List<Component> components = new();
    internal bool inScene;
    public bool activeSelf { get; private set; } = true;
    public Transform transform { get; }
    public bool activeInHierarchy => inScene && activeSelf && (transform.parent?.gameObject.activeInHierarchy ?? true);

    // A prefab stays out of the scene and does not run.
    public GameObject(string name, bool prefab = false)
    {
        this.name = name;
        transform = AddComponent<Transform>();
        if (!prefab) Enter();
    }

    internal void Enter()
    {
        inScene = true;
        Engine.objects.Add(this);
        Engine.Send(this, "OnEnable");
    }

    public T AddComponent<T>() where T : Component, new()
    {
        var c = new T { gameObject = this };
        components.Add(c);
        if (activeInHierarchy) Engine.Call(c, "OnEnable");
        return c;
    }

    public T GetComponent<T>() where T : Component => components.OfType<T>().FirstOrDefault();

    /// <summary>
    /// Only flips the flag and sends no OnEnable or OnDisable, unlike Unity.
    /// </summary>
    public void SetActive(bool value) => activeSelf = value;
}

public class Component : Object
{
    public GameObject gameObject { get; internal set; }
    public Transform transform => gameObject.transform;
    public T GetComponent<T>() where T : Component => gameObject.GetComponent<T>();
    public T GetComponentInChildren<T>() where T : Component =>
        GetComponent<T>() ?? Engine.objects.Where(o => o.transform.parent == transform).Select(o => o.transform.GetComponentInChildren<T>()).FirstOrDefault(c => c != null);

    internal Component CopyTo(GameObject owner)
    {
        var c = (Component)MemberwiseClone();
        c.gameObject = owner;
        return c;
    }
}

public class Transform : Component
{
    Vector3 local;
    public Transform parent;
    public Quaternion rotation = Quaternion.identity;
    public Vector3 localScale = new(1, 1, 1);
    /// <summary>
    /// Only the parent's position is applied; Unity also applies the parent's rotation and scale.
    /// </summary>
    public Vector3 position { get => local + (parent?.position ?? default); set => local = value - (parent?.position ?? default); }
    public Vector3 forward => rotation.forward;
    public Vector3 up { get => rotation.up; set => rotation = new(Vector3.Ortho(forward, value.normalized), value.normalized); }
}

public class MonoBehaviour : Component
{
    internal bool started;
    public void Invoke(string methodName, float time) => Engine.jobs.Add((this, Time.time + time, () => Engine.Call(this, methodName)));
    public void StartCoroutine(string methodName) => Engine.Resume(this, Engine.Call(this, methodName) as IEnumerator);
}

public class WaitForSeconds(float seconds) { internal float seconds = seconds; }

// A box of its object's scale around its position.
public class Collider : Component
{
    public bool isTrigger;

    internal bool Touches(Collider o)
    {
        // Axis-aligned: rotation is ignored, unlike Unity's colliders.
        Vector3 d = transform.position - o.transform.position, s = (transform.localScale + o.transform.localScale) * 0.5f;
        return Math.Abs(d.x) <= s.x && Math.Abs(d.y) <= s.y && Math.Abs(d.z) <= s.z;
    }
}

public class Collision { }

public class Rigidbody : Component
{
    public Vector3 velocity;
    public void AddForce(Vector3 force) => velocity += force * 0.02f;
}

public static class Engine
{
    internal static readonly List<GameObject> objects = new(), doomed = new();
    internal static readonly List<(MonoBehaviour owner, float at, Action run)> jobs = new();

    // Resets the engine and loads the first of the scenes, given in build order.
    public static void Boot(params (string name, Action build)[] scenes)
    {
        objects.ToList().ForEach(Drop);
        jobs.Clear();
        (Time.time, Cursor.visible, Application.quitRequested, SceneManager.scenes) = (0, true, false, scenes);
        SceneManager.Build(0);
    }

    public static void Frame()
    {
        var due = jobs.ToList();
        foreach (var body in Object.FindObjectsOfType<Rigidbody>())
        {
            body.velocity.y -= 9.81f * Time.deltaTime;
            body.transform.position += body.velocity * Time.deltaTime;
        }
        var colliders = Object.FindObjectsOfType<Collider>();
        foreach (var a in colliders)
            foreach (var b in colliders.Where(b => b != a && a.Touches(b)))
                if (a.isTrigger) Send(a.gameObject, "OnTriggerStay", b);
                else if (!b.isTrigger && a.GetComponent<Rigidbody>() != null && b.GetComponent<Rigidbody>() == null)
                    Send(a.gameObject, "OnCollisionEnter", new Collision());
        var scripts = Object.FindObjectsOfType<MonoBehaviour>();
        foreach (var s in scripts.Where(s => !s.started))
        {
            s.started = true;
            Call(s, "Start");
        }
        foreach (var s in scripts) Call(s, "Update");
        foreach (var job in due.Where(j => Time.time >= j.at - 0.001f))
        {
            jobs.Remove(job);
            if (job.owner.gameObject.activeInHierarchy) job.run();
        }
        RenderPipeline.Render(Object.FindObjectsOfType<Camera>());
        doomed.ForEach(Drop);
        doomed.Clear();
        if (SceneManager.next is int next)
        {
            objects.ToList().ForEach(Drop);
            SceneManager.Build(next);
        }
        Input.down.Clear();
        Time.time += Time.deltaTime;
    }

    static void Drop(GameObject o)
    {
        // No OnDestroy is sent, unlike Unity.
        if (o.activeInHierarchy) Send(o, "OnDisable");
        o.inScene = false;
        objects.Remove(o);
    }

    internal static void Resume(MonoBehaviour owner, IEnumerator routine)
    {
        if (routine?.MoveNext() == true) jobs.Add((owner, Time.time + ((routine.Current as WaitForSeconds)?.seconds ?? 0), () => Resume(owner, routine)));
    }

    internal static void Send(GameObject o, string message, params object[] args)
    {
        foreach (var c in o.components.OfType<MonoBehaviour>()) Call(c, message, args);
    }

    internal static object Call(Component c, string method, params object[] args) =>
        c.GetType().GetMethod(method, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic)?.Invoke(c, args);
}

public struct Vector3(float x, float y, float z)
{
    public float x = x, y = y, z = z;
    /// <summary>
    /// A zero vector gives NaN components here, whereas Unity returns the zero vector.
    /// </summary>
    public Vector3 normalized => this * (1 / MathF.Sqrt(x * x + y * y + z * z));
    public static Vector3 operator +(Vector3 a, Vector3 b) => new(a.x + b.x, a.y + b.y, a.z + b.z);
    public static Vector3 operator -(Vector3 a, Vector3 b) => a + b * -1;
    public static Vector3 operator -(Vector3 a) => a * -1;
    public static Vector3 operator *(Vector3 a, float d) => new(a.x * d, a.y * d, a.z * d);
    internal static Vector3 Ortho(Vector3 a, Vector3 unit) => (a - unit * (a.x * unit.x + a.y * unit.y + a.z * unit.z)).normalized;
    public override string ToString() => $"({x:F2}, {y:F2}, {z:F2})";
}

// Held as the axes that it turns forward and up onto.
public struct Quaternion(Vector3 forward, Vector3 up)
{
    internal Vector3 forward = forward, up = up;
    public static Quaternion identity => new(new(0, 0, 1), new(0, 1, 0));
    public static Quaternion LookRotation(Vector3 forward) => new(forward.normalized, Vector3.Ortho(new(0, 1, 0), forward.normalized));
}

public struct Color(float r, float g, float b, float a = 1)
{
    public float r = r, g = g, b = b, a = a;
    public static Color Lerp(Color a, Color b, float t) => new(a.r + (b.r - a.r) * t, a.g + (b.g - a.g) * t, a.b + (b.b - a.b) * t, a.a + (b.a - a.a) * t);
    public override string ToString() => $"RGBA({r:F2}, {g:F2}, {b:F2}, {a:F2})";
}

public class Material : Object
{
    Dictionary<string, Color> colors = new();
    public Material() { }
    public Material(Material source) => (name, colors) = (source.name, new(source.colors));
    public void SetColor(string name, Color value) => colors[name] = value;
    public Color GetColor(string name) => colors.GetValueOrDefault(name);
}

public class Renderer : Component
{
    public Material sharedMaterial;
    Material own;
    public Material material => own ??= new(sharedMaterial);
}

public class Camera : Component { public RenderTexture targetTexture; }

public class Texture : Object { public int width, height; }

public class RenderTexture : Texture
{
    public static RenderTexture GetTemporary(int width, int height, int depthBuffer) => new() { width = width, height = height };
    public static void ReleaseTemporary(RenderTexture temp) { }
}

public enum TextureFormat { ARGB32 }

public struct Rect { public Rect(float x, float y, float width, float height) { } }

// Nothing is rendered, so the pixels are blank.
public class Texture2D : Texture
{
    public Texture2D(int width, int height, TextureFormat format, bool mipChain) => (this.width, this.height) = (width, height);
    public void ReadPixels(Rect source, int destX, int destY) { }
    /// <summary>
    /// Takes only the width and height from the PNG header and no pixels, unlike Unity, which
    /// decodes the whole image.
    /// </summary>
    public void LoadImage(byte[] data) => (width, height) = (BinaryPrimitives.ReadInt32BigEndian(data.AsSpan(16)), BinaryPrimitives.ReadInt32BigEndian(data.AsSpan(20)));

    public byte[] EncodeToPNG()
    {
        var png = new MemoryStream();
        new ImageWriter().WritePng(new byte[width * height * 4], width, height, ColorComponents.RedGreenBlueAlpha, png);
        return png.ToArray();
    }
}

public enum KeyCode { Space, Escape, Mouse0 }

public static class Input
{
    internal static readonly HashSet<KeyCode> down = new();
    public static void Press(KeyCode key) => down.Add(key);
    public static bool GetKeyDown(KeyCode key) => down.Contains(key);
    public static bool GetMouseButtonDown(int button) => down.Contains(KeyCode.Mouse0 + button);
}

public static class Time
{
    /// <summary>
    /// Fixed at 0.02 here; in Unity it is the length of the last frame.
    /// </summary>
    public static float deltaTime => 0.02f;
    public static float time;
}

public static class Screen { public static int width = 800, height = 600; }

public static class Cursor { public static bool visible = true; }

public static class Application
{
    /// <summary>
    /// The current directory, and writable here; in Unity it is a read-only, per-application
    /// folder.
    /// </summary>
    public static string persistentDataPath = Environment.CurrentDirectory;
    public static bool quitRequested;
    public static void Quit() => quitRequested = true;
}

public static class Debug { public static void Log(object message) => Console.WriteLine(message); }

public static class Random
{
    static readonly System.Random random = new();
    public static int Range(int min, int max) => random.Next(min, max);
    /// <summary>
    /// Excludes max, unlike Unity's float Range, which includes it.
    /// </summary>
    public static float Range(float min, float max) => min + (float)random.NextDouble() * (max - min);
}
