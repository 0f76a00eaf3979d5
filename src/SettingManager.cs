/*
 * MonoBehaviour holding settings controls assigned in the inspector: TextMeshPro dropdowns, a
 * debug toggle and menu object, buttons, sliders paired with text labels, a light and a menu page,
 * plus plain int and string arrays.
 */
using TMPro;
using UnityEngine;
using UnityEngine.UI;

public class SettingManager : MonoBehaviour
{
	/// <summary>
	/// SerializeField lets Unity serialize these private references, so they are set in the
	/// inspector rather than by code.
	/// </summary>
	[SerializeField]
	private TMP_Dropdown framerateDropdown;

	/// <summary>
	/// This array is not serialized, so it stays null unless code assigns it.
	/// </summary>
	private int[] framerateValues;

	[SerializeField]
	private TMP_Dropdown renderFrameDropdown;

	private int[] renderFrameValues;

	[SerializeField]
	private TMP_Dropdown msaaDropdown;

	private int[] msaaValues;

	[SerializeField]
	private TMP_Dropdown presetSettingDropdown;

	private string[] presetSettingValuesJa;

	private string[] presetSettingValuesEn;

	[SerializeField]
	private TMP_Dropdown languageDropdown;

	private string[] languages;

	[SerializeField]
	private Toggle debugToggle;

	[SerializeField]
	private GameObject debugMenuParent;

	[SerializeField]
	private Button deleteCacheButton;

	[SerializeField]
	private Button selectModelButton;

	[SerializeField]
	private Button showCharactorModelsButton;

	[SerializeField]
	private Light dirLight;

	[SerializeField]
	private Slider shadowStrengthSlider;

	[SerializeField]
	private TextMeshProUGUI shadowStrengthTextMesh;

	[SerializeField]
	private Slider dirLightEulerXSlider;

	[SerializeField]
	private TextMeshProUGUI dirLightEulerXTextMesh;

	[SerializeField]
	private Slider dirLightEulerYSlider;

	[SerializeField]
	private TextMeshProUGUI dirLightEulerYTextMesh;

	[SerializeField]
	private MenuPage settingPage;

	/// <summary>
	/// Update is empty, so nothing runs per frame.
	/// </summary>
	private void Update()
	{
	}
}
