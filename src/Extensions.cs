/*
 * Extension helpers that parse a string with int.Parse, send any value to Debug.Log, and change a
 * RectTransform's width while keeping its height.
 */
using UnityEngine;

public static class Extensions
{
    public static int ToInt(this string str)
    {
        return int.Parse(str);
    }

    /// <summary>
    /// Writes the value to the log.
    /// </summary>
    public static void DOLog<T>(this T value)
    {
        Debug.Log(value);
    }

    public static void SetWidth(this RectTransform rectTransform, float width)
    {
        rectTransform.sizeDelta = new Vector2(width, rectTransform.sizeDelta.y);
    }
}
