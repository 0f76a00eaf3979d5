/*
 * Loads localization tables into one key-to-texts dictionary and serves lookups through static
 * members. Awake builds the dictionary and publishes the instance, and GetString then reads the
 * entry for the current language.
 */
using System.Collections.Generic;
using UnityEngine;
using TMPro;

/// <summary>
/// The very low execution order runs this Awake before other scripts' Awake, so lookups made in
/// Start find the dictionary ready.
/// </summary>
[DefaultExecutionOrder(-32000)]
public class CalrinexLocalization : MonoBehaviour
{

    public static CalrinexLocalization instance { get; private set; }
    public static Language language { get; private set; }

    [SerializeField] private CalrinexLocalizationTable[] tableAssets;
    private Dictionary<string, string[]> dict;

    private void Awake()
    {
        LoadLanguage();
    }

    private void Update()
    {

    }

    /// <summary>
    /// Falls back in order: the current language's text, then entry 0, then the key itself. For
    /// ["Hello", ""] with language index 1, it returns Hello.
    /// </summary>
    public static string GetString(string key)
    {
        if (instance == null)
        {
            return key;
        }


        if (instance.dict.ContainsKey(key))
        {
            string[] texts = instance.dict[key];
            int l = (int)language;

            if (texts.Length > l)
            {
                if (texts[l].Length > 0)
                {
                    return texts[l];
                }
                else if (texts[0].Length > 0)
                {
                    return texts[0];
                }
            }
        }

        return key;
    }

    public static void SetLanguage(Language lang)
    {
        language = lang;
    }

    public void LoadLanguage()
    {
        instance = this;

        dict = new Dictionary<string, string[]>();

        // Table i fills only entry i of each row. The number of tables sets the array length, and
        // each row in table i needs at least i+1 values.
        for (int i = 0; i < tableAssets.Length; i++)
        {
            foreach (var words in tableAssets[i].words)
            {
                string[] values = null;
                if (dict.ContainsKey(words.key))
                {
                    values = dict[words.key];
                }
                if (values == null || values.Length < tableAssets.Length)
                {
                    values = new string[tableAssets.Length];
                    for (int j = 0; j < values.Length; j++)
                    {
                        values[j] = "";
                    }
                }
                values[i] = words.values[i];
                dict[words.key] = values;
            }
        }

        CalrinexLocalization.SetLanguage(language);
    }
}
