using UnityEngine;

namespace Windows
{
    /// <summary>
    /// A screen point in whole pixels, as the desktop reports it.
    /// </summary>
    public struct POINT
    {
        public int x;
        public int y;

        public static implicit operator POINT(Vector2 v)
        {
            return new POINT { x = (int)v.x, y = (int)v.y };
        }
    }
}
