using UnityEngine;

public class WindowEdgeCollider : MonoBehaviour
{
    [SerializeField]
    private bool followX;
    [SerializeField]
    private bool followY;
    /// <summary>
    /// Window size in pixels, as X and Y.
    /// </summary>
    [SerializeField]
    private Vector2 windowScalePixel;

    private void Start() { }
    private void Update() { }
}
