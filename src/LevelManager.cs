/*
 * Runs one basketball shooting session in Unity: it loads round data, finds scene objects, places
 * the player and basket, and drives rounds, scoring, power-ups and game over. Control enters at
 * Start and StartGame, then through public callbacks: OnBallThrown when a shot leaves,
 * OnBallCompleted with the objects the ball touched, and OnPowerUpCollected. After each finished
 * shot, FixedUpdate waits out a short timer, checks the round conditions and moves everything for
 * the next shot. Shot and hit counts feed the current round's conditions through OnGameAction, and
 * CheckRoundConditions advances CurrentRound once all of them are met. The flags _ballCompleted,
 * _paused and _gameCompleted decide when FixedUpdate acts.
 */
using System;
using System.Collections.Generic;

using UnityEngine;

using Ball;
using Basket;
using Achievements;

public class LevelManager : MonoBehaviour
{
	/// <summary>
	/// Limit on the shot counter for one player spot. OnBallThrown wraps _currentShotOnPosition to
	/// 0 after it reaches this value, and FixedUpdate picks a new player spot when the counter
	/// equals it.
	/// </summary>
	private static int MAX_SHOTS_PER_POSITION = 10;
	/// <summary>
	/// Largest random yaw in degrees added to a basket spot's rotation. Random.Range with ints
	/// excludes its upper bound, so the offset runs from -15 to 14.
	/// </summary>
	private static int BASKET_ANGLE_OFFSET = 15;

	public string LevelDataPath;
	public GameObject[] PowerUpPrefabs;
	/// <summary>
	/// Indexed by the same value as BallPositions. The children of each entry hold the
	/// BasketPosition candidates for that player spot.
	/// </summary>
	public GameObject[] BasketPositions;
	public GameObject[] BallPositions;
	public GoogleAnalyticsV3 googleAnalytics;

	/// <summary>
	/// Zero-based index into _levelData.Rounds. It grows by one each time a round's conditions are
	/// all met and can pass the last round; several lookups clamp it to the last entry.
	/// </summary>
	public int CurrentRound;
	
	LevelData _levelData;
	BasketController _basket;
	BasketBoard _basketBoard;
	HoopContainer _hoopContainer;
	BallController _ball;
	BallPathRenderer _ballPathRenderer;
	BallCatapultController _catapult;

	PlayerViewController _playerController;

	PanelHUD _panelHUD;
	PanelPause _panelPause;
	PanelGameOver _panelGameOver;
	PanelCatapult _panelCatapult;
	PanelRoundComplete _panelRoundComplete;
	GameObject _hitPuff;

	PowerUpView _powerUpView;
	Dictionary<PowerUpType, PowerUp> _powerUps;

	LevelRound _currentRoundData ;

	/// <summary>
	/// Index of the player's current spot in BallPositions and BasketPositions, taken from the
	/// shuffled _playerPositionsForGame.
	/// </summary>
	int _currentBallPosition;
	List<int> _playerPositionsForGame;

	Basket.BasketPosition _currentBasketPosition;
	List<Basket.BasketPosition> _basketPositionsForRound;
	/// <summary>
	/// Indexes into _basketPositionsForRound used since the last clear, so that no spot repeats
	/// until every candidate has been used.
	/// </summary>
	List<int> _previousBasketPositions = new List<int>();

	ParticleSystem _ballFireAnimation;
	ParticleSystem _hoopFireAnimation;

	int _consecutiveHits;
	/// <summary>
	/// The HUD is sent _triesTotal minus _triesLeft. FixedUpdate takes one from _triesLeft per
	/// finished shot, and a new round or a restart sets it to _triesTotal-1.
	/// </summary>
	int _triesTotal = GameConfig.TriesPerRound;
	int _triesLeft = GameConfig.TriesPerRound;

	bool _paused;
	bool _gameCompleted;
	/// <summary>
	/// Set once a shot's outcome is handled. It blocks repeat OnBallCompleted calls and starts the
	/// reset timer in FixedUpdate, which clears it.
	/// </summary>
	bool _ballCompleted;

	float _timerResetPositions = 2;

	int _currentShotOnPosition;
	int _ballsLeft;
	int _conditionsMet;

	int _cleanHits;

	/// <summary>
	/// A shot scores base points × (_scoreMultiplier + _scoreModifier) × _bonusMultiplier. The
	/// combo raises _scoreMultiplier up to 5, AdditionalMultiplier sets _scoreModifier to 1, and
	/// DoublePoints sets _bonusMultiplier to 2 until the next hit.
	/// </summary>
	int _scoreMultiplier = 1;
	int _scoreModifier = 0;
	int _bonusMultiplier = 1;

	/// <summary>
	/// Seconds counted down in Update before _gameStarted becomes true.
	/// </summary>
	float _timerStart = 3f;

	public int Score;
	public int RoundScore;

	bool _gameStarted = false;

	void Awake()
	{
	}

	/// <summary>
	/// The order of steps matters here. Player spots are shuffled and chosen before
	/// RandomizeBasketPositions, because it reads _currentBallPosition to find the basket
	/// candidates. _currentRoundData is set before that, because the candidates are filtered by its
	/// difficulty.
	/// </summary>
	void Start()
	{
		_levelData = LevelData.Load(LevelDataPath);

		_basket = GameObject.Find("BasketContainer").GetComponent<BasketController>();
		_basketBoard = GameObject.Find("BasketContainer/Basket/Board").GetComponent<BasketBoard>();
		_hoopContainer = GameObject.Find("BasketContainer/Basket/HoopContainer").GetComponent<HoopContainer>();
		_catapult = GameObject.Find("ButtonBallCatapult").GetComponent<BallCatapultController>();
		_playerController = GameObject.Find("PlayerView").GetComponent<PlayerViewController>();
		_ball = GameObject.Find("Ball").GetComponent<BallController>();
		
		_panelHUD = GameObject.Find("PanelHUD").GetComponent<PanelHUD>();
		_panelPause = GameObject.Find("PanelPause").GetComponent<PanelPause>();
		_panelGameOver = GameObject.Find("PanelGameOver").GetComponent<PanelGameOver>();
		_panelCatapult = GameObject.Find("PanelCatapult").GetComponent<PanelCatapult>();
		_panelRoundComplete = GameObject.Find("PanelRoundComplete").GetComponent<PanelRoundComplete>();
		
		_ballPathRenderer = GameObject.Find("BallPathRenderer").GetComponent<BallPathRenderer>();
		_hitPuff = GameObject.Find("HitBurst");
		
		_ballFireAnimation = GameObject.Find("ConsecutiveFire").GetComponent<ParticleSystem>();
		_hoopFireAnimation = _hoopContainer.GetComponentInChildren<ParticleSystem>();

		_timerResetPositions = (Game.Instance.SelectedMode == GameMode.Arcade) ? 2 : 1;

		// Condition progress is kept on the loaded round objects, so it is zeroed for the starting
		// round.
		_currentRoundData = _levelData.Rounds[CurrentRound];
		for (int i = 0; i < _levelData.Rounds[CurrentRound].conditions.Count; i++)
		{
			_levelData.Rounds[CurrentRound].conditions[i].CurrentValue = 0;
		}

		// TimeAttack sets no count here. OnBallThrown holds _ballsLeft at 0 in that mode, and game
		// over by balls is skipped for it.
		if (Game.Instance.SelectedMode == GameMode.Arcade)
		{
			_ballsLeft = GameConfig.BallsInArcade;
		}
		else if (Game.Instance.SelectedMode == GameMode.OneShotHero)
		{
			_ballsLeft = GameConfig.BallsInHero;
		}

		// One entry per power-up type. Only the Active flags change: CreatePowerUp and
		// CheckPowerUps read them, and hits and ResetModifiers clear them.
		_powerUps = new Dictionary<PowerUpType, PowerUp>()
		{	
			{PowerUpType.WiderHoop, new PowerUp(PowerUpType.WiderHoop)},
			{PowerUpType.DoublePoints, new PowerUp(PowerUpType.DoublePoints)},
			{PowerUpType.AdditionalMultiplier, new PowerUp(PowerUpType.AdditionalMultiplier)},
			{PowerUpType.AdditionalBall, new PowerUp(PowerUpType.AdditionalBall)},
			{PowerUpType.AdditionalTime, new PowerUp(PowerUpType.AdditionalTime)}
		};

		InitListeners();

		RandomizePlayerPositions();
		SelectRandomPlayerPosition();

		if (_powerUpView != null)
			_powerUpView.Pause();

		_ballFireAnimation.gameObject.SetActive(false);
		_hoopFireAnimation.gameObject.SetActive(false);

		RandomizeBasketPositions();
		SelectRandomBasketPosition();

		//Initial player reposition
		_playerController.Reposition(BallPositions[_currentBallPosition]);
		
		Transform t = _currentBasketPosition.transform;
		Quaternion q = t.rotation;
		// The offset is multiplied onto the spot's rotation, so it turns the basket about its
		// local Y axis; a spot at 90° with a roll of 10 ends at 100°.
		Quaternion rotOffset = Quaternion.Euler(0, UnityEngine.Random.Range(-BASKET_ANGLE_OFFSET, BASKET_ANGLE_OFFSET), 0);
		q *= rotOffset;
		_basket.Reposition(t.position, q);
		
		_ball.Reposition();
	}
	
	/// <summary>
	/// Begins play. It doubles Unity's time scale, so physics and the deltaTime-based timers run
	/// twice as fast in real time. It then places objects again, spawns a power-up, applies the
	/// round's basket movement settings and unpauses.
	/// </summary>
	public void StartGame()
	{
		googleAnalytics.LogScreen (new AppViewHitBuilder().SetScreenName("Game Start " + Game.Instance.SelectedMode));

		Time.timeScale = 2f;
		
		RepositionObjects();
		CreatePowerUp();
		
		LevelRound lr = _levelData.Rounds[CurrentRound];
		_basket.CanMoveHorizontaly = lr.canBasketMoveHorizontaly;
		_basket.CanMoveVerticaly = lr.canBasketMoveVerticaly;
		_basket.HorizontalSpeedFactor = lr.basketHorizontalSpeed;
		_basket.VerticalSpeedFactor = lr.basketVerticalSpeed;

		_paused = false;
		
		if (_powerUpView != null)
			_powerUpView.Resume();

		_ball.Resume();
	}
	
	/// <summary>
	/// Builds a random order of the basket spots under the current player spot whose difficulty
	/// matches the round. Taking a random index and removing it until the pool is empty shuffles
	/// the list; picks 1, 1, 0 from A, B, C give B, C, A.
	/// </summary>
	void RandomizeBasketPositions()
	{
		if (_basketPositionsForRound != null)
		{
			_basketPositionsForRound.RemoveRange(0, _basketPositionsForRound.Count);
			// The used-index history refers to the old list, so it is cleared with it.
			_previousBasketPositions.Clear();
		}
		else
		{
			_basketPositionsForRound = new List<Basket.BasketPosition>();
		}

		List<Basket.BasketPosition> positions = new List<Basket.BasketPosition>();
				
		Basket.BasketPosition[] possibleRoundPositions = BasketPositions[_currentBallPosition].GetComponentsInChildren<Basket.BasketPosition>();
		for (int i = 0; i < possibleRoundPositions.Length; i++)
		{
			if (possibleRoundPositions[i].difficulty.Equals(_currentRoundData.difficulty))
			{
				positions.Add(possibleRoundPositions[i]);
			}
		}
		
		int posIndex = 0;
		while (positions.Count > 0)
		{
			posIndex = UnityEngine.Random.Range(0, positions.Count);
			_basketPositionsForRound.Add(positions[posIndex]);
			positions.RemoveAt(posIndex);
		}
	}

	/// <summary>
	/// Uses the same remove-at-random shuffle on the indexes 0 to BallPositions.Length-1. The
	/// result is a permutation of spots that SelectRandomPlayerPosition walks through round by
	/// round.
	/// </summary>
	void RandomizePlayerPositions()
	{
		_playerPositionsForGame = new List<int>();
		List<int> indexes = new List<int>();
		for (int i = 0; i < BallPositions.Length; i++)
		{
			indexes.Add(i);
		}

		int indexToAdd = 0;
		while (indexes.Count > 0)
		{
			indexToAdd = UnityEngine.Random.Range(0, indexes.Count);
			_playerPositionsForGame.Add(indexes[indexToAdd]);
			indexes.RemoveAt(indexToAdd);
		}
	}

	/// <summary>
	/// Picks a new basket spot for the current player spot and moves the player and basket there,
	/// the basket with a random yaw. It does not choose a new player spot; callers do that first.
	/// </summary>
	void RepositionObjects()
	{
		SelectRandomBasketPosition();
		
		// move to new ball position
		_playerController.Reposition(BallPositions[_currentBallPosition]);

		Transform t = _currentBasketPosition.transform;
		Quaternion q = t.rotation;
		Quaternion rotOffset = Quaternion.Euler(0, UnityEngine.Random.Range(-BASKET_ANGLE_OFFSET, BASKET_ANGLE_OFFSET), 0);
		q *= rotOffset;
		_basket.Reposition(t.position, q);
		
		// The trajectory preview is longer on harder rounds: easy shows 16 points, medium 17 and
		// hard 18.
		if (_currentRoundData.difficulty.Equals(LevelRound.DIFFICULTY_EASY))
		{
			_ballPathRenderer.SetNumVisiblePoints(16);
		}
		else if (_currentRoundData.difficulty.Equals(LevelRound.DIFFICULTY_MEDIUM))
		{
			_ballPathRenderer.SetNumVisiblePoints(17);
		}
		else if (_currentRoundData.difficulty.Equals(LevelRound.DIFFICULTY_HARD))
		{
			_ballPathRenderer.SetNumVisiblePoints(18);
		}

		_ball.Reposition();
		_ballPathRenderer.BallRepositioned();
		_catapult.ResetPosition();
	}

	/// <summary>
	/// OnDestroy removes the same handler, so the messenger stops calling this manager once it is
	/// destroyed.
	/// </summary>
	void InitListeners()
	{
		Messenger.AddListener(GameEvent.GAME_CONTINUED, OnGameContinued);
	}
	
	void OnDestroy()
	{
		Messenger.RemoveListener(GameEvent.GAME_CONTINUED, OnGameContinued);
	}

	/// <summary>
	/// After the 3 s countdown, _gameStarted stays true and neither branch runs again.
	/// </summary>
	void Update()
	{
		if(!_gameStarted && _timerStart > 0f)
		{
			_timerStart -= Time.deltaTime;
		}
		else if(!_gameStarted && _timerStart <= 0f)
		{
			_gameStarted = true;
			_timerStart = 3f;
		}
	}
	
	void FixedUpdate()
	{
		if (_ballCompleted && !_paused && !_gameCompleted)
		{
			// Waits after each shot before moving the player and basket; arcade waits 2 s, other
			// modes 1 s.
			if (_timerResetPositions > 0f)
			{
				_timerResetPositions -= Time.deltaTime;
			}
			else
			{
				// Each finished shot uses up one try.
				_triesLeft--;
				_timerResetPositions = (Game.Instance.SelectedMode == GameMode.Arcade) ? 2f : 1f;
				
				_ballCompleted = false;
				
				if(_currentShotOnPosition == MAX_SHOTS_PER_POSITION)
					SelectRandomPlayerPosition();
				
				ScoreUpdateData scoreUpdate = null;

				// Round checks and repositioning run only while balls remain, or always in
				// TimeAttack, where _ballsLeft is held at 0.
				if(_ballsLeft > 0 || Game.Instance.SelectedMode == GameMode.TimeAttack)
				{
					scoreUpdate = CheckRoundConditions();
					// A non-null result means the round just ended. CurrentRound is already
					// advanced and _paused is set, so this block waits until OnStartNextRound
					// unpauses.
					if (scoreUpdate != null)
					{	
						_panelCatapult.OnRoundComplete(scoreUpdate);
						_panelHUD.OnRoundComplete(scoreUpdate);
						_panelRoundComplete.OnRoundComplete(scoreUpdate);
						_panelPause.OnRoundComplete();
						
						// The new round's difficulty can change, so its data is taken and the basket
						// candidates are rebuilt before repositioning.
						_currentRoundData = _levelData.Rounds[Mathf.Min(CurrentRound, _levelData.Rounds.Count-1)];
						RandomizeBasketPositions();
					}
					
					RepositionObjects();
					
					CheckPowerUps();
					CreatePowerUp();
					
					UpdateHUD();
				}
			}
		}
	}

	/// <summary>
	/// Replaces a collected or missing power-up with a random prefab. The pick is rejected if its
	/// MinimumRound is above the one-based round, if its type is the one this mode excludes, or if
	/// that type is already active. A rejected pick leaves no power-up until the next call.
	/// </summary>
	void CreatePowerUp()
	{		
		if (_powerUpView == null || _powerUpView.Collected)
		{
			if (_powerUpView != null)
			{
				_powerUpView.Deactivate();
				Destroy(_powerUpView.gameObject);
				_powerUpView = null;
			}
			int powerUpIndex = UnityEngine.Random.Range(0, PowerUpPrefabs.Length);
			// CurrentRound 2 is round 3, so prefabs whose MinimumRound is 3 or lower pass.
			if (CurrentRound + 1 >= PowerUpPrefabs[powerUpIndex].GetComponent<PowerUpView>().MinimumRound)
			{
				GameObject newPower = (GameObject)Instantiate(PowerUpPrefabs[powerUpIndex]);

				// WiderHoop stays the excluded type for any mode not listed below.
				PowerUpType playerPowerUpType = PowerUpType.WiderHoop;
				PowerUpType currentType = PowerUpPrefabs[powerUpIndex].GetComponent<PowerUpView>().Type;
				if (Game.Instance.SelectedMode == GameMode.Arcade)
				{
					playerPowerUpType = PowerUpType.AdditionalTime;
				}
				else if (Game.Instance.SelectedMode == GameMode.TimeAttack)
				{
					playerPowerUpType = PowerUpType.AdditionalBall;
				}
                else if (Game.Instance.SelectedMode == GameMode.OneShotHero)
                {
                    playerPowerUpType = PowerUpType.WiderHoop;
                }

				if (currentType == playerPowerUpType || _powerUps[currentType].Active)
				{
					//destroy new PU, if this power up type is already active
					//or if the player already knows the one it got instantiated
					newPower.GetComponent<PowerUpView>().Deactivate();
					Destroy(newPower);
				}
				else
				{
					// Puts the power-up on the basket's layer.
					newPower.layer = _basket.gameObject.layer;
					_powerUpView = newPower.GetComponent<PowerUpView>();
				}
			}
		}

		// Places the power-up at height 2 above the player, halfway to the basket, measured on the
		// ground plane. With the player at (0,1,0) and the basket at (6,3,8), the distance is 10,
		// the offset is (3,2,4) and the result is (3,3,4).
		if (_powerUpView != null)
		{
			var playerPos = _playerController.transform.position;
			var basketPos = _basket.transform.position;
			
			playerPos.y = 0;
			basketPos.y = 0;
			
			var distance = Vector3.Distance(basketPos, playerPos);
			var toBasket = basketPos - playerPos;
			var angle = Mathf.Atan2(toBasket.z, toBasket.x);
			
			var posOffset = new Vector3(Mathf.Cos(angle) * (distance * 0.5f), 2, Mathf.Sin(angle) * (distance * 0.5f));
			
			_powerUpView.gameObject.transform.position = posOffset;
			_powerUpView.gameObject.transform.position += _playerController.transform.position;
		}
	}

	/// <summary>
	/// Only WiderHoop is applied again after each shot. Its flag survives hits and is cleared only
	/// by ResetModifiers.
	/// </summary>
	void CheckPowerUps()
	{
		if (_powerUps[PowerUpType.WiderHoop].Active)
		{
			_basket.ActivatePowerUp();
		}
	}

	/// <summary>
	/// Counts the conditions whose CurrentValue has reached requiredValue. When all are met, it
	/// advances the round, pauses, chooses the next player spot and returns the finished round's
	/// score and the new round count. Otherwise it returns null. A round with no conditions
	/// completes on the first check, because 0 equals 0.
	/// </summary>
	ScoreUpdateData CheckRoundConditions()
	{
			_conditionsMet = 0;
		
			RoundCondition rc;
			for (int i = 0; i < _currentRoundData.conditions.Count; i++)
			{
				rc = _currentRoundData.conditions[i];
				if (rc.CurrentValue >= rc.requiredValue)
				{
					_conditionsMet++;
				}
			}
			
			if (_conditionsMet == _currentRoundData.conditions.Count && CurrentRound < _levelData.Rounds.Count)
			{
				// move to next round
				CurrentRound++;
				_conditionsMet = 0;
				_triesLeft = _triesTotal-1;
				
				_paused = true;
				
				_currentShotOnPosition = 0;
				
				SelectRandomPlayerPosition();
				
				ScoreUpdateData scoreUpdate = new ScoreUpdateData();
				scoreUpdate.Score = RoundScore;
				scoreUpdate.Rounds = CurrentRound;

				// RoundScore has been copied into the result, so it starts again from zero for the
				// new round.
				RoundScore = 0;

				return scoreUpdate;
			}

		return null;
	}

	/// <summary>
	/// Maps the round to a slot of the shuffled spots by CurrentRound modulo 10; round 23 uses slot
	/// 3. Slot 9 takes its spot and then reshuffles for the next cycle. Slots up to 9 are read, so
	/// BallPositions needs at least ten entries.
	/// </summary>
	void SelectRandomPlayerPosition()
	{
		int idx = CurrentRound;
		while(idx >= 10) 
		{
			idx -= 10;
		}
		
		if (idx >= 9)
		{
			_currentBallPosition = _playerPositionsForGame[idx];

			RandomizePlayerPositions();
		}
		else
		{
			_currentBallPosition = _playerPositionsForGame[idx];
		}
	}

	void SelectRandomBasketPosition()
	{
		string currentDifficulty = _currentRoundData.difficulty;
		bool isValidPosition = false;

		// Random.Range with ints excludes its upper bound, so any index 0 to Count−1 is picked.
		int basketPosIndex = UnityEngine.Random.Range(0, _basketPositionsForRound.Count) ;
		// With 4 candidates and history {0, 2}, draws repeat until they give 1 or 3.
		while (_previousBasketPositions.Contains(basketPosIndex))
		{
			basketPosIndex = UnityEngine.Random.Range(0, _basketPositionsForRound.Count);
		}
		_currentBasketPosition = _basketPositionsForRound[basketPosIndex];
		_previousBasketPositions.Add(basketPosIndex);
		// The history is cleared once it holds every index, and whenever the candidates are
		// rebuilt. This lets the retry loop above always find an unused index.
		if (_previousBasketPositions.Count == _basketPositionsForRound.Count)
		{
			_previousBasketPositions.Clear();
		}
	}
	
	/// <summary>
	/// Puts scoring back to 1×, with no modifier, no bonus and a zero combo. It removes the
	/// power-up visuals on the path preview and the basket and clears every active flag. Called on
	/// a miss and on restart.
	/// </summary>
	void ResetModifiers()
	{
		_scoreMultiplier = 1;
		_scoreModifier = 0;
		_consecutiveHits = 0;
		_bonusMultiplier = 1;
		
		_ballPathRenderer.DeActivatePowerUp();
		_basket.DeActivatePowerUp();

		_powerUps[PowerUpType.WiderHoop].Active = false;
		_powerUps[PowerUpType.DoublePoints].Active = false;
		_powerUps[PowerUpType.AdditionalBall].Active = false;
		_powerUps[PowerUpType.AdditionalMultiplier].Active = false;
		_powerUps[PowerUpType.AdditionalTime].Active = false;
	}

	void OnApplicationPause()
	{
		// A finished or already paused game is left as it is.
		if (!_paused && !_gameCompleted)
		{
			OnGamePaused();
		}
	}
	
	/// <summary>
	/// Judges a finished shot from the names of the objects the ball touched. A make needs
	/// "HoopCheckUp" before "HoopCheckDown" in the list; a down entry before any up entry counts as
	/// another contact. A make with no other non-null contacts is a clean hit.
	/// </summary>
	public void OnBallCompleted(List<GameObject> objects)
	{
		// Ignores further reports for the same shot until FixedUpdate clears the flag.
		if (_ballCompleted == true)
		{
			return;
		}

		bool isCleanHit = false;
        bool hitUpperPartOfRim = false;
		bool acceptHit = false;
        bool hitBackboard = false;

		int otherContacts = 0;
		for (int i = 0; i < objects.Count; i++)
		{
			if (objects[i] != null)
			{
				if (objects[i].name.Equals("HoopCheckUp"))
				{
					hitUpperPartOfRim = true;
				}
				else if (objects[i].name.Equals("HoopCheckDown") && hitUpperPartOfRim)
				{

					acceptHit = true;

				}
				else
				{
					otherContacts++;
				}
			}
		}
		if (acceptHit)
		{
			if (otherContacts == 0  && !hitBackboard)
			{
				++_cleanHits;
				isCleanHit = true;

				// show clean shot panel
				_panelHUD.ShowCleanShot();
			}
			
			++_consecutiveHits;
			// A make gives back one ball, up to the BallsInArcade cap.
			if (_ballsLeft < GameConfig.BallsInArcade)
				++_ballsLeft;

			// With multiplier 3, modifier 1 and bonus 2, a clean hit scores PointsClean × 4 × 2.
			int scoreAmount = 0;
			if (isCleanHit)
			{
				scoreAmount = GameConfig.PointsClean * (_scoreMultiplier + _scoreModifier) * _bonusMultiplier;
				Score += scoreAmount;
				RoundScore += scoreAmount;
				// show points gained
				_panelHUD.ShowPoints (scoreAmount);
				
				// gradient back board
				_basketBoard.GetComponentInChildren<ParticleSystem>().Play();
			}
			else
			{
				scoreAmount = GameConfig.PointsRegular * (_scoreMultiplier + _scoreModifier) * _bonusMultiplier;
				Score += scoreAmount;
				RoundScore += scoreAmount;
				_panelHUD.ShowPoints (scoreAmount);
			}

			// multiplier ceiling
			if(_scoreMultiplier < 5)
			{
				// The multiplier steps up when the combo equals 2 + 3 + … + (m+1). It goes from 1
				// to 2 at 2 hits, to 3 at 5, to 4 at 9 and to 5 at 14.
				int hits = _consecutiveHits;
				for (int i = 2; i <= _scoreMultiplier + 1; i++)
				{
					hits -= i;
				}
				if (hits == 0 && _scoreMultiplier < 5)
				{
					++_scoreMultiplier;
				}
			}
			if (_scoreMultiplier > 1)
			{
				// Fire grows with the multiplier. At 3 the ball effect has size 1.0 and speed
				// 0.30, and the hoop effect has size 0.55 and speed 0.30.
				_ballFireAnimation.gameObject.SetActive(true);
				_ballFireAnimation.startSize = 0.25f + (_scoreMultiplier * 0.25f);
				_ballFireAnimation.startSpeed = 0.15f + (_scoreMultiplier * 0.05f);
				_ballFireAnimation.Play();
				
				_hoopFireAnimation.gameObject.SetActive(true);
				_hoopFireAnimation.startSize = 0.1f + (_scoreMultiplier * 0.15f);
				_hoopFireAnimation.startSpeed = 0.15f + (_scoreMultiplier * 0.05f);
				_hoopFireAnimation.Play();
			}
			// One-shot bonuses end on a make, while WiderHoop and AdditionalMultiplier stay
			// active.
			_bonusMultiplier = 1;
			
			_powerUps[PowerUpType.DoublePoints].Active = false;
			_powerUps[PowerUpType.AdditionalBall].Active = false;
			_powerUps[PowerUpType.AdditionalTime].Active = false;

			OnGameAction("hits", 1);
		}
		else
		{
			// A miss drops the combo, the multiplier and every power-up effect.
			ResetModifiers();

			_ballFireAnimation.Stop();
			_hoopFireAnimation.Stop();
		}
		
			if (Game.Instance.SelectedMode != GameMode.TimeAttack && _ballsLeft == 0 && !_gameCompleted)
			{
				// Game over pays Score × PointToCoinConversionRate, rounded, and reports rounds
				// one-based. In that branch _ballCompleted stays false, and _gameCompleted blocks
				// a second game over.
				int coins = Mathf.RoundToInt(Score * GameConfig.PointToCoinConversionRate);
				PlayerData.Instance.CoinsEarned(coins);
	
				ScoreUpdateData scoreUpdate = new ScoreUpdateData();
				scoreUpdate.Score = Score;
				scoreUpdate.Coins = coins;
				scoreUpdate.Rounds = CurrentRound+1;
				
				OnGameOver(scoreUpdate);
			}
			else
			{
				_ballCompleted = true;
				UpdateHUD();
			}

		// Achievements
		UpdateAchievements();
		// While signed in, each completed achievement's first property is reported only once.
		// Marking it notified stops later shots from reporting it again.
		if (Social.localUser.authenticated)
		{
			List<Achievement> completed = Achieve.Instance.checkCompletedAchievements();
			if (completed != null)
			{
				for (var i = 0; i < completed.Count; i++)
				{
					Property p = Achieve.Instance.getProperty(completed[i].props[0]);
					if (!p.notified) 
					{
						p.notified = true;
						Social.ReportProgress(p.Id, p.Value, success =>
                        {
                        });
					}
				}	
			}
		}
	}

	/// <summary>
	/// Setting _gameCompleted stops the FixedUpdate resets and the pause callback before the four
	/// panels are told.
	/// </summary>
	public void OnGameOver(ScoreUpdateData sd)
	{
		_gameCompleted = true;
		_panelPause.OnGameOver();
		_panelCatapult.OnGameOver(sd);
		_panelHUD.OnGameOver(sd);
		_panelGameOver.OnGameOver(sd);
	}
	
	void UpdateAchievements()
	{
		// Every tier key in a family gets the same value: total score, effective multiplier,
		// current combo, one-based round or clean hits.
		Achieve.Instance.setValue("cup_score1", Score, true);
		Achieve.Instance.setValue("cup_score2", Score, true);
		Achieve.Instance.setValue("cup_score3", Score, true);
		Achieve.Instance.setValue("cup_score4", Score, true);
		Achieve.Instance.setValue("cup_score5", Score, true);
		Achieve.Instance.setValue("cup_score6", Score, true);

		Achieve.Instance.setValue("cup_multiplier1", _scoreMultiplier+_scoreModifier, true);
		Achieve.Instance.setValue("cup_multiplier2", _scoreMultiplier+_scoreModifier, true);
		Achieve.Instance.setValue("cup_multiplier3", _scoreMultiplier+_scoreModifier, true);

		Achieve.Instance.setValue("cup_combo1", _consecutiveHits, true);
		Achieve.Instance.setValue("cup_combo2", _consecutiveHits, true);
		Achieve.Instance.setValue("cup_combo3", _consecutiveHits, true);
		Achieve.Instance.setValue("cup_combo4", _consecutiveHits, true);
		Achieve.Instance.setValue("cup_combo5", _consecutiveHits, true);
		Achieve.Instance.setValue("cup_combo6", _consecutiveHits, true);

		Achieve.Instance.setValue("cup_round1", CurrentRound+1, true);
		Achieve.Instance.setValue("cup_round2", CurrentRound+1, true);
		Achieve.Instance.setValue("cup_round3", CurrentRound+1, true);
		Achieve.Instance.setValue("cup_round4", CurrentRound+1, true);
		Achieve.Instance.setValue("cup_round5", CurrentRound+1, true);
		Achieve.Instance.setValue("cup_round6", CurrentRound+1, true);

		Achieve.Instance.setValue("cup_clean1", _cleanHits, true);
		Achieve.Instance.setValue("cup_clean2", _cleanHits, true);
		Achieve.Instance.setValue("cup_clean3", _cleanHits, true);
		Achieve.Instance.setValue("cup_clean4", _cleanHits, true);
		Achieve.Instance.setValue("cup_clean5", _cleanHits, true);
		Achieve.Instance.setValue("cup_clean6", _cleanHits, true);
	}

	public void OnBallThrown()
	{
		// The counter runs 0, 1, …, 10 and then back to 0, so FixedUpdate sees 10 after the tenth
		// throw and changes spots.
		if(_currentShotOnPosition == MAX_SHOTS_PER_POSITION)
			_currentShotOnPosition = 0;
		else
			_currentShotOnPosition++;
		

		// set balls to zero in time attack
		if (Game.Instance.SelectedMode != GameMode.TimeAttack)
		{
			_ballsLeft --;
		}
		else
		{
			_ballsLeft = 0;
		}

		UpdateHUD();
		OnGameAction("tries", 1);
	}
	/// <summary>
	/// Adds val to every condition of the current round whose conditionType matches type. Past the
	/// last round it keeps counting on the final round's conditions, and it also refreshes
	/// _currentRoundData.
	/// </summary>
	void OnGameAction(string type, int val)
	{
		if (CurrentRound >= _levelData.Rounds.Count)
		{
			_currentRoundData = _levelData.Rounds[_levelData.Rounds.Count-1];
		}
		else
		{
			_currentRoundData = _levelData.Rounds[CurrentRound];
		}
		
		
		RoundCondition rc;
		for (int i = 0; i < _currentRoundData.conditions.Count; i++)
		{
			rc = _currentRoundData.conditions[i];
			if (rc.conditionType == type)
			{
				rc.CurrentValue += val;
			}
		}
	}

	// Starts next round
	public void OnStartNextRound()
	{
		// The preview length comes from the round data FixedUpdate already switched to. The lines
		// after refresh that data with clamping, zero its conditions, apply its basket movement
		// and resume play.
		_panelRoundComplete.OnNextRound();
		_panelHUD.OnRoundStart(CurrentRound+1);
		_panelPause.OnRoundStart();
		
		if (_currentRoundData.difficulty.Equals(LevelRound.DIFFICULTY_EASY))
		{
			_ballPathRenderer.SetNumVisiblePoints(16);
		}
		else if (_currentRoundData.difficulty.Equals(LevelRound.DIFFICULTY_MEDIUM))
		{
			_ballPathRenderer.SetNumVisiblePoints(17);
		}
		else if (_currentRoundData.difficulty.Equals(LevelRound.DIFFICULTY_HARD))
		{
			_ballPathRenderer.SetNumVisiblePoints(18);
		}
		
		
		_paused = false;
		if (CurrentRound >= _levelData.Rounds.Count)
		{
			_currentRoundData = _levelData.Rounds[_levelData.Rounds.Count-1];
		}
		else
		{
			_currentRoundData = _levelData.Rounds[CurrentRound];
		}
		RoundCondition rc;
		for (int i = 0; i < _currentRoundData.conditions.Count; i++)
		{
			rc = _currentRoundData.conditions[i];
			rc.CurrentValue = 0;
		}
		
		_basket.CanMoveHorizontaly = _currentRoundData.canBasketMoveHorizontaly;
		_basket.CanMoveVerticaly = _currentRoundData.canBasketMoveVerticaly;
		_basket.HorizontalSpeedFactor = _currentRoundData.basketHorizontalSpeed;
		_basket.VerticalSpeedFactor = _currentRoundData.basketVerticalSpeed;

		OnGameResumed();
		_panelCatapult.OnGameResumed();
	}
	
	
	// Resets all variables, positions and animations to restart the game.
	public void OnGameRestart()
	{
		googleAnalytics.LogScreen (new AppViewHitBuilder().SetScreenName("Game Restart " + Game.Instance.SelectedMode));

		_ball.Resume();

		CurrentRound = 0;
		Score = 0;
		RoundScore = 0;
		_paused = false;
		_ballCompleted = false;
		// Tries start as they do after a finished round.
		_triesLeft = _triesTotal-1;
		_conditionsMet = 0;
		
		_cleanHits = 0;
		
		_previousBasketPositions.Clear();
		_basketPositionsForRound.Clear();

		if (Game.Instance.SelectedMode == GameMode.Arcade)
		{
			_ballsLeft = GameConfig.BallsInArcade;
		}
		else if (Game.Instance.SelectedMode == GameMode.OneShotHero)
		{
			_ballsLeft = GameConfig.BallsInHero;
		}
		
		_gameCompleted = false;
		
		ResetModifiers();
		
		RoundCondition rc;
		// The round data is set before the shuffles below, because the basket candidates are
		// filtered by its difficulty.
		LevelRound roundData = _levelData.Rounds[CurrentRound];
		_currentRoundData = roundData;
		
		_basket.CanMoveHorizontaly = roundData.canBasketMoveHorizontaly;
		_basket.CanMoveVerticaly = roundData.canBasketMoveVerticaly;
		_basket.HorizontalSpeedFactor = roundData.basketHorizontalSpeed;
		_basket.VerticalSpeedFactor = roundData.basketVerticalSpeed;
		
		// Both fire effects end stopped, whether they were paused or playing.
		if (_ballFireAnimation.isPaused)
		{
			_ballFireAnimation.gameObject.SetActive(true);
			_ballFireAnimation.Play();
			
			_hoopFireAnimation.gameObject.SetActive(true);
			_hoopFireAnimation.Play();
		}
		
		_ballFireAnimation.Stop();
		_hoopFireAnimation.Stop();
		
		for (int i = 0; i < roundData.conditions.Count; i++)
		{
			rc = roundData.conditions[i];
			rc.CurrentValue = 0;
		}

		_ballPathRenderer.ResetPoints();
		
		RandomizePlayerPositions();
		SelectRandomPlayerPosition();
		
		RandomizeBasketPositions();

		RepositionObjects();
		
		// Resets power up
		if (_powerUpView != null)
		{
			_powerUpView.Deactivate();
			Destroy(_powerUpView.gameObject);
		}
		// Clearing the reference makes CreatePowerUp roll a new power-up.
		_powerUpView = null;
		CreatePowerUp();
		
		if (_currentRoundData.difficulty.Equals(LevelRound.DIFFICULTY_EASY))
		{
			_ballPathRenderer.SetNumVisiblePoints(16);
		}
		else if (_currentRoundData.difficulty.Equals(LevelRound.DIFFICULTY_MEDIUM))
		{
			_ballPathRenderer.SetNumVisiblePoints(17);
		}
		else if (_currentRoundData.difficulty.Equals(LevelRound.DIFFICULTY_HARD))
		{
			_ballPathRenderer.SetNumVisiblePoints(18);
		}

		_panelHUD.OnGameRestart();
		_panelPause.OnGameRestart();
		_panelGameOver.OnGameRestart();
		_panelCatapult.OnGameRestart();
	}

	/// <summary>
	/// The null checks let this run even when references are not yet cached. Fire effects are
	/// paused only when the multiplier is above 1, the only case where they are shown.
	/// </summary>
	public void OnGamePaused()
	{
		_paused = true;

		if (_powerUpView != null)
		{
			_powerUpView.Pause();
		}

		if (_ball != null)
		{
			_ball.Pause();
		}

		if (_basket != null)
		{
			_basket.Pause();
		}

		if (_ballFireAnimation != null && !_ballFireAnimation.isPaused && _scoreMultiplier > 1)
		{
			_ballFireAnimation.Pause();
		}

		if (_hoopFireAnimation != null && !_hoopFireAnimation.isPaused && _scoreMultiplier > 1)
		{
			_hoopFireAnimation.Pause();
		}


		if (_panelCatapult != null)
		{
			_panelCatapult.OnGamePaused();
		}

		if (_panelHUD != null)
		{
			_panelHUD.OnPause();
		}

		if (_panelPause != null)
		{
			_panelPause.OnGamePaused();
		}
	}

	public void OnGameResumed()
	{
		// Clearing _paused lets FixedUpdate continue the post-shot timer.
		_paused = false;
		
		if (_powerUpView != null)
		{
			_powerUpView.Resume();
		}

		if (_ball != null)
		{
			_ball.Resume();
		}

		if (_basket != null)
		{
			_basket.Resume();
		}

		if (_ballFireAnimation != null && _ballFireAnimation.isPaused && _scoreMultiplier > 1)
		{
			_ballFireAnimation.gameObject.SetActive(true);
			_ballFireAnimation.Play();
			
			_hoopFireAnimation.gameObject.SetActive(true);
			_hoopFireAnimation.Play();
		}
		
		if (_panelPause != null)
		{
			_panelPause.OnGameResumed();
		}

		if (_panelHUD != null)
		{
			_panelHUD.OnGameResumed();
		}

		if (_panelCatapult != null)
		{
			_panelCatapult.OnGameResumed();
		}
	}

	/// <summary>
	/// Handler for the GAME_CONTINUED message registered in InitListeners.
	/// </summary>
	public void OnGameContinued()
	{
		OnGameResumed();
	}

	/// <summary>
	/// Marks the type active and applies immediate effects. AdditionalMultiplier adds one to the
	/// effective multiplier until a miss. AdditionalBall adds a ball up to the BallsInArcade cap.
	/// DoublePoints doubles the next hit. WiderHoop and AdditionalTime do nothing here; WiderHoop
	/// takes effect through CheckPowerUps.
	/// </summary>
	public void OnPowerUpCollected(PowerUpView pv)
	{
		_powerUps[pv.Type].Active = true;

		//handle power ups which have an immediate effect:

		//additional multiplier
		if (pv.Type == PowerUpType.AdditionalMultiplier)
		{
			_scoreModifier = 1;
			UpdateHUD();
		}

		//additional ball
		if (pv.Type == PowerUpType.AdditionalBall)
		{
			if (_ballsLeft < GameConfig.BallsInArcade)
			{
				_ballsLeft++;
				UpdateHUD();
			}
		}
		
		//double shot points
		if (pv.Type == PowerUpType.DoublePoints)
		{
			_bonusMultiplier = 2;
		}
		
		_panelHUD.OnPowerUpCollected(pv);
		_panelHUD.ShowPowerUp(pv);
	}
	
	void UpdateHUD()
	{
		ScoreUpdateData scoreUpdate = new ScoreUpdateData();
		scoreUpdate.Hits = _consecutiveHits;
		scoreUpdate.BallsLeft = _ballsLeft;
		scoreUpdate.Score = Score;
		// This sends the number of tries used, not the number left.
		scoreUpdate.TriesLeft = _triesTotal - _triesLeft;
		scoreUpdate.Multiplier = _scoreMultiplier + _scoreModifier;
		
		// fill becomes the combo minus the hits the current multiplier needed, which is zero or
		// negative below 5. With m=1 and a combo of 1, fill is -1 and the bar is (2-1)/2 = 0.5.
		float fill = _consecutiveHits;
		
		// multiplier ceiling
		if(_scoreMultiplier < 5)
		{
			for (int i = 2; i <= _scoreMultiplier + 1; i++)
			{
				fill -= i;
			}
		}
		
		
		scoreUpdate.MultiplierFill = ((fill == 0) ? 1 : ((_scoreMultiplier + 1) + fill) / (_scoreMultiplier + 1));
		// Right after a step-up the formula gives 0, as when m=3 at 5 hits gives (4-4)/4. A full
		// bar is shown then instead.
		if (scoreUpdate.MultiplierFill == 0 && _scoreMultiplier > 1)
		{
			scoreUpdate.MultiplierFill = 1;
		}

		_panelHUD.ScoreUpdated(scoreUpdate);
	}
}
