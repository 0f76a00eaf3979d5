using System;

/// <summary>
/// The language the UI shows, for parts that switch sprites rather than texts.
/// </summary>
public class LocaleManager
{
    public static LocaleManager Instance { get; } = new LocaleManager();

    /// <summary>
    /// Called with the new language's index when the language is loaded.
    /// </summary>
    public static Action<int> OnLanguageIndex;

    public LanguageType CurrentLocaleType => (LanguageType)(int)CalrinexLocalization.language;
}
