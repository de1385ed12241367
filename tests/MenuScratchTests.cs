using System;
using UnityEngine;
using Xunit;
public class MenuScratchTests : MenuFixture
{
	[Fact]
	public void Scratch()
	{
		StartMenu();
		var w = new System.IO.StringWriter();
		Host.Show(null, w);
		Console.Out.WriteLine(w.ToString());
		for (int i = 0; i < 11; i++) Console.Out.WriteLine((GSMenuManager.MenuPanelType)i + " " + Active((GSMenuManager.MenuPanelType)i));
	}
}
