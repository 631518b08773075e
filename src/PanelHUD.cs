/*
 * Drives the in-game HUD: score, high score, round, tries, multiplier, time and hits labels, ball
 * icons, pop-ups for points, clean shots and power-ups, and a banner ad. Start caches every widget
 * and shows only those the selected game mode uses. It also subscribes to the catapult's ThrowBall
 * event and the GAME_CONTINUED message, and keeps the panel invisible until a round starts. The
 * game-state handlers toggle _enableButtons and the panel alpha, and that flag also gates the
 * TimeAttack countdown in Update. When time runs out with no ball in flight, Update ends the game
 * through LevelManager. ScoreUpdated animates score and multiplier changes through iTween value
 * tweens handled in the Tweeners region.
 */
using UnityEngine;
using System;
using System.Collections.Generic;
using Ball;

using GoogleMobileAds;
using GoogleMobileAds.Api;

public class PanelHUD : MonoBehaviour 
{
	private BannerView _bannerView;

	private UILabel _labelTriesText;
	private UILabel _labelTriesValue;
	private UILabel _labelTimeValue;
	private UILabel _labelHitsValue;
	private UILabel _labelScore;
	private UILabel _labelHighScore;
	private UILabel _labelRound;
	private UILabel _labelMultiplier;
	private GameObject _multiplierSprite;
	private GameObject _multiplierFillSprite;
	private HUDBall[] _ballsIcons;
	private UISprite _iconTime;
	private UISprite _iconOneShot;
	private UILabel _labelPointsScored;
	private UILabel _labelCleanShot;
	private UILabel _labelPowerUps;
	private UIButton _buttonPause;

	public AudioSource Swoosh;
	public AudioSource Bell;
	public AudioSource Whistle;
	public AudioSource PowerUp;

	private int _currentScore;
	/// <summary>
	/// Last multiplier shown; ScoreUpdated compares against it to detect an increase.
	/// </summary>
	private int _currentMupltiplier = 1;
	/// <summary>
	/// Fill target of the last multiplier tween, on the sprite's 0 to 1 fillAmount scale.
	/// </summary>
	private float CurrentMupltiplierFill;
	/// <summary>
	/// Seconds left in TimeAttack. Shot and power-up bonuses are added in any mode, but only
	/// TimeAttack paths read the value.
	/// </summary>
	private float _timeLeft = GameConfig.TimeInTimeAttack;
	private TimeSpan _tsTimeLeft;
	/// <summary>
	/// Set by the start, round-start, resume, continue and restart handlers, and cleared by pause,
	/// round complete and game over; Update counts down only while it is true.
	/// </summary>
	private bool _enableButtons;
	/// <summary>
	/// True from a catapult throw until OnBallCompleted, so a shot still in flight when time hits
	/// zero can finish and earn its bonus.
	/// </summary>
	private bool _ballInAir;
	public BallCatapultController catapult;
	private LevelManager _levelManager;


	// Use this for initialization
	void Start () 
	{
		_labelScore = GameObject.Find("LabelScore").GetComponent<UILabel>();
		_labelHighScore = GameObject.Find("LabelHighScore").GetComponent<UILabel>();
		_labelRound = GameObject.Find("LabelRound").GetComponent<UILabel>();

		_labelTriesText = GameObject.Find("LabelTriesText").GetComponent<UILabel>();
		_labelTriesValue = GameObject.Find("LabelTriesValue").GetComponent<UILabel>();

		_labelTimeValue = GameObject.Find("LabelTimeValue").GetComponent<UILabel>();
		_labelHitsValue = GameObject.Find("LabelHitsValue").GetComponent<UILabel>();

		_labelMultiplier = GameObject.Find("LabelMultiplier").GetComponent<UILabel>();

		_labelPointsScored = GameObject.Find("LabelPointsScored").GetComponent<UILabel>();
		_labelCleanShot = GameObject.Find("LabelCleanShot").GetComponent<UILabel>();
		_labelPowerUps = GameObject.Find("LabelPowerUps").GetComponent<UILabel>();

		_buttonPause = GameObject.Find("ButtonPause").GetComponent<UIButton>();
		_multiplierSprite = GameObject.Find("SpriteMultiplier");
		_multiplierFillSprite = GameObject.Find("SpriteMultiplierFill");

		_ballsIcons = gameObject.GetComponentsInChildren<HUDBall>();

		_iconTime = GameObject.Find("IconTime").GetComponent<UISprite>();
		_iconOneShot = GameObject.Find("IconOneShot").GetComponent<UISprite>();

		_levelManager = GameObject.Find("LevelManager").GetComponent<LevelManager>();

		_labelTriesText.text = Localization.Get("hud_tries");
		// Tries show as current over total, e.g. "1/3" when TriesPerRound is 3.
		_labelTriesValue.text = "1/" + GameConfig.TriesPerRound;

		if(Game.Instance.SelectedMode == GameMode.Arcade)
		{
			_iconTime.gameObject.SetActive(false);
			_iconOneShot.gameObject.SetActive(false);
			
			_labelTimeValue.gameObject.SetActive(false);
			_labelHitsValue.gameObject.SetActive(false);
		}
		else if(Game.Instance.SelectedMode == GameMode.OneShotHero)
		{
			_iconTime.gameObject.SetActive(false);
			_labelTimeValue.gameObject.SetActive(false);
			
			_iconOneShot.gameObject.SetActive(true);
			_labelHitsValue.gameObject.SetActive(true);
			
			// OneShotHero and TimeAttack hide the ball icons; only Arcade updates them in
			// ScoreUpdated.
			for (int i = 0; i < _ballsIcons.Length; i++) 
			{
				_ballsIcons[i].gameObject.SetActive(false);
			}
		}
		else if(Game.Instance.SelectedMode == GameMode.TimeAttack)
		{
			_iconOneShot.gameObject.SetActive(false);
			_labelHitsValue.gameObject.SetActive(false);

			_tsTimeLeft = TimeSpan.FromSeconds(_timeLeft );
			// Start pads minutes to two digits ("01:30"), while Update uses one ("1:30").
			string ts = String.Format("{0:D2}:{1:D2}", _tsTimeLeft.Minutes, _tsTimeLeft.Seconds);

			_labelTimeValue.text = ts;

			for (int i = 0; i < _ballsIcons.Length; i++) 
			{
				_ballsIcons[i].gameObject.SetActive(false);
			}
		}

		_labelScore.text = "0";
		_labelHighScore.text = PlayerData.Instance.HighScore.ToString("0");
		_labelRound.text = "1";
		_labelMultiplier.text = "1";

		Messenger.AddListener(GameEvent.GAME_CONTINUED, OnGameContinued);

		// The panel stays invisible until a round-start, restart, continue or resume handler sets
		// alpha back to 1.
		GetComponent<UIPanel>().alpha = 0f;

		catapult.ThrowBall += OnThrowBall;

		ShowBanner();
	}

	void OnDestroy()
	{
		// The banner is created by ShowBanner at the end of Start, so the null check covers
		// destruction before that point.
		if (_bannerView != null) {
			_bannerView.Hide();
			_bannerView.Destroy();
		}

		Messenger.RemoveListener(GameEvent.GAME_CONTINUED, OnGameContinued);
	}

	void ShowBanner()
	{
		// Create a 320x50 banner at the top of the screen.
		_bannerView = new BannerView("YOUR_ADMOB_BANNER_AD_UNIT_ID", AdSize.Banner, AdPosition.Top);

		// Create an empty ad request.
		AdRequest request = new AdRequest.Builder().AddKeyword("unity").Build();

		// Handlers are attached before LoadAd so the load result event is not missed.
		_bannerView.AdFailedToLoad += gamFailedToLoad;
		_bannerView.AdLoaded += gamLoaded;

		// Load the banner with the request.
		_bannerView.LoadAd(request);

		_bannerView.Show();
	}

	void gamFailedToLoad (object sender, AdFailedToLoadEventArgs e)
	{

	}
	
	void gamLoaded (object sender, EventArgs e)
	{

	}

	void OnThrowBall()
	{
		_ballInAir = true;
	}

	void Update()
	{
		// This section will be active only if the game mode is time attack
		if (Game.Instance.SelectedMode != GameMode.TimeAttack) {
			return;
		}

		// Do nothing if the game is paused or if the ball panel is not shown
		if (!_enableButtons) {
			return;
		}
		
		// deltaTime is scaled by timeScale, so dividing by it counts real seconds: at timeScale
		// 0.5, a 0.01 delta counts as 0.02.
		_timeLeft -= Time.deltaTime / Time.timeScale;

		_tsTimeLeft = TimeSpan.FromSeconds(_timeLeft);
		// FromSeconds(75.4) gives Minutes 1 and Seconds 15, shown as "1:15"; once the time is
		// negative the parts go negative too, so the label falls back to "0:00".
		string ts = String.Format("{0:D1}:{1:D2}", _tsTimeLeft.Minutes, _tsTimeLeft.Seconds);

		_labelTimeValue.text = _timeLeft > 0f ? ts : "0:00";

		// Game over when there is no more time
		if (_timeLeft <= 0f && !_ballInAir) {

			// Coins are the LevelManager score times the conversion rate, rounded to the nearest
			// int, and are credited to the player before the game-over data is built.
			int coins = Mathf.RoundToInt(_levelManager.Score * GameConfig.PointToCoinConversionRate);
			PlayerData.Instance.CoinsEarned(coins);

			ScoreUpdateData sd = new ScoreUpdateData();
			sd.Score = _levelManager.Score;
			sd.Coins = coins;
			// Rounds is reported one above LevelManager's CurrentRound.
			sd.Rounds = _levelManager.CurrentRound + 1;

			// Clamping to zero keeps the stored time from staying negative after the game ends.
			_timeLeft = 0f;

			_levelManager.OnGameOver(sd);

		}
		// Switch the time text color to red
		else if (_timeLeft <= 10f) {
			_labelTimeValue.color = Color.red;
		} 
		// Switch the time text color to default color
		else if (_timeLeft > 10f) {
			// 211 205 186
			_labelTimeValue.color = new Color(0.825f, 0.805f, 0.726f);
		}
	}

	private void onScoreReportResponse (bool obj)
	{

	}

	#region Game States
	public void OnGameStart()
	{
		_enableButtons = true;
	}

	public void OnTransitionComplete()
	{				
		SetButtonState(_enableButtons);
	}
	#endregion
	#region Handlers
	public void ShowPowerUp(PowerUpView puv)
	{
		if (PlayerData.Instance.IsSoundOn) 
		{
			PowerUp.Play();
		}

		// An unknown type leaves the name empty, so the lookup key is just "power_up_" and both
		// gradient colors stay zeroed.
		string powerUpName = string.Empty;

		Color colorTop = new Color();
		Color colorBottom = new Color();

		switch(puv.Type)
		{
		case PowerUpType.AdditionalBall:
			powerUpName = "additional_ball";
			colorTop.r = 0f; colorTop.g = 0.819f; colorTop.b = 1f; colorTop.a = 1f;
			colorBottom.r = .999f; colorBottom.g = .262f; colorBottom.b = .4f; colorBottom.a = 1f;
			break;
		case PowerUpType.AdditionalMultiplier:
			powerUpName = "additional_multiplier";
			colorTop.r = .419f; colorTop.g = .874f; colorTop.b = 1f; colorTop.a = 1f;
			colorBottom.r = 0f; colorBottom.g = .396f; colorBottom.b = .509f; colorBottom.a = 1f;
			break;
		case PowerUpType.AdditionalTime:
			powerUpName = "additional_time";
			colorTop.r = 0f; colorTop.g = .891f; colorTop.b = 1f; colorTop.a = 1f;
			colorBottom.r = 1f; colorBottom.g = .262f; colorBottom.b = 0f; colorBottom.a = 1f;
			break;
		case PowerUpType.DoublePoints:
			powerUpName = "double_points";
			colorTop.r = 1f; colorTop.g = .549f; colorTop.b = .270f; colorTop.a = 1f;
			colorBottom.r = .745f; colorBottom.g = .266f; colorBottom.b = 0f; colorBottom.a = 1f;
			break;
		case PowerUpType.WiderHoop:
			powerUpName = "wider_hoop";
			colorTop.r = .443f; colorTop.g = .396f; colorTop.b = 1f; colorTop.a = 1f;
			colorBottom.r = .05f; colorBottom.g = .066f; colorBottom.b = .286f; colorBottom.a = 1f;
			break;
		default:
			powerUpName = string.Empty;
			break;
		}

		_labelPowerUps.text = Localization.Get("power_up_" + powerUpName );
		_labelPowerUps.gradientTop = colorTop;
		_labelPowerUps.gradientBottom = colorBottom;
		_labelPowerUps.applyGradient = true;

		// Resetting before PlayForward restarts the pop-up when a new power-up arrives while the
		// last one is still animating; the other pop-ups below work the same way.
		_labelPowerUps.GetComponent<TweenAlpha>().ResetToBeginning();
		_labelPowerUps.GetComponent<TweenPosition>().ResetToBeginning();

		_labelPowerUps.GetComponent<TweenAlpha>().PlayForward();
		_labelPowerUps.GetComponent<TweenPosition>().PlayForward();
	}

	public void ShowCleanShot()
	{
		_labelCleanShot.GetComponent<TweenAlpha>().ResetToBeginning();
		_labelCleanShot.GetComponent<TweenPosition>().ResetToBeginning();

		_labelCleanShot.GetComponent<TweenAlpha>().PlayForward();
		_labelCleanShot.GetComponent<TweenPosition>().PlayForward();
	}

	public void ShowPoints(int points)
	{
		// "00" pads to two digits: 5 shows "+05", and 120 shows "+120".
		_labelPointsScored.text = "+" + points.ToString("00");

		_labelPointsScored.GetComponent<TweenAlpha>().ResetToBeginning();
		_labelPointsScored.GetComponent<TweenPosition>().ResetToBeginning();
		
		_labelPointsScored.GetComponent<TweenAlpha>().PlayForward();
		_labelPointsScored.GetComponent<TweenPosition>().PlayForward();

		if (PlayerData.Instance.IsSoundOn) 
		{
			Swoosh.Play();
		}
	}

	public void OnBallCompleted(List<GameObject> objects)
	{
		bool up = false;
		bool down = false;
		bool net = false;
		bool board = false;

		int otherContacts = 0;

		// Contacts are read in order, and null entries are skipped. HoopCheckDown counts as
		// passing through only after HoopCheckUp; any other object, or HoopCheckDown seen first,
		// adds an other contact.
		for (int i = 0; i < objects.Count; i++) 
		{
			if (objects[i] != null) {
				if (objects[i].name.Equals("HoopCheckUp")) {
					up = true;
				} else if (objects[i].name.Equals("HoopCheckDown") && up) {
					down = true;
				} else {
					otherContacts++;
				}
			}
		}

		// Calculate bonus time for the time attack mode
		if (down) {
			// Clean shot for bonus 5 seconds
			if (otherContacts == 0 && !board) {
				// With [HoopCheckUp, HoopCheckDown] there are zero other contacts and the clean
				// bonus applies; with [another object, HoopCheckUp, HoopCheckDown] there is one,
				// so the regular bonus applies. A ball that never reaches HoopCheckDown after
				// HoopCheckUp adds no time.
				_timeLeft += GameConfig.TimeReturnClean;
			}
			// Normal shot for bonus 3 seconds
			else {
				_timeLeft += GameConfig.TimeReturnRegular;
			}
		}

		_labelHighScore.text = PlayerData.Instance.HighScore.ToString("0");
		// Clearing this lets a countdown already at zero end the game on the next Update.
		_ballInAir = false;
	}

	public void OnGameOver(ScoreUpdateData sd)
	{
		SetButtonState(false);
		
		_enableButtons = false;
		GetComponent<UIPanel>().alpha = 0f;


		if(PlayerData.Instance.IsSoundOn)
		{
			// Arcade plays the whistle and TimeAttack the bell; OneShotHero gets no game-over
			// sound here.
			if(Game.Instance.SelectedMode.Equals(GameMode.Arcade))
			{
				Whistle.Play();
			}
			else if(Game.Instance.SelectedMode.Equals(GameMode.TimeAttack))
			{
				Bell.Play();
			}
		}
	}

	public void ScoreUpdated(ScoreUpdateData sd)
	{
		_labelTriesValue.text = sd.TriesLeft + "/" + GameConfig.TriesPerRound;

		// The pulse and sound play only when the multiplier rises, not when it drops back.
		if (_currentMupltiplier < sd.Multiplier) 
		{
			if (PlayerData.Instance.IsSoundOn) 
			{
				_multiplierSprite.GetComponent<AudioSource>().Play();
			}

			_multiplierSprite.GetComponent<TweenScale>().ResetToBeginning();
			_multiplierSprite.GetComponent<TweenScale>().PlayForward();
		}

		if(CurrentMupltiplierFill != 1f || CurrentMupltiplierFill != sd.MultiplierFill || _currentMupltiplier != sd.Multiplier)
		{
			CurrentMupltiplierFill = sd.MultiplierFill;

			// The tween starts from the sprite's current fill, so an update arriving mid-tween
			// continues from where the bar is.
			iTween.ValueTo(gameObject, iTween.Hash(
				"onupdate", "MultiplierFillUpdate",
				"from", _multiplierFillSprite.GetComponent<UISprite>().fillAmount,
				"to", sd.MultiplierFill,
				"easeType", "easeInOutCubic",
				"time", 1f
				));
		}

		// Stored right after the tween starts, so MultiplierFillUpdate writes the new multiplier
		// when the fill lands on 1 or 0.
		_currentMupltiplier = sd.Multiplier;

		if (_currentScore < sd.Score) {
			// The score tween waits 1 second, so the multiplier tween plays first.
			iTween.ValueTo(gameObject, iTween.Hash(
				"onupdate", "ScoreFillUpdate",
				"from", _currentScore,
				"to", sd.Score,
				"easeType", "easeInOutCubic",
				"time", 1f,
				"delay", 1f
				));
			// Stored immediately, so the next update tweens from this target and an equal or lower
			// score starts no tween.
			_currentScore = sd.Score;

			_labelScore.GetComponent<TweenScale>().ResetToBeginning();
			_labelScore.GetComponent<TweenScale>().PlayForward();
		}
		
		_labelHighScore.text = PlayerData.Instance.HighScore.ToString("0");

		if (Game.Instance.SelectedMode == GameMode.Arcade) 
		{
			for (int i = 0; i < _ballsIcons.Length; i++) 
			{
				// Icons with an Index above BallsLeft go inactive: with BallsLeft 2, Index 3 is
				// inactive and Index 2 stays active.
				if(_ballsIcons[i].Index > sd.BallsLeft)
				{
					_ballsIcons[i].GetComponent<UISprite>().spriteName = "hud_ball_inactive";
				} 
				else 
				{
					_ballsIcons[i].GetComponent<UISprite>().spriteName = "hud_ball_active";
				}
			}
		} 
		else if(Game.Instance.SelectedMode == GameMode.OneShotHero)
		{
			_labelHitsValue.text = sd.Hits.ToString();
		}
	}

	public void OnPause()
	{
		SetButtonState(false);
		
		_enableButtons = false;
		GetComponent<UIPanel>().alpha = 0f;
	}

	public void OnRoundComplete(ScoreUpdateData sd)
	{
		SetButtonState(false);

		_enableButtons = false;
		GetComponent<UIPanel>().alpha = 0f;
	}

	public void OnRoundStart(int round)
	{
		SetButtonState(false);
		_enableButtons = true;

		_labelRound.text = round.ToString("0");
		GetComponent<UIPanel>().alpha = 1f;
	}

	public void OnGameContinued()
	{		
		SetButtonState(false);
		_enableButtons = true;
		
		GetComponent<UIPanel>().alpha = 1f;
	}

	public void OnGameRestart()
	{
		SetButtonState(false);
		_enableButtons = true;

		_labelScore.text = "0";
		_labelHighScore.text = PlayerData.Instance.HighScore.ToString("0");
		_labelTriesValue.text = "1/" + GameConfig.TriesPerRound;
		_labelRound.text = "1";
		_labelMultiplier.text = "1";
		_multiplierFillSprite.GetComponent<UISprite>().fillAmount = 0f;

		// Resetting the cached score and multiplier makes ScoreUpdated compare against a fresh
		// game.
		_currentScore = 0;
		_currentMupltiplier = 1;

		for (int i = 0; i < _ballsIcons.Length; i++) 
		{
			_ballsIcons[i].GetComponent<UISprite>().spriteName = "hud_ball_active";
		}

		if (Game.Instance.SelectedMode == GameMode.TimeAttack) {
			// Only TimeAttack refills the clock; labels, fill bar and icons reset in every mode.
			_timeLeft = GameConfig.TimeInTimeAttack;
		}

		GetComponent<UIPanel>().alpha = 1f;
	}

	public void OnGameResumed()
	{
		SetButtonState(false);
		_enableButtons = true;

		GetComponent<UIPanel>().alpha = 1f;
	}

	public void OnPowerUpCollected(PowerUpView pv)
	{
		if (pv.Type == PowerUpType.AdditionalTime) 
		{
			// A flat 5 seconds per AdditionalTime power-up, added in any mode.
			_timeLeft += 5f;
		}
	}
	#endregion


	private void SetButtonState(bool state)
	{
		// Toggles every UIAnchor component under the HUD, fetched again on each call. Callers pass
		// false while the panel changes, and OnTransitionComplete applies _enableButtons.
		var anchors = gameObject.GetComponentsInChildren<UIAnchor>();
		
		for (int i = 0; i < anchors.Length; i++)
		{
			anchors[i].enabled = state;
		}
	}
	
	#region Tweeners
	private void ScoreFillUpdate(float score)
	{
		_labelScore.text = score.ToString("0");
	}

	private void MultiplierFillUpdate(float fill)
	{		
		// Exactly 1 draws the bar empty and refreshes the multiplier label, and exactly 0 does the
		// same; any other value only moves the bar.
		if (fill == 1f) 
		{
			_multiplierFillSprite.GetComponent<UISprite>().fillAmount = 0f;
			_labelMultiplier.text = _currentMupltiplier.ToString();
		} 
		else if (fill == 0f) 
		{
			_multiplierFillSprite.GetComponent<UISprite>().fillAmount = fill;
			_labelMultiplier.text = _currentMupltiplier.ToString();
		} 
		else 
		{
			_multiplierFillSprite.GetComponent<UISprite>().fillAmount = fill;
		}
	}
	#endregion
}
