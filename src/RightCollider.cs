using UnityEngine;

/// <summary>
/// Marks the right edge of the desktop.
/// </summary>
public class RightCollider : MonoBehaviour
{
}
