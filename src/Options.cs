/*
 * Re-applies the settings: the quality level (raising its event) and the shaders it picks, once
 * Global.Init has started the shader changer.
 */
public static class Options
{
	public static void CallEvents()
	{
		QualityManager.SetLevel(QualityManager.currentLevel);
		if (CSShaderChanger.instance != null)
			CSShaderChanger.instance.SetShaders();
	}
}
