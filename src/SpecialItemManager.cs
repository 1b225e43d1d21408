/*
 * Moves a collectible special item. It falls, or is pushed upward by AddForce, until it leaves a
 * height band, then glides to the character's position. On arrival it hands its texture name to
 * GameManager, returns itself to the special pool and plays a pickup sound.
 */
using UnityEngine;

public class SpecialItemManager : MonoBehaviour
{
    bool bToSpecial;
    Vector3 targetPos;
    Vector3 power = new Vector3(0, 500.0f, 0);
    bool bForce;

	// Use this for initialization
	void Start ()
    {
        // The target is read once, so later character movement is not followed.
        targetPos = GameObject.Find("Character").transform.localPosition;
	}
	
	// Update is called once per frame
	void Update ()
    {
        if (bToSpecial)
        {
            // Lerp with factor 4·deltaTime closes a fixed share of the remaining gap each frame,
            // about 6.7% at 60 frames per second, so the item slows as it nears.
            transform.localPosition = Vector3.Lerp(transform.localPosition, targetPos, 4.0f * Time.deltaTime);

            if (Vector3.Distance(transform.localPosition, targetPos) < 15.0f)
            {
                GameManager.Instance.SetSpecialItem(GetComponent<Renderer>().material.mainTexture.name);
                StartCoroutine(GameManager.Instance.PushGO(GameManager.Instance.specialPool, gameObject, 0.0f));

                bToSpecial = false;
                SoundManager.Instance.Play_Effect_Sound("sfx_se_get_special_01", false, 0.65f);

                bForce = false;

                if (GameManager.Instance.tutorialTipSpecial == 0)
                    GameManager.Instance.ActiveTutorialTipSpecial();
            }
        }
        else
        {
            // Falling below -200, or rising past 100 after AddForce, stops the physics and starts
            // the glide.
            if (transform.localPosition.y <= -200.0f)
            {
                GetComponent<Rigidbody>().velocity = Vector3.zero;
                GetComponent<Rigidbody>().useGravity = false;
                bToSpecial = true;
            }

            if (bForce)
            {
                if (transform.localPosition.y >= 100.0f)
                {
                    GetComponent<Rigidbody>().velocity = Vector3.zero;
                    GetComponent<Rigidbody>().useGravity = false;
                    bToSpecial = true;
                }
            }

        }

    }

    void AddForce()
    {
        GetComponent<Rigidbody>().AddForce(power);
        bForce = true;
    }

}
