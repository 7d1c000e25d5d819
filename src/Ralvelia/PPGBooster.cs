namespace Ralvelia
{
	// boosters; indexes booster_got/active, order of GetBoosterTexture1
	public enum PPGBooster
	{
		DAMAGE_PROTECTION = 0,
		FASTER_FLIGHT = 1,
		ATTACK_BOOST = 2,
		CHARGE_BOOST = 3,
		POWER_RECHARGE = 4
	}
}
