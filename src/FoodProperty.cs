using UnityEngine;

// One row of foodDB plus its icon.
public struct FoodProperty {
	public int id;
	public string name;
	public int createType;
	public int dropType;
	public int score;
	public Texture foodTexture;
}
