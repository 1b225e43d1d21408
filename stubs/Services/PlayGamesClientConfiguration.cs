// Stand-in for Google Play Games' PlayGamesClientConfiguration: only the saved-games switch the game sets.
namespace GooglePlayGames.BasicApi
{
	public struct PlayGamesClientConfiguration
	{
		public bool EnableSavedGames { get; private set; }

		public class Builder
		{
			bool enableSavedGames;

			public Builder EnableSavedGames()
			{
				enableSavedGames = true;
				return this;
			}

			public PlayGamesClientConfiguration Build()
			{
				return new PlayGamesClientConfiguration { EnableSavedGames = enableSavedGames };
			}
		}
	}
}
