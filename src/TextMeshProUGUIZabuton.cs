/*
 * Each frame, sizes a backing rect to the input field's preferred text width, clamped to at least
 * minX, and switches this object's pivot between bottom-left and top-left by content height.
 */
using TMPro;
using UnityEngine;
using UnityEngine.UI;

public class TextMeshProUGUIZabuton : MonoBehaviour
{
    [SerializeField]
    private TMP_InputField inputField;
    [SerializeField]
    private RectTransform zabutonTransform;
    [SerializeField]
    private float minX;
    private RectTransform contentRectTransform;

    private void Awake()
    {
        contentRectTransform = GetComponent<RectTransform>();
    }
    // Update is called once per frame
    void Update()
    {
        // The test compares with the unclamped preferred width, while SetWidth gets the clamped
        // one; for example, preferredWidth 40 and minX 80 passes 80.
        if (zabutonTransform.sizeDelta.x != inputField.preferredWidth)
        {
            zabutonTransform.SetWidth(Mathf.Max(inputField.preferredWidth, minX));
        }

        // Above this height the content is anchored at its bottom-left, and the scrollbar is set
        // to 0 just once, when the pivot changes, rather than every frame.
        if (contentRectTransform.sizeDelta.y > 205.5999f)
        {
            if (!(contentRectTransform.pivot.x == 0 && contentRectTransform.pivot.y == 0))
            {
                contentRectTransform.pivot = new Vector2(0, 0);
                inputField.verticalScrollbar.value = 0;
            }
        }
        else
        {
            if (!(contentRectTransform.pivot.x == 0 && contentRectTransform.pivot.y == 1))
            {
                contentRectTransform.pivot = new Vector2(0, 1);
            }
        }

    }
}
