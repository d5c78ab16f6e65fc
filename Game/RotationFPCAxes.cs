/// <summary>
/// Values are set explicitly, so casting 0, 1 or 2 gives these members.
/// </summary>
public enum RotationFPCAxes
	{
		MouseXAndY = 0,
		MouseX = 1,
		MouseY = 2
	}
