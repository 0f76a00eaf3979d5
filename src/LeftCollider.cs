using UnityEngine;

/// <summary>
/// Marks the left edge of the desktop.
/// </summary>
public class LeftCollider : MonoBehaviour
{
}
