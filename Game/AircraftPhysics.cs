/// <summary>
/// Two mode enums; each one's first member is its zero default.
/// </summary>
public enum EffectType
	{
		Indie,
		Pro,
		Pro_Indie
	}

public enum FlyingType
	{
		FLOW,
		ROCKET,
		ROCKET2
	}
