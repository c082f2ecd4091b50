// Stand-in for Unity's MonoBehaviour: messages (Awake, Start, Update, OnApplicationQuit) are found
// by reflection, private or not; Engine decides when each is sent.
using System;
using System.Collections;
using System.Reflection;

namespace UnityEngine;

public class MonoBehaviour : Component
{
    internal bool awoken;
    internal bool started;

    /// <summary>
    /// Runs the routine up to its first yield now, and on in later frames.
    /// </summary>
    public Coroutine StartCoroutine(IEnumerator routine)
    {
        Coroutine coroutine = new Coroutine(this, routine);
        if (coroutine.Step())
            Engine.coroutines.Add(coroutine);
        return coroutine;
    }

    /// <summary>
    /// Calls the message if this behaviour's class or a base of it declares it. An exception is
    /// logged, as Unity logs it, and the game goes on.
    /// </summary>
    internal object Send(string message)
    {
        const BindingFlags flags = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly;
        for (Type type = GetType(); type != typeof(MonoBehaviour); type = type.BaseType)
        {
            MethodInfo method = type.GetMethod(message, flags, Type.EmptyTypes);
            if (method == null)
                continue;
            try
            {
                return method.Invoke(this, null);
            }
            catch (TargetInvocationException e)
            {
                Debug.LogError(e.InnerException);
                return null;
            }
        }
        return null;
    }
}
