using System;

namespace SyveMex
{
    public static class RectUtil
    {
        /// <summary>
        /// Height of a window's title bar in pixels.
        /// </summary>
        public const int TitleBarHeight = 30;

        /// <summary>
        /// True when the front window overlaps the title bar of my window; result is then the union
        /// of the two rects.
        /// </summary>
        public static bool CanPutWindowLayerBlocksTitleBarAndUnionToWindowLayer(RECT front, RECT my, out RECT result)
        {
            result = default;
            bool blocks = front.left < my.right && front.right > my.left
                                               && front.top < my.top + TitleBarHeight && front.bottom > my.top;
            if (blocks == false)
            {
                return false;
            }

            result.hWnd = my.hWnd;
            result.left = Math.Min(front.left, my.left);
            result.top = Math.Min(front.top, my.top);
            result.right = Math.Max(front.right, my.right);
            result.bottom = Math.Max(front.bottom, my.bottom);
            result.width = result.right - result.left;
            result.height = result.bottom - result.top;
            return true;
        }
    }
}
