/*
 * Swaps between two textures every aniSpeed seconds while princess_jump is not playing. Jump plays
 * that animation and repeats the heart animation every 1.4 s. After 5 s, EndGame stops the hearts,
 * shows GameManager's ending object and has GameManager run EnableEndingTouch a second later.
 */
using UnityEngine;

public class PrincessManager : MonoBehaviour
{
    float aniSpeed = 0.3f;
    float delayTime;
    int aniKey;

    public GameObject objHeart1;
    public GameObject objHeart2;

    Texture[] aniTexture = new Texture[2];

    // Use this for initialization
    void Start()
    {
        aniTexture[0] = Resources.Load("texture/character/Princess_1") as Texture;
        aniTexture[1] = Resources.Load("texture/character/Princess_2") as Texture;
    }

    // Update is called once per frame
    void Update()
    {
        if (GetComponent<Animation>().IsPlaying("princess_jump") == false)
        {                     
            PlayAni();
        }
    }

    void PlayAni()
    {
        if (delayTime <= 0.0f)
        {
            // Shows texture aniKey, then advances it: 0 shows texture 0, and 1 shows texture 1 and
            // wraps to 0.
            GetComponent<Renderer>().material.mainTexture = aniTexture[aniKey++];
            if (aniKey > 1)
                aniKey = 0;

            delayTime = aniSpeed;
        }
        else
        {
            delayTime -= Time.deltaTime;
        }
    }

    public void Jump()
    {
        GetComponent<Animation>().Play("princess_jump");
        // Hearts fire near 0, 1.4, 2.8 and 4.2 s; the next one, due at 5.6 s, is cancelled by
        // EndGame at 5 s.
        InvokeRepeating("PlayHeart1", 0, 1.4f);
        Invoke("EndGame", 5.0f);
    }

    void PlayHeart1()
    {
        objHeart1.SetActive(true);
        objHeart1.GetComponent<Animation>().Play();
    }

    public void DisableHeart()
    {
        objHeart1.SetActive(false);
    }

    void EndGame()
    {
        CancelInvoke("PlayHeart1");

        GameManager.Instance.objEnding.SetActive(true);
        GameManager.Instance.objEnding.GetComponent<Animation>().Play();
        GameManager.Instance.Invoke("EnableEndingTouch", 1.0f);
    }
}
