/*
 * A chapter's tile on the map: it shows its lock until the chapter opens, and a tap on an open
 * tile chooses the chapter and opens the main panel on its tasks.
 */
using UnityEngine;
using UnityEngine.UI;

public class GSMapChapterTile : MonoBehaviour
{
	public int chapterId;
	public Image imageLocked;

	public void Setup()
	{
		imageLocked.gameObject.SetActive(GetIsLocked());
	}

	public bool GetIsLocked()
	{
		return !DWChapters.GetChapterById(chapterId).isUnlocked();
	}

	public void OnClick()
	{
		if (GetIsLocked())
			return;
		GSMenuManager.instance.SelectStage(chapterId);
		GSMenuManager.instance.ShowPanel(GSMenuManager.MenuPanelType.Main);
	}
}
