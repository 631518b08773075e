// Stand-in for the Google Play Games plug-in's saved-game client: the signed-in user's saved games
// are kept in memory by file name.
using System;
using System.Collections.Generic;

namespace GooglePlayGames.BasicApi.SavedGame
{
	public class SavedGameClient
	{
		private readonly PlayGamesLocalUser _user;
		private readonly Dictionary<string, Metadata> _files = new Dictionary<string, Metadata>();

		internal SavedGameClient(PlayGamesLocalUser user)
		{
			_user = user;
		}

		public void OpenWithAutomaticConflictResolution(string filename, DataSource source, ConflictResolutionStrategy resolutionStrategy, Action<SavedGameRequestStatus, ISavedGameMetadata> callback)
		{
			if (!_user.authenticated)
			{
				callback(SavedGameRequestStatus.AuthenticationError, null);
				return;
			}
			if (string.IsNullOrEmpty(filename))
			{
				callback(SavedGameRequestStatus.BadInputError, null);
				return;
			}
			// The source and resolutionStrategy arguments are ignored here, and the callback runs
			// before the method returns. The plug-in itself uses them to choose between network
			// and cached data and to settle conflicting saves.
			if (!_files.ContainsKey(filename))
				_files[filename] = new Metadata(filename, string.Empty, TimeSpan.Zero, null);
			callback(SavedGameRequestStatus.Success, _files[filename]);
		}

		/// <summary>With no player to choose, the first saved game is taken, else a new one when creating is allowed.</summary>
		public void ShowSelectSavedGameUI(string uiTitle, uint maxDisplayedSavedGames, bool showCreateSaveUI, bool showDeleteSaveUI, Action<SelectUIStatus, ISavedGameMetadata> callback)
		{
			if (!_user.authenticated)
				callback(SelectUIStatus.AuthenticationError, null);
			else if (_files.Count > 0)
				callback(SelectUIStatus.SavedGameSelected, new List<Metadata>(_files.Values)[0]);
			else if (showCreateSaveUI)
				callback(SelectUIStatus.SavedGameSelected, new Metadata(string.Empty, string.Empty, TimeSpan.Zero, null));
			else
				callback(SelectUIStatus.UserClosedUI, null);
		}

		public void CommitUpdate(ISavedGameMetadata metadata, SavedGameMetadataUpdate updateForMetadata, byte[] updatedBinaryData, Action<SavedGameRequestStatus, ISavedGameMetadata> callback)
		{
			if (!_user.authenticated || metadata == null || !_files.ContainsKey(metadata.Filename))
			{
				callback(_user.authenticated ? SavedGameRequestStatus.BadInputError : SavedGameRequestStatus.AuthenticationError, null);
				return;
			}
			Metadata file = new Metadata(metadata.Filename, updateForMetadata.Description ?? metadata.Description, updateForMetadata.PlayedTime ?? metadata.TotalTimePlayed, updatedBinaryData);
			_files[metadata.Filename] = file;
			callback(SavedGameRequestStatus.Success, file);
		}

		/// <summary>Gives null for a saved game that was never written.</summary>
		public void ReadBinaryData(ISavedGameMetadata metadata, Action<SavedGameRequestStatus, byte[]> completedCallback)
		{
			Metadata file;
			if (!_user.authenticated || metadata == null || !_files.TryGetValue(metadata.Filename, out file))
				completedCallback(_user.authenticated ? SavedGameRequestStatus.BadInputError : SavedGameRequestStatus.AuthenticationError, null);
			else
				completedCallback(SavedGameRequestStatus.Success, file.Data);
		}

		private class Metadata : ISavedGameMetadata
		{
			public Metadata(string filename, string description, TimeSpan played, byte[] data)
			{
				Filename = filename;
				Description = description;
				TotalTimePlayed = played;
				Data = data;
				LastModifiedTimestamp = DateTime.Now;
			}

			public byte[] Data { get; private set; }
			public bool IsOpen { get { return true; } }
			public string Filename { get; private set; }
			public string Description { get; private set; }
			/// <summary>
			/// This is always null here, since WithUpdatedPngCoverImage stores nothing. The plug-in
			/// gives the address of the saved game's cover image.
			/// </summary>
			public string CoverImageURL { get { return null; } }
			public TimeSpan TotalTimePlayed { get; private set; }
			public DateTime LastModifiedTimestamp { get; private set; }

			public override string ToString()
			{
				return "[saved game " + Filename + "]";
			}
		}
	}

	public class SavedGameMetadataUpdate
	{
		internal string Description;
		internal TimeSpan? PlayedTime;

		public class Builder
		{
			private readonly SavedGameMetadataUpdate _update = new SavedGameMetadataUpdate();

			public Builder WithUpdatedDescription(string description)
			{
				_update.Description = description;
				return this;
			}

			public Builder WithUpdatedPlayedTime(TimeSpan newPlayedTime)
			{
				_update.PlayedTime = newPlayedTime;
				return this;
			}

			/// <summary>
			/// The image is dropped here. The plug-in's builder keeps it, so that the commit
			/// uploads it as the saved game's cover image.
			/// </summary>
			public Builder WithUpdatedPngCoverImage(byte[] newPngCoverImage)
			{
				return this;
			}

			public SavedGameMetadataUpdate Build()
			{
				return _update;
			}
		}
	}
}

namespace GooglePlayGames.BasicApi
{
	/// <summary>Named by the plug-in's interfaces in src/GooglePlayGames; nothing implements it here.</summary>
	public interface OnStateLoadedListener
	{
	}
}

namespace GooglePlayGames.BasicApi.Multiplayer
{
	/// <summary>Named by the plug-in's delegates in src/GooglePlayGames.</summary>
	public class Invitation
	{
	}

	/// <summary>Named by the plug-in's delegates in src/GooglePlayGames.</summary>
	public class TurnBasedMatch
	{
	}
}
