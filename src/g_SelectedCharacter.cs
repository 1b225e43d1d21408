// Selected character numbers.
public static class g_SelectedCharacter {
	public const int BATTLEMAGE = 1;
}
