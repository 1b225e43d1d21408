// One row of characterDB: the stats and gem costs of one stat level.
public struct CharacterProperty {
	public int level;
	public int p_atk;
	public int strMoney;
	public int speed;
	public int dexMoney;
	public int m_atk;
	public int intMoney;
	public int hp;
	public int hpMoney;
}
