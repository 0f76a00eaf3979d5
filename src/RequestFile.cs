/// <summary>
/// The mod the user asked for; empty loads the default one.
/// </summary>
public static class RequestFile
{
    public static string modName;
}
