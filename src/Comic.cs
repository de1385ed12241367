/*
 * The opening comic panel. seen starts true when the saved comicSeen is 0; Finish (the panel's
 * last tap) marks it seen, saves comicSeen 0 and opens the main panel, which lets the menu go on
 * to the tutorial.
 */
using UnityEngine;

public class Comic : MonoBehaviour
{
	public static bool seen = PlayerPrefs.GetInt("comicSeen", 1) == 0;

	public void Finish()
	{
		seen = true;
		PlayerPrefs.SetInt("comicSeen", 0);
		PlayerPrefs.Save();
		GSMenuManager.instance.ShowPanel(GSMenuManager.MenuPanelType.Main);
	}
}
