/*
 * The player's settings: sound effects volume (0..1) and the graphics quality that picks the
 * shaders; QualityManager keeps the graphics in step with its level.
 */
public static class DWSettings
{
	public enum Quality
	{
		Low,
		High
	}

	public static float sfx_volume = 1f;
	public static Quality graphics = Quality.High;
}
