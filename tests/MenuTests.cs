/*
 * Drives the main menu through the command host as a player would, by clicks, method calls, keys
 * and waits. It checks the scene objects, the printed output and the saved profile that result.
 * Restart followed by loading again stands for reopening the game, so a value that survives it
 * must have been saved.
 */
using Achievements;
using GooglePlayGames;
using UnityEngine;
using Xunit;

public class MenuTests : Play
{
	/// <summary>
	/// Runs after Play's constructor, which has already pointed saved data at a fresh file and
	/// reset the engine.
	/// </summary>
	public MenuTests()
	{
		Host("load MainMenu");
	}

	/// <summary>
	/// Throws if nothing is found at the path or the object has no UIPanel.
	/// </summary>
	private static float Alpha(string path)
	{
		return GameObject.Find(path).GetComponent<UIPanel>().alpha;
	}

	/// <summary>
	/// Searches the object and its active descendants depth first and gives the first tween of that
	/// group, or null if there is none.
	/// </summary>
	private static T Tween<T>(string path, int group) where T : UITweener
	{
		foreach (T tween in GameObject.Find(path).GetComponentsInChildren<T>())
			if (tween.tweenGroup == group)
				return tween;
		return null;
	}

	[Fact]
	public void MenuStartLoadsTheProfileActivatesPlayGamesAndDefinesAchievementsOnce()
	{
		// Sound and music are switched off before the restart, so the asserts below show the
		// manager reading them back from the saved profile.
		PlayerData.Instance.SetSound(false);
		PlayerData.Instance.SetMusic(false);
		Restart();

		string output = Host("load MainMenu", "wait 1.1");
		Assert.False(SoundManager.Instance.IsSoundActive);
		Assert.False(SoundManager.Instance.IsMusicActive);
		Assert.False(GameObject.Find("MenuMusic").GetComponent<AudioSource>().isPlaying);
		Assert.IsType<PlayGamesPlatform>(Social.Active);
		Assert.Contains("[Analytics] screen Main Menu", output);
		Assert.Contains("load (keywords: unity)", output);
		Assert.Contains("[Chartboost] show interstitial at Home Screen", output);
		Assert.Equal(1f, Tween<TweenScale>("ButtonPlay", 1).tweenFactor);

		// The flag set by hand is expected to survive a second menu start, so achievements are
		// defined only once per run.
		Achieve.Instance.getAchievement("ScoreKiller1").unlocked = true;
		Host("load MainMenu", "wait 0.5");
		Assert.True(Achieve.Instance.getAchievement("ScoreKiller1").unlocked);
		Assert.NotNull(Achieve.Instance.getAchievement("CleanKiller6"));
	}

	[Fact]
	public void SoundAndMusicButtonsFlipSaveAndRedraw()
	{
		AudioSource music = GameObject.Find("MenuMusic").GetComponent<AudioSource>();
		Assert.True(music.isPlaying);
		Host("click ButtonSound", "click ButtonMusic", "wait 0.1");
		Assert.False(PlayerData.Instance.IsSoundOn);
		Assert.False(PlayerData.Instance.IsMusicOn);
		Assert.Equal("button_sound_off", GameObject.Find("ButtonSound").GetComponent<UIButton>().normalSprite);
		Assert.Equal("button_music_off", GameObject.Find("ButtonMusic").GetComponent<UIButton>().normalSprite);
		Assert.False(music.isPlaying);
		Assert.Equal(0f, GameObject.Find("Camera3D").GetComponent<AudioSource>().volume);

		Host("call PanelMainMenu ToggleMusic", "call PanelMainMenu ToggleSound");
		Assert.True(music.isPlaying);
		// Both were switched back on before the restart, so true here comes from the saved
		// profile.
		Restart();
		Assert.True(PlayerData.Instance.IsSoundOn);
		Assert.True(PlayerData.Instance.IsMusicOn);
	}

	[Fact]
	public void StagePickerBuysAStageWithCoinsOrSaysThereAreTooFew()
	{
		// Downtown costs 15,000 coins, which the starting coins do not cover, so the select button
		// shows the message panel instead of buying.
		Host("call PanelLevels ShowMenu", "call PanelLevels ShowNextLevel", "click ButtonLevelSelect", "wait 1.1");
		Assert.Equal("Downtown", Show("PanelLevels/LevelItemUI/ItemNameLabel"));
		Assert.Equal("15,000", Show("LevelCostCoins"));
		Assert.Equal("Not enough coins!", Show("PanelMessages/LabelMessage"));
		Assert.Equal(1f, Alpha("PanelMessages"));
		Assert.Null(GameObject.Find("PanelLevels/ButtonArcade"));
		Host("click PanelMessages/PanelButton", "wait 1.1");
		Assert.Equal(0f, Alpha("PanelMessages"));

		// After three top-bar clicks the purchase goes through: the coin counter reads 0, the mode
		// buttons appear and the select button goes away.
		Host("wait 0.1", "click TopBarButton(Clone)", "click TopBarButton(Clone)", "click TopBarButton(Clone)", "click ButtonLevelSelect");
		Assert.Equal("0", Show("PlayerLevelCoins"));
		Assert.NotNull(GameObject.Find("PanelLevels/ButtonArcade"));
		Assert.Null(GameObject.Find("ButtonLevelSelect"));
		Host("call PanelLevels ShowNextLevel", "call PanelLevels ShowNextLevel");
		Assert.Equal("Rooftop", Show("PanelLevels/LevelItemUI/ItemNameLabel"));
		// Rooftop has no next button, so it is the last stage reached this way.
		Assert.Null(GameObject.Find("PanelLevels/ButtonNext"));

		// The time-attack button after a restart shows that the purchase was saved.
		Restart();
		Host("load MainMenu", "call PanelLevels ShowMenu", "call PanelLevels ShowNextLevel");
		Assert.NotNull(GameObject.Find("PanelLevels/ButtonTimeAttack"));
	}

	[Theory]
	[InlineData("ButtonArcade", GameMode.Arcade)]
	[InlineData("ButtonTimeAttack", GameMode.TimeAttack)]
	[InlineData("ButtonOneShotHero", GameMode.OneShotHero)]
	public void ModeButtonAndLoadLevelPlayThatModeInTheStage(string button, string mode)
	{
		// At 0.9 seconds the menu is still up, and 0.2 seconds later the stage scene with level_01
		// has replaced it.
		Host("call PanelLevels ShowMenu", "call PanelLevels/" + button + " SetGameMode", "call PanelLevels LoadLevel", "wait 0.9");
		Assert.NotNull(GameObject.Find("PanelMainMenu"));
		Host("wait 0.2");
		Assert.Equal("levels/level_01", GameObject.Find("LevelManager").GetComponent<LevelManager>().LevelDataPath);
		Assert.Equal(mode, Game.Instance.SelectedMode);
		Assert.Equal(1, Game.Instance.SelectedLevel);
		Assert.Equal(mode == GameMode.TimeAttack, GameObject.Find("IconTime") != null);
	}

	[Fact]
	public void ShopBuysAndEquipsItemsThatTheStageThenShows()
	{
		// Whitey cannot be bought from the starting coins, so the default board stays equipped.
		Host("call PanelInventory ShowInventory", "wait 1.1", "call PanelInventory ShowNextItem", "click PanelInventory/ButtonSelectItem");
		Assert.Equal("Whitey", Show("PanelInventory/ItemNameLabel"));
		Assert.Equal("Not enough coins!", Show("PanelMessages/LabelMessage"));
		Assert.Equal("board_default", PlayerData.Instance.EquipedBoard);

		// One top-bar click is enough to buy Whitey and leaves 4000 coins.
		Host("click TopBarButton(Clone)", "call PanelInventory SelectItem");
		Assert.Equal("4000", Show("PlayerInventoryCoins"));
		Assert.Equal("whitey", PlayerData.Instance.EquipedBoard);
		Assert.Equal("Selected", Show("ButtonSelectItem"));

		// SwitchView turns the shop to the balls. The picks here cost 500 coins in all and leave
		// ball_street equipped.
		Host("call PanelInventory SwitchView", "wait 1.1", "call PanelInventory ShowNextItem", "call PanelInventory SelectItem",
			"call PanelInventory ShowPreviousItem", "call PanelInventory SelectItem", "call PanelInventory ShowNextItem", "call PanelInventory SelectItem");
		Assert.Equal("3500", Show("PlayerInventoryCoins"));
		Assert.Equal("ball_street", PlayerData.Instance.EquipedBall);
		Host("call PanelInventory HideInventory", "wait 1.1");
		Assert.Equal("whitey", GameObject.Find("BoardFront").GetComponent<MeshRenderer>().material.name);
		// A tap during the camera move is refused.
		Assert.Contains("takes no touch now", Host("call PanelInventory ShowInventory", "click PanelInventory/ButtonSelectItem"));
		Assert.Equal("whitey", PlayerData.Instance.EquipedBoard);

		// Both choices must come from the saved profile, since scene_01 is loaded after a restart.
		Restart();
		Host("load scene_01", "wait 0.1");
		Assert.Equal("whitey", GameObject.Find("BoardFront").GetComponent<MeshRenderer>().material.name);
		Assert.Equal("ball_street", GameObject.Find("Ball").GetComponent<MeshRenderer>().material.name);
	}

	[Fact]
	public void SettingsChangeTheLanguageAndTheProfileKeepsIt()
	{
		Host("call PanelSettings ShowSettings", "wait 1.1");
		Assert.Null(GameObject.Find("ButtonGPGSignOut"));
		// Choosing Spanish renames the first stage to Suburbios and leaves the English button at
		// half alpha.
		Host("call PanelSettings/ButtonSpanish SetLanguage", "call PanelSettings UpdateLanguageButtons", "call PanelLevels ShowMenu");
		Assert.Equal("Suburbios", Show("PanelLevels/LevelItemUI/ItemNameLabel"));
		Assert.Equal(1f, GameObject.Find("ButtonSpanish").GetComponent<UIButton>().defaultColor.a);
		Assert.Equal(0.5f, GameObject.Find("ButtonEnglish").GetComponent<UIButton>().defaultColor.a);

		// After the restart the language is expected back from saved data.
		Host("call PanelSettings HideSettings", "click ButtonSound");
		Restart();
		Host("load MainMenu");
		Assert.Equal("Spanish", Localization.language);
		Assert.Equal("Desbloquear", Localization.Get("button_unlock"));
	}

	[Fact]
	public void PlayGamesSignInSwitchesToTheUsersOwnProfileAndSignOutBack()
	{
		Host("click TopBarButton(Clone)");
		// Play clears this variable for each case, so sign-in succeeds only where a test sets it,
		// as here.
		System.Environment.SetEnvironmentVariable("PLAY_GAMES_USER", "alice");
		string output = Host("click ButtonGoogleGames", "click TopBarButton(Clone)", "click TopBarButton(Clone)", "click ButtonLeaderboards");
		Assert.Contains("[PlayGames] signed in as alice", output);
		Assert.Contains("[PlayGames] leaderboards: none", output);
		Assert.Null(GameObject.Find("ButtonGoogleGames"));
		Assert.NotNull(GameObject.Find("ButtonAchievements"));
		// The signed-in user's own profile holds 10000 coins, and signing out brings back the 5000
		// of the profile in use before.
		Assert.Equal(10000, PlayerData.Instance.Coins);

		Host("call PanelSettings ShowSettings");
		Assert.NotNull(GameObject.Find("ButtonGPGSignOut"));
		Host("call PanelSettings LogoutUser");
		Assert.Null(GameObject.Find("ButtonGPGSignOut"));
		Assert.Equal(5000, PlayerData.Instance.Coins);
	}

	[Fact]
	public void FailedSignInShowsTheMessageWithItsOkButton()
	{
		// With no user set, sign-in fails: the message shows with its OK button, quit stays usable
		// and coins stay at 5000.
		Host("click TopBarButton(Clone)", "click ButtonGoogleGames", "wait 1.1");
		Assert.Equal("Could not sign in to Google Play Games.", Show("PanelMessages/LabelMessage"));
		Assert.NotNull(GameObject.Find("PanelMessages/PanelButton"));
		Assert.Null(GameObject.Find("ButtonAchievements"));
		Assert.True(GameObject.Find("ButtonQuit").GetComponent<UIButton>().isEnabled);
		Assert.Equal(5000, PlayerData.Instance.Coins);
	}

	[Fact]
	public void SharingSignsInFirstThenPosts()
	{
		// The first click on each network only logs in, so nothing is posted. The second click
		// posts, Facebook as a 1440x1920 image and the others as stories.
		string first = Host("call ButtonFacebook HandleClick", "call ButtonTwitter HandleClick");
		string second = Host("call ButtonFacebook HandleClick", "call ButtonTwitter HandleClick", "call ButtonGoogle HandleClick", "call ButtonGoogle HandleClick");
		Assert.Contains("[Soomla] logged in to FACEBOOK", first);
		Assert.DoesNotContain("image", first);
		Assert.Contains("[Soomla] FACEBOOK image", second);
		Assert.Contains("(1440x1920)", second);
		Assert.Contains("[Soomla] TWITTER story:", second);
		Assert.Contains("[Soomla] GOOGLE story:", second);
	}

	[Fact]
	public void PanelsShowAndHideAndEscapeGoesBackOnceShown()
	{
		// The first Escape comes before any panel is shown. Once help is fully shown, Escape sends
		// its slide back to factor 1.
		Host("key Escape", "call PanelHelp ShowHelp", "wait 0.2");
		Assert.Equal(0f, Tween<TweenPosition>("PanelHelp", 2).tweenFactor);
		Host("wait 1.4", "key Escape", "wait 1.1");
		Assert.Equal(1f, Tween<TweenPosition>("PanelHelp", 2).tweenFactor);

		Host("call PanelLevels ShowMenu", "wait 1.6", "key Escape", "wait 1.1");
		Assert.Equal(1f, Tween<TweenTransform>("PanelLevels", 2).tweenFactor);
		Host("call PanelSettings ShowSettings", "wait 1.1", "key Escape", "wait 1.1");
		Assert.Equal(1f, Tween<TweenPosition>("PanelSettings", 2).tweenFactor);
		Host("call PanelInventory ShowInventory", "wait 1.1", "key Escape", "wait 1.1");
		Assert.Equal(0f, GameObject.Find("Camera3D").transform.position.z);

		Host("call PanelExtras ShowExtras", "call PanelPhoneMessage ShowMessage", "wait 1.1");
		Assert.Equal(1f, GameObject.Find("PanelExtras").GetComponent<TweenPosition>().tweenFactor);
		Assert.Equal(1f, Alpha("PanelPhoneMessage"));
		// DialNumber is expected to print an OpenURL call with a tel: address.
		string output = Host("call PanelExtras HideExtras", "call PanelPhoneMessage HideMessage", "call PanelPhoneMessage DialNumber", "wait 1.1");
		Assert.Equal(0f, GameObject.Find("PanelExtras").GetComponent<TweenPosition>().tweenFactor);
		Assert.Equal(0f, Alpha("PanelPhoneMessage"));
		Assert.Contains("OpenURL tel:", output);
	}

	[Fact]
	public void TopBarButtonsChangeCoinsAndInventoryAndRefreshThePanels()
	{
		// Two clicks on #1 give 10000 coins in both panels, and #2 brings them to 0.
		Host("click TopBarButton(Clone)#1", "click TopBarButton(Clone)#1");
		Assert.Equal("10000", Show("PlayerInventoryCoins"));
		Assert.Equal("10000", Show("PlayerLevelCoins"));
		Host("click TopBarButton(Clone)#2");
		Assert.Equal("0", Show("PlayerLevelCoins"));
		Assert.Equal(0, PlayerData.Instance.Coins);

		Host("click TopBarButton(Clone)#1", "call PanelInventory ShowInventory", "wait 1.1", "call PanelInventory ShowNextItem", "call PanelInventory SelectItem");
		Assert.Equal("whitey", PlayerData.Instance.EquipedBoard);
		// After #3 the board is back to the default, only one board stays owned and Whitey must be
		// unlocked again.
		Host("click TopBarButton(Clone)#3", "call PanelInventory SelectItem");
		Assert.Equal("board_default", PlayerData.Instance.EquipedBoard);
		Assert.Single(PlayerData.Instance.BoardsPurchased);
		Assert.Equal("Unlock", Show("ButtonSelectItem"));
		Assert.Equal("0", Show("PlayerInventoryCoins"));
	}

	[Fact]
	public void QuitEndsTheProgramAndKeepsThePlayerPrefs()
	{
		// The 0 coins after the restart show that the state left by these clicks was saved before
		// quitting.
		Host("click TopBarButton(Clone)#1", "click TopBarButton(Clone)#3");
		Assert.Contains("[Application] Quit", Host("click ButtonQuit"));
		Assert.True(Engine.QuitRequested);

		Restart();
		Host("load MainMenu");
		Assert.Equal(0, PlayerData.Instance.Coins);
	}
}
