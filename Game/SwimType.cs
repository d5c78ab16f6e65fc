/// <summary>
/// Two swim modes; Linear, being first, is the default value.
/// </summary>
public enum SwimType
	{
		Linear,
		Strokes
	}
