using UnityEngine;

/// <summary>
/// Values shared across the scene.
/// </summary>
public static class WorldData
{
    /// <summary>
    /// Layer 8 holds the window blocks.
    /// </summary>
    public static LayerMask layerMaskWindow = 1 << 8;

    /// <summary>
    /// Layer 9 holds the desktop's edges.
    /// </summary>
    public static LayerMask layerMaskDesktop = 1 << 9;

    /// <summary>
    /// How many models are shown.
    /// </summary>
    public static int nowViewModelCount;

    /// <summary>
    /// Transparency a window's back returns to once the character leaves it.
    /// </summary>
    public static float preTransparency = 1f;
}
