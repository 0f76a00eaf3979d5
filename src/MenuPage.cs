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
}
