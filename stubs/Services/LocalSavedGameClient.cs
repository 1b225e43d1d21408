// Stand-in for Google Play Games' saved-game client: each saved game is kept in the folder
// Application.persistentDataPath/SavedGames as NAME.bin (data), NAME.meta (description, then played time
// in ticks) and NAME.png (cover image, if one was committed).
using System;
using System.IO;
using UnityEngine;

namespace GooglePlayGames.BasicApi.SavedGame
{
	class LocalSavedGameClient : ISavedGameClient
	{
		class Metadata : ISavedGameMetadata
		{
			public string Filename;
			public string Description { get; set; }
			public TimeSpan TotalTimePlayed;

			public override string ToString()
			{
				return Filename;
			}
		}

		static string Folder
		{
			get { return Path.Combine(Application.persistentDataPath, "SavedGames"); }
		}

		static string FilePath(string name, string extension)
		{
			return Path.Combine(Folder, name + extension);
		}

		static Metadata Read(string name)
		{
			Metadata meta = new Metadata { Filename = name, Description = string.Empty };
			if (File.Exists(FilePath(name, ".meta")))
			{
				string[] lines = File.ReadAllLines(FilePath(name, ".meta"));
				meta.Description = lines[0];
				meta.TotalTimePlayed = TimeSpan.FromTicks(long.Parse(lines[1]));
			}
			return meta;
		}

		// The picker lists the kept saves and the player picks the first (a new, unnamed one if there are none).
		public void ShowSelectSavedGameUI(string uiTitle, uint maxDisplayedSavedGames, bool showCreateSaveUI, bool showDeleteSaveUI, Action<SelectUIStatus, ISavedGameMetadata> callback)
		{
			string[] files = Directory.Exists(Folder) ? Directory.GetFiles(Folder, "*.bin") : new string[0];
			Array.Sort(files);
			Console.WriteLine(uiTitle + ": " + files.Length + " saved game(s)");
			callback(SelectUIStatus.SavedGameSelected, Read(files.Length > 0 ? Path.GetFileNameWithoutExtension(files[0]) : string.Empty));
		}

		// A single device has no conflicting copies, so the strategy never applies.
		public void OpenWithAutomaticConflictResolution(string filename, DataSource source, ConflictResolutionStrategy resolutionStrategy, Action<SavedGameRequestStatus, ISavedGameMetadata> callback)
		{
			if (!File.Exists(FilePath(filename, ".bin")))
			{
				Directory.CreateDirectory(Folder);
				File.WriteAllBytes(FilePath(filename, ".bin"), new byte[0]);
			}
			callback(SavedGameRequestStatus.Success, Read(filename));
		}

		public void ReadBinaryData(ISavedGameMetadata metadata, Action<SavedGameRequestStatus, byte[]> completedCallback)
		{
			completedCallback(SavedGameRequestStatus.Success, File.ReadAllBytes(FilePath(((Metadata)metadata).Filename, ".bin")));
		}

		public void CommitUpdate(ISavedGameMetadata metadata, SavedGameMetadataUpdate updateForMetadata, byte[] updatedBinaryData, Action<SavedGameRequestStatus, ISavedGameMetadata> callback)
		{
			Metadata meta = Read(((Metadata)metadata).Filename);
			meta.Description = updateForMetadata.UpdatedDescription ?? meta.Description;
			meta.TotalTimePlayed = updateForMetadata.UpdatedPlayedTime ?? meta.TotalTimePlayed;
			File.WriteAllBytes(FilePath(meta.Filename, ".bin"), updatedBinaryData);
			File.WriteAllLines(FilePath(meta.Filename, ".meta"), new string[] { meta.Description, meta.TotalTimePlayed.Ticks.ToString() });
			if (updateForMetadata.UpdatedPngCoverImage != null)
			{
				File.WriteAllBytes(FilePath(meta.Filename, ".png"), updateForMetadata.UpdatedPngCoverImage);
			}
			callback(SavedGameRequestStatus.Success, meta);
		}
	}
}
