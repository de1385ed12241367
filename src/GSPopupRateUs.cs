/// <summary>
/// Passes the player's rate, later or never choice to DWRaterManager and then closes all popups.
/// </summary>
public class GSPopupRateUs : GSPopup
{
	public GSPopupRateUs()
	{
	}

	public void OnClickRate()
	{
		DWRaterManager.OnRated();
		GSPopupsManager.instance.HideAllPopups();
	}

	public void OnClickLater()
	{
		DWRaterManager.OnLater();
		GSPopupsManager.instance.HideAllPopups();
	}

	public void OnClickNever()
	{
		DWRaterManager.OnNever();
		GSPopupsManager.instance.HideAllPopups();
	}
}
