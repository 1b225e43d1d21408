/*
 * Moves a mana potion collectible: it falls under Rigidbody physics until its local y reaches
 * -200, then stops, turns off gravity and glides toward the ManaPotionButton object's local
 * position. On arrival it adds one mana potion, plays a pickup sound and returns to the pool. Init
 * resets the glide flag.
 */
using UnityEngine;

public class ManaPotionManager : MonoBehaviour
{
    /// <summary>
    /// False while the potion is falling; true while it glides to targetPos.
    /// </summary>
    private bool bToPotion;
    private Vector3 targetPos;
    void Start()
    {
        targetPos = GameObject.Find("ManaPotionButton").transform.localPosition;
    }

    // Update is called once per frame
    void Update()
    {
        if(bToPotion)
        {
            // Covers 8 × deltaTime of the remaining gap each frame, so at 60 fps about 13% of the
            // distance is closed per frame and the motion slows near the target.
            transform.localPosition = Vector3.Lerp(transform.localPosition, targetPos, 8.0f * Time.deltaTime);
            // Lerp only approaches the target, so a threshold of 8 local units counts as arrival.
            if(Vector3.Distance(transform.localPosition, targetPos) < 8.0f)
            {
                CharacterManager.Instance.AddManaPotion(1);
                StartCoroutine(GameManager.Instance.PushGO(GameManager.Instance.manaPotionPool, gameObject, 0.0f));
                bToPotion = false;
                SoundManager.Instance.Play_Effect_Sound("sfx_se_get_potion_01", false, 0.65f);
            }
        }
        else
        {                   
            // The Rigidbody is stopped once here so the glide in the other branch isn't fought by
            // gravity.
            if(transform.localPosition.y <= -200.0f)
            {
                GetComponent<Rigidbody>().velocity = Vector3.zero;
                GetComponent<Rigidbody>().useGravity = false;
                bToPotion = true;
            }
        }
    }

    public void Init()
    {
        bToPotion = false;
    }

    public void DeactivePotion()
    {
        StartCoroutine(GameManager.Instance.PushGO(GameManager.Instance.manaPotionPool, gameObject, 0.0f));
    }
}
