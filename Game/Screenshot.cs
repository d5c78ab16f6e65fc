using System;
using Boo.Lang.Runtime;

[Serializable]
public class Screenshot : UnityEngine.MonoBehaviour
{
	public virtual void TakeScreenshot(string filename, int scale)
	{
		UnityEngine.ScreenCapture.CaptureScreenshot(RuntimeServices.op_Addition(filename, ".png"), scale);
	}
	public virtual void Main() { }
}
