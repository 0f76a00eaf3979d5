using UnityEngine;

/// <summary>
/// Tells the user something.
/// </summary>
public class MessageManager
{
    public void Notify_AddMessage(string message, string detail, float seconds)
    {
        Debug.Log(message + " " + detail);
    }
}
