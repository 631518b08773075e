/*
 * Runs the end-of-game results panel. OnGameOver stores the score data and updates the saved high
 * score. A new record is also reported to a leaderboard picked by game mode and level. Score and
 * coins then count up on their labels through chained iTween value tweens, whose handlers are the
 * private methods named in each hash. The retry and menu buttons stay disabled until the coin
 * count finishes, or are enabled at once when nothing was scored. OnGameRestart hides the panel
 * and advances the restart counter that gates interstitials in OneShotHero mode.
 */
using UnityEngine;
using System;
using ChartboostSDK;

public class PanelGameOver : MonoBehaviour
{
	/// <summary>
	/// Restart count at which a OneShotHero game over shows an interstitial; OnGameRestart wraps
	/// the counter back to 1 after reaching it.
	/// </summary>
	private const int AD_DISPLAY_RESTART_COUNT = 3;
	private const int POINTS_SOUND_RESTART_COUNT = 10;

	private int _restartCount;
	/// <summary>
	/// Updates left before the next score-tick sound; starting at 10 means the first sound plays on
	/// the eleventh OnFillScore call.
	/// </summary>
	private int _pointsCounter = POINTS_SOUND_RESTART_COUNT;
	private bool _isGameOver;
	private bool _isNewHighScore;
	private UISprite _panelBackground;
	private PanelNewHighScore _panelNewHighScore;
	private UILabel _labelCoins;
	private UILabel _labelScore;

	private UIButton _btnRetry;
	private UIButton _btnMenu;

	private ParticleSystem _particlesCoin;

	private ScoreUpdateData _scoreData;

	void Start ()
	{	
		_panelBackground = GameObject.Find("HUDPanelsBackground").GetComponent<UISprite>();
		
		_labelCoins = GameObject.Find("CoinsEarned/LabelCoins").GetComponent<UILabel>();
		_labelScore = GameObject.Find ("Points/LabelPoints").GetComponent<UILabel>();

		_btnRetry = GameObject.Find("ButtonTryAgain").GetComponent<UIButton>();
		_btnMenu = GameObject.Find("ButtonMainMenu").GetComponent<UIButton>();

		_panelNewHighScore = GameObject.Find("PanelHighScore").GetComponent<PanelNewHighScore>();
		_particlesCoin = GameObject.Find("Coin").GetComponent<ParticleSystem>();
		_particlesCoin.Stop();

		// Preloads the game-over interstitial so it can be shown from OnGameOver.
		Chartboost.cacheInterstitial(CBLocation.GameOver);

		HideMenu();
	}

	void OnDestroy()
	{
	}
	
	// Update is called once per frame
	void Update ()
	{
	
	}

	public void OnGameRestart()
	{
		_panelBackground.alpha = 0f;

		HideMenu();

		_isGameOver = false;

		// The counter is 0 for the first game, then runs 1, 2, 3, 1, 2, 3 over restarts, so the
		// fourth game and every third game after it meet the ad condition in OnGameOver.
		if (_restartCount == AD_DISPLAY_RESTART_COUNT) {
			_restartCount = 1;
		} else {
			_restartCount++;
		}
	}

	public void OnGameOver(ScoreUpdateData sd)
	{		
		_scoreData = sd;

		_isGameOver = true;


		GameObject.Find("LabelRounds").GetComponent<UILabel>().text = _scoreData.Rounds.ToString("0");
		// Both labels start at zero because the tweens below count them up from 0.
		_labelScore.text = "0";
		_labelCoins.text = "0";

		// The result picks one of three flows: new record, positive score without a record, or
		// nothing scored.
		_isNewHighScore = PlayerData.Instance.UpdateHighScore(_scoreData.Score);
		
		if (_isNewHighScore) 
		{
			// Submit highscore to google play game leaderboards
			if (Social.localUser.authenticated) 
			{
				if(Game.Instance.SelectedMode == GameMode.Arcade)
				{
					if (Game.Instance.SelectedLevel.Equals(1))
					{
						// Levels 1 to 3 of each mode map to their own leaderboard; any other level
						// or mode reports nothing.
						Social.ReportScore(sd.Score, "LEADERBOARD_ID_1", onScoreReportResponse);
					}
					else if (Game.Instance.SelectedLevel.Equals(2))
					{
						Social.ReportScore(sd.Score, "LEADERBOARD_ID_2", onScoreReportResponse);
					}
					else if (Game.Instance.SelectedLevel.Equals(3))
					{
						Social.ReportScore(sd.Score, "LEADERBOARD_ID_3", onScoreReportResponse);
					}
				}
				else if(Game.Instance.SelectedMode == GameMode.TimeAttack)
				{
					if (Game.Instance.SelectedLevel.Equals(1))
					{
						Social.ReportScore(sd.Score, "LEADERBOARD_ID_4", onScoreReportResponse);
					}
					else if (Game.Instance.SelectedLevel.Equals(2))
					{
						Social.ReportScore(sd.Score, "LEADERBOARD_ID_5", onScoreReportResponse);
					}
					else if (Game.Instance.SelectedLevel.Equals(3))
					{
						Social.ReportScore(sd.Score, "LEADERBOARD_ID_6", onScoreReportResponse);
					}
				}
				else if(Game.Instance.SelectedMode == GameMode.OneShotHero)
				{
					if (Game.Instance.SelectedLevel.Equals(1))
					{
						Social.ReportScore(sd.Score, "LEADERBOARD_ID_7", onScoreReportResponse);
					}
					else if (Game.Instance.SelectedLevel.Equals(2))
					{
						Social.ReportScore(sd.Score, "LEADERBOARD_ID_8", onScoreReportResponse);
					}
					else if (Game.Instance.SelectedLevel.Equals(3))
					{
						Social.ReportScore(sd.Score, "LEADERBOARD_ID_9", onScoreReportResponse);
					}
				}
			}

			_panelNewHighScore.ShowNewHighScore(_scoreData.Score);

			// Coin particles stay stopped with no emission until OnCoinsCountStart plays them.
			_particlesCoin.Stop();
			_particlesCoin.emissionRate = 0f;

			// Buttons stay disabled until OnCoinsCountComplete re-enables them.
			_btnRetry.isEnabled = false;
			_btnMenu.isEnabled = false;

			float duration = 2f;
			iTween.ValueTo(gameObject, iTween.Hash(
				"onupdate", "OnFillScore",
				"from", 0,
				"to", _scoreData.Score,
				"easeType", "linear",
				"time", duration
				));

			// The 10-second delay starts the coin count 8 seconds after the 2-second score count
			// has finished.
			float delay = 10f;
			duration = 3f;
			iTween.ValueTo(gameObject, iTween.Hash(
				"onstart", "OnCoinsCountStart",
				"oncomplete", "OnCoinsCountComplete",
				"onupdate", "OnFillCoins",
				"from", 0,
				"to", _scoreData.Coins,
				"delay", delay,
				"easeType", "linear",
				"time", duration
				));
		} else if (sd.Score > 0) {

			// Without a new record the coin tween is started by OnScoreCountComplete instead, so
			// coins count only after the 3-second score count ends.
			_btnRetry.isEnabled = false;
			_btnMenu.isEnabled = false;

			float duration = 3f;

			iTween.ValueTo(gameObject, iTween.Hash(
				"oncomplete", "OnScoreCountComplete",
				"onupdate", "OnFillScore",
				"from", 0,
				"to", _scoreData.Score,
				"easeType", "linear",
				"time", duration
				));

		} else {
			// A zero or negative score has nothing to count, so the buttons are enabled
			// immediately.
			_btnRetry.isEnabled = true;
			_btnMenu.isEnabled = true;
		}

		// Modes other than OneShotHero show an interstitial on every game over; OneShotHero only
		// does so when the restart counter equals AD_DISPLAY_RESTART_COUNT.
		if (((Game.Instance.SelectedMode == GameMode.OneShotHero && _restartCount == AD_DISPLAY_RESTART_COUNT) ||
			Game.Instance.SelectedMode != GameMode.OneShotHero)) 
		{
			Chartboost.showInterstitial(CBLocation.GameOver);
		}

		ShowMenu();
	}

	private void OnFillScore(float val)
	{
		_labelScore.text = val.ToString("0");

		// The sound plays on a random stride: after a play the counter resets to Random.Range(5,
		// 10), an int from 5 to 9, so the next play comes 6 to 10 calls later.
		if (_pointsCounter <= 0) {
			_pointsCounter = UnityEngine.Random.Range(5, POINTS_SOUND_RESTART_COUNT);
			_labelScore.GetComponent<AudioSource>().Play();
		} else {
			_pointsCounter--;
		}
	}

	private void OnScoreCountComplete()
	{
		_btnRetry.isEnabled = false;
		_btnMenu.isEnabled = false;

		float delay = 0f;
		float duration = 3f;
		
		iTween.ValueTo(gameObject, iTween.Hash(
			"onstart", "OnCoinsCountStart",
			"oncomplete", "OnCoinsCountComplete",
			"onupdate", "OnFillCoins",
			"from", 0,
			"to", _scoreData.Coins,
			"delay", delay,
			"easeType", "linear",
			"time", duration
			));
	}

	void OnCoinsCountStart()
	{
		_particlesCoin.Play();
		_particlesCoin.GetComponent<AudioSource>().Play();
	}

	private void OnFillCoins(float val)
	{
		// Emission follows the counted value, truncated and capped at 20: 7.6 gives 7, and 35
		// gives 20.
		var ecount = (int)(val > 20f ? 20f : val);
		
		_particlesCoin.emissionRate = ecount;

		_labelCoins.text = val.ToString("0");
	}

	private void OnCoinsCountComplete()
	{
		_particlesCoin.Stop();
		_btnRetry.isEnabled = true;
		_btnMenu.isEnabled = true;
	}
		
	private void ShowMenu()
	{
		// The ad callbacks below also call this, so the guard keeps them from sliding the panel in
		// outside a game over.
		if (_isGameOver) 
		{
			_panelBackground.alpha = 1f;
			GetComponent<TweenTransform>().Play(true);
		}
	}

	private void HideMenu()
	{
		_panelNewHighScore.HidePanel();
		GetComponent<TweenTransform>().Play(false);
	}

	#region Chartboost Callbacks
	// Ad has been dismissed
	private void ChartboostInterstitialDissmised(CBLocation obj) {
		ShowMenu();
	}

	// Interstitial failed to load
	private void ChartboostInterstitialLoadFailed(CBLocation arg1, CBImpressionError arg2) {
		
		ShowMenu();
	}
	
	// Interstitial is displayed on screen
	private void ChartboostInterstitialDisplayed(CBLocation obj) {
		ShowMenu();
	}

	private void DidFailToShowAd(string adBuddizError)
	{
		ShowMenu();
	}

	private void DidCacheAd()
	{
		ShowMenu();
	}

	private void DidShowAd()
	{
		ShowMenu();
	}
	
	private void DidClick()
	{
		ShowMenu();
	}
	
	private void DidHideAd()
	{
		ShowMenu();
	}
	#endregion


	private void onScoreReportResponse (bool obj)
	{
	}
}
