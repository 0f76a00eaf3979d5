/*
 * Reports the desktop size as the width and height of Screen.currentResolution, so it follows the
 * current display resolution, and imports user32's BringWindowToTop for raising a window by its
 * handle.
 */
using System;
using System.Runtime.InteropServices;
using UnityEngine;

namespace SyveMex
{
    /// <summary>
    /// The desktop as the system reports it.
    /// </summary>
    public static class Windows
    {
        public static int GetDesktopWindowWidth()
        {
            return Screen.currentResolution.width;
        }

        public static int GetDesktopWindowHeight()
        {
            return Screen.currentResolution.height;
        }

        [DllImport("user32.dll")]
        public static extern bool BringWindowToTop(IntPtr hWnd);
    }
}
