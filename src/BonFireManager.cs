/*
 * A pooled bonfire that swaps between two textures every 0.3 seconds. While the game scrolls, it
 * moves along its right axis at a speed cached from LandManager. The first time its local x falls
 * between -50 and 0, it calls ActiveBreakTime once. Past -700 it clears isPass and returns itself
 * to the bonfire pool.
 */
using UnityEngine;
using System.Collections;

public class BonfireManager : MonoBehaviour {
	
	public enum BonfireState {READY, MOVE};
	
	BonfireState bonfireState;
	
	Texture[] bonfireTexture = new Texture[2];

	float speed;
	
	//ani    
	float aniSpeed = 0.3f;
	float delayTime;
	int aniKey;
	
	/// <summary>
	/// Latch that stops ActiveBreakTime from firing on every frame spent inside the window. It is
	/// reset before pooling, so a reused bonfire can trigger again.
	/// </summary>
	public bool isPass = false;
	
	Transform myTransform;
	
	void Awake(){
		myTransform = transform;	
	}
	
	void Start () {
		bonfireTexture[0] = Resources.Load("texture/bonfire/bonfire_1") as Texture;
		bonfireTexture[1] = Resources.Load("texture/bonfire/bonfire_2") as Texture;
		
		UpdateSpeed();
	}
	
	
	void Update () {
		PlayAni();
		
		if(GameManager.Instance.IsScroll()){
			myTransform.Translate(Vector3.right * speed * Time.deltaTime);
		}
		
		if((myTransform.localPosition.x < 0) && (myTransform.localPosition.x > -50) && (isPass == false)){
			isPass = true;
			GameManager.Instance.ActiveBreakTime();
		}
		
		if(myTransform.localPosition.x < -700){
			isPass = false;
			StartCoroutine(PushGO(GameManager.Instance.bonfirePool, gameObject, 0f));
		}		
	}
	
	void PlayAni(){
		if(delayTime <= 0){
			// aniKey goes 0 to 1, then 1 to 2, and the check resets 2 to 0, so the two textures
			// alternate.
			GetComponent<Renderer>().material.mainTexture = bonfireTexture[aniKey++];
			if(aniKey > 1){
				aniKey = 0;
			}
			delayTime = aniSpeed;
		}else{
			delayTime -= Time.deltaTime;
		}
	}
	
	public void SetState(BonfireState state){
		bonfireState = state;
	}
	
	BonfireState GetState(){
		return bonfireState;
	}
	
	public IEnumerator PushGO(ObjectPool<GameObject> pool, GameObject obj, float waitSecond){
		yield return new WaitForSeconds(waitSecond);
		
		SetState(BonfireState.READY);
		obj.SetActive(false);
		pool.push(obj);
	}
	
	public void DeactiveBonfire(){			
		StartCoroutine(PushGO(GameManager.Instance.bonfirePool, gameObject, 0f));
	}
	
	public void UpdateSpeed(){
		// The speed is read only in Start and when this is called, so changes in LandManager speed
		// need an explicit call.
		speed = GameObject.Find("LandManager").GetComponent<LandManager>().GetSpeed();
	}
}
