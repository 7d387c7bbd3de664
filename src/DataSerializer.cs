/*
 * Saves objects as JSON under Application.persistentDataPath, naming the file from the object's
 * Target, and loads them back from a caller-given file name.
 */
using System.IO;
using UnityEngine;

public class DataSerializer
{
    public static void Serialize<T>(T serializableContent) where T : IFileName
    {
        string path = Application.persistentDataPath + $"/{serializableContent.Target}";
        File.WriteAllText(path, JsonUtility.ToJson(serializableContent));

    }

    public static T Deserialize<T>(string location) where T : IFileName
    {
        string path = Application.persistentDataPath + $"/{location}";

        // A missing file, or JSON that JsonUtility rejects with ArgumentException, yields
        // default(T), which is null for class types.
        if (File.Exists(path))
        {
            string json = File.ReadAllText(path);

            try
            {
                return JsonUtility.FromJson<T>(json);
            }
            catch (System.ArgumentException)
            {
                return default;
            }
        }

        return default;
    }
}
