/*
 * Boss fire projectile that reacts to trigger collisions. Hitting a character deals damage based
 * on the current boss type, and a sword or laser destroys it at once, while a fireball destroys it
 * only on the third hit. When destroyed, it spawns an attack effect and goes back to the boss fire
 * pool. Any child trail renderer is cleared over one frame first.
 */
using UnityEngine;
using System.Collections;

public class BossFireManager : MonoBehaviour
{
    /// <summary>
    /// Counts fireball hits taken since the fire was last pooled; every deactivation resets it to
    /// zero.
    /// </summary>
    int iCounter;
    void Start()
    {

    }
    void Update()
    {
    }
    void DeactiveBossFire()
    {
        iCounter = 0;
        PushGO(GameManager.Instance.BossfirePool, gameObject);
    }
    public void PushGO(ObjectPool<GameObject> pool, GameObject obj)
    {
        // With a trail, disabling and pooling wait for the coroutine, which pushes into
        // GameManager's boss fire pool rather than the pool argument.
        TrailRenderer TR = obj.GetComponentInChildren<TrailRenderer>();
        if (TR)
        {
            StartCoroutine(ResetTrailRenderer(TR, this.name, obj));
        }
        else
        {
            // 풀에 푸시하기 전에 반드시 비활성화
            obj.SetActive(false);
            pool.push(obj);
        }
    }
    IEnumerator ResetTrailRenderer(TrailRenderer tr, string name, GameObject obj)
    {
        float trailTime = tr.time;
        // A negative time clears the trail's points, so a reused fire does not draw a streak from
        // its old position; the saved time is restored after the frame.
        tr.time = -1;
        yield return new WaitForEndOfFrame();
        tr.time = trailTime;
        // 풀에 푸시하기 전에 반드시 비활성화
        obj.SetActive(false);
        GameManager.Instance.BossfirePool.push(obj);
    }
    // 보스 기믹
    void OnTriggerEnter(Collider collider)
    {
        if (collider.CompareTag("Character"))
        {
            // Red dragon fire hits for 5500, purple dragon fire for 3000, any other for 2800.
            if (GameManager.Instance.iBossType == (int)MonsterManager.BossList.Red_Dragon)
            {
                CharacterManager.Instance.Hitted(5500, false, 0);
            }
            else if (GameManager.Instance.iBossType == (int)MonsterManager.BossList.Purple_Dragon)
            {
                CharacterManager.Instance.Hitted(3000, false, 0);
            }
            else
            {
                CharacterManager.Instance.Hitted(2800, false, 0);
            }
            DeactiveBossFire();
        }
        else if (collider.CompareTag("sword"))
        {
            GameObject FX_clone = FxManager.Instance.Play_Fx("FX_Attack", this.transform.position);
            Vector3 pos = FX_clone.transform.localPosition;
            // The effect's local z is forced to -5 whatever depth the fire had.
            pos.z = -5;
            FX_clone.transform.localPosition = pos;
            FxManager.Instance.StartCoroutine(FxManager.Instance.PushGO("FX_Attack", FX_clone, 0.6f));
            DeactiveBossFire();
        }
        else if (collider.CompareTag("Fireball"))
        {
            // The counter goes 0 to 1 to 2 on the first two fireball hits; the third hit sees 2
            // and destroys the fire.
            if (iCounter >= 2)
            {
                GameObject FX_clone = FxManager.Instance.Play_Fx("FX_Attack", this.transform.position);
                Vector3 pos = FX_clone.transform.localPosition;
                pos.z = -5;
                FX_clone.transform.localPosition = pos;
                FxManager.Instance.StartCoroutine(FxManager.Instance.PushGO("FX_Attack", FX_clone, 0.6f));
                DeactiveBossFire();
                iCounter = 0;
            }
            else
            {
                iCounter++;
            }
        }
        else if (collider.CompareTag("laser"))
        {
            GameObject FX_clone = FxManager.Instance.Play_Fx("FX_Attack", this.transform.position);
            Vector3 pos = FX_clone.transform.localPosition;
            pos.z = -5;
            FX_clone.transform.localPosition = pos;
            FxManager.Instance.StartCoroutine(FxManager.Instance.PushGO("FX_Attack", FX_clone, 0.6f));
            DeactiveBossFire();
        }
    }
}
