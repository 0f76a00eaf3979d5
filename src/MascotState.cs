/// <summary>
/// States of the mascot; also the keys of MainManager's state machine.
/// </summary>
public enum MascotState
{
    Appearance,
    Standing,
    Pinched,
    StandingClicked,
}
