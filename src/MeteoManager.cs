using UnityEngine;

public class MeteoManager : MonoBehaviour
{
    // Use this for initialization
    void Start ()
    {
		
	}
	
	// Update is called once per frame
	void Update ()
    {
	}

    /// <summary>
    /// Called once the meteor has hit the ground, to hand it back to the GameManager's meteor pool.
    /// </summary>
    void DeactiveMeteo()
    {
        PushGO(GameManager.Instance.meteoPool, gameObject);
    }

    /// <summary>
    /// Deactivates the object before pushing it, so pooled meteors are hidden.
    /// </summary>
    public void PushGO(ObjectPool<GameObject> pool, GameObject obj)
    {
        obj.SetActive(false);
        pool.push(obj);
    }

    /// <summary>
    /// Only a collider tagged land sets off the impact. It spawns effect03 at local z -5, returns
    /// the effect to FxManager after 0.3 seconds, plays the explosion sound, pools the meteor and
    /// shakes and vibrates.
    /// </summary>
    void OnTriggerEnter(Collider collider)
    {
        if (collider.CompareTag("land"))
        {
            GameObject obj = FxManager.Instance.Play_Fx("effect03", transform.position);
            Vector3 localPosition = obj.transform.localPosition;
            localPosition.z = -5.0f;
            obj.transform.localPosition = localPosition;
            obj.tag = "explosion";
            FxManager.Instance.StartCoroutine(FxManager.Instance.PushGO("effect03", obj, 0.3f));

            SoundManager.Instance.Play_Effect_Sound("sfx_se_bomb_explosion", false, 0.65f);

            DeactiveMeteo();

            GameManager.Instance.Shake(0.3f, 0.02f);
            GameManager.Instance.Vibrate(1.0f, 0.1f, true);
        }
    }
}
