/*
 * A pooled bomb that explodes on touching anything tagged Monster, Deco or land. It spawns the
 * "effect03" effect at its position with z forced to -5 and tags it "bomb". It schedules that
 * effect's return to the FX pool after 0.3 seconds, plays a sound, returns itself to the bomb
 * pool, then shakes the camera and vibrates.
 */
using UnityEngine;

public class BombManager : MonoBehaviour {
		
	void Start () {
				
	}
	
	
	void Update () {		
	}
		
	void DeactiveBomb(){
		PushGO(GameManager.Instance.bombPool, gameObject);
	}
	
	public void PushGO(ObjectPool<GameObject> pool, GameObject obj){
		obj.SetActive(false);
		pool.push(obj);
	}
	
	// 트리거 충돌 처리
	void OnTriggerEnter(Collider collider){
		
		if(collider.CompareTag("Monster") || collider.CompareTag("Deco") || collider.CompareTag("land")){
			GameObject obj = FxManager.Instance.Play_Fx("effect03", transform.position);
			
			Vector3 fxPos = obj.transform.localPosition;
			fxPos.z = -5;
			obj.transform.localPosition = fxPos;
			
			obj.tag = "bomb";
			
			// The coroutine is started on FxManager, not on this bomb. A coroutine on this object
			// would stop once DeactiveBomb deactivates it.
			FxManager.Instance.StartCoroutine(FxManager.Instance.PushGO("effect03", obj, 0.3f));
			
			SoundManager.Instance.Play_Effect_Sound("sfx_se_bomb_explosion", false, 0.65f);
			
			DeactiveBomb();
			
			GameManager.Instance.Shake(0.3f, 0.02f);
			GameManager.Instance.Vibrate(1, 0.1f, true);
		}
	}
}
