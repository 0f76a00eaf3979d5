/// <summary>
/// Column of the localization tables; table i holds the texts of language i.
/// </summary>
public enum Language
{
    EN,
    JA,
}
