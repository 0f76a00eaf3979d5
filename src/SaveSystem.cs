using System.IO;
using Newtonsoft.Json;

/// <summary>
/// Writes the settings as JSON.
/// </summary>
public static class SaveSystem
{
    public static void Save(SaveData data, string path)
    {
        Directory.CreateDirectory(Path.GetDirectoryName(path));
        File.WriteAllText(path, JsonConvert.SerializeObject(data, Formatting.Indented));
    }
}
