/*
 * Holds the scene's popups and opens them by type or by object. Popups stack: showing one leaves
 * the others as they are, and every popup's close button hides them all. ShowInfoPopup shows a
 * message through the yes/no popup.
 */
using System;
using UnityEngine;

public class GSPopupsManager : MonoBehaviour
{
	public static GSPopupsManager instance;

	public GSPopup[] popups;

	void Awake()
	{
		instance = this;
	}

	public GameObject GetPopupByType(GSPopup.Type type)
	{
		for (int i = 0; i < popups.Length; i++)
		{
			if (popups[i].type == type)
				return popups[i].gameObject;
		}
		return null;
	}

	public void ShowPopup(GSPopup.Type type)
	{
		ShowPopup(GetPopupByType(type));
	}

	public void ShowPopup(GameObject popup)
	{
		popup.GetComponent<GSPopup>().Show();
	}

	/// <summary>
	/// Either answer closes the popups; onYes or onNo, when given, runs for the matching button.
	/// </summary>
	public void ShowInfoPopup(string title, string content, Action onYes, Action onNo)
	{
		GSPopupYesNo popup = GetPopupByType(GSPopup.Type.YesNo).GetComponent<GSPopupYesNo>();
		popup.Show(delegate(bool yes) {
			Action action = yes ? onYes : onNo;
			if (action != null)
				action();
		}, title, content, "OK", "CLOSE");
		ShowPopup(popup.gameObject);
	}

	public void HideAllPopups()
	{
		for (int i = 0; i < popups.Length; i++)
		{
			popups[i].Hide();
		}
	}

	public bool IsAnyPopupVisible()
	{
		for (int i = 0; i < popups.Length; i++)
		{
			if (popups[i].gameObject.activeSelf)
				return true;
		}
		return false;
	}
}
