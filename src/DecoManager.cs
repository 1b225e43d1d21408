/*
 * Runs a breakable pot that scrolls with the ground and pays out coins and score when it breaks.
 * Touch, press, sword, power-up and character collisions all call DropCoin. DropCoin is guarded by
 * the shared bEnter flag, so a pot pays out once and then returns to the deco pool. The pot also
 * returns to the pool, without paying, once it scrolls past x -700. A pot taken back from the pool
 * needs DisableEnter and a fresh SetDecoType before it can break again with the right effect.
 */
using UnityEngine;
using System.Collections;

public class DecoManager : MonoBehaviour {

    public enum DecoState
    {
        READY = 0,
        MOVE = 1,
    }

    /// <summary>
    /// Set to READY when the pot goes back to the pool; SetState is the only other writer.
    /// </summary>
    DecoState decoState;

    bool bEnter;

    float speed;

    /// <summary>
    /// Picks the break effect and the combo rule in PlayDestroyEffect; the switch handles values 0
    /// to 4.
    /// </summary>
    int decoType = 0;

    Transform myTransform;

    void Awake()
    {
        myTransform = transform;
    }

    void Start()
    {
        // Speed is read from LandManager once, here; UpdateSpeed has to be called again to follow
        // later changes in ground speed.
        UpdateSpeed();
    }

    void Update()
    {
        if (GameManager.Instance.IsScroll())
        {
            // Movement is speed units per second along the object's right axis, scaled by frame
            // time, and happens only while the game is scrolling.
            myTransform.Translate(Vector3.right * speed * Time.deltaTime);

            if (myTransform.localPosition.x < -700f) {
                DeactiveDeco();
            }
        }
    }

    public void SetState(DecoState state)
    {
        decoState = state;
    }

    DecoState GetState()
    {
        return decoState;
    }

    public IEnumerator PushGO(ObjectPool<GameObject> pool, GameObject obj, float waitSecond)
    {
        yield return new WaitForSeconds(waitSecond);

        SetState(DecoState.READY);
        obj.SetActive(false);
        pool.push(obj);
    }

    public void DeactiveDeco()
    {
        StartCoroutine(PushGO(GameManager.Instance.decoPool, gameObject, 0f));
    }

    public void UpdateSpeed()
    {
        speed = GameObject.Find("LandManager").GetComponent<LandManager>().GetSpeed();
    }

    void OnTouchEnter(Touch touch)
    {
        // Touches are ignored while the shop or pause screen is up.
        if (GameManager.Instance.GetState() == GameManager.GameState.SHOP) {
            return;
        }

        if (GameManager.Instance.GetState() == GameManager.GameState.PAUSE)
        {
            return;
        }

        // bEnter lets a touch break the pot only once; OnPress and DropCoin share the flag, and
        // only DisableEnter clears it.
        if (!bEnter)
        {
            DropCoin(1);
            bEnter = true;
        }
    }

    void OnPress(bool isDown)
    {
        if (GameManager.Instance.GetState() == GameManager.GameState.SHOP)
        {
            return;
        }

        if (GameManager.Instance.GetState() == GameManager.GameState.PAUSE)
        {
            return;
        }

        if (isDown && !bEnter)
        {
            DropCoin(1);
            bEnter = true;
        }
        
    }

    /// <summary>
    /// type 1 marks a touch or press break and feeds the destroy combo in PlayDestroyEffect.
    /// Collisions use the default 0.
    /// </summary>
    public void DropCoin(int type = 0)
    {
        // Returning before bEnter is set leaves the pot breakable, so a later hit can still break
        // it once the character is alive again.
        if (CharacterManager.Instance.GetState() == CharacterManager.CharState.DEAD)
        {
            return;
        }
        // A pot breaks once, however many hits reach it before it is pooled.
        if (bEnter)
        {
            return;
        }
        bEnter = true;

        // The same multiple scales both the coins dropped and the score, and a value above 1 shows
        // a combo label.
        int drop_multiple = GameManager.Instance.GetDecoDropRate();
        DisplayCombo(drop_multiple);

        PlayDestroyEffect(type);

        int monLevel = GameManager.Instance.GetMonsterLevel();
        // monsterArray is indexed from a 1-based level. For example, drop_money 250 gives 25 + 1 =
        // 26, and the integer Random.Range upper bound is exclusive, so tempCoin falls in 26 to
        // 52.
        int amount = (int)(GameManager.Instance.monsterArray[monLevel - 1].drop_money * 0.1f) + 1;
        int tempCoin = Random.Range(amount, amount * 2 + 1);

        //if tempCoin more than thousand
        if (tempCoin > 999)
        {
            // Keeps the two leading digits. For example, 12345 has 5 digits, so divide is 1000 and
            // the result is 12000; 1000 gives divide 100 and stays 1000.
            int divide = (int)Mathf.Pow(10f, tempCoin.ToString().Length - 2);
            tempCoin = (tempCoin / divide) * divide;
        }

        GameManager.Instance.DropCoin(tempCoin * drop_multiple, transform.localPosition);
        // Pooling happens in a coroutine, so transform.localPosition on the next line still gives
        // the pot's own position for the score popup.
        DeactiveDeco();

        GameManager.Instance.AddScore(100 * drop_multiple, transform.localPosition);
    }

    void DisplayCombo(int multiple)
    {
        if (multiple > 1)
        {
            Vector3 pos = transform.localPosition;
            pos.y += 50f;
            // Shows a label such as "3X" 50 units above the pot.
            GameManager.Instance.PickupMessage(pos, multiple.ToString() + "X", 1, 1f);
        }
    }

    /// <summary>
    /// Resets the single-break guard. Without this call, a pot reused from the pool ignores every
    /// hit.
    /// </summary>
    public void DisableEnter()
    {
        bEnter = false;
    }

    public void SetDecoType(int type)
    {
        decoType = type;
    }

    /// <summary>
    /// For decoType 0, a touch break without the deco artifact increases the destroy count and any
    /// other break resets it. Types 1 to 4 reset the count only on touch breaks and leave it
    /// unchanged on collision breaks.
    /// </summary>
    public void PlayDestroyEffect(int type)
    {
        SoundManager.Instance.Play_Effect_Sound("sfx_se_pot_break_01", false, 0.65f);

        string fxName = string.Empty;

        switch (decoType)
        {
            case 0 :
                fxName = "FX_Destroy001";

                //유물 수급시 콤보 미증가
                if (!GameManager.Instance.HaveDecoArtifact() && type == 1)
                {
                    GameManager.Instance.IncreaseDestroyDeco(); 
                }
                else {
                    GameManager.Instance.InitDestroyDeco();
                }
                
                break;
            case 1 :
                fxName = "FX_Destroy002";

                if (type == 1)
                {
                    GameManager.Instance.InitDestroyDeco();
                }

                break;
            case 2 :
                fxName = "FX_Destroy003";

                if (type == 1)
                {
                    GameManager.Instance.InitDestroyDeco();
                }

                break;
            case 3 :
                fxName = "FX_Destroy004";

                if (type == 1)
                {
                    GameManager.Instance.InitDestroyDeco();
                }

                break;
            case 4 :
                fxName = "FX_Destroy005";

                if (type == 1)
                {
                    GameManager.Instance.InitDestroyDeco();
                }

                break;
        }

        GameObject fx = FxManager.Instance.Play_Fx(fxName, transform.localPosition);
        Vector3 fxPos = transform.localPosition;
        // z -5 draws the effect in front of the pot, and the effect is returned to its pool after
        // 1.01 seconds.
        fxPos.z = -5f;
        fx.transform.localPosition = fxPos;
        FxManager.Instance.StartCoroutine(FxManager.Instance.PushGO(fxName, fx, 1.01f));
    }

    void OnTriggerEnter(Collider collider)
    {
        if(collider.CompareTag("sword"))
        {
            // Only a plain sword hit also vibrates the device; the other weapon tags just break
            // the pot.
            DropCoin();
            GameManager.Instance.Vibrate(0.5f, 0.1f, true);
        }

        if (collider.CompareTag("power_sword") || collider.CompareTag("laser") || collider.CompareTag("explosion") || collider.CompareTag("bomb"))
        {
            DropCoin();
        }

        if (collider.CompareTag("Character"))
        {
            // The character breaks pots by touching them only while its run effect object is
            // active.
            if (CharacterManager.Instance.objRunEffect.activeSelf)
            {
                DropCoin();
            }
        }
    }
}
