/*
 * Spawns and recycles the side-scrolling run's moving objects (map and tile art, decorations,
 * chests, monsters, bonfires, projectiles, drops and damage numbers) from pooled GameObjects, and
 * loads the save values and table data that feed them. Each spawner pops an object from its pool,
 * places it in local space, resets its Rigidbody velocity, sets its art and data, activates it and
 * usually pushes it with a random force. The per-tick spawners (PickupDeco, PickupMonster,
 * PickupBonfire) move shared counters by updateUnit and fire when a counter crosses its limit, and
 * bonfireUpdateCount gates the first two. Short-lived objects go back to their pool through the
 * PushGO coroutine, while the rest are returned elsewhere. The Load*Data methods must fill
 * monsterArray and foodArray before the monster and food spawners index into them.
 */
using UnityEngine;
using System.Collections;


public partial class GameManager : MonoBehaviour
{
    /// <summary>
    /// Each key is saveTempString plus the field name, and the field's current value is passed as
    /// the default, so a key that was never saved leaves that field as it was.
    /// </summary>
    void LoadResultData()
    {
        resultData.deathCount = EncryptedPlayerPrefs.GetInt(saveTempString + "deathCount", resultData.deathCount);
        resultData.goldAmount = EncryptedPlayerPrefs.GetLong(saveTempString + "goldAmount", resultData.goldAmount);
        resultData.maxKill = EncryptedPlayerPrefs.GetInt(saveTempString + "maxKill", resultData.maxKill);
        resultData.killTotal = EncryptedPlayerPrefs.GetInt(saveTempString + "killTotal", resultData.killTotal);
        resultData.saveKingdom = EncryptedPlayerPrefs.GetInt(saveTempString + "saveKingdom", resultData.saveKingdom);
        resultData.playTime = EncryptedPlayerPrefs.GetFloat(saveTempString + "playTime", resultData.playTime);
    }

    /// <summary>
    /// Uses the same pattern as LoadResultData: one key per artifact, prefixed by saveTempString,
    /// with the current level kept when the key is absent.
    /// </summary>
    void LoadArtifactLevel()
    {
        artifactLevel.SkullRingLevel = EncryptedPlayerPrefs.GetInt(saveTempString + "SkullRingLevel", artifactLevel.SkullRingLevel);
        artifactLevel.HeartStoneLevel = EncryptedPlayerPrefs.GetInt(saveTempString + "HeartStoneLevel", artifactLevel.HeartStoneLevel);
        artifactLevel.RingStrengthLevel = EncryptedPlayerPrefs.GetInt(saveTempString + "RingStrengthLevel", artifactLevel.RingStrengthLevel);
        artifactLevel.MagicBookLevel = EncryptedPlayerPrefs.GetInt(saveTempString + "MagicBookLevel", artifactLevel.MagicBookLevel);
        artifactLevel.NecklaceDefenceLevel = EncryptedPlayerPrefs.GetInt(saveTempString + "NecklaceDefenceLevel", artifactLevel.NecklaceDefenceLevel);
        artifactLevel.MushroomLifeLevel = EncryptedPlayerPrefs.GetInt(saveTempString + "MushroomLifeLevel", artifactLevel.MushroomLifeLevel);
        artifactLevel.EyeTreaureLevel = EncryptedPlayerPrefs.GetInt(saveTempString + "EyeTreaureLevel", artifactLevel.EyeTreaureLevel);
        artifactLevel.SkullAccessoryLevel = EncryptedPlayerPrefs.GetInt(saveTempString + "SkullAccessoryLevel", artifactLevel.SkullAccessoryLevel);
        artifactLevel.ManaMarbleLevel = EncryptedPlayerPrefs.GetInt(saveTempString + "ManaMarbleLevel", artifactLevel.ManaMarbleLevel);
        artifactLevel.MushroomManaLevel = EncryptedPlayerPrefs.GetInt(saveTempString + "MushroomManaLevel", artifactLevel.MushroomManaLevel);
        artifactLevel.NecklaceManaLevel = EncryptedPlayerPrefs.GetInt(saveTempString + "NecklaceManaLevel", artifactLevel.NecklaceManaLevel);
        artifactLevel.NecklaceTreasureLevel = EncryptedPlayerPrefs.GetInt(saveTempString + "NecklaceTreasureLevel", artifactLevel.NecklaceTreasureLevel);

        artifactLevel.JewelProtectectionLevel = EncryptedPlayerPrefs.GetInt(saveTempString + "JewelProtectectionLevel", artifactLevel.JewelProtectectionLevel);
        artifactLevel.SpellBookRecluseLevel = EncryptedPlayerPrefs.GetInt(saveTempString + "SpellBookRecluseLevel", artifactLevel.SpellBookRecluseLevel);
        artifactLevel.SpellBookDestroyerLevel = EncryptedPlayerPrefs.GetInt(saveTempString + "SpellBookDestroyerLevel", artifactLevel.SpellBookDestroyerLevel);
        artifactLevel.RingHealthLevel = EncryptedPlayerPrefs.GetInt(saveTempString + "RingHealthLevel", artifactLevel.RingHealthLevel);
        artifactLevel.RingManaLevel = EncryptedPlayerPrefs.GetInt(saveTempString + "RingManaLevel", artifactLevel.RingManaLevel);
        artifactLevel.FeatherGriffonLevel = EncryptedPlayerPrefs.GetInt(saveTempString + "FeatherGriffonLevel", artifactLevel.FeatherGriffonLevel);
        artifactLevel.CandlestickLuckLevel = EncryptedPlayerPrefs.GetInt(saveTempString + "CandlestickLuckLevel", artifactLevel.CandlestickLuckLevel);
        artifactLevel.LampMagicLevel = EncryptedPlayerPrefs.GetInt(saveTempString + "LampMagicLevel", artifactLevel.LampMagicLevel);
    }

    public void SetScroll(bool isScrolling)
    {
        bScroll = isScrolling;
    }

    public bool IsScroll()
    {
        return bScroll;
    }

    void PickupMap()
    {
        // The stage art path is one-based, so posStage 0 loads "texture/map/stage1".
        mapTexture = Resources.Load("texture/map/" + "stage" + (posStage + 1), typeof(Texture));
        GameObject map1 = GameObject.Find("Map1");
        map1.GetComponent<Renderer>().material.mainTexture = mapTexture as Texture;
        GameObject map2 = GameObject.Find("Map2");
        // Map2 gets the texture Map1 now holds, so both map objects always show the same stage
        // image.
        map2.GetComponent<Renderer>().material.mainTexture = map1.GetComponent<Renderer>().material.mainTexture;

        PickupTile();

        // Weather is rolled only when IsChance(10, 0) passes; an inner IsChance(50, 0) then
        // chooses rain over snow.
        if (IsChance(10, 0))
        {
            if (IsChance(50, 0))
            {
                // weatherState is recorded even when the weather option is off; only the visible
                // effect and the sound depend on GetWeatherOption() returning 1.
                weatherState = 1;
                if (OptionManager.Instance.GetWeatherOption() == 1)
                {
                    GameObject.Find("WeatherPanel").transform.Find("Rainfall").gameObject.SetActive(true);
                    SoundManager.Instance.PlayAmbient("sfx_se_ambient_rain", 0.35f);
                }
            }
            else
            {
                weatherState = 2;
                if (OptionManager.Instance.GetWeatherOption() == 1)
                {
                    // Snowfall turns on only the particle panel and, unlike rain, starts no
                    // ambient sound.
                    GameObject.Find("WeatherPanel").transform.Find("Snowfall").gameObject.SetActive(true);
                }
            }
        }
    }

    void PickupTile()
    {
        UISprite land1 = GameObject.Find("Land1").GetComponent<UISprite>();
        UISprite land2 = GameObject.Find("Land2").GetComponent<UISprite>();

        // The int overload of Random.Range excludes its upper bound, so tileNumber is 1 to 10 and
        // both land sprites get the same tile.
        int tileNumber = UnityEngine.Random.Range(1, 11);

        land1.spriteName = "tile" + tileNumber.ToString();
        land2.spriteName = "tile" + tileNumber.ToString();
    }

    void PickupDeco()
    {
        // No decoration spawns in the last 100 units before bonfireUpdateCount reaches zero, or in
        // the first 100 units after PickupBonfire resets it to bonfireMaxCount; while the counter
        // is negative neither window applies.
        if (bonfireUpdateCount >= 0 && bonfireUpdateCount < 100)
        {
            return;
        }

        if (bonfireUpdateCount > bonfireMaxCount - 100 && bonfireUpdateCount <= bonfireMaxCount)
        {
            return;
        }


        // decoUpdateCount counts up here, unlike the monster and bonfire counters, which count
        // down.
        decoUpdateCount += updateUnit;

       


        if (decoUpdateCount > 20)
        {
            // Random.Range(0, 100) yields 0 to 99, so this passes on 81 to 99, 19 of 100 values;
            // the nested roll then passes on 91 to 99, so a chest is much rarer than a plain
            // decoration.
            if (UnityEngine.Random.Range(0, 100) > 80)
            {
                if (UnityEngine.Random.Range(0, 100) > 90)
                {
                    objTempTreasure = treasurePool.pop();
                    decoPos = objTempTreasure.transform.localPosition;
                    decoPos.x = 800f;
                    decoPos.y = -155f;
                    decoPos.z = 0f;
                    objTempTreasure.transform.localPosition = decoPos;

                    // Chests always start with treasureTexture[0] and SetIsOpend(false), so a
                    // pooled chest that was opened earlier comes back closed.
                    objTempTreasure.GetComponent<Renderer>().material.mainTexture = treasureTexture[0] as Texture;

                    objTempTreasure.GetComponent<TreasureManager>().UpdateSpeed();

                    objTempTreasure.GetComponent<TreasureManager>().SetIsOpend(false);

                    objTempTreasure.SetActive(true);


                    // countAppearChest counts only chests that appear while HaveChestArtifact()
                    // returns false.
                    if (!HaveChestArtifact())
                    {
                        countAppearChest++;
                    }
                }
                else
                {
                    objTempDeco = decoPool.pop();
                    decoPos = objTempDeco.transform.localPosition;
                    decoPos.x = 800f;
                    decoPos.y = -155f;
                    decoPos.z = 0f;
                    objTempDeco.transform.localPosition = decoPos;

                    // decoType picks the texture and is also handed to DecoManager, so the index
                    // and the art it shows always match.
                    int decoType = UnityEngine.Random.Range(0, decoTexture.Length);
                    objTempDeco.GetComponent<Renderer>().material.mainTexture = decoTexture[decoType] as Texture;
                    objTempDeco.GetComponent<DecoManager>().UpdateSpeed();
                    objTempDeco.GetComponent<DecoManager>().DisableEnter();
                    objTempDeco.GetComponent<DecoManager>().SetDecoType(decoType);

                    objTempDeco.SetActive(true);
                }
            }

            // The counter resets whether or not a roll spawned anything, so one roll happens each
            // time it passes 20.
            decoUpdateCount = 0;
        }
    }

    void PickupMonster()
    {
        // Once a boss has been spawned, isBossStage stops every later spawn in this method,
        // including elites, level-ups and the angel.
        if (isBossStage)
        {
            return;
        }

        // Uses the same two bonfire windows as PickupDeco.
        if (bonfireUpdateCount >= 0 && bonfireUpdateCount < 100)
        {
            return;
        }

        if (bonfireUpdateCount > bonfireMaxCount - 100 && bonfireUpdateCount <= bonfireMaxCount)
        {
            return;
        }

        // monsterUpdateCount and angelUpdateCount always tick, while the elite and level-up
        // counters tick only when their mode flag is set.
        monsterUpdateCount -= updateUnit;
        angelUpdateCount -= updateUnit;

        if (isEliteMode)
        {
            monsterEliteCount -= updateUnit;
        }

        if (isLevelupMode)
        {
            monsterLevelupCount -= updateUnit;
        }

        // Every 1000 units in level-up mode the monster level rises by one, unless isBossReady
        // holds; the counter is reset even when the level does not change.
        if (monsterLevelupCount <= 0 && isLevelupMode)
        {
            if (!isBossReady)
            {
                SetMonsterLevel(GetMonsterLevel() + 1);
                UpdateProgress(false);
            }

            // Going past MonsterMaxLevel clamps the level back, saves it and calls CheckReadyBoss,
            // so the level never stays above the maximum.
            if (GetMonsterLevel() > MonsterMaxLevel)
            {
                SetMonsterLevel(MonsterMaxLevel);
                SaveMonsterLv();

                CheckReadyBoss();
            }

            monsterLevelupCount = 1000;

        }

        // Elites fire when the counter reaches 500 and are reset to 1500, which gives 1000 units
        // between elites; the else-if below means an elite tick spawns no normal group.
        if (monsterEliteCount <= 500 && isEliteMode)
        {
            int monsterIndex = 0;
            // Elites come from up to seven levels below the current one, floored at 0, or at 30 in
            // endless mode; with level 20 outside endless mode and below the maximum, the index is
            // 13 to 19.
            int minLevel = GetMonsterLevel() - 7;
            if (minLevel < 0)
            {
                minLevel = 0;
            }
            if (isEndlessMode && minLevel < 30) minLevel = 30;

            if (isEndlessMode)
            {
                monsterIndex = UnityEngine.Random.Range(minLevel, GetMonsterLevel());
            }
            else
            {
                if (GetMonsterLevel() < MonsterMaxLevel)
                {
                    monsterIndex = UnityEngine.Random.Range(minLevel, GetMonsterLevel());
                }
                else
                {
                    // At the maximum level the exclusive upper bound drops by one more, which
                    // keeps index MonsterMaxLevel - 1 (the one the normal branch spawns as a boss)
                    // out of elite picks.
                    monsterIndex = UnityEngine.Random.Range(minLevel, GetMonsterLevel() - 1);
                }
            }

            // Caps the elite index at 58 whatever the level range gives.
            if (monsterIndex >= 59)
            {
                monsterIndex = 58;
            }


            objTempMonster = monsterPool.pop();
            monPos = objTempMonster.transform.localPosition;
            // A single elite spawns at a random x from 750 to 949, higher (y -125) and at
            // OneHalfSize, unlike normal monsters.
            monPos.x = UnityEngine.Random.Range(750, 950);
            monPos.y = -125f;


           

            monPos.z = -3f;
            objTempMonster.transform.localPosition = monPos;
            monRotation = objTempMonster.transform.localEulerAngles;
            monRotation.z = -180f;
            objTempMonster.transform.localEulerAngles = monRotation;
            objTempMonster.GetComponent<Rigidbody>().velocity = Vector3.zero;
            objTempMonster.GetComponent<MonsterManager>().SetData(monsterArray[monsterIndex], (int)E_MonsterState.Elite);
            objTempMonster.GetComponent<MonsterManager>().UpdateSpeed();
            objTempMonster.transform.localScale = OneHalfSize;


            objTempMonster.SetActive(true);
            // The HP bar is turned off only after SetActive(true); normal monsters instead call
            // UpdateHpBar after activation.
            objTempMonster.GetComponent<MonsterManager>().DisableHpBar();

            monsterEliteCount = 1500;
        }
        else if (monsterUpdateCount <= 0)
        {
            int monsterIndex = 0;
            // Normal groups come from up to four levels below the current one, floored at posStage
            // * 10 and at 30 in endless mode.
            int minLevel = GetMonsterLevel() - 4;
            if (minLevel < posStage * 10) minLevel = posStage * 10;
            if (isEndlessMode && minLevel < 30) minLevel = 30;
            // Example: level 25 at posStage 2 gives minLevel max(21, 20) = 21, so the index is 21
            // to 24.
            monsterIndex = UnityEngine.Random.Range(minLevel, GetMonsterLevel());

            // The group size is capped by how far the index is below the current level and by 7;
            // for index 22 at level 25 the cap is 3, so 1 to 3 monsters spawn.
            int maxGroupSize = GetMonsterLevel() - monsterIndex;
            if (maxGroupSize > 7)
            {
                maxGroupSize = 7;
            }

            int createMonsterCount = UnityEngine.Random.Range(1, maxGroupSize + 1);

            // Every monster in the group shares the one monsterIndex, and each is placed a further
            // 50 to 99 units right of x 750, so later members trail the first.
            for (int j = 0; j < createMonsterCount; j++)
            {
                objTempMonster = monsterPool.pop();
                monPos = objTempMonster.transform.localPosition;
                monPos.x = 750 + UnityEngine.Random.Range(50, 100) * j;
                monPos.y = -155f;
                monPos.z = -3f;
                objTempMonster.transform.localPosition = monPos;
                monRotation = objTempMonster.transform.localEulerAngles;
                monRotation.z = -180f;
                objTempMonster.transform.localEulerAngles = monRotation;
                objTempMonster.transform.localScale = ObjectSize;
                objTempMonster.GetComponent<Rigidbody>().velocity = Vector3.zero;

                if (monsterIndex == (MonsterMaxLevel - 1))//보스 나올 때
                {
                    Debug.Log("BOSS SETTING" + monsterArray[monsterIndex].name);
                    // The bCallBoss flag is stored per stage by putting posStage in the key,
                    // together with the progress update, before the boss data is applied.
                    EncryptedPlayerPrefs.SetInt(saveTempString + posStage.ToString() + "bCallBoss", (int)E_Flag.Active);
                    UpdateProgress(true);
                    objTempMonster.GetComponent<MonsterManager>().SetData(monsterArray[monsterIndex], (int)E_MonsterState.Boss);
                    objTempMonster.GetComponent<MonsterManager>().UpdateSpeed();
                    // The boss is drawn at DoubleSize and raised to y -90, and position is written
                    // again because monPos.y changes after the first assignment.
                    objTempMonster.transform.localScale = DoubleSize;
                    monPos.y = -90f;
                    objTempMonster.transform.localPosition = monPos;
                    // Setting isBossStage makes the early return at the top of this method block
                    // all further spawning.
                    isBossStage = true;
                    objWarning.SetActive(true);
                    SoundManager.Instance.StopBGM();
                    SoundManager.Instance.Play_Effect_Sound("sfx_se_boss_appearance_effect_01", false, 0.65f);
                    // The boss track is chosen by the monster's name from the table: "Red Dragon"
                    // gets the final boss BGM and every other boss the normal one.
                    if (monsterArray[monsterIndex].name == "Red Dragon")
                    {
                        SoundManager.Instance.PlayBGM("sfx_bgm_finalboss", 0.35f);
                    }
                    else
                    {
                        SoundManager.Instance.PlayBGM("sfx_bgm_boss", 0.35f);
                    }
                }
                else
                {
                    objTempMonster.GetComponent<MonsterManager>().SetData(monsterArray[monsterIndex], (int)E_MonsterState.Normal);
                    objTempMonster.GetComponent<MonsterManager>().UpdateSpeed();
                }

                objTempMonster.SetActive(true);
                objTempMonster.GetComponent<MonsterManager>().UpdateHpBar();
            }

            // The next group waits 41 to 51 units when IsChance(10, 0) passes, otherwise 41 to 322
            // units.
            if (IsChance(10, 0))
            {
                monsterUpdateCount = UnityEngine.Random.Range(41f, 51f);
            }
            else
            {
                monsterUpdateCount = UnityEngine.Random.Range(41f, 322f);
            }
        }

        if (angelUpdateCount <= 0)
        {
            // The angel check runs every 300 units, and the counter is reset before the roll, so a
            // failed roll waits a full period.
            angelUpdateCount = 300;

            if (IsChance(10, 0))
            {
                // The angel is skipped while its animation is still playing and once the level has
                // reached MonsterMaxLevel.
                if (!objAngel.GetComponent<Animation>().isPlaying && GetMonsterLevel() < MonsterMaxLevel)
                {
                    SoundManager.Instance.Play_Effect_Sound("sfx_se_angel_appear", false, 0.65f);
                    // The sound plays at once and the angel appears 1.5 seconds later; Invoke
                    // finds ActiveAngel by name, so nameof keeps the two tied.
                    Invoke(nameof(ActiveAngel), 1.5f);
                }
            }
        }
    }

    public void ActiveAngel()
    {
        objAngel.SetActive(true);
        // Picks one of the clips angel_pattern_1 to angel_pattern_4, since the int upper bound 5
        // is excluded.
        objAngel.GetComponent<Animation>().Play("angel_pattern_" + UnityEngine.Random.Range(1, 5).ToString());
    }

    public void PickupBonfire()
    {
        // Counts down on every call, but a bonfire spawns and the counter is reset only in endless
        // mode.
        bonfireUpdateCount -= updateUnit;

        if (bonfireUpdateCount <= 0 && isEndlessMode)
        {
            objTempBonfire = bonfirePool.pop();
            bonfirePos = objTempBonfire.transform.localPosition;
            bonfirePos.x = 800f;
            bonfirePos.y = -155f;
            bonfirePos.z = 0f;
            objTempBonfire.transform.localPosition = bonfirePos;
            objTempBonfire.GetComponent<BonfireManager>().UpdateSpeed();
            objTempBonfire.GetComponent<BonfireManager>().isPass = false;
            objTempBonfire.SetActive(true);

            // The upper bound grows by 3000 for each full 30 monster levels because of integer
            // division; level 45 gives 45 / 30 = 1, so the range is 2000 to 7000.
            bonfireUpdateCount = UnityEngine.Random.Range(2000f, 4000f + GetMonsterLevel() / 30 * 3000);
            if (GetMonsterLevel() >= 63)
            {
                bonfireUpdateCount = UnityEngine.Random.Range(7000f, 20000f);
            }
            // bonfireMaxCount records the start value so PickupDeco and PickupMonster can find the
            // first 100 units after the reset.
            bonfireMaxCount = bonfireUpdateCount;
        }
    }

    public void PickupBomb()
    {
        objTempBomb = bombPool.pop();
        bombPos = objTempBomb.transform.localPosition;
        bombPos.x = -130f;
        bombPos.y = -150f;
        bombPos.z = -5f;
        objTempBomb.transform.localPosition = bombPos;
        objTempBomb.SetActive(true);
        objTempBomb.GetComponent<Rigidbody>().velocity = Vector3.zero;
        // Velocity is cleared before AddForce so a reused bomb does not keep motion from its last
        // use.
        objTempBomb.GetComponent<Rigidbody>().AddForce(UnityEngine.Random.Range(60, 150), UnityEngine.Random.Range(80, 150), 0f);
    }

    public void PickupMeteo()
    {
        // Schedules five meteors, each after its own random delay of up to 0.4 seconds, so they
        // fall as a staggered volley.
        for (int i = 0; i < 5; i++)
        {
            Invoke(nameof(ShootMeteo), UnityEngine.Random.Range(0f, 0.4f));
        }
    }

    void ShootMeteo()
    {
        objTempMeteo = meteoPool.pop();
        meteoPos = objTempMeteo.transform.localPosition;
        meteoPos.x = UnityEngine.Random.Range(-620, -230);
        meteoPos.y = 500f;
        meteoPos.z = -6f;
        objTempMeteo.transform.localPosition = meteoPos;
        objTempMeteo.SetActive(true);
        objTempMeteo.GetComponent<Rigidbody>().velocity = Vector3.zero;
        // The popped object is passed to PushGO as an argument, so the coroutine returns this
        // meteor after 2.1 seconds even after objTempMeteo is overwritten by the next one.
        StartCoroutine(PushGO(meteoPool, objTempMeteo, 2.1f));
        objTempMeteo.GetComponent<Rigidbody>().AddForce(100f, -120f, 0f);
    }

    public void PickupHornshot(Vector3 pos)
    {
        objTempHornshot = hornPool.pop();
        // The world position is first set to pos and then to the same point 0.1 world units lower.
        objTempHornshot.transform.position = pos;
        Vector3 hornPos = pos;
        hornPos.y = pos.y - 0.1f;
        objTempHornshot.transform.position = hornPos;
        objTempHornshot.SetActive(true);
        objTempHornshot.GetComponent<Rigidbody>().velocity = Vector3.zero;
        // Only a horizontal force is added, taken from Random.Range(-160, -200).
        objTempHornshot.GetComponent<Rigidbody>().AddForce(UnityEngine.Random.Range(-160, -200), 0f, 0f);
    }

    public void PickupBossFire(Vector3 pos)
    {
        // Works like PickupHornshot but draws from BossfirePool.
        objTempBossFire = BossfirePool.pop();
        objTempBossFire.transform.position = pos;
        Vector3 bossFirePos = pos;
        bossFirePos.y = pos.y - 0.1f;
        objTempBossFire.transform.position = bossFirePos;
        objTempBossFire.SetActive(true);
        objTempBossFire.GetComponent<Rigidbody>().velocity = Vector3.zero;
        objTempBossFire.GetComponent<Rigidbody>().AddForce(UnityEngine.Random.Range(-160, -200), 0f, 0f);
    }

    public void PickupFireball()
    {
        objTempFireball = fireballPool.pop();
        fireballPos = objTempFireball.transform.localPosition;
        fireballPos.x = -130f;
        fireballPos.y = -150f;
        fireballPos.z = -2f;
        objTempFireball.transform.localPosition = fireballPos;
        // No force is added here; the fireball's motion is left to FireballManager after
        // UpdateSpeed.
        objTempFireball.GetComponent<FireballManager>().UpdateSpeed();
        objTempFireball.SetActive(true);
    }

    public void PickupFood(Vector3 pos, int type, int subType = 0)
    {
        // The food index is computed before popping, and it selects both the texture and the
        // score.
        int id = GetFoodID(type, subType);
        objTempFood = foodPool.pop();
        foodPos = pos;
        // pos is used as a local position, and z -3 sets the drawing depth, the same depth coins,
        // gems and keys use.
        foodPos.z = -3f;
        objTempFood.transform.localPosition = foodPos;
        objTempFood.GetComponent<Renderer>().material.mainTexture = foodArray[id].foodTexture;
        objTempFood.GetComponent<FoodManager>().SetScore(foodArray[id].score);
        objTempFood.GetComponent<FoodManager>().SetState(FoodManager.FoodState.MOVE);
        objTempFood.GetComponent<FoodManager>().UpdateSpeed();
        objTempFood.GetComponent<Rigidbody>().velocity = Vector3.zero;
        // Gravity is switched on before the upward push, so the drop arcs and falls.
        objTempFood.GetComponent<Rigidbody>().useGravity = true;
        objTempFood.SetActive(true);
        // power is a shared field; only x and y are written here.
        power.x = UnityEngine.Random.Range(-100f, 100f);
        power.y = UnityEngine.Random.Range(100f, 250f);
        objTempFood.GetComponent<Rigidbody>().AddForce(power);
    }

    /// <summary>
    /// Maps a food type to an id from 3001 upward and returns the id minus 3001 as the index into
    /// foodArray.
    /// </summary>
    int GetFoodID(int type, int subType)
    {
        int minId = 0;
        int maxId = 0;
        int foodId = 0;

        switch (type)
        {
            case 1:
                minId = 3001;
                maxId = 3010;
                // Types 1 to 3 each pick uniformly from a block of ten ids; type 2 picks 3011 to
                // 3020, which becomes index 10 to 19.
                foodId = UnityEngine.Random.Range(minId, maxId + 1);
                break;
            case 2:
                minId = 3011;
                maxId = 3020;
                foodId = UnityEngine.Random.Range(minId, maxId + 1);
                break;
            case 3:
                minId = 3021;
                maxId = 3030;
                foodId = UnityEngine.Random.Range(minId, maxId + 1);
                break;
            case 4:
                // Type 4 caps subType at 10, so subType 3 gives id 3033 and index 32, and any
                // subType above 10 gives 3040, index 39.
                if (subType > 10)
                {
                    subType = 10;
                }
                foodId = 3030 + subType;
                break;
            case 5:
                // Type 5 adds subType to 3040 with no cap.
                foodId = 3040 + subType;
                break;
        }

        return foodId - 3001;
    }

    public void PickupDamage(int dmg, GameObject target, bool bCritical = false, bool bReturn = false)
    {
        objTempDamage = damagePool.pop();
        UILabel label = objTempDamage.GetComponent<UILabel>();

        // Critical hits get a "CRITICAL" line above the number and take priority over the
        // returned-damage color.
        if (bCritical)
        {
            label.text = "CRITICAL\n" + dmg.ToString();
            label.color = cirticalColor;
        }
        else if (bReturn)
        {
            label.text = dmg.ToString();
            label.color = returnColor;
        }
        else
        {
            label.text = dmg.ToString();
            label.color = Color.white;
        }

        // The label starts at the target's local position, and z -10 places it in front of the
        // objects spawned at -3.
        temp = target.transform.localPosition;
        temp.z = -10f;
        objTempDamage.GetComponent<Rigidbody>().velocity = Vector3.zero;
        objTempDamage.transform.localPosition = temp;
        objTempDamage.transform.localScale = Size1;
        objTempDamage.SetActive(true);

        // Numbers over the object named "Character" drift left and all others drift right, both
        // with an upward push of 80 to 149.
        if (target.name == "Character")
        {
            objTempDamage.GetComponent<Rigidbody>().AddForce(UnityEngine.Random.Range(-10, -30), UnityEngine.Random.Range(80, 150), 0f);
        }
        else
        {
            objTempDamage.GetComponent<Rigidbody>().AddForce(UnityEngine.Random.Range(20, 40), UnityEngine.Random.Range(80, 150), 0f);
        }

        // Each label returns to the pool 0.6 seconds later.
        StartCoroutine(PushGO(damagePool, objTempDamage, 0.6f));
    }

    /// <summary>
    /// Waits on Time.realtimeSinceStartup, so the delay is not scaled by Time.timeScale and still
    /// runs out while the game is paused.
    /// </summary>
    public IEnumerator PushGO(ObjectPool<GameObject> pool, GameObject obj, float waitSecond)
    {
        float pauseEndTime = Time.realtimeSinceStartup + waitSecond;
        while (Time.realtimeSinceStartup < pauseEndTime)
        {
            // Yielding 0 resumes on the next frame, so the time is checked once per frame.
            yield return 0;
        }

        // The object is deactivated before it is pushed, so pooled objects go back inactive.
        obj.SetActive(false);
        pool.push(obj);
    }

    void LoadMonsterData(string[,] grid)
    {
        // The grid is indexed [column, row]; the array gets GetUpperBound(1) entries, and the loop
        // reads rows 0 to GetUpperBound(1) - 1.
        monsterArray = new MonsterProperty[grid.GetUpperBound(1)];
        int col = 0;

        for (int row = 0; row < grid.GetUpperBound(1); row++)
        {
            col = 0;
            // col++ walks the columns in a fixed order, so the table's column order must match
            // these lines; int.Parse throws on a cell that is not an integer.
            monsterArray[row].id = int.Parse(grid[col++, row]);
            monsterArray[row].name = grid[col++, row];
            monsterArray[row].level = int.Parse(grid[col++, row]);
            monsterArray[row].atk = int.Parse(grid[col++, row]);
            monsterArray[row].p_def = int.Parse(grid[col++, row]);
            monsterArray[row].m_def = int.Parse(grid[col++, row]);
            monsterArray[row].hp = int.Parse(grid[col++, row]);
            monsterArray[row].drop_money = int.Parse(grid[col++, row]);
            monsterArray[row].up_money = int.Parse(grid[col++, row]);
            // Each monster loads two textures named after it with the suffixes _1 and _2, so a
            // name must match its resource files exactly.
            monsterArray[row].texture1 = Resources.Load("texture/monster/" + monsterArray[row].name + "_1") as Texture;
            monsterArray[row].texture2 = Resources.Load("texture/monster/" + monsterArray[row].name + "_2") as Texture;

            // A missing first texture is only logged by name; loading goes on.
            if (monsterArray[row].texture1 == null)
            {
                Debug.Log(monsterArray[row].name);
            }
        }
    }

    void LoadItemData(string[,] grid)
    {
        // Uses the same [column, row] layout as LoadMonsterData, with eleven columns per item and
        // the texture named after the item.
        itemArray = new ITEM[grid.GetUpperBound(1)];
        int col = 0;

        for (int row = 0; row < grid.GetUpperBound(1); row++)
        {
            col = 0;
            itemArray[row].id = int.Parse(grid[col++, row]);
            itemArray[row].name = grid[col++, row];
            itemArray[row].type = int.Parse(grid[col++, row]);
            itemArray[row].subtype = int.Parse(grid[col++, row]);
            itemArray[row].data1 = int.Parse(grid[col++, row]);
            itemArray[row].data2 = int.Parse(grid[col++, row]);
            itemArray[row].data3 = int.Parse(grid[col++, row]);
            itemArray[row].data4 = int.Parse(grid[col++, row]);
            itemArray[row].data5 = int.Parse(grid[col++, row]);
            itemArray[row].data6 = int.Parse(grid[col++, row]);
            itemArray[row].price = int.Parse(grid[col++, row]);
            itemArray[row].itemTexture = Resources.Load("texture/item/" + itemArray[row].name) as Texture;
        }
    }

    void LoadCharacterData(string[,] grid)
    {
        // Character rows hold level stats and costs and load no textures.
        charArray = new CharacterProperty[grid.GetUpperBound(1)];
        int col = 0;

        for (int row = 0; row < grid.GetUpperBound(1); row++)
        {
            col = 0;
            charArray[row].level = int.Parse(grid[col++, row]);
            charArray[row].p_atk = int.Parse(grid[col++, row]);
            charArray[row].strMoney = int.Parse(grid[col++, row]);
            charArray[row].speed = int.Parse(grid[col++, row]);
            charArray[row].dexMoney = int.Parse(grid[col++, row]);
            charArray[row].m_atk = int.Parse(grid[col++, row]);
            charArray[row].intMoney = int.Parse(grid[col++, row]);
            charArray[row].hp = int.Parse(grid[col++, row]);
            charArray[row].hpMoney = int.Parse(grid[col++, row]);
        }
    }

    void LoadFoodData(string[,] grid)
    {
        // The row order of this table decides the indexes GetFoodID returns, so ids 3001 upward
        // must be stored in order.
        foodArray = new FoodProperty[grid.GetUpperBound(1)];
        int col = 0;

        for (int row = 0; row < grid.GetUpperBound(1); row++)
        {
            col = 0;
            foodArray[row].id = int.Parse(grid[col++, row]);
            foodArray[row].name = grid[col++, row];
            foodArray[row].createType = int.Parse(grid[col++, row]);
            foodArray[row].dropType = int.Parse(grid[col++, row]);
            foodArray[row].score = int.Parse(grid[col++, row]);
            foodArray[row].foodTexture = Resources.Load("texture/food/" + foodArray[row].name) as Texture;
        }
    }

    public string PickupDialogue()
    {
        // Picks a localization key from Dialogue1 to Dialogue114.
        int index = UnityEngine.Random.Range(1, 115);
        return Localization.Get("Dialogue" + index.ToString());
    }

    Texture GetMonsterTexture()
    {
        // Monster levels are one-based here: level 1 reads monsterArray[0].
        return monsterArray[GetMonsterLevel() - 1].texture1;
    }

    public void DropCoin(int amount, Vector3 pos)
    {
        // The gold bonus is a percentage: getGoldRate 20 makes gold_rate 1.2, so an amount of 250
        // becomes 300.
        float gold_rate = (100 + artifactAbility.getGoldRate) * 0.01f;
        int value = (int)(amount * gold_rate);
        // The amount is split into decimal digits, and each digit gives that many coins of its
        // power of ten.
        string digits = value.ToString();
        int length = digits.Length;

        for (int i = 0; i < length; i++)
        {
            // coin_count is a shared array indexed by digit position.
            bool bparse = int.TryParse(digits.Substring(i, 1), out coin_count[i]);
            if (!bparse)
            {
                Debug.Log(amount);
                Debug.Log(value);
                Debug.Log(digits);
            }

            for (int j = 0; j < coin_count[i]; j++)
            {
                // The leftmost digit has the largest type; with gold_rate 1, 123 gives one type 2
                // coin (100), two type 1 coins (10 each) and three type 0 coins (1 each).
                PickupCoin(length - 1 - i, pos);
            }
        }
    }

    public void PickupCoin(int type, Vector3 pos)
    {
        objTempCoin = coinPool.pop();
        temp = pos;
        temp.z = -3f;
        objTempCoin.transform.localPosition = temp;
        // Sprite names are one-based, so type 0 shows coin_1.
        objTempCoin.GetComponent<UISprite>().spriteName = "coin_" + (type + 1).ToString();
        objTempCoin.GetComponent<Rigidbody>().velocity = Vector3.zero;
        objTempCoin.GetComponent<Rigidbody>().useGravity = true;
        // The coin's value is 10 to the power of its type, which makes the coins from DropCoin add
        // up to the scaled amount.
        objTempCoin.GetComponent<CoinManager>().SetCoinAmount((int)Mathf.Pow(10, type));
        objTempCoin.SetActive(true);
        power.x = UnityEngine.Random.Range(-100f, 100f);
        power.y = UnityEngine.Random.Range(100f, 300f);
        objTempCoin.GetComponent<Rigidbody>().AddForce(power);
    }

    public void DropGem(int amount, Vector3 pos)
    {
        // Spawns one gem per unit of amount, all from the same point with separate random pushes.
        for (int i = 0; i < amount; i++)
        {
            PickupGem(pos);
        }
    }

    public void PickupGem(Vector3 pos)
    {
        objTempGem = gemPool.pop();
        temp = pos;
        temp.z = -3f;
        objTempGem.transform.localPosition = temp;
        objTempGem.GetComponent<Rigidbody>().velocity = Vector3.zero;
        objTempGem.GetComponent<Rigidbody>().useGravity = true;
        objTempGem.SetActive(true);
        power.x = UnityEngine.Random.Range(-100f, 100f);
        power.y = UnityEngine.Random.Range(100f, 250f);
        objTempGem.GetComponent<Rigidbody>().AddForce(power);
    }

    public void PickupKey(Vector3 pos)
    {
        objTempKey = keyPool.pop();
        temp = pos;
        temp.z = -3f;
        objTempKey.transform.localPosition = temp;
        objTempKey.GetComponent<Rigidbody>().velocity = Vector3.zero;
        objTempKey.GetComponent<Rigidbody>().useGravity = true;
        objTempKey.SetActive(true);
        power.x = UnityEngine.Random.Range(-100f, 100f);
        power.y = UnityEngine.Random.Range(100f, 250f);
        objTempKey.GetComponent<Rigidbody>().AddForce(power);
    }

    public void PickupPotion(Vector3 pos)
    {
        // No health potion drops once IsClearedStage() returns true.
        if (IsClearedStage())
        {
            return;
        }

        objTempPotion = potionPool.pop();
        temp = pos;
        temp.z = -3f;
        objTempPotion.transform.localPosition = temp;
        objTempPotion.GetComponent<Rigidbody>().velocity = Vector3.zero;
        objTempPotion.GetComponent<Rigidbody>().useGravity = true;
        // Init is called before SetActive, so the potion's manager is reset before it becomes
        // visible.
        objTempPotion.GetComponent<PotionManager>().Init();
        objTempPotion.SetActive(true);
        power.x = UnityEngine.Random.Range(-100f, 100f);
        power.y = UnityEngine.Random.Range(100f, 250f);
        objTempPotion.GetComponent<Rigidbody>().AddForce(power);
    }

    public void PickupManaPotion(Vector3 pos)
    {
        // Uses the same cleared-stage check and spawn steps as PickupPotion, but with the mana
        // pool and ManaPotionManager.
        if (IsClearedStage())
        {
            return;
        }

        objTempPotion = manaPotionPool.pop();
        temp = pos;
        temp.z = -3f;
        objTempPotion.transform.localPosition = temp;
        objTempPotion.GetComponent<Rigidbody>().velocity = Vector3.zero;
        objTempPotion.GetComponent<Rigidbody>().useGravity = true;
        objTempPotion.GetComponent<ManaPotionManager>().Init();
        objTempPotion.SetActive(true);
        power.x = UnityEngine.Random.Range(-100f, 100f);
        power.y = UnityEngine.Random.Range(100f, 250f);
        objTempPotion.GetComponent<Rigidbody>().AddForce(power);
    }

    public void PickupUsedKey(Vector3 pos)
    {
        objTempUsedKey = usedKeyPool.pop();
        temp = pos;
        temp.z = -3f;
        objTempUsedKey.transform.localPosition = temp;
        objTempUsedKey.GetComponent<Rigidbody>().velocity = Vector3.zero;
        objTempUsedKey.SetActive(true);
        // Only power.y is written before the small upward push, and the key returns to its pool
        // after 0.5 seconds.
        power.y = 30f;
        objTempUsedKey.GetComponent<Rigidbody>().AddForce(power);
        StartCoroutine(PushGO(usedKeyPool, objTempUsedKey, 0.5f));
    }

    public void DropSpecialItem(int chance, Vector3 pos)
    {
        // When IsChance(chance, 0) passes, one of six special item types, 0 to 5, is chosen at
        // random.
        if (IsChance(chance, 0))
        {
            int itemType = UnityEngine.Random.Range(0, 6);
            PickupSpecailItem(itemType, pos);
        }
    }

    public void PickupSpecailItem(int type, Vector3 pos)
    {
        objTempSpecial = specialPool.pop();
        temp = pos;
        temp.z = -3f;
        objTempSpecial.transform.localPosition = temp;
        // type indexes specialTexture directly, so it must be below that array's length.
        objTempSpecial.GetComponent<Renderer>().material.mainTexture = specialTexture[type] as Texture;
        objTempSpecial.GetComponent<Rigidbody>().velocity = Vector3.zero;
        objTempSpecial.GetComponent<Rigidbody>().useGravity = true;
        objTempSpecial.SetActive(true);
        // Unlike the other drops, special items are always thrown right (x 50 to 100) and higher
        // (y 200 to 250).
        power.x = UnityEngine.Random.Range(50f, 100f);
        power.y = UnityEngine.Random.Range(200f, 250f);
        objTempSpecial.GetComponent<Rigidbody>().AddForce(power);
    }
}
