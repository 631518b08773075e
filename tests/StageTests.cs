using UnityEngine;
using Xunit;

public class StageTests : Play
{
	/// <summary>The power-up placed in the stage, if any.</summary>
	protected static PowerUpView PowerUp()
	{
		foreach (PowerUpType type in System.Enum.GetValues(typeof(PowerUpType)))
		{
			GameObject go = GameObject.Find("PowerUp" + type + "(Clone)");
			if (go != null)
				return go.GetComponent<PowerUpView>();
		}
		return null;
	}

	[Theory]
	[InlineData(GameMode.Arcade)]
	[InlineData(GameMode.TimeAttack)]
	[InlineData(GameMode.OneShotHero)]
	public void MatchStartSetsTheHudForTheMode(string mode)
	{
		Game.Instance.SelectedMode = mode;
		Game.Instance.SelectedLevel = 2;
		Host("load scene_02", "wait 0.5");
		Assert.Equal(mode == GameMode.TimeAttack, GameObject.Find("LabelTimeValue") != null);
		Assert.Equal(mode == GameMode.OneShotHero, GameObject.Find("LabelHitsValue") != null);
		Assert.Equal(mode == GameMode.Arcade, GameObject.Find("HUDBall1") != null);
		if (mode == GameMode.TimeAttack)
			Assert.Equal("01:00", Show("LabelTimeValue"));
		Assert.Equal("Tries", Show("LabelTriesText"));

		// The default profile has finished the tutorial, so the start panel shows.
		Assert.Null(GameObject.Find("PanelTutorial"));
		string output = Host("call PanelStartGame OnStartGame", "call LevelManager StartGame", "wait 0.1");
		Assert.Contains("[Analytics] screen Game Start " + mode, output);
		Assert.Equal(2f, Time.timeScale);
		Assert.NotNull(PowerUp());
	}
}
