/*
 * Builds one on-screen debug text each LateUpdate by calling a string function registered per
 * MonoBehaviour and writing the joined results to a TextMeshPro label.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using TMPro;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// The early execution order sets Instance in Awake before other scripts call Add.
/// </summary>
[DefaultExecutionOrder(-10000)]
public class DebugText : MonoBehaviour
{
	private static DebugText instance;
	
	public static DebugText Instance
	{
		get => instance;
		private set => instance = value;
	}

	[SerializeField] private TextMeshProUGUI debugTextMesh = null;

	private StringBuilder sb;

	private Dictionary<MonoBehaviour, Func<string>> strDic = new Dictionary<MonoBehaviour, Func<string>>();

	private void Awake()
	{
		if (Instance == null)
		{
			Instance = this;
		}
		else
		{
			// Only the duplicate component is destroyed, not its GameObject.
			Destroy(this);
			return;
		}

		sb = new StringBuilder();
	}

	private void LateUpdate()
	{
		sb.Clear();

		foreach (var kvp in strDic)
		{
			// A destroyed owner's function is not called; the owner is dropped below.
			if (kvp.Key != null)
			{
				sb.Append(kvp.Value());
			}
		}

		// Outputs are joined with no separator, so each function must supply its own line breaks.
		debugTextMesh.text = sb.ToString();

		var removeList = new List<KeyValuePair<MonoBehaviour, Func<string>>>();
		foreach (var kvp in strDic)
		{
			if (kvp.Key == null)
			{
				removeList.Add(kvp);
			}
		}

		// Removal happens in a second pass because changing the dictionary while enumerating it
		// throws.
		foreach (var removeKey in removeList)
		{
			strDic.Remove(removeKey.Key);
		}
	}

	public static void Add(string str)
	{
		// The string is keyed by the DebugText instance itself, so each call replaces the previous
		// plain string.
		Add(() => str, Instance);
	}
	
	public static void Add(Func<string> func, MonoBehaviour mono)
	{
		if (Instance.strDic.TryGetValue(mono, out var f))
		{
			// 既にあれば
			// 上書き
			Instance.strDic[mono] = func;
		}
		else
		{
			// なければ
			Instance.strDic.Add(mono, func);
		}
	}
}
