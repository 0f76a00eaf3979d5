using UnityEngine;

/// <summary>
/// The back of a window block, which fades while the character stands in front of it.
/// </summary>
public class WindowBackObject : MonoBehaviour
{
    public SyveMex.Window window;
    public float targetHeight;
    public float targetTransparency;

    /// <summary>
    /// The window's back, added to it the first time.
    /// </summary>
    public static WindowBackObject Hook(SyveMex.Window window)
    {
        if (window.TryGetComponent<WindowBackObject>(out var back) == false)
        {
            back = window.gameObject.AddComponent<WindowBackObject>();
            back.window = window;
        }

        return back;
    }
}
