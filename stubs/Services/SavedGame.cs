// Stand-in for Google Play Games' saved-game API (GooglePlayGames.BasicApi.SavedGame): the client interface,
// metadata, metadata update and status enums, with only the members and values the game uses.
using System;

namespace GooglePlayGames.BasicApi.SavedGame
{
	public enum SelectUIStatus
	{
		SavedGameSelected
	}

	/// <summary>
	/// Success is the only status in this stub, unlike Google Play Games, whose
	/// SavedGameRequestStatus also has failure values such as TimeoutError and InternalError.
	/// </summary>
	public enum SavedGameRequestStatus
	{
		Success
	}

	public enum ConflictResolutionStrategy
	{
		UseLongestPlaytime
	}

	public interface ISavedGameMetadata
	{
		string Description { get; }
	}

	public interface ISavedGameClient
	{
		void ShowSelectSavedGameUI(string uiTitle, uint maxDisplayedSavedGames, bool showCreateSaveUI, bool showDeleteSaveUI, Action<SelectUIStatus, ISavedGameMetadata> callback);
		void OpenWithAutomaticConflictResolution(string filename, DataSource source, ConflictResolutionStrategy resolutionStrategy, Action<SavedGameRequestStatus, ISavedGameMetadata> callback);
		void ReadBinaryData(ISavedGameMetadata metadata, Action<SavedGameRequestStatus, byte[]> completedCallback);
		void CommitUpdate(ISavedGameMetadata metadata, SavedGameMetadataUpdate updateForMetadata, byte[] updatedBinaryData, Action<SavedGameRequestStatus, ISavedGameMetadata> callback);
	}

	// Fields left unset (null) keep the saved game's current value.
	public struct SavedGameMetadataUpdate
	{
		public string UpdatedDescription { get; private set; }
		public TimeSpan? UpdatedPlayedTime { get; private set; }
		public byte[] UpdatedPngCoverImage { get; private set; }

		public class Builder
		{
			SavedGameMetadataUpdate update;

			public Builder WithUpdatedDescription(string description)
			{
				update.UpdatedDescription = description;
				return this;
			}

			public Builder WithUpdatedPlayedTime(TimeSpan playedTime)
			{
				update.UpdatedPlayedTime = playedTime;
				return this;
			}

			public Builder WithUpdatedPngCoverImage(byte[] pngImage)
			{
				update.UpdatedPngCoverImage = pngImage;
				return this;
			}

			public SavedGameMetadataUpdate Build()
			{
				return update;
			}
		}
	}
}
