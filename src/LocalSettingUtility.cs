using UnityEngine;

/// <summary>
/// Language settings of the local machine.
/// </summary>
public static class LocalSettingUtility
{
    /// <summary>
    /// System languages the texts are written in.
    /// </summary>
    public static SystemLanguage[] docLanguageOptions = { SystemLanguage.Japanese, SystemLanguage.English };

    /// <summary>
    /// Shows the texts in the given language.
    /// </summary>
    public static void LoadLanguageDocs(SystemLanguage language)
    {
        Language lang = language == SystemLanguage.English ? Language.EN : Language.JA;
        CalrinexLocalization.SetLanguage(lang);
        LocaleManager.OnLanguageIndex?.Invoke((int)lang);
    }
}
