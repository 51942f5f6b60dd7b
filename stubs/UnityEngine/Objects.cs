// A plain stand-in for the Unity engine: objects, their components and the messages sent to them.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine;

public class Object
{
    public string name;

    public static void Destroy(Object obj)
    {
        // Removes the object from the engine's list at once, where Unity waits until the current
        // update loop ends; a component given here stays put, while Unity would remove it.
        Engine.objects.Remove(obj as GameObject);
    }
}

public class GameObject : Object
{
    public string tag = "Untagged";
    public int layer;
    public bool activeSelf = true;
    public Transform transform;
    internal bool started;
    List<Component> components = new List<Component>();

    public GameObject(string name)
    {
        this.name = name;
        transform = AddComponent<Transform>();
        Engine.objects.Add(this);
    }

    public T AddComponent<T>() where T : Component, new()
    {
        T component = new T();
        component.gameObject = this;
        components.Add(component);
        return component;
    }

    public T GetComponent<T>()
    {
        return components.OfType<T>().FirstOrDefault();
    }

    public T[] GetComponents<T>()
    {
        return components.OfType<T>().ToArray();
    }

    public void SetActive(bool value)
    {
        activeSelf = value;
    }

    public bool CompareTag(string tag)
    {
        return this.tag == tag;
    }

    // calls the named method, private too, on each component that has it
    public void SendMessage(string methodName, object value = null)
    {
        foreach (Component component in GetComponents<Component>())
        {
            MethodInfo method = component.GetType().GetMethod(methodName, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
            // A component without the method is passed by, and if none has it nothing happens,
            // whereas Unity by default logs an error that the message had no receiver.
            if (method != null)
                method.Invoke(component, method.GetParameters().Length == 0 ? null : new[] { value });
        }
    }
}

public class Component : Object
{
    public GameObject gameObject;

    public Transform transform
    {
        get { return gameObject.transform; }
    }

    public string tag
    {
        get { return gameObject.tag; }
    }

    public T GetComponent<T>()
    {
        return gameObject.GetComponent<T>();
    }

    // itself first, then its children's
    public T GetComponentInChildren<T>()
    {
        T found = GetComponent<T>();
        foreach (GameObject child in Engine.objects.ToArray())
            if (found == null && child.transform.parent == transform)
                found = child.transform.GetComponentInChildren<T>();
        return found;
    }
}

public class Transform : Component
{
    public Transform parent;
    public Vector3 localPosition;
    public Vector3 localScale = new Vector3(1, 1, 1);

    // no rotation or scale between parent and child
    public Vector3 position
    {
        get { return parent == null ? localPosition : parent.position + localPosition; }
        set { localPosition = parent == null ? value : value - parent.position; }
    }
}

public class MonoBehaviour : Component
{
    // runs to the first yield now, the rest in the frames to come
    public void StartCoroutine(IEnumerator routine)
    {
        Engine.Step(this, routine);
    }
}

public class WaitForSeconds
{
    internal float seconds;

    public WaitForSeconds(float seconds)
    {
        this.seconds = seconds;
    }
}

public class Rigidbody2D : Component
{
    public Vector2 velocity;

    // mass 1, over one step of 0.02 s
    public void AddForce(Vector2 force)
    {
        velocity += force * 0.02f;
    }
}

public class Collider2D : Component
{
}

public class BoxCollider2D : Collider2D
{
    public Vector2 size = new Vector2(1, 1);
}

public class Collision2D
{
    public GameObject gameObject;
}

public class Animator : Component
{
    public Dictionary<string, object> parameters = new Dictionary<string, object>();

    public void SetFloat(string name, float value)
    {
        parameters[name] = value;
    }

    public void SetBool(string name, bool value)
    {
        parameters[name] = value;
    }
}

// a silent placeholder: only its name and length
public class AudioClip : Object
{
    public float length;

    public static AudioClip Create(string name, int lengthSamples, int channels, int frequency, bool stream)
    {
        return new AudioClip { name = name, length = (float)lengthSamples / frequency };
    }
}

// no device: what it plays is printed
public class AudioSource : Component
{
    public AudioClip clip;
    public bool loop;

    public void Play()
    {
        Console.WriteLine("play " + clip.name);
    }

    public void PlayOneShot(AudioClip clip)
    {
        Console.WriteLine("sound " + clip.name);
    }
}

public class RequireComponent : Attribute
{
    /// <summary>
    /// The required type is ignored: adding a component never adds the one it requires, unlike
    /// Unity.
    /// </summary>
    public RequireComponent(Type requiredComponent)
    {
    }
}

public class HideInInspector : Attribute
{
}
