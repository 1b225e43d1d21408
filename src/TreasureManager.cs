/*
 * Drives a treasure chest on the scrolling ground. It moves at the land's speed while GameManager
 * scrolls and returns itself to GameManager's treasure pool once off screen. It opens when tapped
 * or touched if the character holds a key; opening spends one key, swaps to the opened texture and
 * asks GameManager to drop treasure.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class TreasureManager : MonoBehaviour
{
	/// <summary>
	/// Copied from LandManager at Start and by UpdateSpeed; it does not follow later changes to the
	/// land speed by itself.
	/// </summary>
	float speed;
	public bool bOpened;

    Transform myTransform;

    public enum TreasureState
    {
        READY,
        MOVE,

    }
    private TreasureState treasureState;

    public void SetState(TreasureState state)
    {
        treasureState = state;
    }

    private TreasureState GetState()
    {
        return treasureState;
    }

    /// <summary>
    /// Resets state before the object goes back to the pool so a reused chest starts in READY and
    /// updating; bOpened is not reset here.
    /// </summary>
    public IEnumerator PushGO(ObjectPool<GameObject> pool, GameObject obj, float waitSecond)
    {
        yield return new WaitForSeconds(waitSecond);
        SetState(TreasureState.READY);
        enabled = true;
        obj.SetActive(false);
        pool.push(obj);
    }

    public void DeactiveTreasure()
    {
        StartCoroutine(PushGO(GameManager.Instance.treasurePool, gameObject, 0.0f));
    }

    public void UpdateSpeed()
    {
        speed = GameObject.Find("LandManager").GetComponent<LandManager>().GetSpeed();
    }



    // Use this for initialization
	void Awake()
	{
        myTransform = transform;
	}
	void Start ()
	{
		UpdateSpeed();
	}
	
	// Update is called once per frame
	void Update ()
    {


        if (GameManager.Instance.IsScroll())
        {
            // Translate works in the chest's own space, so it moves along its local x axis by
            // speed times deltaTime each frame.
            myTransform.Translate(Vector3.right * speed * Time.deltaTime);

            // Past x -700 the chest is off screen and is returned to the pool. Update stops until
            // then, so the pass is counted once.
            if (myTransform.localPosition.x < -700)
            {
                enabled = false;
                if(GameManager.Instance.IsGoldStone())
                    AchievementsManager.Instance.AddPassTreasure();
                StartCoroutine(PushGO(GameManager.Instance.treasurePool, gameObject, 0.0f));

            }
        }
    }

    public bool IsOpend()
    {
        return bOpened;
    }

    public void SetIsOpend(bool opened)
    {
        bOpened = opened;
    }

	/// <summary>
	/// TouchListener sends this when a moving finger slides onto the chest. Shop and pause states
	/// block opening here as in OnPress.
	/// </summary>
	void OnTouchEnter(Touch touch)
	{
		if(GameManager.Instance.GetState() == GameManager.GameState.SHOP)
			return;
		if(GameManager.Instance.GetState() == GameManager.GameState.PAUSE)
			return;
		OpenChest();
	}

    void OnPress(bool isDown)
    {
        if (GameManager.Instance.GetState() == GameManager.GameState.SHOP)
            return;
        if (GameManager.Instance.GetState() == GameManager.GameState.PAUSE)
            return;

        if (isDown)
            OpenChest();
    }


    public void OpenChest()
    {
        // A dead character cannot open chests, and an opened chest cannot spend a second key until
        // bOpened is cleared.
        if(CharacterManager.Instance.GetState() == CharacterManager.CharState.DEAD)
            return;
        if(IsOpend())
            return;

        if (CharacterManager.Instance.GetKey() > 0)
        {
            SoundManager.Instance.Play_Effect_Sound("sfx_se_treasure_chest_01", false, 0.65f);
            SetIsOpend(true);
            GetComponent<Renderer>().material.mainTexture = GameManager.Instance.GetTreasureTexure(1);
            CharacterManager.Instance.AddKey(-1);
            GameManager.Instance.DropTreasure(transform.localPosition);
            if(!GameManager.Instance.HaveChestArtifact())
                GameManager.Instance.CheckChestArtifact();

            GameManager.Instance.DisableFirstOpenChest();

        }
        else
        {
            Vector3 messagePos = transform.localPosition;
            // Set zeroes the copied position, so the no-key message always appears at the origin.
            messagePos.Set(0f, 0f, 0f);
            GameManager.Instance.PickupMessage(messagePos, Localization.Get("NoKey"), 0, 1f);
        }
    }
}
