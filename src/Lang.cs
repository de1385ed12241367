/*
 * The game's English texts. Arrays follow their enums: rewardNames by GSRewardType, weaponNames
 * by WeaponType, clothingNames by ClothingType; the special offer texts by offer index.
 */
public class Lang
{
	/// <summary>
	/// One shared instance, created when the class is first used; the menu and popups read all
	/// texts through Lang.instance.
	/// </summary>
	public static readonly Lang instance = new Lang();

	public string level_too_low = "LEVEL TOO LOW";
	public string cant_play_level_too_low = "Survival opens at level 5.";
	public string no_ammo_txt = "NO AMMO";
	public string cant_play_no_ammo = "You have no ammo of the equipped kind. Buy some in the shop.";
	public string infinite_ammo_amount = "INFINITE";

	/// <summary>
	/// GSAchievementTile and GSPopupChests index this array with (int)rewardType, so its eight
	/// entries must stay in GSRewardType's order; a missing entry throws.
	/// </summary>
	public string[] rewardNames = { "COINS", "CRYSTALS", "BULLETS", "PIERCING BULLETS", "WEAPON", "OUTFIT", "NO ADS", "NO OVERHEATING" };

	/// <summary>
	/// GSShopItem indexes this with the weapon id and GSPopupLevelUp with (int)WeaponType, so a
	/// weapon value past the last entry throws.
	/// </summary>
	public string[] weaponNames = {
		"RADIATOR BLASTER", "LASER", "DUAL LASER", "MULTI-RAY LASER", "SHIELD BLASTER", "BLASTER", "MOSQUITO",
		"ANVIL", "PRAWN", "BLADE RING", "PIPE RHINO", "TRI-LASER", "BULL", "HORIPLATE GLORY", "ROOT",
		"SHIELD EDGE", "POWER EDGE", "PIPE NET", "HEAVY SNAIL", "HORNET", "BISON"
	};

	public string[] clothingNames = { "DEFAULT", "MILITARY", "POLICE", "NINJA", "PIRATE", "COWBOY", "PUNK", "SPACE", "GOLD" };

	/// <summary>
	/// This array and the one below are both read by offer index, so they keep the same length of
	/// four.
	/// </summary>
	public string[] no_money_special_offer_subtitles = { "STARTER PACK", "STARTER PACK", "ARSENAL PACK", "GOLDEN ROBOT" };

	public string[] no_money_special_offer_descr = {
		"Coins, crystals and no more ads.",
		"Coins and a double share of crystals.",
		"A new weapon and piercing bullets.",
		"The gold outfit, no overheating and coins."
	};
}
