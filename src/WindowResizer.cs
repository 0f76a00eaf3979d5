/*
 * Declares user32 imports for finding, positioning and getting the active window, with a default
 * 1600 by 1000 size and position fields; Main and Update are empty.
 */
using System;
using System.Runtime.InteropServices;
using UnityEngine;

public class WindowResizer : MonoBehaviour
{
    /// <summary>
    /// ウィンドウハンドルを取得しているので変更してはいけない
    /// </summary>
    private IntPtr myHWnd;
    int windowWidth = 1600, windowHeight = 1000;
    int posX, posY;
    [DllImport("user32.dll")] private static extern IntPtr FindWindow(string lpClassName, string lpWindowName);
    /// <summary>
    /// With SWP_NOZORDER and SWP_NOACTIVATE, SetWindowPos moves and resizes a window while leaving
    /// its Z order and activation unchanged.
    /// </summary>
    [DllImport("user32.dll")] private static extern bool SetWindowPos(IntPtr hWnd, IntPtr hwndInsertAfter, int X, int Y, int cx, int cy, uint uFlags);
    // WinUser.h constants
    private const uint SWP_NOZORDER = 0x0004, SWP_NOACTIVATE = 0x0010;
    [DllImport("user32.dll")] public static extern IntPtr GetActiveWindow();
    private static void Main() { }
    private void Update() { }
}
