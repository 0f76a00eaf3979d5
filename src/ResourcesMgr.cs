using UnityEngine;

/// <summary>
/// Loads assets from the Resources folders.
/// </summary>
public class ResourcesMgr
{
    private static ResourcesMgr instance;

    public static ResourcesMgr GetInstance()
    {
        return instance ??= new ResourcesMgr();
    }

    public T Load<T>(string path) where T : Object
    {
        return Resources.Load<T>(path);
    }
}
