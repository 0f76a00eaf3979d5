/// <summary>
/// Names of the animation clips the states play.
/// </summary>
public static class StateChanger
{
    public const string twink = "Twink";
    public const string hiding = "Hiding";
    public const string jusHi = "JusHi";
}
