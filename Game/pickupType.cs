/// <summary>
/// Four pickup kinds; an unset pickupType field defaults to Health, value zero.
/// </summary>
public enum pickupType
	{
		Health,
		Rocket,
		Ammo,
		Mana
	}
