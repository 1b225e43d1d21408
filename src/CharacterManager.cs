/*
 * Drives the player character during a scrolling run. It reads and writes per-slot progress
 * through EncryptedPlayerPrefs under a "SlotN_" key prefix, and turns stat levels, equipment IDs
 * and rolled item options into attack, defense, HP, MP and critical values that it keeps shown in
 * the UI. Awake must run first because it fixes the prefix that every save and load uses;
 * LoadData, ItemInit or InitEndlessMode then fill the state, and ApplyData and ApplyOption
 * recompute the derived values after a change. Stat levels, HP, MP, keys, gems and potion counts
 * sit beside a checksum field, and their getters report a mismatch to GameManager. Update plays
 * the idle frames, hides the mini HP bar and fires automatic attacks, while buttons, buffs, skills
 * and damage arrive as calls from other managers and from trigger colliders.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections;
using System.Collections.Generic;
using System.Text;

public class CharacterManager : MonoBehaviour
{
    /// <summary>
    /// Set in Awake with no check, so Instance returns whichever component awoke last, and it is
    /// null before any Awake has run.
    /// </summary>
    private static CharacterManager instance;
    /// <summary>
    /// Holds the two idle frames that LoadCharacterResource fills; PlayAni alternates between index
    /// 0 and index 1 every aniSpeed seconds.
    /// </summary>
    private Texture[] aniTexture = new Texture[2];
    private float aniSpeed = 0.3f;

    public GameObject objMiniHpBar;
    public GameObject objWeapon;
    public GameObject objShield;
    public GameObject objCharacterDialogue;
    public GameObject objShieldEffect;
    public UISprite hpBar;
    public UISprite miniHpBar;
    public UISprite mpBar;
    public UILabel valueHP;
    public UILabel valueMP;
    public UILabel goStop;
    public UILabel hpPotionLabel;
    public UILabel manaPotionLabel;
    public UILabel gemLabel;
    public UILabel keyLabel;
    public GameObject objCoolTime;
    /// <summary>
    /// Counts down in seconds to the next idle frame, and only ticks while PlayAni runs in the
    /// READY state.
    /// </summary>
    private float delayTime = 0f;
    /// <summary>
    /// Index of the next idle frame to show; PlayAni wraps it from 2 back to 0.
    /// </summary>
    private int aniKey;
    private int str;
    /// <summary>
    /// Each CheckSum field holds its partner's value plus 9317002 and is written only by that
    /// partner's setter; the matching getter reports a mismatch and returns 0.
    /// </summary>
    private int strCheckSum;
    private int dex;
    private int dexCheckSum;
    private int intel;
    private int intelCheckSum;
    private int end;
    private int endCheckSum;
    private int curHpCheckSum;
    private int hpMaxCheckSum;
    private int curMpCheckSum;
    private int mpMaxCheckSum;
    /// <summary>
    /// Percent of incoming damage to remove, set to helmetOption2 + shoesOption2 by ApplyData and
    /// ApplyOption; Hitted recomputes the same sum instead of reading this field.
    /// </summary>
    public int damageAbsorption;
    /// <summary>
    /// Rolled option values for each equipment slot. Each grade field holds the grade 1 to 5 from
    /// PickupOptionGrade, and the Init*Option methods set it to 0; ApplyData and ApplyOption decide
    /// which stat each option feeds.
    /// </summary>
    public int armorOption1 = 0;
    public int armorOption2 = 0;
    public int gradeArmorOpt1 = 0;
    public int gradeArmorOpt2 = 0;
    public int helmetOption1 = 0;
    public int helmetOption2 = 0;
    public int gradeHelmetOpt1 = 0;
    public int gradeHelmetOpt2 = 0;
    public int pantsOption1 = 0;
    public int pantsOption2 = 0;
    public int gradePantsOpt1 = 0;
    public int gradePantsOpt2 = 0;
    public int shieldOption1 = 0;
    public int shieldOption2 = 0;
    public int gradeShieldOpt1 = 0;
    public int gradeShieldOpt2 = 0;
    public int shoesOption1 = 0;
    public int shoesOption2 = 0;
    public int gradeShoesOpt1 = 0;
    public int gradeShoesOpt2 = 0;
    public int weaponOption1 = 0;
    public int weaponOption2 = 0;
    public int gradeWeaponOpt1 = 0;
    public int gradeWeaponOpt2 = 0;
    public int glovesOption1 = 0;
    public int glovesOption2 = 0;
    /// <summary>
    /// Although public, keyCount and gemCount must change only through SetKey/AddKey and
    /// SetGem/AddGem, or the next getter call sees a checksum mismatch.
    /// </summary>
    public int keyCount = 0;
    private int keyCountCheckSum;
    public int gemCount = 0;
    private int gemCountCheckSum;
    private int hpPotionCountCheckSum;
    private int manaPotionCountCheckSum;
    /// <summary>
    /// Time.time of the last hit taken; Update hides the mini HP bar once more than three seconds
    /// have passed since then.
    /// </summary>
    private float displayTime;
    /// <summary>
    /// Time.time of the last fireball and of the last sword swing; both throttle Update's auto
    /// attack and the per-call checks in SkillAttack2 and SkillAttack3.
    /// </summary>
    private float fireballTime;
    private float swordTime;
    /// <summary>
    /// Set by LoadCharacterResource when the local clock falls inside a fixed event window, which
    /// selects the event idle textures.
    /// </summary>
    public bool bLunarEvent = false;
    /// <summary>
    /// Key prefix "Slot{n}_" built in Awake from SlotPos; every per-slot save and load key begins
    /// with it.
    /// </summary>
    private string saveTempString;


    /// <summary>
    /// Public. Move, Stop, Run and DeathProcess set it, CheckState maps it to animation and
    /// scrolling, and DeathProcess reads DEAD to avoid running twice.
    /// </summary>
    public CharState charState = CharState.MOVE;
    /// <summary>
    /// These are defaults only; ApplyData and the stat upgrades replace them with values from
    /// GameManager.charArray.
    /// </summary>
    public int normalAtk = 25;
    public int skillAtk = 25;
    public int speed = 15;
    public int def = 20;
    /// <summary>
    /// The public HP and MP fields are checksum-guarded, so write them only through SetCurHP,
    /// SetHPMax, SetCurMP and SetMPMax.
    /// </summary>
    public int curHp = 100;
    public int hpMax = 100;
    public int curMp = 100;
    public int mpMax = 100;
    public int rateCritical = 5;

    /// <summary>
    /// Default equipment IDs for every selectedChar except 2; Awake and the Init methods swap
    /// armor, helmet and weapon for character 2.
    /// </summary>
    public int armorID = 2500;
    public int helmetID = 2520;
    public int pantsID = 2538;
    public int shieldID = 2558;
    public int shoesID = 2580;
    public int weaponID = 2000;
    public int glovesID = 2591;

    /// <summary>
    /// Public, but read and written through GetHPPotion/SetHPPotion and GetManaPotion/SetManaPotion
    /// so that the checksums stay valid.
    /// </summary>
    public int hpPotionCount = 1;
    public int manaPotionCount = 1;

    /// <summary>
    /// MP spent per cast by UsedMana, and also the threshold at which the objCoolTime skill button
    /// is enabled again.
    /// </summary>
    public int mpCost = 30;
    private int maxLevel = 10;

    /// <summary>
    /// Starts true and is cleared by pressing either potion button below full, or by a manual mana
    /// skill that hits a monster.
    /// </summary>
    public bool bPacifist = true;

    /// <summary>
    /// Shared by UpdateHpBar and UpdateMpBar, which each clear it with Length = 0 before
    /// formatting.
    /// </summary>
    private StringBuilder sb = new StringBuilder();
    private Vector3 sizeEffect = new Vector3(0.5f, 0.5f,0.5f);

    /// <summary>
    /// Tint for the selected speed button; the two other buttons get disableColor.
    /// </summary>
    private Color activeColor = new Color32(83,167,171,255);
    private Color disableColor = new Color32(255,255,255,255);

    /// <summary>
    /// Toggled by OnAutoAttack and OffAutoAttack; Update fires automatic attacks only while this is
    /// set and the state is MOVE.
    /// </summary>
    private bool isAutoAttack;

    public GameObject objChargeEffect;
    public GameObject objPowerEffect;
    public GameObject objSpeedEffect;
    public GameObject objRunEffect;
    public GameObject objReviveEffect;
    private Vector3 monPos;
    /// <summary>
    /// Scratch vector reused by PlayAni to move the weapon and shield.
    /// </summary>
    private Vector3 tempPos;

    public static CharacterManager Instance
    {
        get { return instance; }
    }

    /// <summary>
    /// Registers the singleton and fixes saveTempString before anything saves or loads; with
    /// SlotPos 2 the prefix is "Slot2_", so the strength key becomes "Slot2_str".
    /// </summary>
    private void Awake()
    {
        instance = this;
        int pos = EncryptedPlayerPrefs.GetInt("SlotPos", 0);
        saveTempString = "Slot" + pos.ToString() + "_";
        // Character 2 starts with its own armor, helmet and weapon, while pants, shield and shoes
        // are shared with other characters.
        if (GameManager.Instance.selectedChar == 2)
        {
            armorID = 3500;
            helmetID = 3520;
            weaponID = 3000;
        }

    }

    /// <summary>
    /// Resets to a new-game loadout: default IDs, stat levels 0, no keys, starter gems and one
    /// potion of each. ApplyData then refills HP and MP, and InitOption clears and saves every item
    /// option. The IDs are not saved here, and glovesID is left unchanged.
    /// </summary>
    public void ItemInit()
    {
        armorID = 2500;
        helmetID = 2520;
        pantsID = 2538;
        shieldID = 2558;
        shoesID = 2580;
        weaponID = 2000;
        if (GameManager.Instance.selectedChar == 2)
        {
            armorID = 3500;
            helmetID = 3520;
            weaponID = 3000;
        }

        SetStr(0);
        SetDex(0);
        SetInt(0);
        SetEnd(0);
        SetKey(0);
        // One specific application identifier starts with 5 gems; every other build starts with
        // none.
        if (Application.identifier == "com.dravitix.bka")
            SetGem(5);
        else
            SetGem(0);
        SetHPPotion(1);
        SetManaPotion(1);
        // Must come after the stat setters, because ApplyData indexes charArray by the raw str,
        // intel and end fields.
        ApplyData();
        // Each of the seven Init*Option calls runs ApplyOption, so the last of those
        // recalculations decides skillAtk, hpMax and the saved curHp and curMp.
        InitOption();
    }

    /// <summary>
    /// Starts endless mode at stat level 10 with higher-tier armor, helmet, shield and weapon and
    /// three potions of each, then sets maxLevel and switches the shop panel. glovesID is set here,
    /// but pantsID is not.
    /// </summary>
    public void InitEndlessMode()
    {
        armorID = 2509;
        helmetID = 2527;
        glovesID = 2591;
        shieldID = 2560;
        shoesID = 2580;
        weaponID = 2011;
        if (GameManager.Instance.selectedChar == 2)
        {
            armorID = 3509;
            helmetID = 3527;
            weaponID = 3011;
        }

        SetStr(10);
        SetDex(10);
        SetInt(10);
        SetEnd(10);
        SetKey(0);
        SetGem(0);
        SetHPPotion(3);
        SetManaPotion(3);
        ApplyData();
        InitOption();
        // GetMaxLevel itself sets this field to 20 before returning it.
        maxLevel = 20;
        ShopManager.Instance.ChangePanelForEndless();
    }

    /// <summary>
    /// Clears and saves the options of all seven equipment slots.
    /// </summary>
    public void InitOption()
    {
        InitArmorOption();
        InitGlovesOption();
        InitHelmetOption();
        InitPantstOption();
        InitShieldOption();
        InitShoesOption();
        InitWeaponOption();
    }

    // Use this for initialization
    void Start()
    {
        // LoadCharacterResource reads the slot's SelectCharacter key, so Awake must already have
        // built saveTempString.
        LoadCharacterResource();
        if (EncryptedPlayerPrefs.GetString(saveTempString + "GameState") == "new" || GameManager.Instance.isLevelupMode == true)
        {
            // For a new slot or in level-up mode, writes every current item ID under the slot
            // prefix so that later loads find them.
            SaveItemAll();
        }
        // Caches def once. Hitted calls GetDef directly, so buffs and equipment changes after this
        // point do not update this field.
        def = GetDef();
        SetSpeedCheck();
        UpdateHPPotionUI();
        UpdateManaPotionUI();

        // Timing is counted from this point, so the first automatic fireball waits more than 0.3
        // seconds.
        fireballTime = Time.time;
        // Toggling the shield effect on and then off leaves it inactive, which Hitted treats as
        // unshielded.
        objShieldEffect.SetActive(true);
        objShieldEffect.SetActive(false);
    }

    // Update is called once per frame
    void Update()
    {
        // Runs before the shop check, so the mini HP bar still hides while the shop is open.
        if (Time.time - displayTime > 3f)
        {
            if (objMiniHpBar.activeSelf == true)
                objMiniHpBar.SetActive(false);
        }

        // Idle animation and auto attack stop while the shop object is active.
        if (GameManager.Instance.objShop.activeSelf) return;


        if (GetState() == CharState.READY)
            PlayAni();

        // The battle mage swings once more than 0.5 s has passed and a target is in sword
        // distance; other characters fire once more than 0.3 s has passed at fireball distance.
        // Each skill method also applies its own shorter throttle.
        if (isAutoAttack && GetState() == CharState.MOVE)
        {
            if (GameManager.Instance.selectedChar == g_SelectedCharacter.BATTLEMAGE)
            {
                if (Time.time - swordTime > 0.5f && GameManager.Instance.IsSwordDistance())
                {
                    SkillAttack3();
                }
            }
            else
            {
                if (Time.time - fireballTime > 0.3f && GameManager.Instance.IsFireballDistance())
                    SkillAttack2();
            }
        }
    }

    /// <summary>
    /// Zeroes the stat levels through the setters so the checksums stay consistent; derived values
    /// stay unchanged until ApplyData runs.
    /// </summary>
    public void Init()
    {
        SetStr(0);
        SetDex(0);
        SetInt(0);
        SetEnd(0);
    }


    /// <summary>
    /// Called each frame while READY. When the countdown reaches zero it shows the next frame and
    /// moves the weapon and shield vertically so they bob with the body; otherwise it subtracts
    /// deltaTime.
    /// </summary>
    void PlayAni()
    {
        if (delayTime <= 0f)
        {
            // The post-increment shows the current frame and then points aniKey at the next one;
            // after frame 1 it becomes 2 and is wrapped to 0.
            this.GetComponent<Renderer>().material.mainTexture = aniTexture[aniKey++];
            if (aniKey > 1) aniKey = 0;
            delayTime = aniSpeed;
            // aniKey 0 here means frame 1 was just shown. Frame 1 therefore pairs with weapon y
            // -0.04 and shield y 0.19, and frame 0 pairs with 0 and 0.23.
            if (aniKey == 0)
            {
                tempPos = objWeapon.transform.localPosition;
                tempPos.y = -0.04f;
                objWeapon.transform.localPosition = tempPos;
                tempPos = objShield.transform.localPosition;
                tempPos.y = 0.19f;
                objShield.transform.localPosition = tempPos;
            }
            else
            {
                tempPos = objWeapon.transform.localPosition;
                tempPos.y = 0f;
                objWeapon.transform.localPosition = tempPos;
                tempPos = objShield.transform.localPosition;
                tempPos.y = 0.23f;
                objShield.transform.localPosition = tempPos;
            }
        }
        else
            delayTime -= Time.deltaTime;
    }

    public CharState GetState()
    {
        return charState;
    }

    public void SetState(CharState state)
    {
        charState = state;
    }

    /// <summary>
    /// Logs the state before the change, then starts the walk animation and scrolling.
    /// </summary>
    public void Move()
    {
        Debug.Log(GetState());
        SetState(CharState.MOVE);
        CheckState();
    }

    /// <summary>
    /// READY stops the walk animation and scrolling, and Update then plays the idle frames.
    /// </summary>
    public void Stop()
    {
        SetState(CharState.READY);
        CheckState();
    }

    /// <summary>
    /// Sets RUN without calling CheckState, so the animation and scroll flag stay as they were; the
    /// speed values match OnRunEffect.
    /// </summary>
    void Run()
    {
        SetState(CharState.RUN);

        // In SetSpeed, x 50 gives a land speed of 5, and a ratio of 50/7 ≈ 7.14 gives a map speed
        // of about 0.714.
        SetSpeed(50, 50 / 7f);
    }

    /// <summary>
    /// Maps the state to the walk clip and to GameManager's scroll flag, changing the flag only
    /// when it differs. HIT has no branch, so it changes nothing; RUN stops the walk clip but keeps
    /// scrolling.
    /// </summary>
    public void CheckState()
    {
        if (GetState() == CharState.MOVE)
        {
            this.GetComponent<Animation>().Play("hero_move");
            if (GameManager.Instance.IsScroll() == false)
                GameManager.Instance.SetScroll(true);
        }
        else if (GetState() == CharState.READY)
        {
            this.GetComponent<Animation>().Stop("hero_move");
            if (GameManager.Instance.IsScroll() == true)
                GameManager.Instance.SetScroll(false);
        }
        else if (GetState() == CharState.DEAD)
        {
            this.GetComponent<Animation>().Stop("hero_move");
            if (GameManager.Instance.IsScroll() == true)
                GameManager.Instance.SetScroll(false);
            // The speed is reset to 1 because ReviveAnimation leaves this clip playing at -1.
            this.GetComponent<Animation>()["hero_die"].speed = 1;
            this.GetComponent<Animation>().Play("hero_die");

        }
        else if (GetState() == CharState.RUN)
        {
            this.GetComponent<Animation>().Stop("hero_move");
            if (GameManager.Instance.IsScroll() == false)
                GameManager.Instance.SetScroll(true);
        }
    }

    /// <summary>
    /// Plays the death clip backward from its last frame so the character gets back up;
    /// CheckState's DEAD branch later restores the speed to 1.
    /// </summary>
    public void ReviveAnimation()
    {
        Debug.Log("ReviveAni");

        this.GetComponent<Animation>()["hero_die"].normalizedTime = 1f;
        this.GetComponent<Animation>()["hero_die"].speed = -1f;
        this.GetComponent<Animation>().Play("hero_die");
    }

    public int GetNormalAtk()
    {
        // For normalAtk 25, min is 22 and max is 27. The integer Random.Range excludes its upper
        // bound, so the result runs from 22 to 26.
        int minAtk = (int)(normalAtk * 0.9);
        int maxAtk = (int)(normalAtk * 1.1);

        return Random.Range(minAtk, maxAtk);
    }

    public int GetSkillAtk()
    {
        return skillAtk;
    }

    /// <summary>
    /// Depends only on the dex level: dex 0 gives 300, and dex 5 gives (5+1)*6*50 = 1800.
    /// </summary>
    public int GetBombAtk()
    {
        return (GetDex() + 1) * 6 * 50;
    }

    /// <summary>
    /// Raises strength one level, up to 20, and charges the gem price charArray lists for the
    /// target level; nothing changes if SpendGem refuses.
    /// </summary>
    public void UpStr()
    {
        if (GetStr() >= 20) return;
        int needCost = GameManager.Instance.charArray[GetStr() + 1].strMoney;
        bool isSpend = GameManager.Instance.SpendGem(needCost);
        if (isSpend)
        {
            SetStr(GetStr() + 1);
            SaveCharacter(saveTempString + "str", GetStr());

            // normalAtk becomes the table value for the new level, without the rebirth multiplier
            // that ApplyData applies.
            normalAtk = GameManager.Instance.charArray[GetStr()].p_atk;
            ShopManager.Instance.CharacterUpdate();
            GameManager.Instance.AddGradeCount();
            SoundManager.Instance.Play_Effect_Sound("sfx_se_ui_clickup_01",false,0.65f);
        }
    }

    /// <summary>
    /// Follows the UpStr flow for dex, then rebuilds the critical rate with the same formula
    /// ApplyData uses.
    /// </summary>
    public void UpDex()
    {
        if (GetDex() >= 20) return;
        int needCost = GameManager.Instance.charArray[GetDex() + 1].dexMoney;
        bool isSpend = GameManager.Instance.SpendGem(needCost);
        if (isSpend)
        {
            SetDex(GetDex() + 1);
            SaveCharacter(saveTempString + "dex", GetDex());

            ShopManager.Instance.CharacterUpdate();
            SetRateCritical(5 + dex + weaponOption2 + shieldOption1 + GameManager.Instance.artifactAbility.criticalRate);
            GameManager.Instance.AddGradeCount();
            SoundManager.Instance.Play_Effect_Sound("sfx_se_ui_clickup_01",false,0.65f);
        }
    }

    /// <summary>
    /// Follows the UpStr flow for intelligence. skillAtk adds glovesOption2 in endless mode and
    /// pantsOption2 otherwise, with no rebirth multiplier.
    /// </summary>
    public void UpInt()
    {
        if (GetInt() >= 20) return;
        int needCost = GameManager.Instance.charArray[GetInt() + 1].intMoney;
        bool isSpend = GameManager.Instance.SpendGem(needCost);
        if (isSpend)
        {
            SetInt(GetInt() + 1);
            SaveCharacter(saveTempString + "int", GetInt());
            if (GameManager.Instance.isEndlessMode)
            {
                skillAtk = GameManager.Instance.charArray[intel].m_atk * (100 + GameManager.Instance.artifactAbility.skillAttackRate + helmetOption1 + glovesOption2) / 100;
            }
            else
                skillAtk = GameManager.Instance.charArray[intel].m_atk * (100 + GameManager.Instance.artifactAbility.skillAttackRate + helmetOption1 + pantsOption2) / 100;
            ShopManager.Instance.CharacterUpdate();
            GameManager.Instance.AddGradeCount();
            SoundManager.Instance.Play_Effect_Sound("sfx_se_ui_clickup_01",false,0.65f);
        }
    }

    /// <summary>
    /// Follows the UpStr flow for endurance. HP max is rebuilt and current HP is scaled to keep its
    /// ratio; endless mode then only redraws the bar, while other modes refill HP.
    /// </summary>
    public void UpEnd()
    {
        if (GetEnd() >= 20) return;
        int needCost = GameManager.Instance.charArray[GetEnd() + 1].hpMoney;
        bool isSpend = GameManager.Instance.SpendGem(needCost);
        if (isSpend)
        {
            SetEnd(GetEnd() + 1);
            SaveCharacter(saveTempString + "end", GetEnd());

            int oldMax = GetHPMax();
            SetHPMax(GameManager.Instance.charArray[end].hp * (100 + GameManager.Instance.artifactAbility.hpMaxRate + armorOption1 + shoesOption1) / 100);
            // Uses integer math: with an old max of 200, current HP of 100 and a new max of 250,
            // HP becomes 250*100/200 = 125.
            SetCurHP((GetHPMax() * GetCurHP()) / oldMax);
            if (GameManager.Instance.isEndlessMode)
            {
                UpdateHpBar();
            }
            else
            {
                // Outside endless mode this refill replaces the scaled value, and the bar is not
                // redrawn in this branch.
                SetCurHP(GetHPMax());
            }
            ShopManager.Instance.CharacterUpdate();
            GameManager.Instance.AddGradeCount();
            SoundManager.Instance.Play_Effect_Sound("sfx_se_ui_clickup_01",false,0.65f);
        }
    }

    /// <summary>
    /// The str, int, dex and end getters compare the field with its checksum. On a mismatch they
    /// report the tag and return 0, leaving both fields unchanged, so every later read reports
    /// again.
    /// </summary>
    public int GetStr()
    {
        if (str + 9317002 != strCheckSum)
        {
            GameManager.Instance.ProceedCheatUser("str");
            return 0;
        }
        return str;
    }

    /// <summary>
    /// The setter is the only code that keeps the checksum in step; any direct write to str must be
    /// followed by a call to it.
    /// </summary>
    public void SetStr(int data)
    {
        str = data;
        strCheckSum = str + 9317002;
    }

    public int GetInt()
    {
        if (intel + 9317002 != intelCheckSum)
        {
            GameManager.Instance.ProceedCheatUser("int");
            return 0;
        }
        return intel;
    }

    public void SetInt(int data)
    {
        intel = data;
        intelCheckSum = intel + 9317002;
    }

    public int GetDex()
    {
        if (dex + 9317002 != dexCheckSum)
        {
            GameManager.Instance.ProceedCheatUser("dex");
            return 0;
        }
        return dex;
    }

    public void SetDex(int data)
    {
        dex = data;
        dexCheckSum = dex + 9317002;
    }

    public int GetEnd()
    {
        if (end + 9317002 != endCheckSum)
        {
            GameManager.Instance.ProceedCheatUser("end");
            return 0;
        }
        return end;
    }

    public void SetEnd(int data)
    {
        end = data;
        endCheckSum = end + 9317002;
    }
    /// <summary>
    /// The ID getters return the field as is. Each setter saves under the slot prefix at once, and
    /// the shield and weapon setters also swap the visible texture.
    /// </summary>
    public int GetArmorID()
    {
        return armorID;
    }

    public void SetArmorID(int id)
    {
        armorID = id;
        SaveItem(saveTempString + "armor", id);
    }

    public int GetHelmetID()
    {
        return helmetID;
    }

    public void SetHelmetID(int id)
    {
        helmetID = id;
        SaveItem(saveTempString + "helmet", id);
    }

    public int GetPantsID()
    {
        return pantsID;
    }

    public void SetPantsID(int id)
    {
        pantsID = id;
        SaveItem(saveTempString + "pants", id);
    }

    public int GetShieldID()
    {
        return shieldID;
    }

    public void SetShieldID(int id)
    {
        shieldID = id;
        SaveItem(saveTempString + "shield", id);
        EquipShield(id);
    }

    public int GetShoesID()
    {
        return shoesID;
    }

    public void SetShoesID(int id)
    {
        shoesID = id;
        SaveItem(saveTempString + "shoes", id);
    }

    public int GetWeaponID()
    {
        return weaponID;
    }

    public void SetWeaponID(int id)
    {
        weaponID = id;
        SaveItem(saveTempString + "weapon", id);
        EquipWeapon(id);
    }

    public void SetGlovesID(int id)
    {
        glovesID = id;
        SaveItem(saveTempString + "gloves", id);
    }

    public int GetGlovesID()
    {
        return glovesID;
    }

    /// <summary>
    /// Computes the lower end of melee damage: (normalAtk + weapon data1), scaled by
    /// meleeAttackRate percent and doubled while the power effect shows. With 25 + 10 and a rate of
    /// 20 this gives 35*120/100 = 42, or 84 when powered. GetMaxNormalAtk does the same with data2.
    /// </summary>
    public int GetMinNoramlAtk()
    {
        int atk = (normalAtk + GameManager.Instance.FindItem(weaponID).data1);
        int rate = 1;
        if (objPowerEffect.activeSelf)
            rate = 2;
        return atk * (100 + GameManager.Instance.artifactAbility.meleeAttackRate) / 100 * rate;
    }

    public int GetMaxNormalAtk()
    {
        int atk = (normalAtk + GameManager.Instance.FindItem(weaponID).data2);
        int rate = 1;
        if (objPowerEffect.activeSelf)
            rate = 2;
        return atk * (100 + GameManager.Instance.artifactAbility.meleeAttackRate) / 100 * rate;
    }

    /// <summary>
    /// Adds data1 of the armor, helmet, pants, shoes and shield (gloves do not count), applies
    /// defenceRate percent, then doubles the result under the power effect. A total of 100 with a
    /// rate of 10 gives 110, or 220 when powered.
    /// </summary>
    public int GetDef()
    {
        int armorDef = GameManager.Instance.FindItem(armorID).data1;
        int helmetDef = GameManager.Instance.FindItem(helmetID).data1;
        int pantsDef = GameManager.Instance.FindItem(pantsID).data1;
        int shoesDef = GameManager.Instance.FindItem(shoesID).data1;
        int shieldDef = GameManager.Instance.FindItem(shieldID).data1;

        int totalDef = armorDef + helmetDef + pantsDef + shoesDef + shieldDef;
        int rate = 1;
        if (objPowerEffect.activeSelf)
            rate = 2;
        return totalDef * (100 + GameManager.Instance.artifactAbility.defenceRate) / 100 * rate;
    }

    /// <summary>
    /// Applies a monster hit. Nothing happens while the shield or run effect is active. Otherwise
    /// defense is subtracted, type 1 halves the result, a random amount is added, the effect and
    /// sound play, the number is shown, absorption is applied, and the HP is saved.
    /// </summary>
    public void Hitted(int monAtk, bool bReturn = false, int type = 0)
    {
        if (objShieldEffect.activeSelf || objRunEffect.activeSelf) return;
        // For monAtk 2000 and def 500, dam is 1500; then 1 to 199 is added, because
        // (int)(2000/10f) = 200 is the excluded upper bound.
        int dam = (monAtk - GetDef());
        if (type == 1)
        {
            dam /= 2;
        }
        // When defense covers the whole hit, damage becomes a random value from 1 up to monAtk/10
        // − 1, so a blocked hit still hurts.
        if (dam < 1)
            dam = Random.Range(1, (int)(monAtk / 10f));
        else
            dam += Random.Range(1, (int)(monAtk / 10f));

        GameObject effect = FxManager.Instance.Play_Fx("FX_Attack", transform.position);
        // Moves the hit effect to z -5 and hands it back to the FxManager pool after 0.6 s.
        Vector3 tempPos = effect.transform.localPosition;
        tempPos.z = -5;
        effect.transform.localPosition = tempPos;
        StartCoroutine(FxManager.Instance.PushGO("FX_Attack", effect, 0.6f));

        SoundManager.Instance.Play_Effect_Sound("sfx_se_normal_hit_0" + Random.Range(1, 4).ToString(),false,0.65f);

        // The floating number shows damage before absorption is applied below.
        if (bReturn)
            GameManager.Instance.PickupDamage(dam, gameObject, false, true);
        else
            GameManager.Instance.PickupDamage(dam, gameObject, false, false);

        // The two options form a percentage: with 10 in total, 1500 becomes 1350.
        dam = (int)(dam * (100 - (helmetOption2 + shoesOption2)) / 100f);
        AddCurHP(-dam);
        SaveCharacter(saveTempString + "curHp", GetCurHP());
        objMiniHpBar.SetActive(true);
        displayTime = Time.time;

        UpdateHpBar();

        // DeathProcess checks for DEAD itself, so further hits at 0 HP do not repeat it.
        if (GetCurHP() <= 0)
            DeathProcess();

        // Shows the potion tip once, while tutorialTipPotion is 0, for a living character under
        // 100 HP; curHp is read from the raw field here.
        if (GetCurHP() < 100 && GameManager.Instance.tutorialTipPotion == 0 && curHp != 0)
        {
            GameManager.Instance.ActiveTutorialTipPotion();
        }
    }

    /// <summary>
    /// The fill is current/max, so 150 of 300 gives 0.5 and the text "150/300".
    /// </summary>
    public void UpdateHpBar()
    {
        sb.Length = 0;
        hpBar.fillAmount = GetCurHP() * (1f / GetHPMax());
        miniHpBar.fillAmount = GetCurHP() * (1f / GetHPMax());
        valueHP.text = sb.AppendFormat("{0}/{1}", GetCurHP().ToString(), GetHPMax().ToString()).ToString();
    }

    public void UpdateMpBar()
    {
        sb.Length = 0;
        mpBar.fillAmount = GetCurMP() * (1f / GetMPMax());
        valueMP.text = sb.AppendFormat("{0}/{1}", GetCurMP().ToString(), GetMPMax().ToString()).ToString();
    }

    /// <summary>
    /// Runs once per death: it sets DEAD, closes an open shop, flags the death, stops the charge
    /// effect, hides the mini bar and schedules the game-over steps.
    /// </summary>
    void DeathProcess()
    {
        if (GetState() == CharState.DEAD)
            return;
        SetState(CharState.DEAD);
        CheckState();

        if (GameManager.Instance.GetState() == GameManager.GameState.SHOP)
            GameManager.Instance.CloseShop();

        GameManager.Instance.bPlayerDeath = true;
        OffChargeEffect();

        objMiniHpBar.SetActive(false);
        // The BGM stops now; game-over data is processed after 1.5 s and the game-over music
        // starts after 3 s.
        Invoke("GameOverDataProcess", 1.5f);
        SoundManager.Instance.StopBGM();
        Invoke("GameOverBgm", 3.0f);
        SoundManager.Instance.Play_Effect_Sound("sfx_se_pc_dead_effect_01",false,0.65f);
    }

    /// <summary>
    /// Invoked by name from DeathProcess, so renaming it breaks the Invoke string.
    /// </summary>
    void GameOverDataProcess()
    {
        GameManager.Instance.AddDeath();
        Debug.Log("Save");
        GameManager.Instance.GameOverSetData();
    }

    void GameOverBgm()
    {
        SoundManager.Instance.PlayBGM("sfx_bgm_gameover", 0.35f);
    }

    /// <summary>
    /// Finds LandManager and MapManager by name on every call and gives the land x/10 and the map
    /// 0.1*ratio. Callers pass ratio = x/7: 7 gives 0.7 and 0.1, 10 gives 1.0 and about 0.143, and
    /// 15 gives 1.5 and about 0.214. If either object is missing, the GetComponent call throws.
    /// </summary>
    public void SetSpeed(int x, float ratio)
    {
        GameObject landManager = GameObject.Find("LandManager");
        GameObject mapManager = GameObject.Find("MapManager");

        landManager.GetComponent<LandManager>().SetSpeed(x / 10f);
        mapManager.GetComponent<MapManager>().SetSpeed(0.1f * ratio);

        GameManager.Instance.UpdateSpeed();
    }

    /// <summary>
    /// The key passed in must already include the slot prefix.
    /// </summary>
    public void SaveCharacter(string type, int data)
    {
        EncryptedPlayerPrefs.SetInt(type, data);
    }

    /// <summary>
    /// Writes stat levels and counters from the raw fields, with no checksum check.
    /// </summary>
    public void SaveCharacterAll()
    {
        SaveCharacter(saveTempString + "str", str);
        SaveCharacter(saveTempString + "dex", dex);
        SaveCharacter(saveTempString + "int", intel);
        SaveCharacter(saveTempString + "end", end);
        SaveItem(saveTempString + "gem", gemCount);
        SaveItem(saveTempString + "key", keyCount);
        SaveItem(saveTempString + "hpPotion", hpPotionCount);
        SaveItem(saveTempString + "manaPotion", manaPotionCount);
    }

    public void SaveItemAll()
    {
        SaveItem(saveTempString + "armor", armorID);
        SaveItem(saveTempString + "weapon", weaponID);
        SaveItem(saveTempString + "shield", shieldID);
        SaveItem(saveTempString + "shoes", shoesID);
        SaveItem(saveTempString + "gloves", glovesID);
        SaveItem(saveTempString + "helmet", helmetID);
        SaveItem(saveTempString + "pants", pantsID);
    }

    public void SaveItem(string type, int itemID)
    {
        EncryptedPlayerPrefs.SetInt(type, itemID);
    }

    /// <summary>
    /// Restores a slot. Stat levels load first because ApplyData indexes charArray by them; item
    /// IDs are then fixed before their options load. The saved curHp is not read here: ApplyData's
    /// default refills HP to its maximum.
    /// </summary>
    public void LoadData()
    {
        SetStr(EncryptedPlayerPrefs.GetInt(saveTempString + "str", str));
        SetDex(EncryptedPlayerPrefs.GetInt(saveTempString + "dex", dex));
        SetInt(EncryptedPlayerPrefs.GetInt(saveTempString + "int", intel));
        SetEnd(EncryptedPlayerPrefs.GetInt(saveTempString + "end", end));

        armorID = EncryptedPlayerPrefs.GetInt(saveTempString + "armor", armorID);
        helmetID = EncryptedPlayerPrefs.GetInt(saveTempString + "helmet", helmetID);
        pantsID = EncryptedPlayerPrefs.GetInt(saveTempString + "pants", pantsID);
        glovesID = EncryptedPlayerPrefs.GetInt(saveTempString + "gloves", glovesID);
        shieldID = EncryptedPlayerPrefs.GetInt(saveTempString + "shield", shieldID);
        shoesID = EncryptedPlayerPrefs.GetInt(saveTempString + "shoes", shoesID);
        weaponID = EncryptedPlayerPrefs.GetInt(saveTempString + "weapon", weaponID);

        FixItemID();
        LoadItemOption();

        ApplyData();
        if (GetCurHP() > GetHPMax())
            SetCurHP(GetHPMax());
        // MP always starts full after a load.
        SetCurMP(GetMPMax());

        UpdateHpBar();
        UpdateMpBar();

        // Applies the weapon and shield textures for the loaded IDs through ShopManager.
        EquipWeapon(weaponID);
        EquipShield(shieldID);

        SetGem(EncryptedPlayerPrefs.GetInt(saveTempString + "gem", gemCount));
        UpdateGemUI();
        SetKey(EncryptedPlayerPrefs.GetInt(saveTempString + "key", keyCount));
        UpdateKeyUI();
        SetHPPotion(EncryptedPlayerPrefs.GetInt(saveTempString + "hpPotion", hpPotionCount));
        UpdateHPPotionUI();
        SetManaPotion(EncryptedPlayerPrefs.GetInt(saveTempString + "manaPotion", manaPotionCount));
        UpdateManaPotionUI();

        // Marks a new slot as continued, so Start stops rewriting its item IDs on later runs.
        if (EncryptedPlayerPrefs.GetString(saveTempString + "GameState") == "new")
            EncryptedPlayerPrefs.SetString(saveTempString + "GameState", "continue");
    }

    /// <summary>
    /// Rebuilds derived stats from stat levels, the rebirth multiplier, artifact bonuses and item
    /// options. keepHpMp 0 refills HP and MP; any other value keeps them and only clamps them to
    /// the new maximums. The bars are not redrawn while dead.
    /// </summary>
    public void ApplyData(int keepHpMp = 0)
    {
        Debug.Log("Rebirth Rate : " + GameManager.Instance.GetRateRebirthAbility());
        // Rounds after applying the rebirth multiplier: p_atk 30 with a multiplier of 1.2 gives
        // 36.
        normalAtk = (int)Mathf.Round(GameManager.Instance.charArray[str].p_atk * GameManager.Instance.GetRateRebirthAbility());
        if (GameManager.Instance.isEndlessMode)
        {
            // The percent bonuses apply after rounding, using integer division: m_atk 40,
            // multiplier 1.0 and bonuses totalling 15 give 40*115/100 = 46.
            skillAtk = (int)Mathf.Round(GameManager.Instance.charArray[intel].m_atk * GameManager.Instance.GetRateRebirthAbility()) * (100 + GameManager.Instance.artifactAbility.skillAttackRate + helmetOption1 + glovesOption2) / 100;
        }
        else
            skillAtk = (int)Mathf.Round(GameManager.Instance.charArray[intel].m_atk * GameManager.Instance.GetRateRebirthAbility()) * (100 + GameManager.Instance.artifactAbility.skillAttackRate + helmetOption1 + pantsOption2) / 100;
        // HP 300 with a multiplier of 1.0 and bonuses totalling 20 gives 360.
        SetHPMax((int)Mathf.Round(GameManager.Instance.charArray[end].hp * GameManager.Instance.GetRateRebirthAbility()) * (100 + GameManager.Instance.artifactAbility.hpMaxRate + armorOption1 + shoesOption1) / 100);
        // The base is 5: dex 3, weapon option 2, shield option 1 and an artifact bonus of 4 give
        // 15.
        rateCritical = 5 + dex + weaponOption2 + shieldOption1 + GameManager.Instance.artifactAbility.criticalRate;
        damageAbsorption = helmetOption2 + shoesOption2;
        // MP max is a flat 100 plus flat additions, not a percentage.
        SetMPMax(100 + armorOption2 + shieldOption2 + GameManager.Instance.artifactAbility.manaMaxRate);
        if (keepHpMp == 0)
        {
            SetCurHP(GetHPMax());
            SetCurMP(GetMPMax());
        }
        // Only matters when keepHpMp is non-zero, since a refill already equals the maximums.
        if (GetCurHP() > GetHPMax()) SetCurHP(GetHPMax());
        if (GetCurMP() > GetMPMax()) SetCurMP(GetMPMax());
        if (GetState() != CharState.DEAD)
        {
            UpdateHpBar();
            UpdateMpBar();
        }
    }

    /// <summary>
    /// Recomputes option-driven stats from the stat table without the rebirth multiplier; skill
    /// attack uses glovesOption2 in endless mode and pantsOption2 otherwise. It then refills and
    /// saves HP and MP. Calling it after
    /// ApplyData replaces the values ApplyData set. The bars are redrawn only in endless mode.
    /// </summary>
    public void ApplyOption()
    {
        // m_atk 40 with skillAttackRate 10 and helmetOption1 5 gives 40*115/100 = 46.
        skillAtk = GameManager.Instance.charArray[intel].m_atk * (100 + GameManager.Instance.artifactAbility.skillAttackRate + helmetOption1 + (GameManager.Instance.isEndlessMode ? glovesOption2 : pantsOption2)) / 100;
        SetHPMax(GameManager.Instance.charArray[end].hp * (100 + GameManager.Instance.artifactAbility.hpMaxRate + armorOption1 + shoesOption1) / 100);
        rateCritical = 5 + dex + weaponOption2 + shieldOption1 + GameManager.Instance.artifactAbility.criticalRate;
        damageAbsorption = helmetOption2 + shoesOption2;
        SetMPMax(100 + armorOption2 + shieldOption2 + GameManager.Instance.artifactAbility.manaMaxRate);

        // Because of this, rolling or clearing any item option during a run restores full HP and
        // MP.
        SetCurHP(GetHPMax());
        SetCurMP(GetMPMax());
        SaveCharacter(saveTempString + "curHp", GetCurHP());
        SaveCharacter(saveTempString + "curMp", GetCurMP());
        if (GameManager.Instance.isEndlessMode)
        {
            UpdateHpBar();
            UpdateMpBar();
        }
    }

    /// <summary>
    /// Toggles between READY and MOVE, and is ignored while in the shop, while paused or when dead;
    /// RUN and HIT states do nothing.
    /// </summary>
    public void ClickGoStop()
    {
        if (GameManager.Instance.GetState() == GameManager.GameState.SHOP)
            return;
        if (GetState() == CharState.DEAD)
            return;
        if (GameManager.Instance.GetState() == GameManager.GameState.PAUSE)
            return;

        if (GetState() == CharState.READY)
        {
            Move();
        }
        else if (GetState() == CharState.MOVE)
        {
            Stop();
        }
    }

    /// <summary>
    /// Only starts walking. Unlike ClickGoStop, it never stops the character and has no pause
    /// check.
    /// </summary>
    public void OnPressGo()
    {
        if (GameManager.Instance.GetState() == GameManager.GameState.SHOP)
            return;
        if (GetState() == CharState.DEAD)
            return;

        if (GetState() == CharState.READY)
        {
            Move();
        }
    }

    public void OnReleaseGo()
    {
        if (GetState() == CharState.DEAD)
            return;
        if (OptionManager.Instance.GetMoveType() == 0) return;
    }

    /// <summary>
    /// Drinks an HP potion unless dead, or unless the game is in the shop, paused or on a break.
    /// </summary>
    public void ClickHPPotion()
    {
        if (GetState() == CharState.DEAD)
            return;
        if (GameManager.Instance.GetState() == GameManager.GameState.SHOP)
            return;
        if (GameManager.Instance.GetState() == GameManager.GameState.PAUSE)
            return;
        if (GameManager.Instance.GetState() == GameManager.GameState.BREAKTIME)
            return;

        // With no potion artifact, full HP and the Rainfall object under WeatherPanel active,
        // GameManager checks the artifact. The lookup throws if either object is missing.
        if (!GameManager.Instance.HavePotionArtifact() && GetCurHP() == GetHPMax() && GameObject.Find("WeatherPanel").transform.Find("Rainfall").gameObject.activeSelf == true)
            GameManager.Instance.CheckPotionArtifact();

        // A press at full HP only shows a message: it uses no potion and leaves bPacifist set.
        if (GetCurHP() == GetHPMax())
        {
            Vector3 tempPos = transform.localPosition;
            tempPos.Set(0.0f, 0.0f, 0.0f);
            GameManager.Instance.PickupMessage(tempPos, Localization.Get("FullHP"));
            return;
        }

        if (GetHPPotion() > 0)
        {
            AddHPPotion(-1);
            // With hpMax 300, drinking at 30 HP or less earns 1000 score and counts a danger heal.
            if (GetCurHP() <= GetHPMax() * 0.1f)
            {
                GameManager.Instance.AddScore(1000, transform.localPosition);
                AchievementsManager.Instance.AddDangerHeal();
            }
            // The artifact chance heals 100% of max HP; otherwise the potion heals 50%.
            if (GameManager.Instance.IsChance(GameManager.Instance.artifactAbility.chanceHPPotionRecover))
            {
                GameManager.Instance.PlayEffectUseArtifact(2);
                HealHP(100);
            }
            else HealHP(50);
        }

        // Reached even with no potions left, so any press below full HP ends pacifist status.
        bPacifist = false;
    }

    /// <summary>
    /// Follows the HP potion flow for MP, without the low-value bonus or the rainfall check.
    /// </summary>
    public void ClickManaPotion()
    {
        if (GetState() == CharState.DEAD)
            return;
        if (GameManager.Instance.GetState() == GameManager.GameState.SHOP)
            return;
        if (GameManager.Instance.GetState() == GameManager.GameState.PAUSE)
            return;
        if (GameManager.Instance.GetState() == GameManager.GameState.BREAKTIME)
            return;

        if (GetCurMP() == GetMPMax())
        {
            Vector3 tempPos = transform.localPosition;
            tempPos.Set(0.0f, 0.0f, 0.0f);
            GameManager.Instance.PickupMessage(tempPos, Localization.Get("FullMP"));
            return;
        }

        if (GetManaPotion() > 0)
        {
            AddManaPotion(-1);


            if (GameManager.Instance.IsChance(GameManager.Instance.artifactAbility.chanceManaPotionRecover))
            {
                GameManager.Instance.PlayEffectUseArtifact(17);
                HealMana(100);
            }
            else HealMana(50);
        }

        bPacifist = false;
    }

    /// <summary>
    /// Adds rate percent of max MP: 50 with mpMax 120 adds 60, clamped to the maximum. The skill
    /// button is re-enabled once MP reaches mpCost. Unlike HealHP, this does not save MP.
    /// </summary>
    public void HealMana(int rate, bool bFx = true)
    {
        SetCurMP(GetCurMP() + (int)(GetMPMax() * rate * 0.01f));
        if (GetCurMP() > GetMPMax())
            SetCurMP(GetMPMax());

        if (GetCurMP() >= mpCost)
            objCoolTime.GetComponent<UIButton>().isEnabled = true;
        UpdateMpBar();
        if (bFx)
        {
            GameObject effect = FxManager.Instance.Play_Fx("FX_Heal", transform.position);
            Vector3 tempPos = effect.transform.position;
            tempPos.z = -5;
            effect.transform.position = tempPos;
            StartCoroutine(FxManager.Instance.PushGO("FX_Heal", effect, 1.1f));
            SoundManager.Instance.Play_Effect_Sound("sfx_se_use_potion_01",false,0.65f);
        }
    }

    /// <summary>
    /// Adds rate percent of max HP: 50 with hpMax 300 adds 150, clamped to the maximum, then saves
    /// curHp.
    /// </summary>
    public void HealHP(int rate, bool bFx = true)
    {
        SetCurHP(GetCurHP() + (int)(GetHPMax() * rate * 0.01f));
        if (GetCurHP() > GetHPMax())
            SetCurHP(GetHPMax());
        UpdateHpBar();
        SaveCharacter(saveTempString + "curHp", GetCurHP());
        if (bFx)
        {
            GameObject effect = FxManager.Instance.Play_Fx("FX_Heal", transform.position);
            Vector3 tempPos = effect.transform.position;
            tempPos.z = -5;
            effect.transform.position = tempPos;
            StartCoroutine(FxManager.Instance.PushGO("FX_Heal", effect, 1.1f));
            SoundManager.Instance.Play_Effect_Sound("sfx_se_use_potion_01",false,0.65f);
        }
    }

    void UpdateHPPotionUI()
    {
        hpPotionLabel.text = GetHPPotion().ToString();
    }

    void UpdateManaPotionUI()
    {
        manaPotionLabel.text = GetManaPotion().ToString();
    }

    void UpdateKeyUI()
    {
        keyLabel.text = GetKey().ToString();
    }

    void UpdateGemUI()
    {
        gemLabel.text = GetGem().ToString();
    }

    /// <summary>
    /// Clamps the key count to 0..999 and saves it unless the game state is GAMEOVER.
    /// </summary>
    public void AddKey(int count)
    {
        SetKey(GetKey() + count);
        if (GetKey() < 0)
            SetKey(0);
        if (GetKey() > 999)
            SetKey(999);
        UpdateKeyUI();
        if (GameManager.Instance.GetState() != GameManager.GameState.GAMEOVER)
            SaveItem(saveTempString + "key", GetKey());
    }

    /// <summary>
    /// Gems have no clamp; they are saved unless the game state is GAMEOVER.
    /// </summary>
    public void AddGem(int count)
    {
        Debug.Log("AddGem : " + count);
        SetGem(GetGem() + count);
        UpdateGemUI();
        if (GameManager.Instance.GetState() != GameManager.GameState.GAMEOVER)
            SaveItem(saveTempString + "gem", GetGem());
    }

    /// <summary>
    /// Also refreshes the shop's potion display; the count is saved unless the game state is
    /// GAMEOVER.
    /// </summary>
    public void AddHPPotion(int count)
    {
        SetHPPotion(GetHPPotion() + count);
        UpdateHPPotionUI();
        ShopManager.Instance.PotionUpdate();
        if (GameManager.Instance.GetState() != GameManager.GameState.GAMEOVER)
            SaveItem(saveTempString + "hpPotion", GetHPPotion());
    }

    public void AddManaPotion(int count)
    {
        SetManaPotion(GetManaPotion() + count);
        UpdateManaPotionUI();
        ShopManager.Instance.PotionUpdate();
        if (GameManager.Instance.GetState() != GameManager.GameState.GAMEOVER)
            SaveItem(saveTempString + "manaPotion", GetManaPotion());
    }

    /// <summary>
    /// Spends mpCost when MP covers it: 100 drops to 70 and the button stays on, while a drop to 20
    /// disables it. Regeneration starts if it is not already running. Returns false and changes
    /// nothing when MP is short.
    /// </summary>
    public bool UsedMana()
    {
        if ((GetCurMP() - mpCost) >= 0)
        {
            SetCurMP(GetCurMP() - mpCost);
            if (GetCurMP() < mpCost)
                objCoolTime.GetComponent<UIButton>().isEnabled = false;

            UpdateMpBar();
            // Started by name, so only one loop runs, guarded by isManaCharge.
            if (isManaCharge == false)
                StartCoroutine("ManaCharge");
            return true;
        }
        return false;
    }

    /// <summary>
    /// True while ManaCharge is looping; it is cleared only when MP reaches its maximum.
    /// </summary>
    bool isManaCharge;
    /// <summary>
    /// Adds 1 MP per tick, but only while the state is MOVE, and stops once MP is full. With
    /// manaRecoverRate 0 the tick is 0.1 s, so refilling 30 MP takes about 3 s of walking.
    /// </summary>
    public IEnumerator ManaCharge()
    {
        isManaCharge = true;
        // Computed once per loop: a rate of 20 gives 0.1*80*0.01 = 0.08 s, and later rate changes
        // apply only to the next loop.
        float interval = 0.1f * (100 - GameManager.Instance.artifactAbility.manaRecoverRate) * 0.01f;

        while (true)
        {
            yield return new WaitForSeconds(interval);
            if (GetCurMP() + 1 > GetMPMax())
            {
                SetCurMP(GetMPMax());
                isManaCharge = false;
                objCoolTime.GetComponent<UIButton>().isEnabled = true;
                UpdateMpBar();
                break;
            }

            if (GetState() == CharState.MOVE)
            {
                SetCurMP(GetCurMP() + 1);

                if (GetCurMP() >= mpCost)
                    objCoolTime.GetComponent<UIButton>().isEnabled = true;
                UpdateMpBar();
            }
        }
    }

    public int GetRateCritical() { return rateCritical; }
    public void SetRateCritical(int data) { rateCritical = data; }

    public void GameOverProcess()
    {
    }

    /// <summary>
    /// Places the jump effect 45 units left of its spawn point at y -183 and z -10, half size, and
    /// pools it after 0.61 s.
    /// </summary>
    public void PlayJumpEffect()
    {
        GameObject effect = FxManager.Instance.Play_Fx("FX_Jump", transform.position);
        Vector3 tempPos = effect.transform.localPosition;
        tempPos.x = effect.transform.localPosition.x - 45f;
        tempPos.y = -183;
        tempPos.z = -10;
        effect.transform.localPosition = tempPos;
        effect.transform.localScale = sizeEffect;
        StartCoroutine(FxManager.Instance.PushGO("FX_Jump", effect, 0.61f));
    }

    /// <summary>
    /// Textures come from ShopManager by item ID; the weapon and shield are the only equipment
    /// drawn.
    /// </summary>
    void EquipWeapon(int id)
    {
        objWeapon.GetComponent<Renderer>().material.mainTexture = ShopManager.Instance.FindItemTexture(id);
    }

    void EquipShield(int id)
    {
        objShield.GetComponent<Renderer>().material.mainTexture = ShopManager.Instance.FindItemTexture(id);
    }

    public void ActiveTutorialStart()
    {
        if (GameManager.Instance.tutorialStart == 0)
        {
            GameManager.Instance.ActiveTutorialStart();
        }
    }

    /// <summary>
    /// Once the start tutorial has run, shows a picked dialogue line for 4 s; each call schedules
    /// its own hide.
    /// </summary>
    public void ActiveDialogue()
    {

        if (GameManager.Instance.tutorialStart == 0)
            return;

        GameManager.Instance.DisplayRetryCount();

        objCharacterDialogue.SetActive(true);
        objCharacterDialogue.transform.Find("text").GetComponent<UILabel>().text = GameManager.Instance.PickupDialogue();
        Invoke("DeactiveDialogue", 4.0f);
    }

    public void DeactiveDialogue()
    {
        objCharacterDialogue.SetActive(false);
    }

    /// <summary>
    /// Charges money through GameManager. AddHPPotion saves unless in GAMEOVER, and the following
    /// SaveItem writes the count again regardless of state.
    /// </summary>
    public void BuyHPPotion()
    {
        if (GameManager.Instance.SpendMoney(ShopManager.Instance.GetRequiredValueHPPotion()))
        {
            SoundManager.Instance.Play_Effect_Sound("sfx_se_ui_spend_money_01",false,0.65f);
            AddHPPotion(1);
            SaveItem(saveTempString + "hpPotion", GetHPPotion());
            ShopManager.Instance.PotionUpdate();
        }
    }

    public void BuyManaPotion()
    {
        if (GameManager.Instance.SpendMoney(ShopManager.Instance.GetRequiredValueManaPotion()))
        {
            SoundManager.Instance.Play_Effect_Sound("sfx_se_ui_spend_money_01",false,0.65f);
            AddManaPotion(1);
            SaveItem(saveTempString + "manaPotion", GetManaPotion());
            ShopManager.Instance.PotionUpdate();
        }
    }

    /// <summary>
    /// Clamps at 0 only; callers that heal clamp to the maximum themselves.
    /// </summary>
    public void AddCurHP(int value)
    {
        SetCurHP(GetCurHP() + value);
        if (GetCurHP() < 0)
            SetCurHP(0);
    }

    public int GetMaxLevel() { maxLevel = 20; return maxLevel; }

    public void InitWeaponOption()
    {
        weaponOption1 = 0;
        weaponOption2 = 0;
        gradeWeaponOpt1 = 0;
        gradeWeaponOpt2 = 0;
        SaveWeaponOption();
        ApplyOption();
    }

    /// <summary>
    /// Tries grades from 5 downward, each with its own IsChance roll, and falls back to 1. If
    /// IsChance(n) succeeds n percent of the time, the odds are 5% for grade 5, 9.5% for 4, 17.1%
    /// for 3, about 20.5% for 2 and about 47.9% for 1.
    /// </summary>
    int PickupOptionGrade()
    {
        if (GameManager.Instance.IsChance(5)) return 5;
        if (GameManager.Instance.IsChance(10)) return 4;
        if (GameManager.Instance.IsChance(20)) return 3;
        if (GameManager.Instance.IsChance(30)) return 2;
        return 1;
    }

    /// <summary>
    /// Rolls both weapon options from the item's data3..data4 and data5..data6 ranges, each limited
    /// to the fifth of its range that matches a rolled grade, then saves them and recalculates
    /// stats.
    /// </summary>
    public void AddOptionWeapon(int itemID)
    {
        ITEM item = GameManager.Instance.FindItem(itemID);

        gradeWeaponOpt1 = PickupOptionGrade();
        // With data3 10 and data4 59, the step is 50/5 = 10: grade 1 rolls 10..19, grade 3 rolls
        // 30..39 and grade 5 rolls 50..59. A range of fewer than 5 values gives a step of 0, so
        // every grade uses the whole range.
        int deltaValue = (item.data4 - item.data3 + 1) / 5;
        int min = item.data3 + deltaValue * (gradeWeaponOpt1 - 1);
        int max = item.data4 - deltaValue * (5 - gradeWeaponOpt1);


        gradeWeaponOpt2 = PickupOptionGrade();
        deltaValue = (item.data6 - item.data5 + 1) / 5;
        int min2 = item.data5 + deltaValue * (gradeWeaponOpt2 - 1);
        int max2 = item.data6 - deltaValue * (5 - gradeWeaponOpt2);

        // The +1 makes the upper bound inclusive for the integer Random.Range.
        weaponOption1 = Random.Range(min, max + 1);
        weaponOption2 = Random.Range(min2, max2 + 1);

        SaveWeaponOption();
        ApplyOption();
        GameManager.Instance.DisplayError(Localization.Get("CompleteAdd"), 1f);
        // Weapon rolls count through countAddOption, while the other slots call AddEnchantCount.
        AchievementsManager.Instance.countAddOption++;
    }

    public void InitArmorOption()
    {
        armorOption1 = 0;
        armorOption2 = 0;
        gradeArmorOpt1 = 0;
        gradeArmorOpt2 = 0;
        SaveArmorOption();
        ApplyOption();
    }

    /// <summary>
    /// The option save methods each write four keys under the slot prefix, which LoadItemOption
    /// reads back.
    /// </summary>
    void SaveArmorOption()
    {
        EncryptedPlayerPrefs.SetInt(saveTempString + "armorOption1", armorOption1);
        EncryptedPlayerPrefs.SetInt(saveTempString + "armorOption2", armorOption2);
        EncryptedPlayerPrefs.SetInt(saveTempString + "gradeArmorOpt1", gradeArmorOpt1);
        EncryptedPlayerPrefs.SetInt(saveTempString + "gradeArmorOpt2", gradeArmorOpt2);
    }

    void SaveWeaponOption()
    {
        EncryptedPlayerPrefs.SetInt(saveTempString + "weaponOption1", weaponOption1);
        EncryptedPlayerPrefs.SetInt(saveTempString + "weaponOption2", weaponOption2);
        EncryptedPlayerPrefs.SetInt(saveTempString + "gradeWeaponOpt1", gradeWeaponOpt1);
        EncryptedPlayerPrefs.SetInt(saveTempString + "gradeWeaponOpt2", gradeWeaponOpt2);
    }

    void SaveHelmetOption()
    {
        EncryptedPlayerPrefs.SetInt(saveTempString + "helmetOption1", helmetOption1);
        EncryptedPlayerPrefs.SetInt(saveTempString + "helmetOption2", helmetOption2);
        EncryptedPlayerPrefs.SetInt(saveTempString + "gradeHelmetOpt1", gradeHelmetOpt1);
        EncryptedPlayerPrefs.SetInt(saveTempString + "gradeHelmetOpt2", gradeHelmetOpt2);
    }

    void SavePantsOption()
    {
        EncryptedPlayerPrefs.SetInt(saveTempString + "pantsOption1", pantsOption1);
        EncryptedPlayerPrefs.SetInt(saveTempString + "pantsOption2", pantsOption2);
        EncryptedPlayerPrefs.SetInt(saveTempString + "gradePantsOpt1", gradePantsOpt1);
        EncryptedPlayerPrefs.SetInt(saveTempString + "gradePantsOpt2", gradePantsOpt2);
    }

    void SaveShieldOption()
    {
        EncryptedPlayerPrefs.SetInt(saveTempString + "shieldOption1", shieldOption1);
        EncryptedPlayerPrefs.SetInt(saveTempString + "shieldOption2", shieldOption2);
        EncryptedPlayerPrefs.SetInt(saveTempString + "gradeShieldOpt1", gradeShieldOpt1);
        EncryptedPlayerPrefs.SetInt(saveTempString + "gradeShieldOpt2", gradeShieldOpt2);
    }

    void SaveShoesOption()
    {
        EncryptedPlayerPrefs.SetInt(saveTempString + "shoesOption1", shoesOption1);
        EncryptedPlayerPrefs.SetInt(saveTempString + "shoesOption2", shoesOption2);
        EncryptedPlayerPrefs.SetInt(saveTempString + "gradeShoesOpt1", gradeShoesOpt1);
        EncryptedPlayerPrefs.SetInt(saveTempString + "gradeShoesOpt2", gradeShoesOpt2);
    }

    /// <summary>
    /// Uses the same grade bands as AddOptionWeapon. armorOption1 raises max HP by a percent and
    /// armorOption2 adds flat MP.
    /// </summary>
    public void AddOptionArmor(int itemID)
    {
        ITEM item = GameManager.Instance.FindItem(itemID);

        gradeArmorOpt1 = PickupOptionGrade();
        int deltaValue = (item.data4 - item.data3 + 1) / 5;
        int min = item.data3 + deltaValue * (gradeArmorOpt1 - 1);
        int max = item.data4 - deltaValue * (5 - gradeArmorOpt1);

        gradeArmorOpt2 = PickupOptionGrade();
        deltaValue = (item.data6 - item.data5 + 1) / 5;
        int min2 = item.data5 + deltaValue * (gradeArmorOpt2 - 1);
        int max2 = item.data6 - deltaValue * (5 - gradeArmorOpt2);

        armorOption1 = Random.Range(min, max + 1);
        armorOption2 = Random.Range(min2, max2 + 1);

        SaveArmorOption();
        ApplyOption();
        GameManager.Instance.DisplayError(Localization.Get("CompleteAdd"), 1f);
        AchievementsManager.Instance.AddEnchantCount();
    }

    public void InitHelmetOption()
    {
        helmetOption1 = 0;
        helmetOption2 = 0;
        gradeHelmetOpt1 = 0;
        gradeHelmetOpt2 = 0;
        SaveHelmetOption();
        ApplyOption();
    }

    /// <summary>
    /// Uses the same grade bands. helmetOption1 raises skill attack by a percent and helmetOption2
    /// adds to damage absorption.
    /// </summary>
    public void AddOptionHelmet(int itemID)
    {
        ITEM item = GameManager.Instance.FindItem(itemID);

        gradeHelmetOpt1 = PickupOptionGrade();
        int deltaValue = (item.data4 - item.data3 + 1) / 5;
        int min = item.data3 + deltaValue * (gradeHelmetOpt1 - 1);
        int max = item.data4 - deltaValue * (5 - gradeHelmetOpt1);


        gradeHelmetOpt2 = PickupOptionGrade();
        deltaValue = (item.data6 - item.data5 + 1) / 5;
        int min2 = item.data5 + deltaValue * (gradeHelmetOpt2 - 1);
        int max2 = item.data6 - deltaValue * (5 - gradeHelmetOpt2);

        helmetOption1 = Random.Range(min, max + 1);
        helmetOption2 = Random.Range(min2, max2 + 1);

        SaveHelmetOption();
        ApplyOption();
        GameManager.Instance.DisplayError(Localization.Get("CompleteAdd"), 1f);
        AchievementsManager.Instance.AddEnchantCount();
    }

    public void InitPantstOption()
    {
        pantsOption1 = 0;
        pantsOption2 = 0;
        gradePantsOpt1 = 0;
        gradePantsOpt2 = 0;
        SavePantsOption();
        ApplyOption();
    }

    /// <summary>
    /// Uses the same grade bands. pantsOption2 adds to skill attack outside endless mode.
    /// </summary>
    public void AddOptionPants(int itemID)
    {
        ITEM item = GameManager.Instance.FindItem(itemID);

        gradePantsOpt1 = PickupOptionGrade();
        int deltaValue = (item.data4 - item.data3 + 1) / 5;
        int min = item.data3 + deltaValue * (gradePantsOpt1 - 1);
        int max = item.data4 - deltaValue * (5 - gradePantsOpt1);


        gradePantsOpt2 = PickupOptionGrade();
        deltaValue = (item.data6 - item.data5 + 1) / 5;
        int min2 = item.data5 + deltaValue * (gradePantsOpt2 - 1);
        int max2 = item.data6 - deltaValue * (5 - gradePantsOpt2);

        pantsOption1 = Random.Range(min, max + 1);
        pantsOption2 = Random.Range(min2, max2 + 1);

        SavePantsOption();
        ApplyOption();
        GameManager.Instance.DisplayError(Localization.Get("CompleteAdd"), 1f);
        AchievementsManager.Instance.AddEnchantCount();
    }

    public void InitShieldOption()
    {
        shieldOption1 = 0;
        shieldOption2 = 0;
        gradeShieldOpt1 = 0;
        gradeShieldOpt2 = 0;
        SaveShieldOption();
        ApplyOption();
    }

    /// <summary>
    /// Uses the same grade bands. shieldOption1 adds to the critical rate and shieldOption2 adds
    /// flat MP.
    /// </summary>
    public void AddOptionShield(int itemID)
    {
        ITEM item = GameManager.Instance.FindItem(itemID);

        gradeShieldOpt1 = PickupOptionGrade();
        int deltaValue = (item.data4 - item.data3 + 1) / 5;
        int min = item.data3 + deltaValue * (gradeShieldOpt1 - 1);
        int max = item.data4 - deltaValue * (5 - gradeShieldOpt1);

        gradeShieldOpt2 = PickupOptionGrade();
        deltaValue = (item.data6 - item.data5 + 1) / 5;
        int min2 = item.data5 + deltaValue * (gradeShieldOpt2 - 1);
        int max2 = item.data6 - deltaValue * (5 - gradeShieldOpt2);

        shieldOption1 = Random.Range(min, max + 1);
        shieldOption2 = Random.Range(min2, max2 + 1);

        SaveShieldOption();
        ApplyOption();
        GameManager.Instance.DisplayError(Localization.Get("CompleteAdd"), 1f);
        AchievementsManager.Instance.AddEnchantCount();
    }

    public void InitShoesOption()
    {
        shoesOption1 = 0;
        shoesOption2 = 0;
        gradeShoesOpt1 = 0;
        gradeShoesOpt2 = 0;
        SaveShoesOption();
        ApplyOption();
    }

    /// <summary>
    /// Uses the same grade bands. shoesOption1 raises max HP by a percent and shoesOption2 adds to
    /// damage absorption.
    /// </summary>
    public void AddOptionShoes(int itemID)
    {
        ITEM item = GameManager.Instance.FindItem(itemID);

        gradeShoesOpt1 = PickupOptionGrade();
        int deltaValue = (item.data4 - item.data3 + 1) / 5;
        int min = item.data3 + deltaValue * (gradeShoesOpt1 - 1);
        int max = item.data4 - deltaValue * (5 - gradeShoesOpt1);


        gradeShoesOpt2 = PickupOptionGrade();
        deltaValue = (item.data6 - item.data5 + 1) / 5;
        int min2 = item.data5 + deltaValue * (gradeShoesOpt2 - 1);
        int max2 = item.data6 - deltaValue * (5 - gradeShoesOpt2);

        shoesOption1 = Random.Range(min, max + 1);
        shoesOption2 = Random.Range(min2, max2 + 1);

        SaveShoesOption();
        ApplyOption();
        GameManager.Instance.DisplayError(Localization.Get("CompleteAdd"), 1f);
        AchievementsManager.Instance.AddEnchantCount();
    }

    /// <summary>
    /// Gloves have no grade fields, so only the two option values are cleared and saved.
    /// </summary>
    public void InitGlovesOption()
    {
        glovesOption1 = 0;
        glovesOption2 = 0;
        EncryptedPlayerPrefs.SetInt(saveTempString + "glovesOption1", glovesOption1);
        EncryptedPlayerPrefs.SetInt(saveTempString + "glovesOption2", glovesOption2);
        ApplyOption();
    }

    /// <summary>
    /// Rolls each gloves option across its full range with no grade. glovesOption2 adds to skill
    /// attack in endless mode.
    /// </summary>
    public void AddOptionGloves(int itemID)
    {
        ITEM item = GameManager.Instance.FindItem(itemID);

        glovesOption1 = Random.Range(item.data3, item.data4 + 1);
        glovesOption2 = Random.Range(item.data5, item.data6 + 1);

        EncryptedPlayerPrefs.SetInt(saveTempString + "glovesOption1", glovesOption1);
        EncryptedPlayerPrefs.SetInt(saveTempString + "glovesOption2", glovesOption2);

        ApplyOption();
        GameManager.Instance.DisplayError(Localization.Get("CompleteAdd"), 1f);
        AchievementsManager.Instance.AddEnchantCount();
    }

    /// <summary>
    /// Each read defaults to the current value, so a missing key keeps what is already in memory.
    /// </summary>
    void LoadItemOption()
    {
        //무기 옵션 로딩
        weaponOption1 = EncryptedPlayerPrefs.GetInt(saveTempString + "weaponOption1", weaponOption1);
        weaponOption2 = EncryptedPlayerPrefs.GetInt(saveTempString + "weaponOption2", weaponOption2);
        gradeWeaponOpt1 = EncryptedPlayerPrefs.GetInt(saveTempString + "gradeWeaponOpt1", gradeWeaponOpt1);
        gradeWeaponOpt2 = EncryptedPlayerPrefs.GetInt(saveTempString + "gradeWeaponOpt2", gradeWeaponOpt2);

        //갑옷 옵션 로딩
        armorOption1 = EncryptedPlayerPrefs.GetInt(saveTempString + "armorOption1", armorOption1);
        armorOption2 = EncryptedPlayerPrefs.GetInt(saveTempString + "armorOption2", armorOption2);
        gradeArmorOpt1 = EncryptedPlayerPrefs.GetInt(saveTempString + "gradeArmorOpt1", gradeArmorOpt1);
        gradeArmorOpt2 = EncryptedPlayerPrefs.GetInt(saveTempString + "gradeArmorOpt2", gradeArmorOpt2);

        //헬멧 옵션 로딩
        helmetOption1 = EncryptedPlayerPrefs.GetInt(saveTempString + "helmetOption1", helmetOption1);
        helmetOption2 = EncryptedPlayerPrefs.GetInt(saveTempString + "helmetOption2", helmetOption2);
        gradeHelmetOpt1 = EncryptedPlayerPrefs.GetInt(saveTempString + "gradeHelmetOpt1", gradeHelmetOpt1);
        gradeHelmetOpt2 = EncryptedPlayerPrefs.GetInt(saveTempString + "gradeHelmetOpt2", gradeHelmetOpt2);

        //바지 옵션
        pantsOption1 = EncryptedPlayerPrefs.GetInt(saveTempString + "pantsOption1", pantsOption1);
        pantsOption2 = EncryptedPlayerPrefs.GetInt(saveTempString + "pantsOption2", pantsOption2);
        gradePantsOpt1 = EncryptedPlayerPrefs.GetInt(saveTempString + "gradePantsOpt1", gradePantsOpt1);
        gradePantsOpt2 = EncryptedPlayerPrefs.GetInt(saveTempString + "gradePantsOpt2", gradePantsOpt2);

        //방패 옵션
        shieldOption1 = EncryptedPlayerPrefs.GetInt(saveTempString + "shieldOption1", shieldOption1);
        shieldOption2 = EncryptedPlayerPrefs.GetInt(saveTempString + "shieldOption2", shieldOption2);
        gradeShieldOpt1 = EncryptedPlayerPrefs.GetInt(saveTempString + "gradeShieldOpt1", gradeShieldOpt1);
        gradeShieldOpt2 = EncryptedPlayerPrefs.GetInt(saveTempString + "gradeShieldOpt2", gradeShieldOpt2);

        //신발 옵션
        shoesOption1 = EncryptedPlayerPrefs.GetInt(saveTempString + "shoesOption1", shoesOption1);
        shoesOption2 = EncryptedPlayerPrefs.GetInt(saveTempString + "shoesOption2", shoesOption2);
        gradeShoesOpt1 = EncryptedPlayerPrefs.GetInt(saveTempString + "gradeShoesOpt1", gradeShoesOpt1);
        gradeShoesOpt2 = EncryptedPlayerPrefs.GetInt(saveTempString + "gradeShoesOpt2", gradeShoesOpt2);

        glovesOption1 = EncryptedPlayerPrefs.GetInt(saveTempString + "glovesOption1", glovesOption1);
        glovesOption2 = EncryptedPlayerPrefs.GetInt(saveTempString + "glovesOption2", glovesOption2);
    }

    /// <summary>
    /// The "speed" key has no slot prefix, so the chosen speed is shared by all slots.
    /// </summary>
    public void ClickSpeed1x()
    {
        SetSpeed(7,1.0f);
        EncryptedPlayerPrefs.SetInt("speed", 7);
        Transform speedPanel = GameManager.Instance.objMainUI.transform.Find("SpeedPanel");
        speedPanel.Find("1xButton").GetComponent<UISprite>().color = activeColor;
        speedPanel.Find("2xButton").GetComponent<UISprite>().color = disableColor;
        speedPanel.Find("3xButton").GetComponent<UISprite>().color = disableColor;
    }

    public void ClickSpeed2x()
    {
        SetSpeed(10, 1.4285714285714286f);
        EncryptedPlayerPrefs.SetInt("speed", 10);
        Transform speedPanel = GameManager.Instance.objMainUI.transform.Find("SpeedPanel");
        speedPanel.Find("1xButton").GetComponent<UISprite>().color = disableColor;
        speedPanel.Find("2xButton").GetComponent<UISprite>().color = activeColor;
        speedPanel.Find("3xButton").GetComponent<UISprite>().color = disableColor;
    }

    /// <summary>
    /// Does nothing while isAdmob is true.
    /// </summary>
    public void ClickSpeed3x()
    {
        if (GameManager.Instance.isAdmob == false)
        {
            SetSpeed(15, 2.1428571428571428571428571428571f);
            EncryptedPlayerPrefs.SetInt("speed", 15);
            Transform speedPanel = GameManager.Instance.objMainUI.transform.Find("SpeedPanel");
            speedPanel.Find("1xButton").GetComponent<UISprite>().color = disableColor;
            speedPanel.Find("2xButton").GetComponent<UISprite>().color = disableColor;
            speedPanel.Find("3xButton").GetComponent<UISprite>().color = activeColor;
        }
    }

    /// <summary>
    /// Shields the character for 5 s, with a warning sound at 4 s. Re-activating while active
    /// cancels and restarts both timers, and the start sound plays only when the shield was off.
    /// </summary>
    public  void ActiveProtect()
    {
        if (objShieldEffect.activeSelf)
        {
            // PlaySfxOffProtect is shared with the power, speed and run buffs, so cancelling it
            // here also drops their pending warning sound.
            CancelInvoke("PlaySfxOffProtect");
            CancelInvoke("DisableProtect");
        }
        else
        {
            SoundManager.Instance.Play_Effect_Sound("sfx_se_protect_01",false,0.65f);
        }
        objShieldEffect.SetActive(true);
        Invoke("PlaySfxOffProtect", 4.0f);
        Invoke("DisableProtect", 5.0f);
    }

    void PlaySfxOffProtect()
    {
        SoundManager.Instance.Play_Effect_Sound("sfx_se_offprotect_01", false,0.65f);
    }

    void DisableProtect()
    {
        objShieldEffect.SetActive(false);
    }

    /// <summary>
    /// Type 0 is the manual cast, which costs mana and hits monsters with type 1. Other types are
    /// free and hit with type 4. Targets come from GameManager.
    /// </summary>
    public void SkillAttack(int type = 0)
    {
        if (GetState() == CharState.DEAD)
            return;
        if (GameManager.Instance.GetState() == GameManager.GameState.SHOP)
            return;
        if (GameManager.Instance.GetState() == GameManager.GameState.PAUSE)
            return;
        if (GameManager.Instance.GetState() == GameManager.GameState.BREAKTIME)
            return;

        List<GameObject> objList = GameManager.Instance.GetSkillTargetMonster();

        if (objList.Count > 0)
        {
            // Short-circuit: mana is spent only for type 0, and only once targets exist.
            if (type != 0 || UsedMana())
            {
                // Only the first target gets the lightning effect, though every target is hit.
                PlayEffectLightning(objList[0].transform.position);
                for (int i = 0; i < objList.Count; i++)
                {
                    // Targets are recognised by their instance names, so objects with other names
                    // are skipped.
                    if (objList[i].name == "Monster(Clone)")
                    {
                        if (type != 0)
                            objList[i].GetComponent<MonsterManager>().Hitted(4);
                        else
                        {
                            objList[i].GetComponent<MonsterManager>().Hitted(1);
                            bPacifist = false;
                        }
                    }
                    else if (objList[i].name == "Deco(Clone)")
                    {
                        objList[i].GetComponent<DecoManager>().DropCoin();
                    }
                }
                SoundManager.Instance.Play_Effect_Sound("sfx_se_skill_effect_0" + Random.Range(1, 3),false,0.65f);
            }

        }
        else
        {
            Vector3 tempPos = transform.localPosition;
            tempPos.Set(0.0f, 0.0f, 0.0f);
            // With no target, only a manual cast shows the "NoEnemy" message; automatic types stay
            // silent.
            if (type == 0)
                GameManager.Instance.PickupMessage(tempPos, Localization.Get("NoEnemy"));
        }
    }

    /// <summary>
    /// Fires only while walking, through GameManager.PickupFireball, at most once per 0.1 s.
    /// </summary>
    public void SkillAttack2()
    {
        if (GetState() != CharState.MOVE)
            return;
        if (GetState() == CharState.DEAD)
            return;
        if (GameManager.Instance.GetState() == GameManager.GameState.SHOP)
            return;
        if (GameManager.Instance.GetState() == GameManager.GameState.PAUSE)
            return;
        if (GameManager.Instance.GetState() == GameManager.GameState.BREAKTIME)
            return;

        if (Time.time - fireballTime > 0.1f)
        {
            fireballTime = Time.time;
            GameManager.Instance.PickupFireball();
            SoundManager.Instance.Play_Effect_Sound("sfx_se_fireball_0" + Random.Range(1, 4),false,0.65f);
        }
    }

    /// <summary>
    /// Plays one of three numbered sword effects at x -130 while walking, at most once per 0.3 s;
    /// the effect returns to the pool after 0.2 s.
    /// </summary>
    public void SkillAttack3()
    {
        if (GetState() != CharState.MOVE)
            return;
        if (GetState() == CharState.DEAD)
            return;
        if (GameManager.Instance.GetState() == GameManager.GameState.SHOP)
            return;
        if (GameManager.Instance.GetState() == GameManager.GameState.PAUSE)
            return;
        if (GameManager.Instance.GetState() == GameManager.GameState.BREAKTIME)
            return;

        if (Time.time - swordTime > 0.3f)
        {
            string effectName = "effect05_0" + Random.Range(1, 4);
            GameObject effect = FxManager.Instance.Play_Fx(effectName, transform.position);

            Vector3 tempPos = effect.transform.localPosition;
            tempPos.x = -130;
            tempPos.z = -5f;
            effect.transform.localPosition = tempPos;
            StartCoroutine(FxManager.Instance.PushGO(effectName, effect, 0.2f));
            SoundManager.Instance.Play_Effect_Sound("sfx_se_sword_0" + Random.Range(1, 4),false,0.65f);
            swordTime = Time.time;
        }

    }

    /// <summary>
    /// Vibrates and shakes the screen, then shows the lightning effect at the target, pooled after
    /// 1.1 s.
    /// </summary>
    void PlayEffectLightning(Vector3 targetPos)
    {
        GameManager.Instance.Vibrate(1, 0.1f);
        GameManager.Instance.Shake(0.2f, 0.02f);

        GameObject effect = FxManager.Instance.Play_Fx("FX_Lightning", targetPos);
        Vector3 tempPos = effect.transform.position;
        tempPos.z = -5;
        effect.transform.position = tempPos;


        StartCoroutine(FxManager.Instance.PushGO("FX_Lightning", effect, 1.1f));
    }

    /// <summary>
    /// Hits every monster GameManager finds near obj with type 3 and makes decorations drop coins.
    /// Unlike the skill attacks, it has no break-time check.
    /// </summary>
    public void ExplosionAttack(GameObject obj)
    {
        if (GetState() == CharState.DEAD)
            return;
        if (GameManager.Instance.GetState() == GameManager.GameState.SHOP)
            return;
        if (GameManager.Instance.GetState() == GameManager.GameState.PAUSE)
            return;

        List<GameObject> objList = GameManager.Instance.GetExplosionTargetMonster(obj);

        if (objList.Count > 0)
        {
            for (int i = 0; i < objList.Count; i++)
            {
                if (objList[i].name == "Monster(Clone)")
                {
                    objList[i].GetComponent<MonsterManager>().Hitted(3);
                }
                else if (objList[i].name == "Deco(Clone)")
                {
                    objList[i].GetComponent<DecoManager>().DropCoin();
                }
            }
        }
    }

    /// <summary>
    /// The key, gem and potion setters keep their checksums in step, and the getters report a
    /// mismatch with a tag and return 0.
    /// </summary>
    public void SetKey(int count)
    {
        keyCount = count;
        keyCountCheckSum = keyCount + 9317002;
    }

    public int GetKey()
    {

        if (keyCount + 9317002 != keyCountCheckSum)
        {
            GameManager.Instance.ProceedCheatUser("key");
            return 0;
        }
        return keyCount;

    }

    public void SetGem(int count)
    {
        gemCount = count;
        gemCountCheckSum = gemCount + 9317002;
    }

    public int GetGem()
    {

        if (gemCount + 9317002 != gemCountCheckSum)
        {
            GameManager.Instance.ProceedCheatUser("gem");
            return 0;
        }
        return gemCount;

    }

    public void SetHPPotion(int count)
    {
        hpPotionCount = count;
        hpPotionCountCheckSum = hpPotionCount + 9317002;
    }

    public int GetHPPotion()
    {

        if (hpPotionCount + 9317002 != hpPotionCountCheckSum)
        {
            GameManager.Instance.ProceedCheatUser("hppotion");
            return 0;
        }
        return hpPotionCount;

    }

    public void SetManaPotion(int count)
    {
        manaPotionCount = count;
        manaPotionCountCheckSum = manaPotionCount + 9317002;
    }

    public int GetManaPotion()
    {

        if (manaPotionCount + 9317002 != manaPotionCountCheckSum)
        {
            GameManager.Instance.ProceedCheatUser("manapotion");
            return 0;
        }
        return manaPotionCount;

    }

    /// <summary>
    /// The HP and MP setters do not clamp; AddCurHP, HealHP, HealMana and ApplyData clamp around
    /// them.
    /// </summary>
    public void SetCurHP(int data)
    {
        curHp = data;
        curHpCheckSum = curHp + 9317002;
    }

    public int GetCurHP()
    {
        if (curHp + 9317002 != curHpCheckSum)
        {
            GameManager.Instance.ProceedCheatUser("curHp");
            return 0;
        }
        return curHp;

    }

    public void SetCurMP(int data)
    {
        curMp = data;
        curMpCheckSum = curMp + 9317002;
    }

    public int GetCurMP()
    {
        if (curMp + 9317002 != curMpCheckSum)
        {
            GameManager.Instance.ProceedCheatUser("curMp");
            return 0;
        }
        return curMp;
    }

    public void SetHPMax(int data)
    {
        hpMax = data;
        hpMaxCheckSum = hpMax + 9317002;
    }

    public int GetHPMax()
    {
        if (hpMax + 9317002 != hpMaxCheckSum)
        {
            GameManager.Instance.ProceedCheatUser("hpMax");
            return 0;
        }
        return hpMax;
    }

    public void SetMPMax(int data)
    {
        mpMax = data;
        mpMaxCheckSum = mpMax + 9317002;
    }

    public int GetMPMax()
    {
        if (mpMax + 9317002 != mpMaxCheckSum)
        {
            GameManager.Instance.ProceedCheatUser("mpMax");
            return 0;
        }
        return mpMax;
    }

    /// <summary>
    /// If an equipped helmet, pants, shield or shoes ID maps to an item of another type, the ID is
    /// shifted by a fixed step for that slot. Each shift happens once and is not checked again.
    /// </summary>
    void FixItemID()
    {
        if (GameManager.Instance.FindItem(weaponID).type != 1)
        {
        }

        if (GameManager.Instance.FindItem(armorID).type != 2)
        {
        }

        if (GameManager.Instance.FindItem(helmetID).type != 3)
        {
            helmetID = helmetID + 10;
        }

        if (GameManager.Instance.FindItem(pantsID).type != 4)
        {
            pantsID = pantsID + 20;
        }

        if (GameManager.Instance.FindItem(shieldID).type != 5)
        {
            shieldID = shieldID + 20;
        }

        if (GameManager.Instance.FindItem(shoesID).type != 6)
        {
            shoesID = shoesID + 30;
        }
    }

    /// <summary>
    /// Picks the idle frames for the slot's character type (type 2 gets the Sorcerer textures, any
    /// other value the Knight ones), using event variants inside the event window.
    /// </summary>
    void LoadCharacterResource()
    {
        int type = EncryptedPlayerPrefs.GetInt(saveTempString + "SelectCharacter", 1);

        // The window comes from the device's local clock and opens at a set hour on its first day.
        if (System.DateTime.Now.Year == 2015 && System.DateTime.Now.Month == 2)
        {
            if (System.DateTime.Now.Day >= 16 && System.DateTime.Now.Day <= 23)
            {
                if (System.DateTime.Now.Day == 16 && System.DateTime.Now.Hour < 15)
                    bLunarEvent = false;
                else
                    bLunarEvent = true;
            }
        }

        if (type == 2)
        {
            if (bLunarEvent == true)
            {
                aniTexture[0] = Resources.Load("texture/character/Lunar_Sorcerer_1") as Texture;
                aniTexture[1] = Resources.Load("texture/character/Lunar_Sorcerer_2") as Texture;
            }
            else
            {
                aniTexture[0] = Resources.Load("texture/character/Sorcerer_1") as Texture;
                aniTexture[1] = Resources.Load("texture/character/Sorcerer_2") as Texture;
            }
        }
        else
        {
            if (bLunarEvent == true)
            {
                aniTexture[0] = Resources.Load("texture/character/Lunar_Knight M_1") as Texture;
                aniTexture[1] = Resources.Load("texture/character/Lunar_Knight M_2") as Texture;
            }
            else
            {
                aniTexture[0] = Resources.Load("texture/character/Knight M_1") as Texture;
                aniTexture[1] = Resources.Load("texture/character/Knight M_2") as Texture;
            }
        }
    }

    /// <summary>
    /// Hits each monster in GameManager's air-target list with type 2 and vibrates once per
    /// monster; decorations are ignored here.
    /// </summary>
    public void AttackMonsterAir()
    {
        if (GetState() == CharState.DEAD)
            return;
        if (GameManager.Instance.GetState() == GameManager.GameState.SHOP)
            return;
        if (GameManager.Instance.GetState() == GameManager.GameState.PAUSE)
            return;

        List<GameObject> objList = GameManager.Instance.GetAirTargetMonster();

        if (objList.Count > 0)
        {
            for (int i = 0; i < objList.Count; i++)
            {
                if (objList[i].name == "Monster(Clone)")
                {
                    objList[i].GetComponent<MonsterManager>().Hitted(2);
                    GameManager.Instance.Vibrate(0.5f,0.1f);
                }
            }
        }
    }

    /// <summary>
    /// The battle mage launches a physics effect pushed right by a force of 300; other characters
    /// get a beam effect placed at x -130. Both are pooled after 0.6 s.
    /// </summary>
    public void PowerAttack(int selectedChar)
    {
        if (selectedChar == g_SelectedCharacter.BATTLEMAGE)
        {
            GameObject effect = FxManager.Instance.Play_Fx("effect07", transform.position);
            effect.GetComponent<Rigidbody>().velocity = Vector3.zero;
            effect.GetComponent<Rigidbody>().AddForce(Vector3.right * 300);
            StartCoroutine(FxManager.Instance.PushGO("effect07", effect, 0.6f));
            SoundManager.Instance.Play_Effect_Sound("sfx_se_charge_sword",false,0.65f);
        }
        else
        {
            GameObject effect = FxManager.Instance.Play_Fx("effect08", transform.position);
            Vector3 tempPos = effect.transform.localPosition;
            tempPos.x = -130;
            tempPos.z = -5.0f;
            effect.transform.localPosition = tempPos;
            StartCoroutine(FxManager.Instance.PushGO("effect08", effect, 0.6f));
            SoundManager.Instance.Play_Effect_Sound("sfx_se_laser",false,0.65f);
        }
    }

    /// <summary>
    /// Setting the trail time to 0 clears the trail at once; GetComponentInChildren also checks obj
    /// itself.
    /// </summary>
    void RemoveTrail(GameObject obj)
    {
        obj.GetComponentInChildren<TrailRenderer>().time = 0.0f;
    }

    public void OnAutoAttack()
    {
        isAutoAttack = true;
    }

    public void OffAutoAttack()
    {
        isAutoAttack = false;
    }

    /// <summary>
    /// Starts a looping sound and vibration unless the character is dead; OffChargeEffect stops
    /// both.
    /// </summary>
    public void OnChargeEffect()
    {
        if (GetState() != CharState.DEAD)
        {
            objChargeEffect.SetActive(true);
            SoundManager.Instance.Play_Effect_Sound("sfx_se_charge_ready",true,0.65f);
            GameManager.Instance.Vibrate(0.2f,0.1f,false);
        }
    }

    /// <summary>
    /// Acts only while the effect is shown, so extra calls do not stop other looping effects.
    /// </summary>
    public void OffChargeEffect()
    {
        if (objChargeEffect.activeSelf)
        {
            objChargeEffect.SetActive(false);
            SoundManager.Instance.StopLoopEffect();
            GameManager.Instance.CancelVibration();
        }
    }

    /// <summary>
    /// CheckState handles every state except HIT.
    /// </summary>
    public enum CharState
    {
        READY, MOVE, HIT, DEAD, RUN
    }
    #region Item Use

    /// <summary>
    /// Fully restores HP and MP without the potion effects and plays its own effect and sound,
    /// pooled after 2.1 s.
    /// </summary>
    public void UseSpecialItem5()
    {
        HealHP(100, false);
        HealMana(100, false);
        GameObject effect = FxManager.Instance.Play_Fx("effect02", transform.position);
        Vector3 tempPos = effect.transform.position;
        tempPos.z = -5;
        effect.transform.position = tempPos;
        StartCoroutine(FxManager.Instance.PushGO("effect02", effect, 2.1f));
        SoundManager.Instance.Play_Effect_Sound("sfx_se_recover_all",false,0.65f);
    }

    /// <summary>
    /// Doubles melee attack and defense through objPowerEffect for 5 s, with the shared warning
    /// sound at 4 s; it is ignored when dead.
    /// </summary>
    public void OnPowerEffect()
    {
        if (GetState() == CharState.DEAD)
            return;
        if (objPowerEffect.activeSelf)
        {
            CancelInvoke("PlaySfxOffProtect");
            CancelInvoke("OffPowerEffect");
        }
        else
        {
            SoundManager.Instance.Play_Effect_Sound("sfx_se_powerup",false,0.65f);
        }

        objPowerEffect.SetActive(true);
        Invoke("PlaySfxOffProtect", 4.0f);
        // Cancelling again means only one OffPowerEffect is ever pending, even when the buff was
        // off.
        CancelInvoke("OffPowerEffect");
        Invoke("OffPowerEffect", 5.0f);
    }

    public void OffPowerEffect()
    {
        if (objPowerEffect.activeSelf)
            objPowerEffect.SetActive(false);
    }

    /// <summary>
    /// Shows the speed effect for 5 s, which makes GetChargeAttackSpeed return 0.2 instead of 1.5.
    /// </summary>
    public void OnSpeedEffect()
    {
        if (objSpeedEffect.activeSelf)
        {
            CancelInvoke("PlaySfxOffProtect");
            CancelInvoke("OffSpeedEffect");
        }
        else
        {
            SoundManager.Instance.Play_Effect_Sound("sfx_se_speedup",false,0.65f);
        }
        objSpeedEffect.SetActive(true);
        Invoke("PlaySfxOffProtect", 4.0f);
        CancelInvoke("OffSpeedEffect");
        Invoke("OffSpeedEffect", 5.0f);
    }

    public void OffSpeedEffect()
    {
        objSpeedEffect.SetActive(false);
    }

    public float GetChargeAttackSpeed()
    {
        if (objSpeedEffect.activeSelf)
            return 0.2f;
        return 1.5f;
    }

    /// <summary>
    /// Because the effect is switched off first, the next check always finds it inactive, so the
    /// run sound plays on every call. Run speed lasts 5 s, and while it is active, Hitted ignores
    /// hits.
    /// </summary>
    public void OnRunEffect()
    {
        if (objRunEffect.activeSelf)
        {
            OffRunEffect();
        }

        if (objRunEffect.activeSelf)
        {
            CancelInvoke("PlaySfxOffProtect");
            CancelInvoke("OffRunEffect");
        }
        else
        {
            SoundManager.Instance.Play_Effect_Sound("sfx_se_run",false,0.65f);
        }
        objRunEffect.SetActive(true);
        Invoke("PlaySfxOffProtect", 4.0f);
        CancelInvoke("OffRunEffect");
        Invoke("OffRunEffect", 5.0f);

        // Set after OffRunEffect, whose SetSpeedCheck would otherwise restore the normal speed.
        SetSpeed(50, 50 / 7f);
    }

    /// <summary>
    /// Hides the run effect and lets SetSpeedCheck choose the normal speed again.
    /// </summary>
    public void OffRunEffect()
    {
        objRunEffect.SetActive(false);
        SetSpeedCheck();
    }

    /// <summary>
    /// Runs when a trigger collider enters; of the three tags tested, only breath has any effect.
    /// </summary>
    void OnTriggerEnter(Collider collider)
    {
        if (collider.CompareTag("breath"))
        {
            // Breath damage goes through Hitted, so defense, the shield and run buffs and
            // absorption all apply. The red dragon hits for 3500, others for 2000.
            if (GameManager.Instance.iBossType == (int)MonsterManager.BossList.Red_Dragon)
                Hitted(3500);
            else
                Hitted(2000);
        }
        else if (collider.CompareTag("bossfire"))
        {
        }
        else if (collider.CompareTag("hornshot"))
        {
        }

    }

    public void OnReviveEffect()
    {
        objReviveEffect.SetActive(true);
    }
    #endregion

    /// <summary>
    /// For one specific application identifier, or once a stage is cleared, GameManager applies the
    /// speed setting; otherwise the speed is forced to 15, the 3x value.
    /// </summary>
    public void SetSpeedCheck()
    {
        if (Application.identifier == "com.dravitix.bka" || GameManager.Instance.IsClearedStage())
        {
            GameManager.Instance.SetSpeedCheck();
        }
        else
        {
            SetSpeed(15, 2.1428571428571428571428571428571f);
        }
    }
}
