/*
 * Base of the menu popups. Type names each popup that GSPopupsManager can look up; Show and Hide
 * switch the popup's object on and off, so its OnEnable/OnDisable do the setup.
 */
using UnityEngine;

public class GSPopup : MonoBehaviour
{
	public enum Type
	{
		DailyRewards,
		LevelUp,
		LowEnergy,
		NoMoney,
		RateUs,
		SpecialOffers,
		Chests,
		YesNo,
		Equip,
		LevelCompleted,
		RunTasksSummary
	}

	public Type type;

	public virtual void Show()
	{
		gameObject.SetActive(true);
	}

	public virtual void Hide()
	{
		gameObject.SetActive(false);
	}
}
