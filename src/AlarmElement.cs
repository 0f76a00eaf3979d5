/*
 * Holds the image, toggle, button and label of one alarm row.
 */
using TMPro;
using UnityEngine;
using UnityEngine.UI;

public class AlarmElement : MonoBehaviour
{
    public Image buttonImage;
    public Toggle toggle;
    public Button button;
    public TextMeshProUGUI textMesh;

}
