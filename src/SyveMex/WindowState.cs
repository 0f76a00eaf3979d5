/*
 * An enum of window states whose only member is Normal.
 */
namespace SyveMex
{
    public enum WindowState
    {
        Normal,
    }
}
