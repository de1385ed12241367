/*
 * Component of the Loader scene: after one frame, so the loading screen is drawn, it loads the
 * scene named in levelToLoad.
 */
using System.Collections;
using UnityEngine;
using UnityEngine.SceneManagement;

public class DWGameLoader : MonoBehaviour
{
	public static string levelToLoad = "Menu";

	void Start()
	{
		StartCoroutine(LoadLevel());
	}

	IEnumerator LoadLevel()
	{
		yield return null;
		SceneManager.LoadScene(levelToLoad);
	}
}
