using UnityEngine;
using Xunit;

public class StartTests
{
	[Fact]
	public void NewGameThroughTheAgeGate()
	{
		TestGame.NewGame();

		Assert.Equal("Room100BarExterior", Application.loadedLevelName);
		Assert.NotNull(PlayerController.GetInstance().GetLarryObject());
	}
}
