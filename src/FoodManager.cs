/*
 * Runs a pooled food pickup that scrolls with the ground and falls under physics until it reaches
 * its landing height. The landing height is -155 for objects with x scale 256 and -170 otherwise.
 * On landing it stops, becomes collectible, schedules its return to the food pool after 5 seconds
 * and starts blinking at 4 seconds. A collider named Character touching the landed food calls
 * Hitted, which pools it and adds its score.
 */
using UnityEngine;
using System.Collections;

public class FoodManager : MonoBehaviour {

    public enum FoodState
    {
        READY = 0,
        MOVE = 1,
    }

    /// <summary>
    /// Starting in MOVE keeps falling food from being collected. The state becomes READY only on
    /// landing or through SetState, so a reused object stays READY unless SetState resets it.
    /// </summary>
    FoodState foodState = FoodState.MOVE;

    float speed;

    int foodScore;

    void Start () {
        // Ground speed is read once; UpdateSpeed has to be called again to follow changes.
        UpdateSpeed();
    }

    void Update()
    {
        if (GameManager.Instance.IsScroll())
        {
            transform.Translate(Vector3.right * speed * Time.deltaTime);

            if (transform.localPosition.x < -700f)
            {
                DeactiveFood(0f);
            }
        }

        // The landing test compares the x scale exactly with 256. Clamping y to exactly the
        // threshold below keeps the strict < test false on later frames, so the landing steps run
        // once.
        if ((transform.localScale.x == 256f && transform.localPosition.y < -155f) || (transform.localScale.x != 256f && transform.localPosition.y < -170f))
        {
            GetComponent<Rigidbody>().useGravity = false;
            GetComponent<Rigidbody>().velocity = Vector3.zero;

            Vector3 landedPos = transform.localPosition;         
            if (transform.localScale.x == 256f) {
                landedPos.y = -155f;
            }
            else
            {
                landedPos.y = -170f;
            }
            transform.localPosition = landedPos;

            foodState = FoodState.READY;

            // Collected or not, the food leaves the scene 5 seconds after landing. The blink
            // started next covers the last second.
            DeactiveFood(5f);

            StartCoroutine(BlinkEffectRun());
        }
    }

    public IEnumerator PushGO(ObjectPool<GameObject> pool, GameObject obj, float waitSecond)
    {
        yield return new WaitForSeconds(waitSecond);
        
        obj.SetActive(false);
        pool.push(obj);
    }

    public void DeactiveFood(float delay = 0f)
    {
        StartCoroutine(PushGO(GameManager.Instance.foodPool, gameObject, delay));
    }

    public void UpdateSpeed()
    {
        speed = GameObject.Find("LandManager").GetComponent<LandManager>().GetSpeed();
    }

    public void SetScore(int score)
    {
        foodScore = score;
    }

    void OnTriggerEnter(Collider collider)
    {
        // Matches the collider by name, not by tag, and only after landing.
        if (collider.name == "Character" && foodState == FoodState.READY)
        {
            Hitted();
        }
    }

    public void Hitted()
    {
        DeactiveFood();

        // DeactiveFood pools the object in a coroutine, so the position read here is still the
        // food's own.
        GameManager.Instance.AddScore(foodScore, transform.localPosition);
        SoundManager.Instance.Play_Effect_Sound("sfx_se_get_food_01", false, 0.65f);
    }

    public void SetState(FoodState state)
    {
        foodState = state;
    }

    IEnumerator BlinkEffectRun()
    {
        yield return new WaitForSeconds(4f);

        // Blinks only if the food is still showing.
        if (gameObject.activeSelf)
        {
            StartCoroutine(GameManager.Instance.BlinkEffect(gameObject, 1f, 0.25f));
        }
    }
}
