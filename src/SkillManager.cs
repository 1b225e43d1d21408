/*
 * Button handlers that pass skill taps on to the character's two skill attacks.
 */
using UnityEngine;

public class SkillManager : MonoBehaviour {

	void Start () {
	}

	void Update () {
	}

	public void ClickSkill(){
		CharacterManager.Instance.SkillAttack (0);
	}

	public void ClickWSkill(){
		CharacterManager.Instance.SkillAttack2 ();
	}
}
