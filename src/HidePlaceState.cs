/// <summary>
/// Whether the cursor is over the mascot or somewhere else.
/// </summary>
public enum HidePlaceState
{
    OnDifPlace,
    OnMascot,
}
