// Stand-in for Unity's Component: a part of a GameObject.
namespace UnityEngine;

public class Component : Object
{
    public GameObject gameObject { get; internal set; }

    public Transform transform
    {
        get { return gameObject.transform; }
    }

    public override string name
    {
        get { return gameObject.name; }
        set { gameObject.name = value; }
    }

    public T GetComponent<T>() where T : class
    {
        return gameObject.GetComponent<T>();
    }

    public T GetComponentInChildren<T>() where T : class
    {
        return gameObject.GetComponentInChildren<T>();
    }

    internal Component CloneFor(GameObject owner)
    {
        // A shallow copy: lists and arrays stay shared, unlike Unity's Instantiate.
        Component copy = (Component)MemberwiseClone();
        copy.gameObject = owner;
        if (copy is MonoBehaviour behaviour)
            behaviour.awoken = behaviour.started = false;
        return copy;
    }
}
