/*
 * Holds one SaveData object reachable through the static Instance property;
 * DefaultExecutionOrder(-100) runs its Unity event methods before scripts at the default order of
 * zero.
 */
using UnityEngine;

[DefaultExecutionOrder(-100)]
public class SaveManager : MonoBehaviour
{
	private static SaveManager instance;

	private SaveData saveData;

	public static SaveManager Instance
	{
		get
		{
			return instance;
		}
		private set
		{
			instance = value;
		}
	}

	public SaveData SaveData
	{
		get
		{
			return saveData;
		}
		set
		{
			saveData = value;
		}
	}

	public SaveManager()
	{
	}
}
