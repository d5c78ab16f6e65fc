/*
 * Saves a screen capture as a PNG named after filename, with scale as the size multiplier.
 */
using System;

[Serializable]
public class Screenshot : UnityEngine.MonoBehaviour
{
	public virtual void TakeScreenshot(string filename, int scale)
	{
		UnityEngine.ScreenCapture.CaptureScreenshot(filename + ".png", scale);
	}
	public virtual void Main() { }
}
