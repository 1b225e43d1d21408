// Stand-in for Google Play Games' DataSource: where a saved game is read from (only the value the game passes).
namespace GooglePlayGames.BasicApi
{
	public enum DataSource
	{
		ReadCacheOrNetwork
	}
}
