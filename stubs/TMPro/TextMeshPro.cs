// Stand-in for the text package (TMPro): texts and input fields that keep their strings. Nothing
// is drawn; a text's preferred width is worked out from its longest line and font size.
using System;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;

namespace TMPro
{
    public class TMP_Text : MonoBehaviour
    {
        public string text { get; set; } = "";
        public float fontSize = 36;

        /// <summary>Half the font size for each character of the longest line.</summary>
        public float preferredWidth => PreferredWidth(text, fontSize);

        internal static float PreferredWidth(string text, float fontSize) => (text ?? "").Split('\n').Max(x => x.Length) * fontSize * 0.5f;
    }

    public class TextMeshPro : TMP_Text { }

    [RequireComponent(typeof(RectTransform))]
    public class TextMeshProUGUI : TMP_Text { }

    public class TMP_InputField : Selectable
    {
        public string text { get; set; } = "";
        public float fontSize = 36;
        public Scrollbar verticalScrollbar;

        public float preferredWidth => TMP_Text.PreferredWidth(text, fontSize);
    }

    public class TMP_Dropdown : Selectable { }
}
