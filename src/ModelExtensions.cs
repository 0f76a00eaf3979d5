using System.IO;
using UnityEngine;
using VRM10;

public static class ModelExtensions
{
    /// <summary>
    /// Loads the .vrm file at path as the first child of root, in place of the model there. The
    /// model already loaded from the same file stays unless forceReload is set.
    /// </summary>
    public static void LoadModelFromPath(GameObject root, string path, bool forceReload)
    {
        string modelName = Path.GetFileNameWithoutExtension(path);
        if (forceReload == false && root.transform.childCount > 0 && root.transform.GetChild(0).name == modelName)
        {
            return;
        }

        foreach (Transform child in root.transform)
        {
            Object.Destroy(child.gameObject);
        }

        var model = Vrm10.LoadPath(path);
        model.transform.SetParent(root.transform, false);
    }
}
