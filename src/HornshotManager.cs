/*
 * Enemy projectile that returns to hornPool when it hits the character, a sword or a laser, or
 * after enough fireball hits. A character hit deals random damage from 2000 to 2999. Fireballs are
 * absorbed twice, and the third one removes it. When it has a trail, the trail is cleared for one
 * frame before the object is pooled.
 */
using UnityEngine;
using System.Collections.Generic;
using System.Collections;

public class HornshotManager: MonoBehaviour {

	/// <summary>
	/// Number of fireball hits absorbed so far, reset whenever the shot is pooled.
	/// </summary>
	int iCounter = 0;

	// Use this for initialization
	void Start () {	
	}

	// Update is called once per frame
	void Update () {
	
	}

	void DeactiveHornshot()
	{
		iCounter = 0;
		PushGO (GameManager.Instance.hornPool, this.gameObject);
	}

	public void PushGO(ObjectPool <GameObject> pool, GameObject obj)
	{
		TrailRenderer Tr = obj.GetComponentInChildren<TrailRenderer>();
		if (Tr)
		{
			StartCoroutine(ResetTrailRenderer(Tr, this.name, obj));
		}
		else
		{
			obj.SetActive(false);
			pool.push(obj);
		}        
	}

	IEnumerator ResetTrailRenderer(TrailRenderer tr, string name, GameObject obj)
	{
		float TrailTime = tr.time;
		// Setting the trail time to -1 for one frame wipes the old trail, so a reused shot does
		// not draw a line from its previous position.
		tr.time = -1;

		yield return new WaitForEndOfFrame();

		tr.time = TrailTime;

		obj.SetActive(false);
		// This path always pushes into GameManager's hornPool.
		GameManager.Instance.hornPool.push(obj);
	}

	void OnTriggerEnter(Collider collider)
	{
		if (collider.CompareTag("Character"))
		{
			CharacterManager.Instance.Hitted(Random.Range(2000, 3000), false, 0);
			Debug.Log("OnTrigger Enter - char");
			DeactiveHornshot();
		}
		else if (collider.CompareTag("sword"))
		{
			GameObject obj = FxManager.Instance.Play_Fx("FX_Attack", transform.position);
			Vector3 fxLocal = obj.transform.localPosition;
			fxLocal.z = -5f;
			obj.transform.localPosition = fxLocal;

			FxManager.Instance.StartCoroutine(FxManager.Instance.PushGO("FX_Attack", obj, 0.6f));

			DeactiveHornshot();
		}
		else if (collider.CompareTag("Fireball"))
		{
			// With counter values 0, 1, 2, the third fireball deactivates the shot.
			if (iCounter >= 2)
			{
				DeactiveHornshot();
				iCounter = 0;
			}
			else
				iCounter++;            
		}
        else if (collider.CompareTag("laser"))
        {
            DeactiveHornshot();
        }
	}
}
