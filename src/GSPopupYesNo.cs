/*
 * Generic confirmation popup: Show stores a callback and the texts, and either button calls the
 * callback with its answer, clears it and closes all popups.
 */
using System;
using UnityEngine.UI;

public class GSPopupYesNo : GSPopup
{
	public Text textTitle;
	public Text textContents;
	public Text textButtonYes;
	public Text textButtonNo;
	private Action<bool> action;

	public GSPopupYesNo()
	{
	}

	private void Start()
	{
	}

	public void OnClickYes()
	{
		if (this.action != null)
		{
			this.action(true);
		}
		// Cleared so the callback fires at most once per Show.
		this.action = null;
		GSPopupsManager.instance.HideAllPopups();
	}

	public void OnClickNo()
	{
		if (this.action != null)
		{
			this.action(false);
		}
		this.action = null;
		GSPopupsManager.instance.HideAllPopups();
	}

	public void Show(Action<bool> onClose, string title = "", string content = "", string yesText = "YES", string noText = "NO")
	{
		this.action = onClose;
		this.textTitle.text = title;
		this.textContents.text = content;
		this.textButtonYes.text = yesText;
		this.textButtonNo.text = noText;
	}
}
