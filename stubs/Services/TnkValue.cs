// Stand-in for the Tnk ad plugin's TnkValue constants (only the one the game uses).
namespace TnkAd
{
	public static class TnkValue
	{
		// Close type of an interstitial closed with its exit button (the app-exit ad).
		public const int INTERSTITIAL_CLOSE_EXIT = 2;
	}
}
