// Stand-in for Unity's UnityEngine.Object: a destroyed object compares equal to null and is false.
namespace UnityEngine;

public class Object
{
    internal bool destroyed;

    public virtual string name { get; set; }

    public static implicit operator bool(Object obj)
    {
        return !ReferenceEquals(obj, null) && !obj.destroyed;
    }

    public static bool operator ==(Object a, Object b)
    {
        bool aliveA = a;
        bool aliveB = b;
        return aliveA || aliveB ? ReferenceEquals(a, b) : true;
    }

    public static bool operator !=(Object a, Object b)
    {
        return !(a == b);
    }

    public override bool Equals(object other)
    {
        return other is Object obj && this == obj;
    }

    public override int GetHashCode()
    {
        return base.GetHashCode();
    }

    public override string ToString()
    {
        return name;
    }

    /// <summary>
    /// Clones the object with its components (field copies) and children, and wakes the clone.
    /// </summary>
    public static GameObject Instantiate(GameObject original, Vector3 position, Quaternion rotation)
    {
        GameObject copy = original.Clone(null);
        copy.name = original.name + "(Clone)";
        copy.transform.position = position;
        copy.transform.rotation = rotation;
        Engine.Wake(copy);
        return copy;
    }

    /// <summary>
    /// The object and its children are gone at once: no more Update, and their coroutines stop.
    /// </summary>
    public static void Destroy(Object obj)
    {
        obj.destroyed = true;
        if (obj is GameObject gameObject)
        {
            Engine.objects.Remove(gameObject);
            gameObject.transform.SetParent(null);
            foreach (Component component in gameObject.components)
                component.destroyed = true;
            foreach (Transform child in gameObject.transform.children.ToArray())
                Destroy(child.gameObject);
        }
    }

    public static void DontDestroyOnLoad(GameObject target)
    {
        target.keptOnLoad = true;
    }
}
