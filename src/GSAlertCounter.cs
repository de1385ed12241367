/*
 * Badge with a number of pending items; it hides itself while the count is 0.
 */
using UnityEngine;
using UnityEngine.UI;

public class GSAlertCounter : MonoBehaviour
{
	public Text textCount;

	public void SetCount(int count)
	{
		textCount.text = string.Empty + count;
		gameObject.SetActive(count > 0);
	}
}
