/*
 * Pairs a language with its pages; TutorialManager selects entries by array position.
 */
using UnityEngine;

[System.Serializable]
public class TutorialSprites
{
    public LanguageType languageType;
    public Sprite[] sprites;
}
