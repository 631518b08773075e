/*
 * Drives whole matches through the scenes with Host command strings (load, call, drag, release,
 * hit, wait, click, key, show), then checks scene objects, HUD labels and the PlayerData
 * singleton. StartMatch picks the mode and level, marks the tutorial done, loads the level's scene
 * and starts the game. It also caches the LevelManager in _level and zeroes _round. Shot and Throw
 * build on that: a throw from the catapult, simulated hits on hoop checks, board or floor, then
 * waits, and Shot clicks on to the next round when LevelManager's round changes. Tests that use
 * Shot therefore call StartMatch first, since Shot reads _level.
 */
using System.Collections.Generic;
using System.Text.RegularExpressions;
using Ball;
using GooglePlayGames;
using GooglePlayGames.BasicApi.SavedGame;
using UnityEngine;
using Xunit;

public class StageTests : Play
{
	/// <summary>
	/// Set by StartMatch; Shot reads CurrentRound from it.
	/// </summary>
	private LevelManager _level;
	/// <summary>
	/// Last round number Shot has seen; when CurrentRound moves past it, a round has just been
	/// completed.
	/// </summary>
	private int _round;

	/// <summary>The power-up placed in the stage, if any.</summary>
	private static PowerUpView PowerUp()
	{
		// A placed power-up is a clone named "PowerUp" plus its type name, so each type's name is
		// tried and the first match is returned.
		foreach (PowerUpType type in System.Enum.GetValues(typeof(PowerUpType)))
		{
			GameObject go = GameObject.Find("PowerUp" + type + "(Clone)");
			if (go != null)
				return go.GetComponent<PowerUpView>();
		}
		return null;
	}

	private string StartMatch(string mode, int level = 1)
	{
		Game.Instance.SelectedMode = mode;
		Game.Instance.SelectedLevel = level;
		// With the tutorial marked done the scene opens on the start panel, which the Host call
		// then starts through OnStartGame and StartGame.
		PlayerData.Instance.TutorialCompleted = true;
		string output = Host("load scene_0" + level, "call PanelStartGame OnStartGame", "call LevelManager StartGame");
		_level = GameObject.Find("LevelManager").GetComponent<LevelManager>();
		_round = 0;
		return output;
	}

	private static void Throw(float dragY = -2f)
	{
		// Drags the catapult button down by dragY, with 0.04 s waits between the steps. A -3 drag
		// gives twice the forward speed of the default -2, as the shots test checks.
		Host("wait 0.04", "drag ButtonBallCatapult 0 " + dragY + " 0", "wait 0.04", "release ButtonBallCatapult");
	}

	/// <summary>A whole shot: "clean", "normal" or "miss", then the wait for the ball to come back; a completed round goes on to the next.</summary>
	private string Shot(string result, float dragY = -2f)
	{
		// The "miss" check has an else, so "normal" gets a board touch followed by both hoop
		// checks, and "clean" and any other value get only the hoop checks.
		Throw(dragY);
		List<string> commands = new List<string>();
		if (result == "normal")
			commands.Add("hit Ball BoardFront");
		if (result == "miss")
			commands.Add("hit Ball floor");
		else
			commands.AddRange(new[] { "hit Ball HoopCheckUp", "hit Ball HoopCheckDown" });
		// The points label text goes into the returned output, and the 1.1 s wait lets the score
		// label take in the points.
		commands.Add("show LabelPointsScored");
		commands.Add("wait 1.1");
		string output = Host(commands.ToArray());
		// Example: in a OneShotHero match the third clean hit completes round 1, so CurrentRound
		// moves from 0 and the next-round button is clicked after 0.5 s.
		if (_level.CurrentRound != _round)
		{
			_round = _level.CurrentRound;
			Host("wait 0.5", "click ButtonNextRound");
		}
		return output;
	}

	private static string Sprite(string path)
	{
		return GameObject.Find(path).GetComponent<UISprite>().spriteName;
	}

	[Theory]
	[InlineData(GameMode.Arcade)]
	[InlineData(GameMode.TimeAttack)]
	[InlineData(GameMode.OneShotHero)]
	public void MatchStartSetsTheHudForTheMode(string mode)
	{
		Game.Instance.SelectedMode = mode;
		Game.Instance.SelectedLevel = 2;
		PlayerData.Instance.TutorialCompleted = true;
		Host("load scene_02", "wait 0.5");
		// Each HUD element is present only in its own mode: the clock in TimeAttack, the hit count
		// in OneShotHero and the ball row in Arcade.
		Assert.Equal(mode == GameMode.TimeAttack, GameObject.Find("LabelTimeValue") != null);
		Assert.Equal(mode == GameMode.OneShotHero, GameObject.Find("LabelHitsValue") != null);
		Assert.Equal(mode == GameMode.Arcade, GameObject.Find("HUDBall1") != null);
		if (mode == GameMode.TimeAttack)
			Assert.Equal("01:00", Show("LabelTimeValue"));
		Assert.Equal("Tries", Show("LabelTriesText"));

		// A profile that has finished the tutorial gets the start panel.
		Assert.Null(GameObject.Find("PanelTutorial"));
		// The next basket spot is not the one just used: both easy spots stand in each group.
		float spot = GameObject.Find("BasketContainer").transform.position.z;
		string output = Host("call PanelStartGame OnStartGame", "call LevelManager StartGame", "wait 0.1");
		Assert.NotEqual(spot, GameObject.Find("BasketContainer").transform.position.z);
		Assert.Contains("[Analytics] screen Game Start " + mode, output);
		Assert.Equal(2f, Time.timeScale);
		Assert.NotNull(PowerUp());
	}

	[Fact]
	public void TutorialRunsForANewProfileAndTheFirstThrowCompletesIt()
	{
		Game.Instance.SelectedMode = GameMode.Arcade;
		Host("load scene_01");
		Assert.NotNull(GameObject.Find("PanelTutorial"));
		Assert.Null(GameObject.Find("PanelStartGame"));
		Throw();
		Assert.Null(GameObject.Find("PanelTutorial"));
		Assert.True(PlayerData.Instance.TutorialCompleted);

		// After Restart the flag still reads the false set here, not the true the throw stored.
		PlayerData.Instance.TutorialCompleted = false;
		Restart();
		Assert.False(PlayerData.Instance.TutorialCompleted);
	}

	[Fact]
	public void ShotsScoreCountUpAndTheStreakRaisesTheMultiplier()
	{
		StartMatch(GameMode.Arcade);
		Throw(-2f);
		// Forward speed of a default -2 throw, compared below with a -3 throw.
		float slow = GameObject.Find("Ball").GetComponent<Rigidbody>().velocity.z;
		Host("hit Ball HoopCheckUp", "hit Ball HoopCheckDown");
		Assert.Equal("+40", Show("LabelPointsScored"));
		Assert.True(GameObject.Find("PanelHUD").GetComponent<PanelHUD>().Swoosh.isPlaying);
		Host("wait 1.1");
		Assert.Equal("40", Show("LabelScore"));
		// A clean basket is worth 40 at multiplier 1 and uses one of the ten tries.
		Assert.Equal("1/10", Show("LabelTriesValue"));

		// A board touch before the hoop halves the points to +20; 40 + 20 makes 60, and two
		// baskets in a row raise the multiplier to 2.
		Assert.Contains("+20", Shot("normal", -3f));
		Assert.Equal("60", Show("LabelScore"));
		Assert.Equal("2", Show("LabelMultiplier"));

		// A ball that touches the board and never lands is a miss after 5 s.
		Throw(-3f);
		Assert.Equal(2 * slow, GameObject.Find("Ball").GetComponent<Rigidbody>().velocity.z, 3);
		Host("hit Ball BoardFront", "wait 2.6", "wait 1.1");
		// The miss drops the multiplier back to 1. Only a miss takes a ball, and the HUD row
		// empties from HUDBall10 downward, so after one miss HUDBall9 is still lit.
		Assert.Equal("1", Show("LabelMultiplier"));
		Assert.Equal("3/10", Show("LabelTriesValue"));
		Assert.Equal("hud_ball_inactive", Sprite("HUDBall10"));
		Assert.Equal("hud_ball_active", Sprite("HUDBall9"));

		// The path preview turns with the aim and shows the round's 16 points.
		Host("drag ButtonBallCatapult 0.5 -2 0", "wait 0.04");
		// The path preview's rotation follows the aim angle, and points beyond those shown sit at
		// z 0 until DecreasePointsBy shortens the path.
		Assert.Equal(GameObject.Find("ButtonBallCatapult").GetComponent<BallCatapultController>().GetAngleFromInput().y, GameObject.Find("BallPathRenderer").transform.localRotation.y);
		Assert.NotEqual(0f, GameObject.Find("PathPoint15").transform.localPosition.z);
		Assert.Equal(0f, GameObject.Find("PathPoint16").transform.localPosition.z);
		GameObject.Find("BallPathRenderer").GetComponent<BallPathRenderer>().DecreasePointsBy(4);
		Host("wait 0.04");
		Assert.NotEqual(0f, GameObject.Find("PathPoint13").transform.localPosition.z);
		Assert.Equal(0f, GameObject.Find("PathPoint14").transform.localPosition.z);

		// The board touched before the timed-out miss does not count against the next shot.
		Host("release ButtonBallCatapult", "hit Ball HoopCheckUp", "hit Ball HoopCheckDown");
		Assert.Equal("+40", Show("LabelPointsScored"));
	}

	[Fact]
	public void PointsFollowTheMultiplierSteps()
	{
		StartMatch(GameMode.OneShotHero);
		List<string> points = new List<string>();
		List<int> roundsAt = new List<int>();
		for (int hit = 1; hit <= 17; hit++)
		{
			// Keeps only the first "+digits" text from the shot's output, which is the points
			// label.
			points.Add(Regex.Match(Shot("clean"), @"\+\d+").Value);
			// When CurrentRound gets ahead of the rounds recorded so far, this hit completed a
			// round and its hit number is stored.
			if (_level.CurrentRound > roundsAt.Count)
				roundsAt.Add(hit);
		}
		// Points are 40 times the multiplier. The multiplier stays at 1 for 2 hits, at 2 for 3, at
		// 3 for 4 and at 4 for 5, then reaches 5. Rounds take 3, 4, 5 and 5 hits, so after 17 hits
		// the label shows round 5.
		Assert.Equal(new[] { "+40", "+40", "+80", "+80", "+80", "+120", "+120", "+120", "+120", "+160", "+160", "+160", "+160", "+160", "+200", "+200", "+200" }, points);
		Assert.Equal(new[] { 3, 7, 12, 17 }, roundsAt);
		Assert.Equal("5", Show("LabelRound"));
	}

	[Fact]
	public void MeetingTheConditionsCompletesTheRoundAndTheNextOneMovesTheBasket()
	{
		StartMatch(GameMode.Arcade);
		Shot("clean");
		Shot("clean");
		Throw();
		Host("hit Ball HoopCheckUp", "hit Ball HoopCheckDown", "wait 1.1");
		// 40 + 40 + 80: the third basket already counts at multiplier 2.
		Assert.Equal("160", Show("LabelRoundPoints"));
		Assert.Equal("1", Show("LabelCurrentRound"));
		Host("wait 1");
		Assert.Equal(1f, GameObject.Find("PanelRoundComplete").GetComponent<TweenTransform>().tweenFactor);
		// While the round-complete panel is shown, the catapult refuses input.
		Assert.Contains("takes no touch", Host("drag ButtonBallCatapult 0 -2 0", "release ButtonBallCatapult"));

		Transform hoop = GameObject.Find("BasketContainer/Basket").transform;
		Vector3 before = hoop.localPosition;
		Host("click ButtonNextRound", "wait 0.5");
		Assert.Equal("2", Show("LabelRound"));
		// Medium basket spots stand 4 and 5 deep.
		Assert.InRange(GameObject.Find("BasketContainer").transform.position.z, 4f, 5f);
		// The new basket spot moves the hoop sideways but keeps its height.
		Assert.NotEqual(before.x, hoop.localPosition.x);
		Assert.Equal(before.y, hoop.localPosition.y);
		// A board shot is worth 20 at multiplier 1, so +40 shows the streak's multiplier of 2
		// carrying into round 2.
		Assert.Equal("+40", Regex.Match(Shot("normal"), @"\+\d+").Value);
	}

	[Fact]
	public void ABasketMovingBothWaysTakesTheHoopAlong()
	{
		StartMatch(GameMode.Arcade, 3);
		for (int hit = 0; hit < 3; hit++)
			Shot("clean");
		Host("wait 0.5");
		// On level 3, once round 1 is complete, the hoop joint's target follows the basket's x and
		// the board's height.
		Vector3 target = GameObject.Find("HoopContainer").GetComponent<ConfigurableJoint>().targetPosition;
		Assert.Equal(GameObject.Find("BasketContainer/Basket").transform.localPosition.x, target.x);
		Assert.Equal(GameObject.Find("BasketContainer/Basket/Board").transform.localPosition.y, target.y);
	}

	[Theory]
	[InlineData(PowerUpType.DoublePoints, GameMode.Arcade)]
	[InlineData(PowerUpType.WiderHoop, GameMode.Arcade)]
	[InlineData(PowerUpType.AdditionalMultiplier, GameMode.Arcade)]
	[InlineData(PowerUpType.AdditionalBall, GameMode.Arcade)]
	[InlineData(PowerUpType.AdditionalTime, GameMode.TimeAttack)]
	public void EachPowerUpHasItsEffect(PowerUpType type, string mode)
	{
		StartMatch(mode);
		// The level restarts up to 100 times until the wanted type is placed. The middle test
		// compares two booleans, which skips AdditionalTime in Arcade and every other type outside
		// Arcade.
		for (int i = 0; i < 100 && (PowerUp() == null || PowerUp().Type == PowerUpType.AdditionalTime == (mode == GameMode.Arcade) || PowerUp().Type != type); i++)
			Host("call LevelManager OnGameRestart");
		PowerUpView powerUp = PowerUp();
		Assert.Equal(type, powerUp.Type);
		Vector3 player = GameObject.Find("PlayerView").transform.position;
		Vector3 basket = GameObject.Find("BasketContainer").transform.position;
		// The power-up sits halfway between player and basket along x, and 2 above the player.
		Assert.Equal((player.x + basket.x) / 2, powerUp.transform.position.x, 3);
		Assert.Equal(player.y + 2, powerUp.transform.position.y, 3);

		Throw();
		Host("wait 0.1");
		if (mode == GameMode.TimeAttack)
			Assert.Equal("0:59", Show("LabelTimeValue"));
		Host("hit Ball PowerUp" + type + "(Clone)", "wait 0.1");
		Assert.Null(PowerUp());
		// The expected key puts "_" before every capital but the first and lowercases the name:
		// DoublePoints gives "power_up_double_points".
		Assert.Equal(Localization.Get("power_up_" + Regex.Replace(type.ToString(), "(?<=.)([A-Z])", "_$1").ToLower()), Show("LabelPowerUps"));
		switch (type)
		{
			case PowerUpType.DoublePoints:
				Host("hit Ball HoopCheckUp", "hit Ball HoopCheckDown");
				// The double applies only to the next basket: +80 now, then +40 for the following
				// clean shot, which is still at multiplier 1.
				Assert.Equal("+80", Show("LabelPointsScored"));
				Host("wait 1.1");
				Assert.Contains("+40", Shot("clean"));
				break;
			case PowerUpType.WiderHoop:
				Host("hit Ball HoopCheckUp", "hit Ball HoopCheckDown", "wait 1.1");
				// The hoop is widened while the streak lasts and goes back to 75 after a miss.
				Assert.Equal(85f, GameObject.Find("HoopTorus").transform.localScale.x);
				Assert.Equal(86f, GameObject.Find("HoopNet").transform.localScale.z);
				Shot("miss");
				Assert.Equal(75f, GameObject.Find("HoopTorus").transform.localScale.x);
				break;
			case PowerUpType.AdditionalMultiplier:
				Host("wait 0.6");
				// The multiplier steps up to 2 with no basket yet, so the first basket scores +80.
				Assert.Equal("2", Show("LabelMultiplier"));
				Host("hit Ball HoopCheckUp", "hit Ball HoopCheckDown");
				Assert.Equal("+80", Show("LabelPointsScored"));
				break;
			case PowerUpType.AdditionalBall:
				Assert.Equal("hud_ball_active", Sprite("HUDBall10"));
				// A hit gives no ball past 10: the tenth miss after it ends the game.
				Host("hit Ball HoopCheckUp", "hit Ball HoopCheckDown", "wait 1.1");
				for (int i = 0; i < 9; i++)
					Shot("miss");
				Assert.Equal(0, PlayerData.Instance.Coins);
				Shot("miss");
				// Coins are paid only when the game ends: a fifth of the 40 points, 40 / 5 = 8.
				Assert.Equal(8, PlayerData.Instance.Coins);
				break;
			case PowerUpType.AdditionalTime:
				// The extra time adds 5 s: 0:59 becomes 1:04.
				Assert.Equal("1:04", Show("LabelTimeValue"));
				break;
		}
	}

	[Fact]
	public void PauseByButtonOrEscapeFreezesBallAndBasketUntilResumeOrContinue()
	{
		StartMatch(GameMode.Arcade, 3);
		Host("wait 0.1");
		Throw();
		Rigidbody ball = GameObject.Find("Ball").GetComponent<Rigidbody>();
		Vector3 flying = ball.velocity;
		Transform hoop = GameObject.Find("BasketContainer/Basket").transform;

		// The 1.1 s wait lets the pause panel finish; the basket x taken after it must then hold
		// still through the next 0.5 s.
		Host("click ButtonPause", "wait 1.1");
		Vector3 frozen = hoop.localPosition;
		Host("wait 0.5");
		Assert.Equal(frozen.x, hoop.localPosition.x);
		Assert.Equal(0f, ball.velocity.z);
		// While paused the ball has no forward speed and no gravity, and the HUD is hidden.
		Assert.False(ball.useGravity);
		Assert.Equal(1f, GameObject.Find("PanelPause").GetComponent<TweenTransform>().tweenFactor);
		Assert.Equal(0f, GameObject.Find("PanelHUD").GetComponent<UIPanel>().alpha);
		Assert.Contains("takes no touch", Host("release ButtonBallCatapult"));

		Host("click ButtonResume", "wait 0.2");
		// Resume gives the ball back the speed it had before the pause and lets the basket move
		// again.
		Assert.Equal(flying.z, ball.velocity.z);
		Assert.NotEqual(frozen.x, hoop.localPosition.x);

		// Escape pauses the same way the button does, and Continue resumes like Resume.
		Host("key Escape", "wait 0.1");
		Assert.Equal(0f, ball.velocity.z);
		Host("click ButtonContinue", "wait 0.1");
		Assert.Equal(flying.z, ball.velocity.z);
		Assert.Equal(1f, GameObject.Find("PanelHUD").GetComponent<UIPanel>().alpha);
		// Resume restored the time scale of its Start (1), so the 2 s reset runs at real time.
		Host("hit Ball floor", "wait 2.2");
		Assert.Contains("+40", Shot("clean"));
	}

	[Fact]
	public void ArcadeEndsWhenTheBallsRunOutAndPaysAFifthOfTheScore()
	{
		StartMatch(GameMode.Arcade);
		Shot("clean");
		for (int i = 0; i < 9; i++)
			Shot("miss");
		// Nine misses after a basket leave one ball, so the game-over panel is not fully shown
		// yet.
		Assert.NotEqual(1f, GameObject.Find("PanelGameOver").GetComponent<TweenTransform>().tweenFactor);
		string output = Shot("miss");
		Assert.Contains("[Chartboost] show interstitial at Game Over", output);
		// The tenth miss ends the match, paying 40 / 5 = 8 coins and setting the high score to 40.
		Assert.Equal(8, PlayerData.Instance.Coins);
		Assert.Equal(40, PlayerData.Instance.HighScore);
		Assert.Contains("takes no touch", Host("release ButtonBallCatapult"));
		// The end-of-game buttons stay disabled until the 8 s wait has passed.
		Assert.False(GameObject.Find("ButtonTryAgain").GetComponent<UIButton>().isEnabled);
		Host("wait 8");
		Assert.Equal("40", Show("Points/LabelPoints"));
		Assert.Equal("8", Show("CoinsEarned/LabelCoins"));
		Assert.Equal("40", Show("PanelHighScore"));
		Assert.True(GameObject.Find("ButtonTryAgain").GetComponent<UIButton>().isEnabled);
		Assert.True(GameObject.Find("ButtonMainMenu").GetComponent<UIButton>().isEnabled);
	}

	[Fact]
	public void OneShotHeroEndsOnAMissAndANewHighScoreGoesToItsStagesLeaderboard()
	{
		Host("load MainMenu");
		// Signing in through the main-menu button lets scores and achievements be sent to Play
		// Games.
		System.Environment.SetEnvironmentVariable("PLAY_GAMES_USER", "alice");
		Host("click ButtonGoogleGames");
		StartMatch(GameMode.OneShotHero, 3);
		Shot("clean");
		string output = Shot("miss");
		// In OneShotHero a single miss ends the match, and the new high score of 40 is sent on
		// that miss.
		Assert.Contains("[PlayGames] score 40 to LEADERBOARD_ID_9", output);
		Assert.Equal(8, PlayerData.Instance.Coins);

		Host("wait 8", "click ButtonTryAgain");
		// A 0-point run beats no high score, so nothing is sent, and 0 / 5 adds no coins to the 8.
		Assert.DoesNotContain("[PlayGames] score", Shot("miss"));
		Assert.True(GameObject.Find("ButtonTryAgain").GetComponent<UIButton>().isEnabled);
		Assert.Equal(8, PlayerData.Instance.Coins);
	}

	[Fact]
	public void TimeAttackEndsWhenTheTimeRunsOutWithNoBallInTheAir()
	{
		StartMatch(GameMode.TimeAttack);
		Shot("clean");
		// Each basket adds 3 s to the one-minute clock.
		Assert.Equal("1:03", Show("LabelTimeValue"));
		Host("wait 62.5");
		Throw();
		Host("wait 2");
		Assert.Equal("0:00", Show("LabelTimeValue"));
		// The clock is at zero, but the ball is still in the air, so the match has not ended and
		// no coins are paid yet.
		Assert.Equal(0, PlayerData.Instance.Coins);
		Host("hit Ball floor", "wait 0.1");
		// The ball landing ends the match and pays 40 / 5 = 8 coins.
		Assert.Equal(8, PlayerData.Instance.Coins);
		Assert.Equal(40, PlayerData.Instance.HighScore);
	}

	[Fact]
	public void RestartBeginsAgainAndMenuGoesBackToTheMainMenu()
	{
		StartMatch(GameMode.Arcade);
		for (int hit = 0; hit < 3; hit++)
			Shot("clean");
		Shot("miss");
		// Try Again clears the score and the round, puts the basket back at an easy spot and
		// refills the ball row.
		Host("click ButtonTryAgain", "wait 0.1");
		Assert.Equal("0", Show("LabelScore"));
		Assert.Equal("1", Show("LabelRound"));
		// Easy basket spots stand 2 and 3 deep.
		Assert.InRange(GameObject.Find("BasketContainer").transform.position.z, 2f, 3f);
		Assert.Equal("hud_ball_active", Sprite("HUDBall10"));
		Assert.Contains("+40", Shot("clean"));
		Assert.Equal("40", Show("LabelScore"));

		for (int i = 0; i < 10; i++)
			Shot("miss");
		Host("wait 8", "click ButtonMainMenu", "wait 1.1");
		Assert.NotNull(GameObject.Find("PanelMainMenu"));
		Host("call PanelLevels ShowMenu");
		// Only the second run's 40 points were paid as coins, 40 / 5 = 8; the first run's points
		// paid nothing.
		Assert.Equal("8", Show("PlayerLevelCoins"));
	}

	[Fact]
	public void ACompletedAchievementIsReportedOnceWhenSignedIn()
	{
		Host("load MainMenu");
		System.Environment.SetEnvironmentVariable("PLAY_GAMES_USER", "alice");
		Host("click ButtonGoogleGames");
		StartMatch(GameMode.OneShotHero);
		string output = string.Empty;
		for (int hit = 0; hit < 12; hit++)
			output += Shot("clean");
		// 40 + 40 + 80 × 3 + 120 × 4 + 160 × 3 = 1280 after twelve clean hits.
		Assert.Equal(1280, _level.Score);
		Assert.Single(Regex.Matches(output, "ACHIEVEMENT_ID_CUP_SCORE_1 progress"));
		// The score achievement is sent once, at hit 11, when the score reached 1280 - 160 = 1120.
		Assert.Contains("ACHIEVEMENT_ID_CUP_SCORE_1 progress 1120", output);
		Assert.DoesNotContain("ACHIEVEMENT_ID_CUP_SCORE_2", output);
		Assert.Single(Regex.Matches(output, "ACHIEVEMENT_ID_CUP_MULTIPLIER_1 progress"));

		// Six rounds take 3, 4, 5, 5, 5 and 5 hits; the round achievement is sent once on the way.
		for (int hit = 12; hit < 27; hit++)
			output += Shot("clean");
		// 3 + 4 + 5 + 5 + 5 + 5 = 27 hits complete six rounds.
		Assert.Equal(6, _level.CurrentRound);
		Assert.Single(Regex.Matches(output, "ACHIEVEMENT_ID_CUP_ROUND_1 progress"));
		Assert.DoesNotContain("ACHIEVEMENT_ID_CUP_ROUND_2", output);
	}

	[Fact]
	public void ProgressSurvivesARestartAndLoadsFromTheCloud()
	{
		StartMatch(GameMode.OneShotHero, 2);
		Shot("clean");
		Shot("miss");
		Restart();
		Game.Instance.SelectedMode = GameMode.OneShotHero;
		Game.Instance.SelectedLevel = 2;
		Host("load scene_02");
		// After the restart the high score and coins from the earlier match are still there when
		// the scene loads.
		Assert.Equal("40", Show("LabelHighScore"));
		Assert.Equal(8, PlayerData.Instance.Coins);

		System.Environment.SetEnvironmentVariable("PLAY_GAMES_USER", "alice");
		PlayGamesPlatform.Activate().localUser.Authenticate(ok => { });
		// Right after sign-in, the cloud holds no saved game yet.
		Assert.Contains("No data saved to the cloud yet...", Capture(() => PlayerData.Instance.LoadFromCloud()));

		// What another device saved into the game's saved game, as the client holds it.
		SavedGameClient cloud = PlayGamesPlatform.Instance.SavedGame;
		// Commits a profile string into the saved game that LoadFromCloud then reads: 777 coins
		// and two levels.
		cloud.ShowSelectSavedGameUI("", 1, false, false, (status, game) => cloud.CommitUpdate(game, new SavedGameMetadataUpdate.Builder().Build(),
			System.Text.Encoding.Default.GetBytes("levels:level_suburbs:level_rooftop|purchased_boards:board_default|purchased_balls:ball_standard|coins:777"), (s, g) => { }));
		Capture(() => PlayerData.Instance.LoadFromCloud());
		Assert.Equal(777, PlayerData.Instance.Coins);
		Assert.Equal(2, PlayerData.Instance.LevelsPurchased.Count);
	}
}
