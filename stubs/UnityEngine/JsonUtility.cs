// Stand-in for Unity's JsonUtility: public fields, enums as numbers.
using System.Text.Json;

namespace UnityEngine;

public static class JsonUtility
{
    /// <summary>
    /// Unlike Unity's JsonUtility, which skips properties, System.Text.Json here also writes and
    /// reads public properties.
    /// </summary>
    internal static readonly JsonSerializerOptions options = new JsonSerializerOptions { IncludeFields = true };

    public static string ToJson(object obj)
    {
        return JsonSerializer.Serialize(obj, obj.GetType(), options);
    }

    public static T FromJson<T>(string json)
    {
        return JsonSerializer.Deserialize<T>(json, options);
    }
}
