/*
 * Upgrades the monster whose id is this object's name, but only if it is next in line.
 */
using UnityEngine;

public class ShopMonsterManager : MonoBehaviour {

	void Start () {
	}

	void Update () {
	}

	public void ClickUp(){
		int id = int.Parse (this.gameObject.name.Replace ("(Clone)", string.Empty));
		// An object named 1003(Clone) passes only at monster level 3.
		if (id - 1000 != GameManager.Instance.GetMonsterLevel ()) {
			GameManager.Instance.DisplayError (Localization.Get ("Locked"), 1, 0);
			return;
		}
		GameManager.Instance.UpMonster (id);
	}


}
