/*
 * Component with serialized fields for an API key, a multi-line role string, separate AI and user
 * text prefabs with their parent transform, an input field and a scroll rect; Start does nothing.
 */
using TMPro;
using UnityEngine;
using UnityEngine.UI;

public class TestAPI : MonoBehaviour
{
	[SerializeField]
	private string apiKey;

	[SerializeField]
	[TextArea]
	private string roleString;

	[SerializeField]
	private Transform textParent;

	[SerializeField]
	private GameObject aiTextMeshPrefab;

	[SerializeField]
	private GameObject userTextMeshPrefab;

	private bool isCanSend;

	[SerializeField]
	private TMP_InputField inputField;

	[SerializeField]
	private ScrollRect scrollRect;

	private TMP_InputField currentAiTextMesh;

	private float aiTime;

	private void Start()
	{
	}
}
