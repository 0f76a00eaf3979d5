/*
 * Declares user32 imports for getting the active window and reading or writing a window's style,
 * with the extended-style index and tool-window flag; Update is empty.
 */
using System.Runtime.InteropServices;
using UnityEngine;

public class HideTaskbarIcon : MonoBehaviour
{
    [DllImport("user32.dll")]
    private static extern System.IntPtr GetActiveWindow();
    [DllImport("user32.dll")]
    public static extern int SetWindowLong(System.IntPtr hWnd, int nIndex, int dwNewLong);

    private System.IntPtr pMainWindow;
    private const int GWL_EXSTYLE = -20;
    /// <summary>
    /// WS_EX_TOOLWINDOW is the Win32 extended style for tool windows, which the taskbar does not
    /// list; it is read and written through the GWL_EXSTYLE index.
    /// </summary>
    private const int WS_EX_TOOLWINDOW = 0x00000080; // this line is important
    [System.Runtime.InteropServices.DllImport("user32.dll")]
    public static extern int GetWindowLong(System.IntPtr hWnd, int nIndex);

    void Update() { }
}
