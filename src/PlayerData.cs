/*
 * Keeps the player's profile (coins, owned levels, boards and balls, the selected items, sound,
 * music, language and the tutorial flag) in one lazily created instance and stores it in
 * PlayerPrefs as one '|'-separated string under a key that starts with the user id. FromString and
 * ToString convert between that string and the fields, and the coin, purchase and setting methods
 * write it back through Save or Save(false). The cloud path uses Play Games saved games: each open
 * request ends in SavedGameOpened, which commits the current string when _isSaving is true and
 * otherwise reads the file and passes it to FromString, so _isSaving must be set before the
 * request is made.
 */
using System.Collections.Generic;

using UnityEngine;
using System;
using GooglePlayGames;
using GooglePlayGames.BasicApi;

using UnityEngine.SocialPlatforms;
using System.Text;
using UnityEngine.SocialPlatforms.Impl;

using GooglePlayGames.BasicApi.SavedGame;

public class PlayerData {

	public int Coins
	{
		get { return _coins; }
	}

	/// <summary>
	/// The full key is _userId + this suffix, so each signed-in user and the signed-out profile,
	/// whose id is empty, keep separate strings.
	/// </summary>
	private const string PlayerPrefsGameKey = "hood-hoops";
	
	private static PlayerData _instance;

	/// <summary>
	/// Created and loaded on first access while _userId is still empty, so the first load is always
	/// the signed-out profile.
	/// </summary>
	public static PlayerData Instance{
		get{
			if(_instance == null)
			{
				_instance = new PlayerData();
				_instance.LoadFromDisk();
			}

			return _instance;
		}
	}
	/// <summary>
	/// Empty while signed out; the authentication methods change it and reload, which swaps in the
	/// other profile.
	/// </summary>
	private string _userId = string.Empty;
	private int _coins;
	private bool _isSoundOn;
	private bool _isMusicOn;
	
	private List<PlayerLevelData> _levels;
	private List<PlayerBoardData> _boards;
	private List<PlayerBallData> _balls;
	private string _selectedBall = "ball_default";
	private string _selectedBoard = "board_default";
	private bool _tutorialCompleted;
	/// <summary>
	/// LoadFromCloud sets this to false and SaveToCloud sets it to true; the saved-game callbacks
	/// read it to choose between reading and writing.
	/// </summary>
	private bool _isSaving;
	/// <summary>
	/// Only captured while null and never cleared, so every later cloud save reuses the first
	/// screenshot.
	/// </summary>
	private Texture2D _screenImage;
	
	
	/// <summary>
	/// Replaces the in-memory profile with whatever is stored under the current key, or with the
	/// fallback string when nothing is stored.
	/// </summary>
	public void LoadFromDisk()
	{
		// The fallback has no tutorial_complete entry, so a new profile starts with the tutorial
		// not done.
		string data = PlayerPrefs.GetString(_userId+PlayerPrefsGameKey, "levels:level_suburbs|purchased_boards:board_default|purchased_balls:ball_standard|selected_board:board_default|selected_ball:ball_standard|sound_on:1|music_on:1|language:English|coins:0");
		FromString(data);
	}

	/// <summary>
	/// Switches to the signed-in user's key before reloading, so memory then holds that user's
	/// profile, or the fallback if they have none yet.
	/// </summary>
	public void AuthenticationSucceded()
	{
		_userId = Social.localUser.id;
		LoadFromDisk();
		
		// PlayerPrefs.Save flushes this flag to storage straight away.
		PlayerPrefs.SetInt("autoLogin",1);
		PlayerPrefs.Save();
	}

	/// <summary>
	/// Returns to the shared signed-out profile.
	/// </summary>
	public void AuthenticationFailed()
	{
		_userId = string.Empty;
		LoadFromDisk();
	}

	public void OnUserSignOut()
	{
		_userId = string.Empty;
		LoadFromDisk();
	}

	/// <summary>
	/// Splits on '|' and matches each entry by the prefix it starts with (IndexOf == 0); inside an
	/// entry, ':' separates the name from its values, so "coins:25" sets _coins to 25. Entries that
	/// are absent leave their fields as they were, and tutorial_complete can only set the flag to
	/// true. The levels, purchased_boards and purchased_balls entries must be present, because the
	/// loops below index their split arrays. sound_on and music_on count as on only for the value
	/// 1, and int.Parse throws on a value that is not numeric.
	/// </summary>
	public void FromString(string s)
	{
		string[] broken = s.Split('|');
		string[] levels = null;
		string[] boards= null;
		string[] balls = null;


		// An entry whose prefix matches none of the names is ignored.
		for(int j=0; j<broken.Length; j++)
		{
			if(broken[j].IndexOf("levels")==0)
				levels = broken[j].Split(':');
			
			else if(broken[j].IndexOf("purchased_boards")==0)
				boards = broken[j].Split(':');
			
			else if(broken[j].IndexOf("purchased_balls")==0)
				balls = broken[j].Split(':');
			
			else if(broken[j].IndexOf("selected_board")==0)
				_selectedBoard = broken[j].Split(':')[1];
			
			else if(broken[j].IndexOf("selected_ball")==0)
				_selectedBall = broken[j].Split(':')[1];
			
			else if(broken[j].IndexOf("sound_on")==0)
				_isSoundOn = int.Parse(broken[j].Split(':')[1]) == 1;
			
			else if(broken[j].IndexOf("music_on")==0)
				_isMusicOn = int.Parse(broken[j].Split(':')[1]) == 1;
			
			else if(broken[j].IndexOf("language")==0)
				Localization.language = broken[j].Split(':')[1];
			
			else if(broken[j].IndexOf("coins")==0)
				_coins = int.Parse(broken[j].Split(':')[1]);

			else if(broken[j].IndexOf("tutorial_complete")==0)
				_tutorialCompleted = true;
		
		}

		// Index 0 of each split array is the entry name, so the items start at i = 1; "levels:a:b"
		// gives the two levels a and b.
		_levels = new List<PlayerLevelData>();
		for(int i = 1; i < levels.Length; i++) 
		{
			PlayerLevelData ld = new PlayerLevelData();
			ld.id = levels[i];
			// Unlocked state is not stored, so every item that is loaded comes back unlocked.
			ld.unlocked = true;
			_levels.Add(ld);
		}


		_boards = new List<PlayerBoardData>();
		for(int i = 1; i < boards.Length; i++) 
		{
			PlayerBoardData ld = new PlayerBoardData();
			ld.id = boards[i];
			ld.unlocked = true;
			_boards.Add(ld);
		}


		_balls = new List<PlayerBallData>();
		for(int i = 1; i < balls.Length; i++) 
		{
			PlayerBallData ld = new PlayerBallData();
			ld.id = balls[i];
			ld.unlocked = true;
			_balls.Add(ld);
		}


	}

	/// <summary>
	/// Writes the format that FromString reads, in a fixed order, saving only ids. Because it hides
	/// object.ToString instead of overriding it, only calls made through a PlayerData-typed
	/// reference reach this method.
	/// </summary>
	public new string ToString()
	{
		string output = string.Empty;

		output+="levels:";
		for(int i=0; i<_levels.Count; i++)
		{
			// The ':' separator goes before each id except the first, so ids a and b give
			// "levels:a:b".
			output+= (i>0?":":string.Empty)+_levels[i].id;
		}

		output+="|purchased_boards:";
		for(int i=0; i<_boards.Count; i++)
		{
			output+= (i>0?":":string.Empty)+_boards[i].id;
		}


		output+="|purchased_balls:";
		for(int i=0; i<_balls.Count; i++)
		{
			output+= (i>0?":":string.Empty)+_balls[i].id;
		}

		output+="|selected_board:"+_selectedBoard;
		output+="|selected_ball:"+_selectedBall;
		output+="|sound_on:"+(_isSoundOn?"1":"0");
		output+="|music_on:"+(_isMusicOn?"1":"0");
		// Language comes from the static Localization setting, so it is shared by every profile.
		output+="|language:"+Localization.language;
		output+="|coins:"+_coins.ToString();
		// Written only when true; the flag has no value part.
		if(_tutorialCompleted)
			output+="|tutorial_complete";

		return output;
	}
	
	
	/// <summary>
	/// A null array means no cloud data exists yet. Otherwise the bytes are decoded with the same
	/// Encoding.Default used when writing, and FromString replaces memory; nothing is written to
	/// PlayerPrefs here, so the cloud profile reaches disk on the next Save.
	/// </summary>
	private void ProcessCloudData(byte[] cloudData)
	{
		if (cloudData == null)
		{
			Debug.Log("No data saved to the cloud yet...");
			return;
		}

		Debug.Log("Decoding cloud data from bytes.");
		FromString(System.Text.Encoding.Default.GetString(cloudData));
		Debug.Log("Merging with existing game progress.");
	}

	public void LoadFromCloud()
	{
		Debug.Log("Loading game progress from the cloud.");
		// Must be false before the open, so that SavedGameOpened reads instead of writing.
		_isSaving = false;
		
		// Open the file to get the current state in order to show "current overwrites cloud, etc".
		((PlayGamesPlatform) Social.Active).SavedGame.OpenWithAutomaticConflictResolution(
			"hood_hoops_save",
			DataSource.ReadCacheOrNetwork,
			ConflictResolutionStrategy.UseLongestPlaytime,
			SavedGameOpened);
	}

	private void SaveToCloud(string filename)
	{	
		// When not authenticated, nothing happens and _isSaving is left unchanged.
		if(Social.localUser.authenticated)
		{
			// Save game progress to the cloud.
			Debug.Log("Saving progress to the cloud...");
			// Set before either request, so the callback chain writes instead of reading.
			_isSaving = true;
			
			if (filename == null)
			{
				// null means it is a brand new save
				((PlayGamesPlatform) Social.Active).SavedGame.ShowSelectSavedGameUI(
					"Save game progress", 
					4,
					true, //allow create
					true, //allow delete
					SavedGameSelected);
			}
			else
			{
				// save over the existing save, no UI necessary
				((PlayGamesPlatform) Social.Active).SavedGame.OpenWithAutomaticConflictResolution(
					filename,
					DataSource.ReadCacheOrNetwork,
					ConflictResolutionStrategy.UseLongestPlaytime,
					SavedGameOpened);
			}
		}
	}
	
	/// <summary>
	/// Only a successful selection goes on to open a file; any other status is just logged.
	/// </summary>
	public void SavedGameSelected (SelectUIStatus status, ISavedGameMetadata game) {
		if (status == SelectUIStatus.SavedGameSelected)
		{
			// handle selected game save
			string filename = game.Filename;
			
			Debug.Log("opening saved game:  "+game);

			// A missing name is only generated while saving; when reading, the filename is passed
			// on as given.
			if(_isSaving)
			{
				// need to create a new savename
				if (filename == null || filename.Length == 0)
				{
					// ToBinary returns a long, so the name is "save" followed by its decimal
					// digits.
					filename = "save" + DateTime.Now.ToBinary(); //nothing selected initially, create a default signature
				}
			}
			
			((PlayGamesPlatform) Social.Active).SavedGame.OpenWithAutomaticConflictResolution(
				filename, 
				DataSource.ReadCacheOrNetwork,
				ConflictResolutionStrategy.UseLongestPlaytime,
				SavedGameOpened);
		}
		else
		{
			// handle cancel or error
			Debug.LogWarning("Error selecting save game: "+status);
		}
	}
	
	/// <summary>
	/// The single end point for every open request: on success it commits while saving and reads
	/// otherwise, and each path reports to its own callback.
	/// </summary>
	public void SavedGameOpened(SavedGameRequestStatus status, ISavedGameMetadata game)
	{
		if (status == SavedGameRequestStatus.Success) 
		{
			// handle reading or writing of saved game.
			if(_isSaving){
				
				// Captures only once; after that, _screenImage is always set before encoding.
				if(_screenImage == null){
					CaptureScreenshot();
				}
				
				byte[] png = _screenImage != null ? 
					_screenImage.EncodeToPNG() : 
					null;
				
				Debug.Log("Saving to "+game);
				// ToString here is this class's profile string, encoded with the same
				// Encoding.Default that ProcessCloudData decodes with.
				byte[] myData = System.Text.Encoding.Default.GetBytes(ToString());
				
				// Each commit sets the played time to a fixed 15 minutes, whatever the actual play
				// time.
				TimeSpan ts = new TimeSpan(0,15,0);	
				
				SavedGameMetadataUpdate.Builder builder = new SavedGameMetadataUpdate.Builder();
				
				builder = builder
					.WithUpdatedPlayedTime(ts)
						.WithUpdatedDescription("Saved Game at " + DateTime.Now);
				if (png != null) {
					Debug.Log("Save image of len "+png.Length);
					builder = builder.WithUpdatedPngCoverImage(png);
				}
				else
					Debug.Log("No image avail");
				
				// Build freezes the updates collected above; the commit result goes to
				// SavedGameWritten.
				SavedGameMetadataUpdate updatedMetadata = builder.Build();				
				
				((PlayGamesPlatform) Social.Active).SavedGame.CommitUpdate(
					game,
					updatedMetadata,
					myData,
					SavedGameWritten);
			}
			else
			{
				((PlayGamesPlatform) Social.Active).SavedGame.ReadBinaryData(
					game,
					SavedGameLoaded);
			}
		}
		else
		{
			// handle error
			Debug.LogWarning("Error opening game: "+status);
		}
	}
	
	/// <summary>
	/// Only a successful read reaches ProcessCloudData, which also handles a null byte array.
	/// </summary>
	public void SavedGameLoaded(SavedGameRequestStatus status, byte[] data)
	{
		if (status == SavedGameRequestStatus.Success)
		{
			Debug.Log("SaveGameLoaded, success="+status);
			ProcessCloudData(data);
		} 
		else 
		{
			Debug.LogWarning("Error reading game: "+status);
		}    
	}
	
	/// <summary>
	/// Reached only after a commit; it only logs the outcome.
	/// </summary>
	public void SavedGameWritten(SavedGameRequestStatus status, ISavedGameMetadata game)
	{
		if (status == SavedGameRequestStatus.Success)
		{
			// handle reading or writing of saved game.
			Debug.Log("Game "+game.Description+" written");
		}
		else
		{
			// handle error
			Debug.LogWarning("Error saving game: "+status);
		}
	}

	/// <summary>
	/// Sized to the current screen; ReadPixels copies from the render target active at the time of
	/// the call into the texture's origin, and Apply uploads those pixels.
	/// </summary>
	public void CaptureScreenshot(){
		
		_screenImage = new Texture2D(Screen.width,Screen.height);
		_screenImage.ReadPixels(new Rect(0, 0, Screen.width, Screen.height), 0, 0);
		_screenImage.Apply();
		Debug.Log("Captured screen: "+_screenImage);
	}


	/*
	 * 
	 * 
	 * 
	 * MISC DATA MANIPULATION
	 * 
	 * 
	 * 
	 * 
	 */

	public void Save()
	{
		// Writes the current profile under the user-specific key, and PlayerPrefs.Save flushes it
		// to storage; ToString is built once for the log and once for the write.
		Debug.Log(">>> SAVE "+ToString());

		PlayerPrefs.SetString(_userId+PlayerPrefsGameKey, ToString());
		PlayerPrefs.Save();

		if(Social.localUser.authenticated)
		{
		}

	} 

	/// <summary>
	/// Does the same local write as Save(), whatever the value of toCloud.
	/// </summary>
	public void Save(bool toCloud)
	{
		Debug.Log(">>> toCloud: "+toCloud+" >> SAVE "+ToString());

		PlayerPrefs.SetString(_userId+PlayerPrefsGameKey, ToString());
		PlayerPrefs.Save();
		
		if(toCloud && Social.localUser.authenticated)
		{
		}
	} 


	/// <summary>
	/// Each sound or music setter persists the change at once.
	/// </summary>
	public void SetSound(bool val)
	{
		_isSoundOn = val;
		Save();
	}

	public bool IsSoundOn
	{
		get { return _isSoundOn; }
	}
	
	public void SetMusic(bool val)
	{
		_isMusicOn = val;
		Save();
	}
	
	public bool IsMusicOn
	{
		get { return _isMusicOn; }
		
	}

	/// <summary>
	/// Only a strictly greater score is stored, so an equal score returns false. The score goes
	/// into its own int key, for example "highscore_level_suburbs_" plus the mode for an empty user
	/// id, and the PlayerPrefs.Save inside Save() flushes that key along with the profile string.
	/// </summary>
	public bool UpdateHighScore(int score)
	{
		if(score > HighScore)
		{
			PlayerPrefs.SetInt(_userId+"highscore_"+Game.Instance.SelectedLevel+"_"+Game.Instance.SelectedMode, score);
			Instance.Save();
			return true;
		} 
		return false;
	}

	public int HighScore 
	{
		// GetInt returns 0 for a key that is not set, so any positive first score counts as a new
		// high score.
		get { return PlayerPrefs.GetInt(_userId+"highscore_"+Game.Instance.SelectedLevel+"_"+Game.Instance.SelectedMode); }
	}

	/// <summary>
	/// There is no range check: a negative amount subtracts, and int addition wraps on overflow in
	/// C#'s default unchecked context.
	/// </summary>
	public void CoinsEarned(int earnedCoins) 
	{
		_coins += earnedCoins;
		Save();
	}

	/// <summary>
	/// Spending exactly the balance is allowed and leaves 0; a negative amount always passes the
	/// check and raises the balance.
	/// </summary>
	public bool SpendCoins(int coinsSpent)
	{
		if(coinsSpent <= _coins)
		{
			_coins -= coinsSpent;
			Save();
			return true;
		}
		return false;
	}

	/// <summary>
	/// Returns false without spending when the id is already owned or the balance is too low.
	/// Example: with 100 coins, an unowned level costing 60 leaves 40, saving once inside
	/// SpendCoins and again after the add.
	/// </summary>
	public bool PurchaseLevel(string id, int cost, string mode)
	{
		if(cost <= _coins)
		{
			// This is the live _levels list, not a copy.
			List<PlayerLevelData> data = LevelsPurchased;

			bool found = false;
			for(int i = 0; i < data.Count && !found; i++) 
			{
				if(id.Equals(data[i].id)){
					found = true;
				}
			}

			if(!found && SpendCoins(cost))
			{
				PlayerLevelData nld = new PlayerLevelData();
				nld.id = id;
				_levels.Add(nld);
				Save();
				return true;
			} else {
				return false;
			}
		} else {
			return false;
		}


	}
	
	/// <summary>
	/// Runs the same ownership and balance checks as PurchaseLevel, then also equips the new ball.
	/// </summary>
	public bool PurchaseBall(string id, int cost)
	{	
		List<PlayerBallData> data = BallsPurchased;
		
		if(cost <= _coins) 
		{
			bool found = false;
			for(int i = 0; i < data.Count && !found; i++) 
			{
				if(id.Equals(data[i].id)){
					found = true;
				}
			}
			
			if(!found && SpendCoins(cost))
			{
				PlayerBallData nld = new PlayerBallData();
				nld.id = id;
				_balls.Add(nld);

				_selectedBall = nld.id;
				Save();
				return true;
			}
			else
			{
				return false;
			}		
		}
		else
		{
			return false;
		}
	}

	/// <summary>
	/// Mirrors PurchaseBall for boards, and equips the bought board.
	/// </summary>
	public bool PurchaseBoard(string id, int cost)
	{	
		List<PlayerBoardData> data = BoardsPurchased;
		
		bool found = false;
		if(cost <= _coins)
		{
			for(int i = 0; i < data.Count && !found; i++) 
			{
				if(id.Equals(data[i].id)){
					found = true;
				}
			}
			
			if(!found && SpendCoins(cost))
			{
				PlayerBoardData nld = new PlayerBoardData();
				nld.id = id;
				_boards.Add(nld);

				_selectedBoard = nld.id;
				Save();
				return true;
			}
			else
			{
				return false;
			}

		} 
		else
		{
			return false;
		}
	}

	/// <summary>
	/// These getters return the live lists, so a caller that changes them changes what the next
	/// Save writes.
	/// </summary>
	public List<PlayerLevelData> LevelsPurchased {
		get { return _levels; }
	}
	public List<PlayerBallData> BallsPurchased {
		get { return _balls; }
	}

	public List<PlayerBoardData> BoardsPurchased {
		get { return _boards; }
	}

	/// <summary>
	/// The setter does not check ownership; any id is stored and persisted.
	/// </summary>
	public string EquipedBall {
		get { return _selectedBall; } 
		set { 
			_selectedBall = value;
			Save(false);
		}
	}

	public string EquipedBoard {
		get { return _selectedBoard; } 
		set { 
			_selectedBoard = value;
			Save(false);
		}
	}

	/// <summary>
	/// Setting false persists by leaving the entry out of the saved string.
	/// </summary>
	public bool TutorialCompleted {
		get { return _tutorialCompleted; }
		set {
			_tutorialCompleted = value;
			Save(false);
		}
	}



	/// <summary>
	/// Persists a zero balance; the owned items are kept.
	/// </summary>
	public void ClearCoins()
	{
		_coins = 0;
		Save();
	}

	/// <summary>
	/// Unlike the LoadFromDisk fallback, this string includes tutorial_complete, so a cleared
	/// profile keeps the tutorial marked done.
	/// </summary>
	public void ClearInventory()
	{
		// Replaces the stored string and reloads it, so memory holds the default profile too.
		PlayerPrefs.SetString(_userId+PlayerPrefsGameKey, "levels:level_suburbs|purchased_boards:board_default|purchased_balls:ball_standard|selected_board:board_default|selected_ball:ball_standard|sound_on:1|music_on:1|language:English|tutorial_complete|coins:0");
		// The new string is set in PlayerPrefs, but PlayerPrefs.Save is not called here.
		LoadFromDisk();
	}
}

/// <summary>
/// Only id is persisted, through PlayerData.ToString; unlocked is set only by FromString, and
/// highScore is never read or written there.
/// </summary>
public class PlayerLevelData 
{
	public string id = string.Empty;
	public bool unlocked;
	public int highScore;
}
