/*
 * Replaces a TextMeshPro text written as a brace-wrapped key with its localized text when the
 * component starts.
 */
using System;
using System.Text.RegularExpressions;
using TMPro;
using UnityEngine;

public class CalrinexLocalizationTextMeshPro : MonoBehaviour
{
    TMP_Text textMesh;
    [SerializeField] float[] fontSizes;
    // Start is called before the first frame update
    void Start()
    {
        textMesh = GetComponent<TMP_Text>();

        // Spaces and line breaks are stripped first, so { Title } becomes the key Title. Every
        // brace is then removed, not just the outer pair.
        var key = Regex.Replace(textMesh.text, "( )|"+@"(\r\n|\r|\n)", "");

        //{ KEY }がTextMeshProテキストなら。
        if (key.StartsWith("{") && key.EndsWith("}"))
        {
            // Regexで検出するほどではない感じの処理
            key = key.Replace("{", "").Replace("}", "");

            // ロケールの読み込み
            var value = CalrinexLocalization.GetString(key);

            // `\n` を改行にしてもらう
            value = value.Replace("\\\\n", "\n").Replace("\\n", "\n");

            // TMPの値を上書きして完了なり
            textMesh.text = value;

        }
    }
}
