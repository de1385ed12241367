/*
 * What a reward gives; the integer value indexes Lang.rewardNames and the icons of DWIconManager.
 */
public enum GSRewardType
{
	Coins,
	Crystals,
	BulletsRegular,
	BulletsPiercing,
	Weapon,
	Clothing,
	NoAds,
	NoOverheating
}
