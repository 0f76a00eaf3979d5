/*
 * Logs sample lookups at start: a known key in English, a key absent from the tables, and the same
 * known key in Japanese.
 */
using System;
using UnityEngine;

public class LocalizationTest : MonoBehaviour
{
    // Start is called before the first frame update
    void Start()
    {
        Debug.Log("■■■ Localization Test ■■■");

        string key = "Title";
        CalrinexLocalization.SetLanguage(Language.EN);

        // Localizeのサンプル
        Debug.Log($"'{key}' of English is '{CalrinexLocalization.GetString(key)}'. (Successfully translated)");

        try
        {
            // GetString returns the key itself for a key missing from the tables, so this logs
            // Title2 as the translation.
            Debug.Log($"'{key}2' of  English is '{CalrinexLocalization.GetString(key + "2")}'. (You'll see an exception)");
        }
        catch (Exception)
        {
            Debug.Log($"<color=red>Exception was thrown.</color>");
        }

        // If the Japanese entry is empty, GetString falls back to entry 0 of the row.
        CalrinexLocalization.SetLanguage(Language.JA);
        // 適切な対応する言語が無いならデフォルト値
        Debug.Log($"'{key}' of  Japanese is '{CalrinexLocalization.GetString(key)}'. (Placeholder value)");


    }

    // Update is called once per frame
    void Update()
    {

    }
}
