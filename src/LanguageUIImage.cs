/*
 * Holds serializable data pairing one UI Image with sprites, each tagged with the language it
 * belongs to.
 */
using System;
using UnityEngine;
using UnityEngine.UI;

[Serializable]
public class LanguageUIImage
{
    public Image image;            //変更するimage
    public LanguageSprite[] languageSprites;    //変更するスプライトを登録する
}

[Serializable]
public class LanguageSprite
{
    public LanguageType languageType;  //表示、非表示にする言語
    public Sprite sprite;       //使用するスプライト
}
