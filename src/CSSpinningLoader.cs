/*
 * Turns the first Image found on this object or its children by 45 degrees about its z axis each
 * time SpinOneTime is called.
 */
using UnityEngine;
using UnityEngine.UI;

public class CSSpinningLoader : MonoBehaviour {

	Image spinner;
	RectTransform rotTransform;

	void Awake () {
		spinner = gameObject.GetComponentInChildren<Image>();
		rotTransform = spinner.gameObject.GetComponent<RectTransform>();
	}

	void OnDisable () {
		StopAllCoroutines();
	}

	public void SpinOneTime() {
		rotTransform.Rotate(0f, 0f, 45f);
	}
}
