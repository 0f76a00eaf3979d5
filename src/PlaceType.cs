/// <summary>
/// Where the character stands.
/// </summary>
public enum PlaceType
{
    Desktop,
    Taskbar,
    Window,
    Jumping,
}
