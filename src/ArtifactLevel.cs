// Levels of the twenty artifacts, in artifact number order 1..20.
public struct ArtifactLevel {
	/// <summary>
	/// Fields follow artifact numbers in order, so SkullRingLevel belongs to artifact 1 and
	/// LampMagicLevel to artifact 20. A default ArtifactLevel has all twenty levels at zero.
	/// </summary>
	public int SkullRingLevel;
	public int HeartStoneLevel;
	public int RingStrengthLevel;
	public int MagicBookLevel;
	public int NecklaceDefenceLevel;
	public int MushroomLifeLevel;
	public int EyeTreaureLevel;
	public int SkullAccessoryLevel;
	public int ManaMarbleLevel;
	public int MushroomManaLevel;
	public int NecklaceManaLevel;
	public int NecklaceTreasureLevel;
	public int JewelProtectectionLevel;
	public int SpellBookRecluseLevel;
	public int SpellBookDestroyerLevel;
	public int RingHealthLevel;
	public int RingManaLevel;
	public int FeatherGriffonLevel;
	public int CandlestickLuckLevel;
	public int LampMagicLevel;
}
