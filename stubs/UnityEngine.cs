// Plain stand-in for the Unity engine: what the scripts call, and the frame loop a host drives.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine;

public class SerializeField : Attribute
{
}

public struct Vector2
{
    public float x, y;

    public Vector2(float x, float y) => (this.x, this.y) = (x, y);

    public static implicit operator Vector3(Vector2 v) => new Vector3(v.x, v.y, 0);
    public static implicit operator Vector2(Vector3 v) => new Vector2(v.x, v.y);
}

public struct Vector3
{
    public float x, y, z;

    public Vector3(float x, float y, float z) => (this.x, this.y, this.z) = (x, y, z);

    public static Vector3 MoveTowards(Vector3 from, Vector3 to, float maxDistanceDelta)
    {
        float dx = to.x - from.x, dy = to.y - from.y, dz = to.z - from.z;
        float distance = (float)Math.Sqrt(dx * dx + dy * dy + dz * dz);
        float part = maxDistanceDelta / distance;
        return distance <= maxDistanceDelta ? to : new Vector3(from.x + dx * part, from.y + dy * part, from.z + dz * part);
    }
}

public class GameObject
{
    public string name;
    public string tag;
    public Transform transform;
    public bool activeSelf { get; private set; } = true;
    internal bool started;
    internal List<Component> components = new();

    public GameObject(string name)
    {
        this.name = name;
        transform = new Transform { gameObject = this };
        Engine.objects.Add(this);
    }

    public static GameObject Find(string name) => Engine.objects.Find(o => o.name == name && o.activeSelf);

    /// <summary>
    /// Only sets the flag, unlike Unity, which also calls OnEnable or OnDisable when the active
    /// state changes.
    /// </summary>
    public void SetActive(bool value) => activeSelf = value;

    // A RectTransform takes the place of the Transform.
    public T AddComponent<T>() where T : Component, new()
    {
        var component = new T { gameObject = this };
        components.Add(component);
        if (component is Transform t)
        {
            transform = t;
        }
        return component;
    }

    public T GetComponent<T>() => components.OfType<T>().FirstOrDefault();

    public void SendMessage(string methodName, object value = null)
    {
        foreach (var script in components.OfType<MonoBehaviour>())
        {
            var method = script.GetType().GetMethod(methodName, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
            method?.Invoke(script, method.GetParameters().Length == 0 ? null : new[] { value });
        }
    }
}

public class Component
{
    public GameObject gameObject;
    public Transform transform => gameObject.transform;

    public T GetComponent<T>() => gameObject.GetComponent<T>();

    /// <summary>
    /// Removes the object at once and sends only OnDisable, unlike Unity, whose Destroy waits until
    /// after the current Update loop and also calls OnDestroy.
    /// </summary>
    public static void Destroy(GameObject gameObject)
    {
        gameObject.SendMessage("OnDisable");
        Engine.objects.Remove(gameObject);
        Engine.coroutines.RemoveAll(c => c.owner.gameObject == gameObject);
    }
}

public class Transform : Component
{
    public Vector3 position;
}

public class RectTransform : Transform
{
    public Vector2 sizeDelta;
}

public class Rigidbody2D : Component
{
    /// <summary>
    /// Only stored here, unlike Unity, where a dynamic Rigidbody2D falls under gravity scaled by
    /// this.
    /// </summary>
    public float gravityScale = 1;
}

public class Collider2D : Component
{
    public bool enabled = true;
    public bool isTrigger;
}

public class BoxCollider2D : Collider2D
{
    public Vector2 size = new Vector2(1, 1);
}

public class Collision2D
{
    public GameObject gameObject;
}

public class WaitForSeconds
{
    public float seconds;

    public WaitForSeconds(float seconds) => this.seconds = seconds;
}

public class Coroutine
{
    internal MonoBehaviour owner;
    internal IEnumerator routine;
    internal float wait;
    internal int frame = Engine.frame;

    internal void Resume()
    {
        if (routine.MoveNext())
        {
            wait = routine.Current is WaitForSeconds w ? w.seconds : 0;
        }
        else
        {
            Engine.coroutines.Remove(this);
        }
    }
}

public class MonoBehaviour : Component
{
    public void StartCoroutine(IEnumerator routine)
    {
        var coroutine = new Coroutine { owner = this, routine = routine };
        Engine.coroutines.Add(coroutine);
        coroutine.Resume();
    }

    public void StopAllCoroutines() => Engine.coroutines.RemoveAll(c => c.owner == this);

    // Sets a serialized field, as a scene load does; a script without it is left as is.
    public MonoBehaviour Set(string field, object value)
    {
        GetType().GetField(field, BindingFlags.Instance | BindingFlags.NonPublic)?.SetValue(this, value);
        return this;
    }
}

// The host steps one frame of dt seconds.
public static class Engine
{
    internal static List<GameObject> objects = new();
    internal static List<Coroutine> coroutines = new();
    internal static int frame;
    static HashSet<(Collider2D, Collider2D)> touching = new();

    public static void Step(float dt)
    {
        frame++;
        Time.deltaTime = dt * Time.timeScale;
        var active = objects.Where(o => o.activeSelf).ToList();
        foreach (var o in active.Where(o => !o.started))
        {
            o.started = true;
            o.SendMessage("Awake");
            o.SendMessage("OnEnable");
            o.SendMessage("Start");
        }
        foreach (var o in active.Where(objects.Contains))
        {
            o.SendMessage("Update");
            // Once per frame after Update, unlike Unity, which calls FixedUpdate on its own fixed
            // timestep, before Update.
            o.SendMessage("FixedUpdate");
        }
        Contacts();
        foreach (var c in coroutines.Where(c => c.frame < frame && (c.wait -= Time.deltaTime) <= 0).ToList().Where(coroutines.Contains))
        {
            c.Resume();
        }
        Input.down = false;
    }

    // Enabled boxes of active objects touch where they overlap.
    static void Contacts()
    {
        // Unlike Unity, this needs no Rigidbody2D, sends no OnTriggerExit2D or OnCollisionEnter2D,
        // and never pushes solid boxes apart.
        var boxes = objects.Where(o => o.activeSelf).SelectMany(o => o.components.OfType<BoxCollider2D>()).Where(b => b.enabled).ToList();
        HashSet<(Collider2D, Collider2D)> now = new();
        foreach (var a in boxes)
        {
            foreach (var b in boxes.Skip(boxes.IndexOf(a) + 1))
            {
                Vector3 pa = a.transform.position, pb = b.transform.position;
                if (Math.Abs(pa.x - pb.x) * 2 >= a.size.x + b.size.x || Math.Abs(pa.y - pb.y) * 2 >= a.size.y + b.size.y)
                {
                    continue;
                }
                now.Add((a, b));
                bool trigger = a.isTrigger || b.isTrigger;
                if (trigger && !touching.Contains((a, b)))
                {
                    a.gameObject.SendMessage("OnTriggerEnter2D", b);
                    b.gameObject.SendMessage("OnTriggerEnter2D", a);
                }
                a.gameObject.SendMessage(trigger ? "OnTriggerStay2D" : "OnCollisionStay2D", trigger ? b : new Collision2D { gameObject = b.gameObject });
                b.gameObject.SendMessage(trigger ? "OnTriggerStay2D" : "OnCollisionStay2D", trigger ? a : new Collision2D { gameObject = a.gameObject });
            }
        }
        touching = now;
    }
}

public static class Time
{
    public static float deltaTime;
    public static float timeScale = 1;
}

public static class Input
{
    public static Vector3 mousePosition;
    internal static bool down;

    public static bool GetMouseButtonDown(int button) => button == 0 && down;

    // The host clicks at a screen point for the next frame.
    public static void Click(float x, float y) => (mousePosition, down) = (new Vector3(x, y, 0), true);
}

public class Camera
{
    public static Camera main = new();

    // 100 screen pixels to a world unit, the origins together.
    public Vector3 ScreenToWorldPoint(Vector3 p) => new Vector3(p.x / 100, p.y / 100, p.z);
}

public static class Debug
{
    public static void Log(object message) => Console.WriteLine(message);
}

public static class Application
{
    public static event Action quitting;

    public static void Quit() => quitting?.Invoke();
}
