// Stand-in for Easy Save (ES3): every key is kept in one JSON file, SaveFile.es3, in
// Application.persistentDataPath.
using System.IO;
using System.Text.Json;
using System.Text.Json.Nodes;
using UnityEngine;

public static class ES3
{
    static string FilePath
    {
        get { return Path.Combine(Application.persistentDataPath, "SaveFile.es3"); }
    }

    static JsonObject Read()
    {
        return File.Exists(FilePath) ? JsonNode.Parse(File.ReadAllText(FilePath)).AsObject() : new JsonObject();
    }

    public static void Save<T>(string key, T value)
    {
        JsonObject data = Read();
        data[key] = JsonSerializer.SerializeToNode(value, JsonUtility.options);
        Directory.CreateDirectory(Application.persistentDataPath);
        File.WriteAllText(FilePath, data.ToJsonString());
    }

    public static T Load<T>(string key, T defaultValue)
    {
        JsonObject data = Read();
        return data.ContainsKey(key) ? data[key].Deserialize<T>(JsonUtility.options) : defaultValue;
    }

    public static string LoadString(string key)
    {
        return Load<string>(key, null);
    }

    public static bool KeyExists(string key)
    {
        return Read().ContainsKey(key);
    }
}
