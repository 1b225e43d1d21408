/*
 * Moves a dropped coin to the gold counter and pays it out. The coin falls under physics until it
 * reaches y -200. It then glides toward a point just left of the gold label. On arrival it credits
 * its amount, goes back to the coin pool and plays a pickup sound. SetCoinAmount has to run before
 * the coin arrives, and DeactiveCoin pools the coin without paying anything.
 */
using UnityEngine;

public class CoinManager : MonoBehaviour {

    bool bToGold;
    float speed;
    int coinAmount;

    Vector3 targetPos;

    Transform myTransform;

    void Start()
    {
        targetPos = GameObject.Find("GoldLabel").transform.localPosition;
        // Shifting the target 30 units left makes the coin stop beside the label instead of on top
        // of it.
        targetPos.x -= 30f;
        myTransform = transform;
    }

    void Update()
    {
        if (bToGold)
        {
            // Lerp with factor 8 * deltaTime covers a share of the remaining distance each frame.
            // The coin slows as it nears the target and never lands on it exactly, so arrival is
            // tested against the 5-unit radius below.
            myTransform.localPosition = Vector3.Lerp(myTransform.localPosition, targetPos, 8f * Time.deltaTime);

            if (Vector3.Distance(myTransform.localPosition, targetPos) < 5f)
            {
                GameManager.Instance.AddGold(coinAmount);
                StartCoroutine(GameManager.Instance.PushGO(GameManager.Instance.coinPool, gameObject, 0f));
                // Clearing the flag stops the coin from crediting gold again on later frames while
                // the pooling coroutine is still pending.
                bToGold = false;
                SoundManager.Instance.Play_Effect_Sound("sfx_se_get_gold_01", false, 0.4f);
            }
        }
        else {
            if (myTransform.localPosition.y <= -200f) {
                GetComponent<Rigidbody>().velocity = Vector3.zero;
                GetComponent<Rigidbody>().useGravity = false;
                bToGold = true;
            }
        }
    }

    public void DeactiveCoin()
    {
        StartCoroutine(GameManager.Instance.PushGO(GameManager.Instance.coinPool, gameObject, 0f));
    }

    public void SetCoinAmount(int amount)
    {
        coinAmount = amount;
    }
}
