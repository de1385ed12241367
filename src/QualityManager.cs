/*
 * The graphics quality level, saved in PlayerPrefs. SetLevel stores it, sets DWSettings.graphics
 * (High and Ultra use high-quality shaders) and raises QualityChangedEvent for QualitySetter.
 */
using System;
using UnityEngine;

public static class QualityManager
{
	public enum Level
	{
		Low,
		Med,
		High,
		Ultra
	}

	public static Level currentLevel = (Level)PlayerPrefs.GetInt("quality", (int)Level.High);

	public static event Action QualityChangedEvent;

	public static void SetLevel(Level level)
	{
		currentLevel = level;
		DWSettings.graphics = level >= Level.High ? DWSettings.Quality.High : DWSettings.Quality.Low;
		PlayerPrefs.SetInt("quality", (int)level);
		PlayerPrefs.Save();
		if (QualityChangedEvent != null)
			QualityChangedEvent();
	}
}
