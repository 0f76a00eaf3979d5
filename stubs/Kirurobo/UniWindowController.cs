// Stand-in for the desktop window controller (Kirurobo.UniWindowController): there is no window
// here, so it keeps the topmost, transparent and click-through flags, the window's position and
// size, and the pointer position that Input holds, and converts points between screen and window.
using System;
using UnityEngine;

namespace Kirurobo
{
    public class UniWindowController : MonoBehaviour
    {
        public UniWindowController()
        {
            current = this;
        }

        /// <summary>The controller made last.</summary>
        public static UniWindowController current { get; private set; }

        public bool isTopmost;
        public bool isTransparent;
        public bool isClickThrough;
        public Vector2 windowPosition;
        public Vector2 windowSize;

        public Color TransparentColor { get; set; }

        public bool IsNoClickThrough { get => !isClickThrough; set => isClickThrough = !value; }

        public Vector2 PointerPosition => Input.mousePosition;

        public Vector2 ScreenPositionToClientPoint(Vector2 position) => position - windowPosition;

        public Vector2 ClientPointToGlobal(Vector2 position) => position + windowPosition;

        /// <summary>The stand-in desktop has no taskbar.</summary>
        public float GetTaskbarWindowHeight(IntPtr hWnd) => 0;
    }
}
