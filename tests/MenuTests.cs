using Achievements;
using GooglePlayGames;
using UnityEngine;
using Xunit;

public class MenuTests : Play
{
	[Fact]
	public void MenuStartLoadsTheProfileActivatesPlayGamesAndDefinesAchievementsOnce()
	{
		PlayerData.Instance.SetSound(false);
		PlayerData.Instance.SetMusic(false);
		Restart();

		string output = Host("load MainMenu", "wait 0.5");
		Assert.False(SoundManager.Instance.IsSoundActive);
		Assert.False(SoundManager.Instance.IsMusicActive);
		Assert.False(GameObject.Find("MenuMusic").GetComponent<AudioSource>().isPlaying);
		Assert.IsType<PlayGamesPlatform>(Social.Active);
		Assert.Contains("[Analytics] screen Main Menu", output);
		Assert.Contains("load (keywords: unity)", output);
		Assert.Contains("[Chartboost] show interstitial at Home Screen", output);

		Achieve.Instance.getAchievement("ScoreKiller1").unlocked = true;
		Host("load MainMenu", "wait 0.5");
		Assert.True(Achieve.Instance.getAchievement("ScoreKiller1").unlocked);
		Assert.NotNull(Achieve.Instance.getAchievement("CleanKiller6"));
	}
}
