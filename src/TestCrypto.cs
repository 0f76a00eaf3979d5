/*
 * Component whose constructor, Start and Update are all empty, so it does nothing.
 */
using UnityEngine;

public class TestCrypto : MonoBehaviour
{
	private void Start()
	{
	}

	private void Update()
	{
	}

	public TestCrypto()
	{
	}
}
