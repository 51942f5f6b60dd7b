// A plain stand-in for the Unity engine: the player loop, time, input, scenes and a little 2D physics.
// No gravity, collision response or rendering: the host feeds keys, axes and contacts.
using System;
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine;

public static class Engine
{
    // set by the host: the build list, and what makes each scene's objects
    public static string[] scenes;
    public static Action<string> build;
    public static List<GameObject> objects = new List<GameObject>();
    public static Dictionary<string, float> axes = new Dictionary<string, float>();
    internal static string key;
    internal static int loadedLevel, nextLevel = -1;
    static List<(MonoBehaviour owner, IEnumerator routine, float until)> routines = new List<(MonoBehaviour, IEnumerator, float)>();

    public static void Load(int index)
    {
        objects.Clear();
        routines.Clear();
        loadedLevel = index;
        Console.WriteLine("scene " + scenes[index]);
        build(scenes[index]);
    }

    // one frame of 0.02 s, with a key down for it, and contacts met in its physics step
    public static void Frame(string keyDown = null, Action contacts = null)
    {
        key = keyDown;
        Time.time += 0.02f;
        foreach (GameObject o in objects.ToArray())
        {
            if (o.activeSelf && !o.started)
            {
                o.started = true;
                o.SendMessage("Start");
            }
        }
        Send("FixedUpdate");
        foreach (Rigidbody2D body in objects.ConvertAll(o => o.GetComponent<Rigidbody2D>()))
            if (body != null && body.gameObject.activeSelf)
                body.transform.position += (Vector3)(body.velocity * 0.02f);
        contacts?.Invoke();
        Send("Update");
        var due = routines.FindAll(r => r.owner.gameObject.activeSelf && Time.time >= r.until);
        routines.RemoveAll(due.Contains);
        foreach (var r in due)
            Step(r.owner, r.routine);
        if (nextLevel >= 0)
        {
            Load(nextLevel);
            nextLevel = -1;
        }
    }

    static void Send(string methodName)
    {
        foreach (GameObject o in objects.ToArray())
            if (o.activeSelf)
                o.SendMessage(methodName);
    }

    internal static void Step(MonoBehaviour owner, IEnumerator routine)
    {
        if (routine.MoveNext())
            routines.Add((owner, routine, Time.time + ((routine.Current as WaitForSeconds)?.seconds ?? 0)));
    }
}

public static class Time
{
    public static float time { get; internal set; }
}

public static class Input
{
    public static bool GetKeyDown(string name)
    {
        return name == Engine.key;
    }

    public static float GetAxis(string axisName)
    {
        return Engine.axes.GetValueOrDefault(axisName);
    }
}

public static class Mathf
{
    public static float Abs(float f)
    {
        return Math.Abs(f);
    }

    public static float Sign(float f)
    {
        return f >= 0 ? 1 : -1;
    }
}

public static class Random
{
    static System.Random random = new System.Random();

    public static int Range(int minInclusive, int maxExclusive)
    {
        return random.Next(minInclusive, maxExclusive);
    }
}

public static class Application
{
    public static int loadedLevel
    {
        get { return Engine.loadedLevel; }
    }

    // at the end of the frame
    public static void LoadLevel(int index)
    {
        Engine.nextLevel = index;
    }
}

public struct LayerMask
{
    // the built-in layers; a new name takes the next number from 8
    static List<string> layers = new List<string> { "Default", "TransparentFX", "Ignore Raycast", "", "Water", "UI", "", "" };

    /// <summary>
    /// A name not yet listed is added and given a number here; Unity returns -1 for a layer that is
    /// not defined.
    /// </summary>
    public static int NameToLayer(string layerName)
    {
        if (!layers.Contains(layerName))
            layers.Add(layerName);
        return layers.IndexOf(layerName);
    }
}

public static class Physics2D
{
    // true when the segment crosses an active box on a layer in the mask
    public static bool Linecast(Vector2 start, Vector2 end, int layerMask)
    {
        // Only box colliders are tested here; Unity's Linecast tests every 2D collider and returns
        // a RaycastHit2D, not a bool.
        foreach (GameObject o in Engine.objects)
        {
            BoxCollider2D box = o.GetComponent<BoxCollider2D>();
            if (box == null || !o.activeSelf || (layerMask & 1 << o.layer) == 0)
                continue;
            Vector2 center = o.transform.position;
            float from = 0, to = 1;
            if (Clip(start.x, end.x, center.x, box.size.x / 2, ref from, ref to) && Clip(start.y, end.y, center.y, box.size.y / 2, ref from, ref to))
                return true;
        }
        return false;
    }

    // narrows [from, to] to the part of the segment within half of center on one axis
    static bool Clip(float start, float end, float center, float half, ref float from, ref float to)
    {
        float d = end - start;
        if (d == 0)
            return Math.Abs(start - center) <= half;
        float a = (center - half - start) / d, b = (center + half - start) / d;
        from = Math.Max(from, Math.Min(a, b));
        to = Math.Min(to, Math.Max(a, b));
        return from <= to;
    }
}
