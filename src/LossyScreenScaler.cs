/*
 * Each frame, sets the chosen local scale axes from the display resolution divided by 10000 and
 * leaves the other axes untouched; for example, 1920x1080 gives x 0.192, y 0.108 and z 0.3.
 */
using UnityEngine;

public class LossyScreenScaler : MonoBehaviour
{
    [SerializeField] private bool followX;
    [SerializeField] private bool followY;
    [SerializeField] private bool followZ;
    [SerializeField] private Vector3 windowScalePixel;

	private void Start()
	{
		
	}
	private void Update()
    {
        UpdateScale();
    }

    public void UpdateScale()
    {
        var scale = transform.localScale;
        if (followX)
        {
            // Screen.currentResolution is the monitor's mode, not the window size.
            scale.x = Screen.currentResolution.width / 10000f;
		}
        if (followY)
        {
            scale.y = Screen.currentResolution.height / 10000f;
		}
        if (followZ)
        {
            scale.z = (Screen.currentResolution.height + Screen.currentResolution.width) / 10000f;
		}
        transform.localScale = scale;
    }
}
