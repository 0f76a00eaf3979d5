/*
 * Component with empty Start and Update, holding a static array of humanoid bone identifiers.
 */
using UnityEngine;

public class RandomizerAdder : MonoBehaviour
{
	private void Start()
	{
	}

	private void Update()
	{
	}

	public RandomizerAdder()
	{
	}

	private static HumanBodyBones[] bones;
}
