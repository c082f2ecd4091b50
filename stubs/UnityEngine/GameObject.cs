// Stand-in for Unity's GameObject: a named object holding components, with a transform.
using System.Collections.Generic;

namespace UnityEngine;

public class GameObject : Object
{
    internal List<Component> components = new List<Component>();
    internal bool keptOnLoad;

    public GameObject(string name)
    {
        this.name = name;
        transform = new Transform { gameObject = this };
        components.Add(transform);
        Engine.Add(this);
    }

    public Transform transform { get; }

    public bool activeSelf { get; private set; } = true;

    internal bool activeInHierarchy
    {
        get { return activeSelf && (transform.parent == null || transform.parent.gameObject.activeInHierarchy); }
    }

    /// <summary>
    /// The first activation wakes the behaviours that have not yet woken.
    /// </summary>
    public void SetActive(bool value)
    {
        activeSelf = value;
        Engine.Wake(this);
    }

    public T AddComponent<T>() where T : Component, new()
    {
        T component = new T { gameObject = this };
        components.Add(component);
        Engine.Wake(this);
        return component;
    }

    public T GetComponent<T>() where T : class
    {
        T[] found = GetComponents<T>();
        return found.Length > 0 ? found[0] : null;
    }

    public T[] GetComponents<T>() where T : class
    {
        List<T> found = new List<T>();
        foreach (Component component in components)
            if (component is T match)
                found.Add(match);
        return found.ToArray();
    }

    /// <summary>
    /// This also searches inactive children and the object itself when inactive, unlike Unity,
    /// which by default returns only components on active objects.
    /// </summary>
    public T GetComponentInChildren<T>() where T : class
    {
        T found = GetComponent<T>();
        foreach (Transform child in transform.children)
            found ??= child.gameObject.GetComponentInChildren<T>();
        return found;
    }

    /// <summary>
    /// Active objects only.
    /// </summary>
    public static GameObject Find(string name)
    {
        return Engine.objects.Find(gameObject => gameObject.name == name && gameObject.activeInHierarchy);
    }

    internal GameObject Clone(Transform parent)
    {
        GameObject copy = new GameObject(name) { activeSelf = activeSelf };
        copy.transform.position = transform.position;
        copy.transform.rotation = transform.rotation;
        copy.transform.forward = transform.forward;
        copy.transform.SetParent(parent);
        foreach (Component component in components)
            if (component != transform)
                copy.components.Add(component.CloneFor(copy));
        foreach (Transform child in transform.children)
            child.gameObject.Clone(copy.transform);
        return copy;
    }
}
