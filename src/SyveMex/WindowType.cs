/*
 * An enum of window types whose only member is Normal.
 */
namespace SyveMex
{
    public enum WindowType
    {
        Normal,
    }
}
