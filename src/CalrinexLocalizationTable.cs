/*
 * Asset holding rows of localized text, each a key with per-language values. LoadLanguage reads
 * only entry i from table i.
 */
using UnityEngine;

[CreateAssetMenu(fileName = "Table", menuName = "ScriptableObjects/CreateLocalizationTable")]
public class CalrinexLocalizationTable : ScriptableObject
{
    public CalrinexLocalizationKeyValues[] words;
}

[System.Serializable]
public class CalrinexLocalizationKeyValues
{
    public string key;
    public string[] values;

    public CalrinexLocalizationKeyValues(string[] param)
    {
        values = param;
    }

    public CalrinexLocalizationKeyValues(string key, string[] values)
    {
        this.key = key;
        this.values = values;
    }

}
