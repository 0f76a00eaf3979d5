using System;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Other classes set these three Action hooks. Because they are plain fields, one assignment
/// replaces the previous handler.
/// </summary>
public class MenuPage : MonoBehaviour
{
	public RectTransform rectTransform;
	public CanvasGroup canvasGroup;
	public Button backButton;
	public Button closeButton;

	public Action enterAction;
	public Action updateAction;
	public Action exitAction;
	public LanguageUIImage[] languageUIImages;

	private void Awake()
	{
	}

	/// <summary>
	/// Opens the page when it is closed, closes it when it is open.
	/// </summary>
	public void TriggerMenuPage()
	{
		gameObject.SetActive(!gameObject.activeSelf);
	}

	/// <summary>
	/// Opens the page on the left of its anchor.
	/// </summary>
	public void SetSelfLeft()
	{
		gameObject.SetActive(true);
		rectTransform.pivot = new Vector2(1, rectTransform.pivot.y);
	}

	/// <summary>
	/// Opens the page on the right of its anchor.
	/// </summary>
	public void SetSelfRight()
	{
		gameObject.SetActive(true);
		rectTransform.pivot = new Vector2(0, rectTransform.pivot.y);
	}
}
