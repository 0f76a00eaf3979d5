using System;
using System.Text.RegularExpressions;
using UnityEngine;

public class CalrinexLocalizationTextMesh : MonoBehaviour
{
    TextMesh textMesh;
    [SerializeField] int[] fontSizes;
    // Start is called before the first frame update
    void Start()
    {
        textMesh = GetComponent<TextMesh>();

        // Spaces and line breaks are stripped before the brace check, so "{ Title }" resolves to
        // key "Title".
        var key = Regex.Replace(textMesh.text, "( )|"+@"(\r\n|\r|\n)", "");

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

    // Update is called once per frame
    void Update()
    {

    }
}
