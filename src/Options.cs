/*
 * Re-applies the settings: the quality level, raising its event, so QualitySetter applies it again,
 * shaders included.
 */
public static class Options
{
	public static void CallEvents()
	{
		QualityManager.SetLevel(QualityManager.currentLevel);
	}
}
