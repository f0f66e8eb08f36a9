// Stand-in for the Unity engine (not rebuilt): game objects, components, the frame loop with
// Start/Update and coroutines, and a box physics step that calls OnCollisionEnter2D.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine;

public class GameObject
{
    internal static List<GameObject> all = new List<GameObject>();
    internal List<Component> components = new List<Component>();
    public string name;
    public Transform transform = new Transform();
    public bool activeSelf = true;

    public GameObject(string name)
    {
        this.name = name;
        all.Add(this);
    }

    /// <summary>
    /// Sets only the flag. Unlike Unity, the object stays in the frame loop, so its scripts still
    /// get Start and Update.
    /// </summary>
    public void SetActive(bool value) { activeSelf = value; }

    /// <summary>
    /// Matches inactive objects too, unlike Unity, whose GameObject.Find returns only active ones.
    /// Screen and Main rely on this to read PlayAgain while it is hidden.
    /// </summary>
    public static GameObject Find(string name) => all.Find(g => g.name == name);

    public T AddComponent<T>() where T : Component, new()
    {
        var component = new T { gameObject = this };
        components.Add(component);
        return component;
    }

    public T GetComponent<T>() => components.OfType<T>().FirstOrDefault();
}

public class Transform
{
    public Vector3 position;

    public void Translate(Vector3 delta) { position = new Vector3(position.x + delta.x, position.y + delta.y); }
}

public class Component
{
    public GameObject gameObject;
    public Transform transform => gameObject.transform;
}

public class Behaviour : Component
{
    public bool enabled = true;
}

public class MonoBehaviour : Behaviour
{
    internal bool started;

    public static void print(object message) { Console.WriteLine(message); }

    public Coroutine StartCoroutine(IEnumerator routine)
    {
        var coroutine = new Coroutine { routine = routine };
        coroutine.Tick();
        Engine.coroutines.Add(coroutine);
        return coroutine;
    }

    // Calls a message such as the private Start, Update or OnCollisionEnter2D, as Unity does.
    internal void Send(string message, params object[] args)
    {
        GetType().GetMethod(message, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic)
            ?.Invoke(this, BindingFlags.DoNotWrapExceptions, null, args, null);
    }
}

public class WaitForSeconds
{
    internal float seconds;

    public WaitForSeconds(float seconds) { this.seconds = seconds; }
}

public class Coroutine
{
    internal IEnumerator routine;
    internal bool done;
    float until;
    Coroutine waitFor;

    // Runs the routine to its next yield once what it waits for is over.
    internal void Tick()
    {
        if (done || Time.time < until || waitFor != null && !waitFor.done) { return; }
        done = !routine.MoveNext();
        until = routine.Current is WaitForSeconds wait ? Time.time + wait.seconds : 0;
        waitFor = routine.Current as Coroutine;
    }
}

public class Rigidbody2D : Component
{
    public Vector2 velocity;
}

// A box collider of the given size, centred on its object.
public class Collider2D : Component
{
    public Vector2 size;
    public Bounds bounds => new Bounds { size = size };
}

public struct Bounds
{
    public Vector2 size;
}

public class Collision2D
{
    public Collider2D collider;
    public GameObject gameObject => collider.gameObject;
    public Transform transform => collider.transform;
}

public class AudioSource : Component
{
    /// <summary>
    /// Prints the object's name instead of playing a clip, and the tests look for these lines.
    /// </summary>
    public void Play() { Console.WriteLine("sound " + gameObject.name); }
}

// The host's frame loop: what Unity's player runs each frame.
public static class Engine
{
    internal static List<Coroutine> coroutines = new List<Coroutine>();

    public static void Frame(float deltaTime)
    {
        Time.deltaTime = deltaTime;
        Time.time += deltaTime;
        // Ignores activeSelf and enabled, whereas Unity skips inactive objects and disabled
        // scripts.
        var components = GameObject.all.SelectMany(g => g.components).ToList();
        var behaviours = components.OfType<MonoBehaviour>().ToList();
        foreach (var b in behaviours.Where(b => !b.started))
        {
            b.started = true;
            b.Send("Start");
        }
        foreach (var body in components.OfType<Rigidbody2D>())
        {
            Move(body, components.OfType<Collider2D>());
        }
        behaviours.ForEach(b => b.Send("Update"));
        coroutines.ToList().ForEach(c => c.Tick());
        coroutines.RemoveAll(c => c.done);
    }

    // Moves a body by its velocity; on overlap pushes it out, reflects it on that axis, and tells its scripts.
    static void Move(Rigidbody2D body, IEnumerable<Collider2D> colliders)
    {
        var t = body.transform;
        t.Translate(body.velocity * Time.deltaTime);
        var box = body.gameObject.GetComponent<Collider2D>();
        foreach (var other in colliders.Where(c => c != box))
        {
            float dx = t.position.x - other.transform.position.x, dy = t.position.y - other.transform.position.y;
            float ox = (box.size.x + other.size.x) / 2 - Math.Abs(dx), oy = (box.size.y + other.size.y) / 2 - Math.Abs(dy);
            if (ox <= 0 || oy <= 0) { continue; }
            if (ox < oy)
            {
                t.Translate(new Vector3(Math.Sign(dx) * ox, 0));
                body.velocity.x = -body.velocity.x;
            }
            else
            {
                t.Translate(new Vector3(0, Math.Sign(dy) * oy));
                body.velocity.y = -body.velocity.y;
            }
            var collision = new Collision2D { collider = other };
            body.gameObject.components.OfType<MonoBehaviour>().ToList().ForEach(b => b.Send("OnCollisionEnter2D", collision));
            return;
        }
    }
}
