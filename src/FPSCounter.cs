/*
 * Counts frames in roughly one-second windows and keeps the latest, lowest and average count per
 * window; for example, 58 frames before timer reaches 1 gives Fps 58.
 */
using UnityEngine;

public class FPSCounter : MonoBehaviour
{
	public int Fps { get; private set; }
	public float AverageFPS => samples == 0 ? 0 : fpsSum / (float)samples;
	public int MinFPS { get; private set; }
	private int fpsSum;
	private int samples;
	private int fpsCount;
	private float timer;

	void Start()
	{
	}

	private void Update()
	{
		fpsCount++;
		timer += Time.deltaTime;
		if (timer >= 1)
		{
			Fps = fpsCount;
			MinFPS = samples == 0 ? Fps : Mathf.Min(MinFPS, Fps);
			fpsSum += Fps;
			samples++;
			fpsCount = 0;
			timer = 0;
		}
	}
}
