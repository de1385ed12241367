/*
 * Base of the menu screens that open themselves: Show switches the menu to this screen's panel.
 */
using UnityEngine;

public class DWMenuPane : MonoBehaviour
{
	public virtual void Show()
	{
		GSMenuManager.instance.ShowPanel(GetComponent<GSMenuPanel>());
	}

	public virtual void HardwareBackAction()
	{
	}
}
