/*
 * Moves a dropped key: it falls under physics until its local y reaches -200, then flies toward
 * the object named Key. Once close, it awards one key, plays a pickup sound and returns to the key
 * pool.
 */
using UnityEngine;

public class KeyManager : MonoBehaviour 
{
	private bool bToKey;
	private Vector3 targetPos;

	// Use this for initialization
	void Start () 
	{
		targetPos=GameObject.Find("Key").transform.localPosition;
	}
	
	// Update is called once per frame
	void Update () 
	{
		if(bToKey)
		{
			// Covers 8 times deltaTime of the remaining gap each frame, so the key only approaches
			// the target, and the 5-unit check is what ends the flight.
			transform.localPosition=Vector3.Lerp(transform.localPosition, targetPos, 8.0F * Time.deltaTime);
			
			if(Vector3.Distance(transform.localPosition, targetPos) < 5.0F)
			{
				CharacterManager.Instance.AddKey(1);
				StartCoroutine(GameManager.Instance.PushGO(GameManager.Instance.keyPool, gameObject, 0));

				bToKey=false;

				SoundManager.Instance.Play_Effect_Sound("sfx_se_get_chest_key_01", false, 0.65f);
			}
		}
		else
		{
			if(transform.localPosition.y <= -200.0F)
			{
				GetComponent<Rigidbody>().velocity=Vector3.zero;
				GetComponent<Rigidbody>().useGravity=false;
				bToKey=true;
			}
		}
	}

	public void DeactiveKey()
	{
		StartCoroutine(GameManager.Instance.PushGO(GameManager.Instance.keyPool, gameObject, 0));
	}
}
