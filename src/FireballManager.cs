/*
 * Moves a pooled fireball along its local left axis at a fixed 3 units per second and returns it
 * to the fireball pool once its x passes 700. A monster hit plays a hit effect and sound, calls
 * the monster's Hitted and pools the fireball. A pot hit breaks the pot and pools the fireball.
 * Colliders tagged hornshot or bossfire only pool it.
 */
using UnityEngine;
using System.Collections;

public class FireballManager : MonoBehaviour {

    public enum FireballState
    {
        READY = 0,
        MOVE = 1,
    }

    FireballState fireballState;

    Transform myTransform;

    void Awake()
    {
        myTransform = transform;
    }

    void Start()
    {
        UpdateSpeed();
    }


    void Update()
    {
        // Unlike pots and food, this movement does not check IsScroll and uses a fixed speed
        // rather than the ground speed.
        myTransform.Translate(Vector3.left * 3f * Time.deltaTime);

        //delete
        if (myTransform.localPosition.x > 700f)
        {
            DeactiveFireball();
        }
    }

    public void UpdateSpeed()
    {

    }

    void DeactiveFireball()
    {
        StartCoroutine(PushGO(GameManager.Instance.fireballPool, gameObject, 0f));
    }

    public IEnumerator PushGO(ObjectPool<GameObject> pool, GameObject obj, float waitSecond)
    {
        yield return new WaitForSeconds(waitSecond);

        SetState(FireballState.READY);
        obj.SetActive(false);
        pool.push(obj);
    }

    public void SetState(FireballState state)
    {
        fireballState = state;
    }

    FireballState GetState()
    {
        return fireballState;
    }

    void OnTriggerEnter(Collider collider)
    {
        if (collider.CompareTag("Monster"))
        {
            GameObject fx = FxManager.Instance.Play_Fx("FX_Attack", transform.position);
            // The effect keeps the fireball's height but snaps to the monster's x and to z -5 so
            // it is drawn in front, then returns to its pool after 0.6 seconds.
            Vector3 fxPos = fx.transform.localPosition;
            fxPos.x = collider.gameObject.transform.localPosition.x;
            fxPos.z = -5f;
            fx.transform.localPosition = fxPos;
            FxManager.Instance.StartCoroutine(FxManager.Instance.PushGO("FX_Attack", fx, 0.6f));
            // The integer Random.Range(1, 4) yields 1 to 3, which picks one of three hit sound
            // names.
            SoundManager.Instance.Play_Effect_Sound("sfx_se_normal_hit_0" + Random.Range(1, 4), false, 0.65f);
            collider.gameObject.GetComponent<MonsterManager>().Hitted(5, false, 0);

            DeactiveFireball();
        }

        if (collider.CompareTag("Deco"))
        {
            // DropCoin runs with the default type 0, so a fireball break never raises the destroy
            // combo and resets it for pots of type 0.
            collider.gameObject.GetComponent<DecoManager>().DropCoin();
            DeactiveFireball();
        }

        if (collider.CompareTag("hornshot"))
        {
            DeactiveFireball();
        }

        if (collider.CompareTag("bossfire"))
        {
            DeactiveFireball();
        }
    }
}
