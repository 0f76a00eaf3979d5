using System.Collections.Generic;
using UnityEngine;

namespace SyveMex
{
    /// <summary>
    /// The desktop windows the character can stand on.
    /// </summary>
    public class WindowList : MonoBehaviour
    {
        /// <summary>
        /// The desktop of the monitor in use, as a window.
        /// </summary>
        public class DesktopWindow : Window
        {
            /// <summary>
            /// Display scaling of the monitor; 1 at 100%.
            /// </summary>
            public float scaleFactor = 1;
        }

        public DesktopWindow desktopWindow;
        public Window taskbarWindow;
        public List<Window> windowList = new List<Window>();

        /// <summary>
        /// The first live window that is not the taskbar, or null.
        /// </summary>
        public Window JumpableWindow => windowList.Find(w => w != null && w.alive && w.isTaskbar == false);

        /// <summary>
        /// Takes the desktop of the monitor under the point; there is one monitor.
        /// </summary>
        public void SetDesktopWindow(int x, int y)
        {
            if (desktopWindow == null)
            {
                desktopWindow = new GameObject("DesktopWindow").AddComponent<DesktopWindow>();
            }

            desktopWindow.SetRect(new RECT { right = Windows.GetDesktopWindowWidth(), bottom = Windows.GetDesktopWindowHeight() });
            desktopWindow.rawWidth = desktopWindow.rect.right;
            desktopWindow.rawHeight = desktopWindow.rect.bottom;
        }
    }
}
