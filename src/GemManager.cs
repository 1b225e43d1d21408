/*
 * Drives a dropped gem: it falls under physics until its local y reaches -200. It then stops,
 * turns gravity off and glides toward the "Gem" object. Once it is within 5 units, it adds one
 * gem, returns to gemPool and plays a pickup sound.
 */
using UnityEngine;

public class GemManager : MonoBehaviour
{
    bool bToGem = false;
    Vector3 targetPos;

    void Start()
    {
        targetPos = GameObject.Find("Gem").transform.localPosition;
    }

    void Update()
    {
        if (bToGem)
        {
            // Each frame it moves 8 × deltaTime of the remaining gap, so it slows as it nears the
            // target.
            transform.localPosition = Vector3.Lerp(transform.localPosition, targetPos, 8f * Time.deltaTime);
            if (Vector3.Distance(transform.localPosition, targetPos) < 5f)
            {
                CharacterManager.Instance.AddGem(1);

                StartCoroutine(GameManager.Instance.PushGO(GameManager.Instance.gemPool, this.gameObject, 0f));
                bToGem = false;

                SoundManager.Instance.Play_Effect_Sound("sfx_se_get_crystal_01");
            }
        }
        else
        {
            if (transform.localPosition.y <= -200f)
            {
                GetComponent<Rigidbody>().velocity = Vector3.zero;
                GetComponent<Rigidbody>().useGravity = false;
                bToGem = true;
            }
        }
    }

    public void DeactiveGem()
    {
        StartCoroutine(GameManager.Instance.PushGO(GameManager.Instance.gemPool, this.gameObject, 0f));
    }
}
