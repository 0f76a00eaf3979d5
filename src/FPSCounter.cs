using UnityEngine;

public class FPSCounter : MonoBehaviour
{
	public int Fps { get; private set; }
	private int fpsCount;
	private float timer;

	void Start()
	{
	}

	private void Update()
	{
		fpsCount++;
		timer += Time.deltaTime;
		// Counts frames over at least one second; time past one second is dropped.
		if (timer >= 1)
		{
			Fps = fpsCount;
			fpsCount = 0;
			timer = 0;
		}
	}
}
