using System.IO;

public static class ResourcesUtility
{
    /// <summary>
    /// Name of the rest folder to load from; empty loads from the current folder.
    /// </summary>
    public static string KochiRestNameCushionData;

    /// <summary>
    /// The folder's own name, the last part of its path.
    /// </summary>
    public static string GetDir(string path)
    {
        return Path.GetFileName(path.TrimEnd('/', '\\'));
    }
}
