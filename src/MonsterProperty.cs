using UnityEngine;

// One row of monDB plus its two animation frames.
public struct MonsterProperty {
	public int id;
	public string name;
	public int level;
	public int atk;
	public int p_def;
	public int m_def;
	public int hp;
	public int drop_money;
	public int up_money;
	public Texture texture1;
	public Texture texture2;
}
