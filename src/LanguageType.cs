/// <summary>
/// Language of a sprite set, in the same order as Language.
/// </summary>
public enum LanguageType
{
    English,
    Japanese,
}
