using System;

namespace SyveMex
{
    /// <summary>
    /// A window's rect in screen pixels; Y grows downward. init marks a rect not yet filled in.
    /// </summary>
    public struct RECT
    {
        public IntPtr hWnd;
        public bool init;
        public int left;
        public int top;
        public int right;
        public int bottom;
        public int width;
        public int height;
    }
}
