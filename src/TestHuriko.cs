/*
 * Holds target, start and end transforms and a MagicaCloth reference; its Start method is empty.
 */
using MagicaCloth2;
using UnityEngine;

public class TestHuriko : MonoBehaviour
{
	private void Start()
	{
	}

	public TestHuriko()
	{
	}

	[SerializeField]
	private Transform target;

	[SerializeField]
	private Transform start;

	[SerializeField]
	private Transform end;

	private MagicaCloth mc;
}
