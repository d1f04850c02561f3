/*
 * Checks that one frame of the intro loads scPreMainMenu then scMainMenu, through scBlank when 512
 * MB of memory is reported rather than 2048, and destroys the controller.
 */
using UnityEngine;
using Xunit;

public class IntroTests : EngineTest
{
	[Theory]
	[InlineData(2048, "Loading level [scPreMainMenu].\nLoading level [scMainMenu].\n")]
	[InlineData(512, "Loading level [scPreMainMenu].\nLoading level [scBlank].\nLoading level [scMainMenu].\n")]
	public void TheIntroLoadsTheMenusThenGoes(int a_MemoryMegabytes, string a_Loads)
	{
		Host.SetSystemMemorySize(a_MemoryMegabytes);
		IntroVideoController l_Controller = IntroScene.Build();
		Host.RunFrame(0.1f);
		Assert.Equal(a_Loads, Log.Replace("\r", string.Empty));
		Assert.False(l_Controller);
	}
}
