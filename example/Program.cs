// The start: does the Unity player's part. It registers the build scenes, loads scene 0, runs
// frames in real time (about 60 a second) and turns each typed line "Object Member [value]" into a
// click on a component of the named object, or on the object itself. End of input sends
// OnApplicationQuit and ends.
using System;
using System.Collections.Concurrent;
using System.Diagnostics;
using System.Globalization;
using System.Reflection;
using System.Threading;
using UnityEngine;
using UnityEngine.SceneManagement;

public static class Program
{
    /// <summary>
    /// Seconds between two clicks, as a player's clicks come; a piped list runs at this pace.
    /// </summary>
    const double ClickGap = 0.5;

    static readonly ConcurrentQueue<string> lines = new ConcurrentQueue<string>();
    static volatile bool inputEnded;

    public static void Main()
    {
        Scenes.Register();
        SceneManager.LoadSceneAsync(0);
        new Thread(ReadInput) { IsBackground = true }.Start();
        Stopwatch clock = Stopwatch.StartNew();
        double lastFrame = 0;
        double lastClick = 0;
        while (true)
        {
            double now = clock.Elapsed.TotalSeconds;
            if (now - lastClick >= ClickGap)
            {
                if (lines.TryDequeue(out string line))
                {
                    // A click is a touch for the frame that follows it.
                    Input.touchCount = 1;
                    Click(line);
                    lastClick = now;
                }
                else if (inputEnded && lines.IsEmpty)
                {
                    break;
                }
            }
            Engine.Frame((float)(now - lastFrame));
            Input.touchCount = 0;
            lastFrame = now;
            Thread.Sleep(16);
        }
        Engine.Quit();
    }

    static void ReadInput()
    {
        string line;
        while ((line = Console.ReadLine()) != null)
            lines.Enqueue(line);
        inputEnded = true;
    }

    /// <summary>
    /// Calls the member with the value turned into its first parameter's type (the others keep
    /// their defaults), or sets a property or field to the value; a returned or read value is
    /// printed.
    /// </summary>
    static void Click(string line)
    {
        string[] words = line.Split(' ', 3, StringSplitOptions.RemoveEmptyEntries);
        if (words.Length < 2)
            return;
        GameObject target = GameObject.Find(words[0]);
        if (target == null)
        {
            Console.WriteLine("No active object " + words[0]);
            return;
        }
        string value = words.Length > 2 ? words[2] : null;
        try
        {
            foreach (Component component in target.GetComponents<Component>())
                if (Use(component, words[1], value))
                    return;
            if (!Use(target, words[1], value))
                Console.WriteLine("No member " + words[1] + " on " + words[0]);
        }
        catch (Exception e)
        {
            UnityEngine.Debug.LogError(e.InnerException ?? e);
        }
    }

    static bool Use(object part, string member, string value)
    {
        foreach (MethodInfo method in part.GetType().GetMethods())
        {
            ParameterInfo[] parameters = method.GetParameters();
            if (method.Name != member || method.ContainsGenericParameters || (value != null && parameters.Length == 0))
                continue;
            object[] args = new object[parameters.Length];
            for (int i = 0; i < args.Length; i++)
                args[i] = i == 0 && value != null ? Parse(value, parameters[0].ParameterType) : parameters[i].DefaultValue;
            object result = method.Invoke(part, args);
            if (method.ReturnType != typeof(void))
                Console.WriteLine(member + ": " + result);
            return true;
        }
        PropertyInfo property = part.GetType().GetProperty(member);
        FieldInfo field = part.GetType().GetField(member);
        if (property == null && field == null)
            return false;
        if (value == null)
            Console.WriteLine(member + ": " + (property != null ? property.GetValue(part) : field.GetValue(part)));
        else if (property != null)
            property.SetValue(part, Parse(value, property.PropertyType));
        else
            field.SetValue(part, Parse(value, field.FieldType));
        return true;
    }

    static object Parse(string value, Type type)
    {
        return type.IsEnum ? Enum.Parse(type, value, true) : Convert.ChangeType(value, type, CultureInfo.InvariantCulture);
    }
}
