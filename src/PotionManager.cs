/*
 * Lets a potion fall under its Rigidbody until local y reaches -200. It then switches off velocity
 * and gravity and lerps the potion toward the HP potion button, where it adds one potion and goes
 * back to potionPool.
 */
using UnityEngine;

public class PotionManager : MonoBehaviour
{
    private bool bToPotion;
    private Vector3 targetPos;

    // Use this for initialization
    void Start()
    {
        targetPos = GameObject.Find("HPPotionButton").transform.localPosition;

    }

    // Update is called once per frame
    void Update()
    {
        if (bToPotion == true)
        {
            // Closes 8·deltaTime of the gap each frame, about 13% at 60 fps; the 8-unit check ends
            // the approach.
            transform.localPosition = Vector3.Lerp(transform.localPosition, targetPos, 8.0f * Time.deltaTime);
            if (Vector3.Distance(transform.localPosition, targetPos) < 8.0f)
            {
                CharacterManager.Instance.AddHPPotion(1);

                StartCoroutine(GameManager.Instance.PushGO(GameManager.Instance.potionPool, gameObject, 0.0f));
                bToPotion = false;
                SoundManager.Instance.Play_Effect_Sound("sfx_se_get_potion_01");
            }
        }
        else if (transform.localPosition.y <= -200.0f)
        {
            GetComponent<Rigidbody>().velocity = Vector3.zero;
            GetComponent<Rigidbody>().useGravity = false;
            bToPotion = true;
        }
    }

    /// <summary>
    /// Clears the flag so a reused pooled potion starts by falling.
    /// </summary>
    public void Init()
    {
        bToPotion = false;
    }

    public void DeactivePotion()
    {
        StartCoroutine(GameManager.Instance.PushGO(GameManager.Instance.potionPool, gameObject, 0.0f));
    }
}
