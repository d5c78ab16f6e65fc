// Crosshair

public enum crosshairType
	{
		Normal,
		Rotated,
		OnlyCircled,
		NormalAndCircled,
		RotatedAndCircled
	}

// Compass
public enum CompassTypes
	{
		/// <summary>
		/// None is the first member, so it is the default CompassTypes value.
		/// </summary>
		None,
		Neddle,
		Bubble,
		Linear,
		Standard
	}
