/*
 * Hides the level info button each time this object is enabled, once the player's level is 5 or
 * more.
 */
using UnityEngine;
using UnityEngine.UI;

public class CSLevelInfoHider : MonoBehaviour {

	public GameObject levelInfoButtonObject;

	private void OnEnable() {
		if(PlayerInfo.Level >= 5) {
			levelInfoButtonObject.SetActive(false);
		}
	}
}
