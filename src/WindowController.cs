/*
 * Holds Inspector references for the window controller, the milaBexCanvasObject canvas, a toggle,
 * camera, camera controller, VRM root, animator controller and chat canvas, plus scroll speed and
 * a transparency flag. Start, Update, OnToggleSetting and SetTransparent have empty bodies.
 */
using Kirurobo;
using UnityChan;
using UnityEngine;
using UnityEngine.UI;
using UniVRM10;

public class WindowController : MonoBehaviour
{
    [SerializeField]
    private UniWindowController uniWindowController;
    [SerializeField]
    private GameObject milaBexCanvasObject;
    [SerializeField]
    private Toggle toggle;
    [SerializeField]
    private Camera mainCamera;
    [SerializeField]
    private float scrollSpeed;
    private bool isTransparent = false;
    [SerializeField]
    private UnityChan.CameraController cameraController;
    [SerializeField]
    private GameObject vrmRoot = null;
    /// <summary>
    /// Other classes can read vrmAnimator and IsHiding, but only this class can assign them.
    /// </summary>
    public Animator vrmAnimator { get; private set; }
    [SerializeField]
    private RuntimeAnimatorController controller;
    [SerializeField]
    private GameObject chatCanvas = null;
    public bool IsHiding { get; private set; }

    private void Start() { }
    private void Update() { }
    public void OnToggleSetting(bool b) { }
    public void SetTransparent(bool b) { }
}
