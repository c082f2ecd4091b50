// Stand-in for Unity's Transform: position, rotation, facing and parent, all in world space.
using System.Collections.Generic;

namespace UnityEngine;

public class Transform : Component
{
    internal List<Transform> children = new List<Transform>();
    Vector3 facing = new Vector3(0, 0, 1);

    public Vector3 position;
    public Quaternion rotation;

    public Transform parent { get; private set; }

    /// <summary>
    /// Kept as a unit vector; a zero vector leaves it as it is.
    /// </summary>
    public Vector3 forward
    {
        get { return facing; }
        set
        {
            if (value.magnitude > 0)
                facing = value.normalized;
        }
    }

    public void SetParent(Transform newParent)
    {
        parent?.children.Remove(this);
        parent = newParent;
        parent?.children.Add(this);
    }
}
