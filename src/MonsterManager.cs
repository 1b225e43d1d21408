/*
 * Runs one pooled enemy in a scrolling fight. Update handles landing after a launch, edge pushes,
 * two-frame animation, and then either plain scrolling movement or, for a live boss, the per-frame
 * boss pattern. Outside hits reach Hitted, and a boss first routes them through BossHitted, so its
 * current BossState decides whether damage lands, is reflected, or only advances the pattern.
 * Hitted turns an attack type into damage, lowers hp, and at zero calls DeathProcess, which pays
 * out drops, score and artifact effects and returns the object to GameManager.monsterPool. SetData
 * must run on each reuse.
 */
using UnityEngine;
using System;
using System.Collections;
using System.Text;

public class MonsterManager : MonoBehaviour {

	/// <summary>
	/// AIR marks a monster launched by Knockback. Update's landing check sets it back to READY, and
	/// several movement and hit paths behave differently while it holds.
	/// </summary>
	public enum MonState { READY=0, MOVE, HIT, DEAD, AIR }

	public enum BossList { Monster=0, Skeleton_Warrior, Cycops, Death, Troll, Mud_Golem,
							Troll_Captain,Ettin, Horned_Demon, Gold_Dragon, Green_Dragon, Purple_Dragon, Red_Dragon }

	/// <summary>
	/// Set every frame by SetBossPattern from patternCounter. BossHitted reads it to decide which
	/// attack types deal damage, are reflected, or only move the pattern on.
	/// </summary>
	public enum BossState { DEF=0, ATK, STUN, NORMAL, M_SHILD, W_SHILD, B_SHILD, P_SHILD, R_SHILD, N_BACK, CHARGE, BREATH }

	public MonState monState;

	public BossState bossState = BossState.NORMAL;

	public string	mon_name;
	public int		lv;
	public int		atk;
	public int		p_def;
	public int		m_def;
	public int		hp;
	public int		hpMax;
	/// <summary>
	/// Cycops stun threshold. It starts equal to hpMax and drops by 10% of hpMax each time
	/// BossHitted finds hp below it. With hpMax 10000 the boss stuns below 9000, then below 8000.
	/// </summary>
	public int 		tempHpMax;
	public int		drop_money;

	public bool		isElite;

	/// <summary>
	/// Guards the one-time setup of the current boss step. SetBossPattern runs every frame, and
	/// each step's timers, coroutines and effect toggles run only while this is false. Every
	/// step-changing method clears it again.
	/// </summary>
	public	bool 	bKeyLock;
	/// <summary>
	/// Lets a Skeleton Warrior or Horned Demon hit advance the pattern only once per attack phase.
	/// It is set on that hit and cleared again when the stun step starts.
	/// </summary>
	public	bool 	bHittLock;
	public	bool 	isShiled;
	/// <summary>
	/// Holds 0 or 1, chosen at random. 0 means B_SHILD with objBShild shown; 1 means R_SHILD with
	/// objRShild shown.
	/// </summary>
	public	int		iSelectShild;

	/// <summary>
	/// Last step chosen by BossRandomStep, kept so that two consecutive calls do not both yield
	/// step 1.
	/// </summary>
	public	int		tempRandom;
	/// <summary>
	/// Once true, Update stops running boss patterns and the object falls back to plain movement
	/// until SetData clears it.
	/// </summary>
	public	bool	bBossDeath;

	public	GameObject	objBossStun;
	public	GameObject	objDefShild;
	public	GameObject	objWShild;
	public	GameObject	objRShild;
	public	GameObject	objBShild;
	public	GameObject	objHpRecover;
	public	GameObject	objBreathCharge;
	public	GameObject	objBreathShot;
	public	GameObject	objPShild;
	public	GameObject	objBerserk;

	/// <summary>
	/// Monster means no boss pattern. SetData resets it, and CheckBoss sets it from the monster
	/// name.
	/// </summary>
	public	BossList BossType = BossList.Monster;

	/// <summary>
	/// Holds the two frames that SetData fills and PlayAni alternates.
	/// </summary>
	private	Texture[] 	aniTexture = new Texture[2];
	private	float 		delayTime = 0;
	private	int 		aniKey = 0;
	private	float 		aniSpeed = 0.3f;
	private	float		fBossSpeed = 0.5f;

	private	float 		speed;
	/// <summary>
	/// Time of the last hit that pauses movement. Update and BossMove both wait 0.4 s after it
	/// before moving.
	/// </summary>
	private	float 		delayMove = 0;
	/// <summary>
	/// Current boss step index. After boss death or player death it is 99, which lies outside every
	/// pattern.
	/// </summary>
	private	int 		patternCounter=0;
	/// <summary>
	/// Counts qualifying hits toward breaking a boss defence: five skill hits for Troll and Troll
	/// Captain in DEF, five power sword or laser hits for Mud Golem, and three for Red Dragon.
	/// </summary>
	private	int 		blockCount=0;
	private	Vector3 	localPos;

	private	GameObject 	objMiniHpBar;
	private	 UISprite 	miniHpBar;
	/// <summary>
	/// Time the mini HP bar was last shown; Update hides the bar 3 s after this.
	/// </summary>
	private	 float 		displayTime;
	private	 StringBuilder 	sb = new StringBuilder();

	Transform myTransform;
	/// <summary>
	/// Scratch value for the hit that Hitted is currently processing.
	/// </summary>
	int		hitDamage;
	Vector3 temp;

	//====================================================
	void Awake ()
	{
		// Caches the transform and the mini HP bar. The prefab needs a miniHpUI child holding a
		// miniHpBar UISprite, because Find returns null otherwise and the .gameObject access
		// throws.
		myTransform = transform;

		objMiniHpBar = myTransform.Find("miniHpUI").gameObject;
		miniHpBar = objMiniHpBar.transform.Find("miniHpBar").GetComponent<UISprite>();
	}

	//====================================================
	private void Start ()
	{
		// Reads the scroll speed only once, so UpdateSpeed must be called again whenever
		// LandManager's speed changes.
		UpdateSpeed();
	}

	//====================================================
	void Update ()
	{
		// 미니 hpBar가 3초 있을..
		if( ( Time.time - displayTime ) > 3f  &&  objMiniHpBar.activeSelf ) {
			objMiniHpBar.SetActive(false);
		}

		PlayAni();

		// useGravity is on only after Knockback launches the monster, so this block detects
		// landing. && binds tighter than ||, so the three tests are: an elite at or below -125, a
		// non-elite at or below -155, or any 256-wide object at or below -90.
		if(GetComponent<Rigidbody>().useGravity == true)
		{
			//몬스터 도착
			if ( isElite && myTransform.localPosition.y <= -125 || !isElite && myTransform.localPosition.y <= -155 || 
				myTransform.localScale.x == 256 && myTransform.localPosition.y <= -90) {
				GetComponent<Rigidbody>().useGravity = false;
				GetComponent<Rigidbody>().velocity = Vector3.zero;
				Vector3 localPos = myTransform.localPosition;
				// The snap height is chosen by scale rather than by isElite: 256 gives -90, 192
				// gives -125, and anything else gives -155. For example, a non-elite falling to
				// -160 is placed at -155, its mass (set to 2 by an air hit) returns to 1, and its
				// state returns to READY.
				if(myTransform.localScale.x == 256) {
					localPos.y = -90;
				}else if(myTransform.localScale.x == 192) {
					localPos.y = -125;
				}else {
					localPos.y = -155;
				}
				myTransform.localPosition = localPos;

				GetComponent<Rigidbody>().mass = 1;
				SetState(MonState.READY);
			}
		}


		// Boss table 위로 못 올라가게..
		if(BossType != BossList.Monster)
		{
			// A boss left of x -90 gets a random push right of 50 to 149 every frame.
			if (myTransform.localPosition.x < -90)
				GetComponent<Rigidbody>().AddForce(Vector3.right * UnityEngine.Random.Range(50, 150));
		}

		// 몬스터 화면상 왼쪽으로 못 가게..
		if( myTransform.localPosition.x < -130 )
			GetComponent<Rigidbody>().AddForce( Vector3.right * UnityEngine.Random.Range(30, 60) );

		// Past x 670 the monster is stopped unless it is airborne, so a launch can still carry it.
		if( myTransform.localPosition.x > 670 && GetState() != MonState.AIR)
			GetComponent<Rigidbody>().velocity = Vector3.zero;


		// A live boss runs SetBossPattern and returns, so the shared movement below applies only
		// to normal monsters and to a boss after bBossDeath is set. DeathPlayer runs every frame
		// while the player is dead.
		if( BossType != BossList.Monster )
		{
			if(GameManager.Instance.bPlayerDeath) {
				DeathPlayer();
			}
			if( !bBossDeath ) {
				SetBossPattern(BossType);
				return;
			}
		}

		// Plain movement translates by the LandManager speed while the world scrolls, unless the
		// monster is airborne or was hit less than 0.4 s ago. Once x drops below -700 the object
		// is returned to the pool.
		if( GetState() != MonState.AIR && GameManager.Instance.IsScroll() && Time.time - delayMove > 0.4f )
		{
			myTransform.Translate (Vector3.right * speed * Time.deltaTime);

			if( myTransform.localPosition.x < -700 )
			{
				DeactiveMonster();
			}
		}
	}

	void LateUpdate ()
	{
	}

	//====================================================
	private void PlayAni ()
	{
		// Swaps between the two frames every aniSpeed (0.3 s). aniKey goes 0, 1, 0, and delayTime
		// counts down by frame time in between.
		if(delayTime <= 0) {
			GetComponent<Renderer>().material.mainTexture = aniTexture[aniKey++];
			if(aniKey > 1) aniKey=0;
			delayTime = aniSpeed;
		}else {
			delayTime -= Time.deltaTime;
		}
	}
	//====================================================
	public MonState GetState ()
	{
		return monState;
	}
	public void SetState (MonState state)
	{
		monState = state;
	}

	//====================================================
	//=======================================================================
	// 몬스터 피격
	//=======================================================================
	public void Hitted (int type=0, bool isBoss=false, int iOption=0)	// 4 용의류 샷
	{
		// Outside hits on a boss go to BossHitted, which calls back here with isBoss true once the
		// boss's state lets damage through.
		if( BossType != BossList.Monster && !isBoss) {
			BossHitted(type);
			return;
		}
		if(GetState() == MonState.DEAD) return;
		if(CharacterManager.Instance.GetState() == CharacterManager.CharState.DEAD) return;

		// Both values are passed on to DeathProcess. attackType starts equal to type and becomes 4
		// for hits on an airborne target, which later rules out criticals and raises the score.
		int foodType = 0, attackType = type;
		// Type 0 is a normal touch or sword hit. Movement pauses, and a normal monster is launched
		// at GetKnockbackChance odds or else nudged. Damage is a normal-attack roll minus p_def.
		// Random.Range with ints excludes its upper bound, hence the +1: attack 10–20 against
		// p_def 5 gives 5..15 before the bonus below.
		if( type == 0 )
		{
			delayMove = Time.time;
			if (GameManager.Instance.IsChance(GetKnockbackChance(),0) && BossType == BossList.Monster) {
				Knockback(0);
			} else {
				GetComponent<Rigidbody>().AddForce(Vector3.right * UnityEngine.Random.Range(5, 10));
			}

			// 박쥐 데미지만 매 번 달라 보이게..
			hitDamage = UnityEngine.Random.Range( CharacterManager.Instance.GetMinNoramlAtk(), CharacterManager.Instance.GetMaxNormalAtk()+1 ) - p_def;
			foodType = 2;

			ApplyNecklaceMana();
			GameManager.Instance.Vibrate(1, 0.5f);

		}
		else if( type == 1 )
		{
			// Skill hit: skill attack minus m_def. Against an airborne target the damage is 1.5×,
			// attackType becomes 4, and only objects narrower than 192 are relaunched. On the
			// ground, a normal monster may be launched by chance.
			hitDamage = CharacterManager.Instance.GetSkillAtk();

			hitDamage -= m_def;	//type1

			if(GetState() == MonState.AIR) {
				if(myTransform.localScale.x < 192) { // elite mon
					Knockback(1); // skillAttack 에 의한 공중부양..몬스터 짝짝짝
				}
				hitDamage = (int)(hitDamage * 1.5f);
				attackType = 4;
			}else  if(GameManager.Instance.IsChance(GetKnockbackChance(), 0) && BossType == BossList.Monster) {
				Knockback(0);
			}
			// Horned Demon takes a flat 1000 extra from skills, with 1000 as the floor. Skill 50
			// against m_def 2000 gives -1950 + 1000 = -950, which is raised to 1000.
			if( BossType == BossList.Horned_Demon ) {
				hitDamage += 1000;
				if(hitDamage <= 0) hitDamage = 1000;
			}
			ApplySpellBookDestroyer();
			foodType = 3;

		}
		else if( type == 2 )
		{
			// moster in AIR
			hitDamage = UnityEngine.Random.Range (CharacterManager.Instance.GetMinNoramlAtk(), CharacterManager.Instance.GetMaxNormalAtk()+1) - p_def;
			// Air hit, from a tap or AirAttack on an airborne monster: a third of a normal hit, so
			// 30 after p_def becomes 10. A weak relaunch, mass 2 and the combo display follow.
			hitDamage = (int)(hitDamage / 3f);
			foodType = 2;
			PlayEffectAirAttack();
			Knockback(2);
			GetComponent<Rigidbody>().mass = 2;
			GameManager.Instance.DisplayHitCombo(transform);

			ApplySpellBookRecluse();
		}

		// Troll
		else if( type == 3 )
		{
			// Fixed third of hpMax, with no critical. With the 1–5 bonus added below, three such
			// hits take a full hpMax to 0: for hpMax 100, each hit is 33 plus at least 1, so the
			// three total at least 102.
			hitDamage = hpMax /3;
		}
		// Dragon breath
		else if( type == 4 )
		{
			// Dragon breath counts as a skill (attackType 1). An airborne target takes double
			// damage and becomes attackType 4.
			attackType = 1;
			hitDamage = CharacterManager.Instance.GetSkillAtk() - m_def;
			if(GetState() == MonState.AIR) {
				Knockback(1);
				hitDamage *= 2; // counter attack
				attackType = 4;
			}else if(GameManager.Instance.IsChance(GetKnockbackChance(), 0) && BossType == BossList.Monster) {
				Knockback(0);
			}
		}
		else if(type == 5) {	// like Troll
			// A quarter of a normal hit after p_def. For a normal monster, IsChance(20, 0) decides
			// a small nudge and a movement pause instead of a launch.
			hitDamage = (UnityEngine.Random.Range ( CharacterManager.Instance.GetMinNoramlAtk(), 
													CharacterManager.Instance.GetMaxNormalAtk()+1 ) - p_def) / 4;

			if(GameManager.Instance.IsChance(20, 0) && BossType == BossList.Monster) {
				delayMove = Time.time;
				GetComponent<Rigidbody>().AddForce(Vector3.right * UnityEngine.Random.Range(10, 30));

			}
		}
		else if( type == 6 ) {
			delayMove = Time.time;
			if(GameManager.Instance.IsChance(GetKnockbackChance(), 0) && BossType == BossList.Monster)
				Knockback(0);

			// Power sword: 120% of max normal attack minus p_def, in integer math. Max 25 gives
			// 25*12/10 = 30.
			hitDamage = (CharacterManager.Instance.GetMaxNormalAtk() * 12 / 10) - p_def;
		}
		else if( type == 7 ) {
			delayMove = Time.time;
			if(GameManager.Instance.IsChance(GetKnockbackChance(), 0) && BossType == BossList.Monster)
				Knockback(0);

			// Laser: double skill attack minus m_def.
			hitDamage = (CharacterManager.Instance.GetSkillAtk() * 2) - m_def;
		}
		else if( type == 8 ) {
			delayMove = Time.time;
			// Explosion: bomb attack minus p_def, with no knockback.
			hitDamage = CharacterManager.Instance.GetBombAtk() - p_def;
		}
		else if( type == 9 ) {
			delayMove = Time.time;
			if(BossType == BossList.Monster)
				Knockback(0);
			// Bomb: 120% of bomb attack minus p_def, and a normal monster is always launched.
			hitDamage = CharacterManager.Instance.GetBombAtk() * 12 / 10 - p_def;
		}

		// hit damage가 0 아래면 dmg bubble 대신 박쥐~~~~~
		if(hitDamage < 1) {
			// Every hit deals at least 1. Damage below 1 becomes 1..5; otherwise 1..5 is added.
			hitDamage = UnityEngine.Random.Range(  1, 6 );
		}else {
			hitDamage += UnityEngine.Random.Range(  1, 6 );
		}

		bool bCriticalHit = false;
		// Criticals apply only to types 0, 1, 2, 4, 5 and 9, and not when attackType is 4. iOption
		// 2 or 3 forces one. A critical deals 1.5× and may trigger the Feather Griffon knockback.
		if( type != 3 && type != 6 && type != 7 && type != 8 && attackType != 4 )
		{
			if(iOption == 2 || iOption == 3)
			{
				bCriticalHit = true;
			}else {
				bCriticalHit = IsCritical();		// Critical 처리 Acc(명중)
			}

			if( bCriticalHit )
			{
				hitDamage = (int)(hitDamage * 1.5f);
				ApplyFeatherGriffon();
			}
		}


		// iOption decides where the damage goes. 1 and 3 send it to the character and leave hp
		// untouched. 0 and 2 pass it to PickupDamage. 4 sends half to the character and still
		// subtracts the full amount. 5 passes a quarter to PickupDamage. 6 passes 0 and deals
		// nothing.
		if(iOption == 1 || iOption == 3) {
			SoundManager.Instance.Play_Effect_Sound("sfx_se_reverse_attack",false, 2.0f);
			CharacterManager.Instance.Hitted(hitDamage, true);
			return;

		}else if(iOption == 0 || iOption == 2) {
			GameManager.Instance.PickupDamage(hitDamage, gameObject, bCriticalHit);
		}else if(iOption == 4) {
			CharacterManager.Instance.Hitted(hitDamage/2, true);
		}else if(iOption == 5) {
			GameManager.Instance.PickupDamage(hitDamage/4, gameObject, bCriticalHit);
		}else if(iOption == 6) {
			GameManager.Instance.PickupDamage(0, gameObject, false); // 몬스터 밀림 없이 섬광만 남음
			hitDamage = 0;
		}
		hp -= hitDamage;

		// hp is clamped at 0, the mini bar is shown for 3 s and refilled, and death runs only
		// while the character is alive.
		if(hp < 0) hp =0;
		objMiniHpBar.SetActive (true);
		displayTime = Time.time;
		UpdateHpBar ();

		if(hp <= 0) {
			CancelInvoke("TimeSlow");
			if(CharacterManager.Instance.GetState() != CharacterManager.CharState.DEAD) {
				DeathProcess(foodType, attackType);
			}
		}

	}

	//====================================================
	private void InitSpeed()
	{
		GetComponent<Animation>()["monster_knockback"].speed = 1.0f;
	}

	//====================================================
	void Knockback (int type=0)
	{
		// 첫 공중부양..
		if(GameManager.Instance.tutorialTipAir == 0 && GameManager.Instance.GetMonsterLevel() > 1) {
			GameManager.Instance.ActiveTutorialTipAir();
		}

		// This floor matches Update's landing heights. The monster is lifted one unit above it so
		// that Update, which lands anything at or below the floor while gravity is on, does not
		// land it before the launch force has moved it.
		int minPosY = -155;
		if(isElite) {
			minPosY = -125;
		}else if(myTransform.localScale.x == 256) {
			minPosY = -90;
		}
		temp = myTransform.localPosition;
		if(temp.y <= minPosY) {
			temp.y = minPosY + 1;
		}
		myTransform.localPosition = temp;

		// Velocity is cleared and drag set before the push, so every launch starts from rest. Type
		// 0 (chance knockback) is strongest, type 1 (skill on an airborne target) is smaller, and
		// any other type (air hits) is lighter still with lower drag.
		GetComponent<Rigidbody>().velocity = Vector3.zero;
		GetComponent<Rigidbody>().useGravity = true;
		GetComponent<Rigidbody>().drag = 3;
		if( type == 0 )
		{
			GetComponent<Rigidbody>().AddForce(30, 300, 0);
		}
		else if( type == 1 )
		{
			GetComponent<Rigidbody>().AddForce(10, 100, 0);
		}
		else
		{
			GetComponent<Rigidbody>().AddForce(5, 50, 0);
			GetComponent<Rigidbody>().drag = 1;
		}

		SetState ( MonState.AIR );

		SoundManager.Instance.Play_Effect_Sound("sfx_se_midair_effect_01",false, 0.65f);
	}

	//====================================================
	private void PlayEffectAirAttack ()
	{
		// Random.Range(1, 3) picks 1 or 2 as the sound suffix. The effect is moved to z -5, given
		// a random spin, and handed back to FxManager after 0.6 s.
		SoundManager.Instance.Play_Effect_Sound("sfx_se_midair_hit_effect_0" + UnityEngine.Random.Range(1, 3),false, 0.65f);

		GameObject fxObject = FxManager.Instance.Play_Fx("FX_Attack_Way",  transform.position);
		Vector3 temp = fxObject.transform.position;
		temp.z = -5f;
		fxObject.transform.position = temp;

		fxObject.transform.eulerAngles = new Vector3(0, 0, UnityEngine.Random.Range(0f,360f));
		FxManager.Instance.StartCoroutine(FxManager.Instance.PushGO("FX_Attack_Way", fxObject, 0.6f));

	}
	//====================================================
	private bool IsCritical()
	{
		// Random.Range(1, 101) rolls 1..100, and the hit is critical when the roll exceeds 100
		// minus the rate. A rate of 20 succeeds on 81..100, exactly 20%.
		if ( UnityEngine.Random.Range(1, 101) > (100 - CharacterManager.Instance.GetRateCritical()) )
			return true;

		return false;
	}
		
	//====================================================
	private void OnTriggerEnter (Collider collider)
	{
		if(CharacterManager.Instance.GetState() == CharacterManager.CharState.DEAD) return;

		// Body contact hurts the character for 90–110% of atk: atk 100 gives Random.Range(90,
		// 110), so 90..109. A Skeleton Warrior in DEF passes 1 as the last argument instead of 0.
		// While objRunEffect is active, the contact also counts as a type 0 hit on the monster.
		if( collider.CompareTag("Character") )
		{
			if(BossType == BossList.Skeleton_Warrior && bossState == BossState.DEF)
			{
				CharacterManager.Instance.Hitted(UnityEngine.Random.Range((int)(atk * 0.9f), (int)(atk * 1.1f)),false,1);
			} else {
				CharacterManager.Instance.Hitted(UnityEngine.Random.Range((int)(atk * 0.9f), (int)(atk * 1.1f)),false,0);
			}
			if(CharacterManager.Instance.objRunEffect.activeSelf)
			{
				Hitted();

				// 일반공격 시에만 효과 발생
				SoundManager.Instance.Play_Effect_Sound("sfx_se_normal_hit_0" + UnityEngine.Random.Range(1, 4),false, 0.65f);

				GameObject fxObject = FxManager.Instance.Play_Fx("FX_Attack",  transform.position);
				Vector3 temp = fxObject.transform.localPosition;
				temp.z = -5f;
				fxObject.transform.localPosition = temp;

				FxManager.Instance.StartCoroutine(FxManager.Instance.PushGO("FX_Attack", fxObject, 0.6f));
			}
		}
		else if( collider.CompareTag("power_sword") || collider.CompareTag("sword") )
		{
			// A power sword hits only while its own x is under 700, whereas a plain sword always
			// hits. The sound, effect and vibration also require x under 700.
			if( collider.CompareTag("power_sword") ) {
				if(collider.gameObject.transform.localPosition.x < 700)
					Hitted(6);
			}else if( collider.CompareTag("sword") ) {
				Hitted();
			}

			if(collider.gameObject.transform.localPosition.x < 700)
			{
				SoundManager.Instance.Play_Effect_Sound("sfx_se_normal_hit_0" + UnityEngine.Random.Range(1, 4),false, 0.65f);

				GameObject fxObject = FxManager.Instance.Play_Fx("FX_Attack",  transform.position);
				Vector3 temp = fxObject.transform.localPosition;
				temp.z = -5f;
				fxObject.transform.localPosition = temp;

				FxManager.Instance.StartCoroutine(FxManager.Instance.PushGO("FX_Attack", fxObject, 0.61f));
				GameManager.Instance.Vibrate(0.5f, 0.1f);
			}
		}
		else if(collider.CompareTag("laser"))
		{
			// Lasers likewise hit only while their x is under 700.
			if(collider.gameObject.transform.localPosition.x < 700)
			{
				Hitted(7);
				SoundManager.Instance.Play_Effect_Sound("sfx_se_normal_hit_0" + UnityEngine.Random.Range(1, 4),false, 0.65f);

				GameObject fxObject = FxManager.Instance.Play_Fx("FX_Attack",  transform.position);
				Vector3 temp = fxObject.transform.localPosition;
				temp.z = -5f;
				fxObject.transform.localPosition = temp;

				FxManager.Instance.StartCoroutine(FxManager.Instance.PushGO("FX_Attack", fxObject, 0.6f));
				GameManager.Instance.Vibrate(0.5f, 0.1f);
			}
		}
		else if(collider.CompareTag("explosion"))
		{
			// Explosions and bombs hit regardless of their position.
			Hitted(8);
		}
		else if(collider.CompareTag("bomb"))
		{
			Hitted(9);
		}
	}

	//====================================================
	public void CheckBoss(MonsterProperty data)
	{
		// Boss identity comes only from an exact name match. Any other name leaves BossType at
		// Monster, as SetData reset it, and GameManager.iBossType receives its int value either
		// way.
		if (data.name == "Skeleton Warrior")
		{
			BossType = BossList.Skeleton_Warrior;
		}
		else if (data.name == "Cycops")
		{
			BossType = BossList.Cycops;
		}
		else if (data.name == "Death")
		{
			BossType = BossList.Death;
		}
		else if (data.name == "Troll")
		{
			BossType = BossList.Troll;
		}
		else if (data.name == "Mud Golem")
		{
			BossType = BossList.Mud_Golem;
		}
		else if (data.name == "Troll Captain")
		{
			BossType = BossList.Troll_Captain;
		}
		else if (data.name == "Ettin")
		{
			BossType = BossList.Ettin;
		}
		else if (data.name == "Horned Demon")
		{
			BossType = BossList.Horned_Demon;
		}
		else if (data.name == "Gold Dragon")
		{
			BossType = BossList.Gold_Dragon;
		}
		else if (data.name == "Green Dragon")
		{
			BossType = BossList.Green_Dragon;
		}
		else if (data.name == "Purple Dragon")
		{
			BossType = BossList.Purple_Dragon;
		}
		else if (data.name == "Red Dragon")
		{
			BossType = BossList.Red_Dragon;
		}
		GameManager.Instance.iBossType = (int)BossType;
		
	}

	//====================================================
	public void SetData(MonsterProperty data, int type=0)
	{
		lv = data.level;
		// A pooled object may have been a boss before; only CheckBoss below makes it one again.
		BossType = BossList.Monster;
		bBossDeath = false;

		mon_name = data.name;
		// Normal and Boss entries copy the stats as given; Elite entries get triple hp and double
		// money. tempHpMax starts at hpMax for the Cycops thresholds. Any other type value leaves
		// the previous occupant's stats in place.
		if (type == (int)E_MonsterState.Normal || type == (int)E_MonsterState.Boss)
		{
			isElite = false;
			atk = data.atk;
			p_def = data.p_def;
			m_def = data.m_def;
			hp = data.hp;
			hpMax = hp;
			tempHpMax = hpMax;
			drop_money = data.drop_money;
			if (type == (int)E_MonsterState.Boss)
			{
				SetBossEffect();
				CheckBoss(data);
				patternCounter = 0;
				GameManager.Instance.isBossMode = true;
			}
		}
		else if (type == (int)E_MonsterState.Elite)
		{
			isElite = true;
			atk = data.atk;
			p_def = data.p_def;
			m_def = data.m_def;
			hp = data.hp * 3;
			hpMax = hp;
			tempHpMax = hpMax;
			drop_money = data.drop_money * 2;
		}

		aniTexture[0] = data.texture1;
		aniTexture[1] = data.texture2;
		GetComponent<Renderer>().material.mainTexture = aniTexture[0];

		// The bar's x scale is negative and grows with level in endless mode, or with hp
		// otherwise. Endless level 20 gives the base times (2 + 1) × 0.3 = 0.9; hp 10000 in other
		// modes gives the base times (1 + 1) × 0.6 = 1.2.
		Vector3 barScale = objMiniHpBar.transform.localScale;
		if(GameManager.Instance.isEndlessMode) {
			barScale.x = -0.007813125f * (lv / 10f+ 1 ) * 0.3f;
		}else {
			barScale.x = -0.007813125f * (hp / 10000f + 1 ) * 0.6f;
		}
		objMiniHpBar.transform.localScale = barScale;
	}

	//====================================================
	public IEnumerator MonsterPushGO(ObjectPool<GameObject> pool, GameObject obj, float waitSecond)
	{
		// Even with waitSecond 0, the yield defers the rest to a later frame, so DeactiveMonster
		// returns before the object is hidden. The state goes back to READY so that a reused
		// object does not start out DEAD.
		yield return new WaitForSeconds(waitSecond);
		SetState(MonState.READY);
		obj.SetActive(false);
		pool.push(obj);
	}

	//====================================================
	// foodType 1 = counter attack, 2 = 일반 공격, 3 = skill attack 
	// 몬스터 죽는 효과 -----------------------------------------------------
	private void DeathProcess(int foodType, int attackType)
	{
		// A max-level kill ends the game further below. objMark is on only while TakeSnapshot is
		// started, and StartCoroutine runs the coroutine up to its first yield.
		if(lv == GameManager.Instance.MonsterMaxLevel)
		{
			GameManager.Instance.objMark.SetActive(true);
			StartCoroutine(GameManager.Instance.TakeSnapshot ()); // 보스 킬 사진.. 2016
			GameManager.Instance.objMark.SetActive(false);
		}

		//---------
		SetState ( MonState.DEAD );
		
		//---------
		PlayEffectDeath ();

		//---------
		if( attackType == 0 )
		{
			// The lamp explosion roll happens only for kills by a type 0 hit or through BossMove's
			// dead check, the paths where attackType is 0.
			ApplyLampMagic();
		}

		//---------
		if(lv > 50) {
			// Above level 50, money scales with level in integer math, multiplying first. Drop 40
			// at level 100 gives 40*100/50 = 80.
			GameManager.Instance.DropCoin(drop_money * lv/50, myTransform.localPosition);
		}else {
			GameManager.Instance.DropCoin(drop_money, myTransform.localPosition);
		}
		

		//---------
		DropGem();
		DropKey();
		DropPotion();
		DropManaPotion();
		GameManager.Instance.DropSpecialItem(10, myTransform.localPosition);	// 좌우로 떨어지는 별 조각...

		// The score and combo depend on attackType: 2 for air hits, 4 for air counters.
		DisplayKillCombo( attackType );
		GameManager.Instance.AddKillMonster();

		// pharaoh  = technic artifact
		if(mon_name == "Pharaoh") {
			// Pharaoh grants the technic artifact only when it is killed by an air hit (attackType
			// 2) and the artifact is not yet owned.
			if(!GameManager.Instance.HaveTechnicArtifact ()) {
				if(attackType == 2) {
					GameManager.Instance.SetTechicArtifact	();
				}
			}
		}

		//---------
		if(BossType != BossList.Monster) {

			// Boss cleanup hides the effects, moves the pattern out of range and ends
			// GameManager's boss mode. BossType itself stays set until the next SetData.
			if(mon_name.Contains("Dragon")) {
				AchievementsManager.Instance.AddKillDragon();
			}
			bBossDeath = true;
			patternCounter = 99;
			DisableAllEffect();

			GameManager.Instance.isBossMode = false;
			GameManager.Instance.iBossType = (int)BossList.Monster;
		}

		//---------
		if(lv == GameManager.Instance.MonsterMaxLevel) {
			GameManager.Instance.Vibrate(1,1);

			// stop scroll
			CharacterManager.Instance.Stop();
			// End game
			GameManager.Instance.StartCoroutine(GameManager.Instance.EndGame(2f));
		}


		ApplyJewelProtectection();
		ApplyRingHealth();
		// achievments event---------
		if(attackType == 1 || attackType == 4) {
			AchievementsManager.Instance.AddDeathBySkill();
		}

		//---------
		DeactiveMonster();
	}

	void EndDrop()
	{
	}

	//====================================================
	private void PlayEffectDeath ()
	{
		GameObject fxObject=null;
		// A max-level kill gets the boss death effect and sound. The same test picks the matching
		// FxManager key, so the effect is pushed back under its own name after 1.1 s.
		if(lv == GameManager.Instance.MonsterMaxLevel) {
			fxObject = FxManager.Instance.Play_Fx("FX_BossDeath",transform.position);
			SoundManager.Instance.Play_Effect_Sound("sfx_se_boss_dead_effect_01",false, 0.65f);
		}else {
			fxObject = FxManager.Instance.Play_Fx("FX_Ghost",transform.position);
			SoundManager.Instance.Play_Effect_Sound("sfx_se_monster_dead_effect_01",false, 0.65f);
		}
		Vector3 temp = fxObject.transform.position;
		temp.z = -5f;
		fxObject.transform.position = temp;
		FxManager.Instance.StartCoroutine(FxManager.Instance.PushGO(lv == GameManager.Instance.MonsterMaxLevel ? "FX_BossDeath" : "FX_Ghost", fxObject, 1.1f));
	}

	// 2016.06 ---------
	private void DropGem()
	{
		// The chance is 5 plus the artifact bonus, and the gem count scales with level. Level 45
		// gives 45/15 = 3 gems; level 15 or below gives 1.
		int percent = 5 + GameManager.Instance.artifactAbility.chanceDropGem;
		int gemCount = 1;
		if(lv > 15) {
			gemCount = lv/15;
		}
		if(GameManager.Instance.IsChance(percent,0))
			GameManager.Instance.DropGem(gemCount, myTransform.localPosition);
	}
	private void DropPotion()
	{
		// Rolls 1..100 and succeeds on 96..100, a 5% chance. DropManaPotion and DropKey use the
		// same roll independently.
		if(UnityEngine.Random.Range(1,101) > 95)
			GameManager.Instance.PickupPotion(myTransform.localPosition);
	}
	private void DropManaPotion()
	{
		if(UnityEngine.Random.Range(1,101) > 95)
			GameManager.Instance.PickupManaPotion(myTransform.localPosition);
	}
	private void DropKey()
	{
		if(UnityEngine.Random.Range(1,101) > 95)
			GameManager.Instance.PickupKey(myTransform.localPosition);
	}

	//====================================================
	// 몬스터 제거 ---------
	public void DeactiveMonster ()
	{
		// Returns the object to GameManager.monsterPool through MonsterPushGO with no delay.
		StartCoroutine(MonsterPushGO(GameManager.Instance.monsterPool, gameObject, 0));
	}

	//====================================================
	public void UpdateSpeed ()
	{
		// Looks up LandManager by object name on each call.
		speed = GameObject.Find("LandManager").GetComponent<LandManager>().GetSpeed();
	}

	//====================================================
	private void DisplayKillCombo( int type )
	{
		sb.Length = 0;
		int KillCount = GameManager.Instance.GetMonsterKillCount();

		// From two kills on, the label shows text such as 3KILL. If the label is already visible,
		// it is hidden and its pending hide is cancelled, then it is shown again with a fresh 1 s
		// hide, which restarts the timer. A combo of ten or more grants the death artifact once.
		if(KillCount > 1)
		{
			sb.AppendFormat("{0}KILL",KillCount.ToString());
			GameManager.Instance.killLabel.text = sb.ToString();
			if(GameManager.Instance.killLabel.gameObject.activeSelf)
			{
				DisappearKillCount();
				CancelInvoke("DisappearKillCount");
			}

			GameManager.Instance.killLabel.gameObject.SetActive(true);
			Invoke("DisappearKillCount",1.0f);
			GameManager.Instance.PickupFood (myTransform.localPosition, 4, KillCount);	// kiss

			if(!GameManager.Instance.HaveDeathArtifact() && KillCount >= 10) {
				GameManager.Instance.SetDeathArtifact ();
			}
		}

		// Score is 500 per combo kill, ×10 for air counters, ×5 for air hits, ×10 more for elites,
		// and ×20 on levels divisible by 10. A combo of 3 from an air hit gives 7500; on an elite
		// at level 20 it becomes 7500×10×20 = 1,500,000.
		int score = 500 * KillCount;
		if(type == 4) {
			score *= 10;
		}else if(type == 2) {
			score *= 5;
		}

		if(isElite)	score *= 10;
		if(lv % 10 == 0)	score *= 20;
		GameManager.Instance.AddScore(score, myTransform.localPosition);	// display Score lable.
		if(KillCount > GameManager.Instance.GetMaxKill()) {
			GameManager.Instance.SetMaxKill(KillCount);
		}
	}
	//====================================================
	private void DisappearKillCount()
	{
		GameManager.Instance.killLabel.gameObject.SetActive(false);
	}

	//====================================================
	private void OnPress (bool isDown)
	{
		// Ignored while time is frozen. Pressing an airborne monster is an air hit and clears the
		// character's pacifist flag; pressing a grounded one only reveals the HP bar for 3 s.
		if(Time.timeScale == 0)	return;

		if( isDown )
		{
			if( GetState() == MonState.AIR )
			{
				Hitted (2);
				CharacterManager.Instance.bPacifist = false;
			}
			else
			{
				objMiniHpBar.SetActive (true);
				displayTime = Time.time;
			}
		}
	}
	//====================================================
	public void AirAttack()
	{
		// The same air hit as pressing an airborne monster, but it does not check that the monster
		// is airborne.
		if(Time.timeScale == 0)	return;

		Hitted (2);
		CharacterManager.Instance.bPacifist = false;
	}

	//====================================================
	public void UpdateHpBar	()
	{
		// The fill is hp over hpMax: 250 of 1000 fills 0.25.
		miniHpBar.fillAmount = hp * (1f/hpMax);
	}

	public void DisableHpBar ()
	{
		objMiniHpBar.SetActive(false);
	}
	// option 2016.06.------------------------
	//----
	private	int	 GetKnockbackChance()
	{
		// Base 10 plus the weapon and artifact bonuses, plus gloves in elite mode or pants
		// otherwise: 10 + 5 + 3 + 2 = 20.
		int percent = 10 + CharacterManager.Instance.weaponOption1 + GameManager.Instance.artifactAbility.kockbackRate;
		if(GameManager.Instance.isEliteMode) {
			percent += CharacterManager.Instance.glovesOption1;
		}else {
			percent += CharacterManager.Instance.pantsOption1;
		}
		return percent;
	}
	//----
	private void DropArtifact()
	{
		if(UnityEngine.Random.Range(1,301) == 1) {
			if(!GameManager.Instance.IsAllArifactMaxLevel( )) {
				GameManager.Instance.GetArtifactForEndless ( 0 );
			}
		}
	}
	//---
	private void ApplyNecklaceMana()
	{
		if(GameManager.Instance.IsChance(GameManager.Instance.artifactAbility.chanceManaRecover, 0)) {
			GameManager.Instance.PlayEffectUseArtifact(11);
			CharacterManager.Instance.HealMana(GameManager.Instance.artifactAbility.rateManaRecover,true);
		}
	}
	//---
	private void ApplySpellBookRecluse()
	{
		if(GameManager.Instance.IsChance(GameManager.Instance.artifactAbility.chanceAirSkill, 0)) {
			GameManager.Instance.PlayEffectUseArtifact(14);
			CharacterManager.Instance.SkillAttack (1);
		}
	}
	//---
	private void ApplySpellBookDestroyer()
	{
		if(GameManager.Instance.IsChance(GameManager.Instance.artifactAbility.chanceAddSkill, 0)) {
			GameManager.Instance.PlayEffectUseArtifact(15);
			int cnt = GameManager.Instance.artifactAbility.numAddSkill;
			// Extra skill casts are queued through Invoke on SkillAttack at 0.1 s, 1.1 s, 2.1 s
			// and so on. A CancelInvoke on this object would drop the ones still pending.
			for(int i=0; i<cnt; ++i) {
				Invoke("SkillAttack", i + 0.1f);
			}
		}
	}
	void SkillAttack()
	{
		CharacterManager.Instance.SkillAttack (1);
	}
	//---
	private void ApplyJewelProtectection()
	{
		// No protection roll happens while objRunEffect is active.
		if( CharacterManager.Instance.objRunEffect.activeSelf )	return;

		if(GameManager.Instance.IsChance(GameManager.Instance.artifactAbility.chanceProtect, 0)) {
			GameManager.Instance.PlayEffectUseArtifact(13);
			CharacterManager.Instance.ActiveProtect();
		}
	}
	//---
	private void ApplyRingHealth()
	{
		if(GameManager.Instance.IsChance(GameManager.Instance.artifactAbility.chanceHPRecover, 1)) {
			GameManager.Instance.PlayEffectUseArtifact(16);
			CharacterManager.Instance.HealHP(GameManager.Instance.artifactAbility.rateHPRecover,true);
		}
	}
	//---
	private void ApplyFeatherGriffon()		// critical knockback
	{
		if(GameManager.Instance.IsChance(GameManager.Instance.artifactAbility.chanceCriticalKnockback,0)) {
			// The critical knockback launches only grounded normal monsters.
			if(BossType == BossList.Monster && GetState() != MonState.AIR) {
				GameManager.Instance.PlayEffectUseArtifact(18);
				Knockback(0);
			}
		}
	}
	//---
	private bool ApplyLampMagic()	// explosion -->  Body hit , lose hp ** Lamp article
	{
		// Returns whether the explosion fired; DeathProcess ignores the result.
		if(GameManager.Instance.IsChance(GameManager.Instance.artifactAbility.chanceExplosion,0)) {
			GameManager.Instance.PlayEffectUseArtifact(20);
			Explosion();
			return true;
		}
		return false;
	}
	//----
	private void Explosion()
	{
		CharacterManager.Instance.ExplosionAttack (gameObject);
		PlayEffectExplosion();
	}
	//----
	private void PlayEffectExplosion()
	{
		GameManager.Instance.Shake(0.3f, 0.02f);
		GameManager.Instance.Vibrate(1,0.1f);
		SoundManager.Instance.Play_Effect_Sound("sfx_se_explosion_01",false, 0.65f);
		GameObject fxObject = FxManager.Instance.Play_Fx("FX_Explosion", myTransform.position);
		Vector3 temp = fxObject.transform.position;
		temp.z = -5f;
		fxObject.transform.position = temp;
		FxManager.Instance.StartCoroutine(FxManager.Instance.PushGO("FX_Explosion", fxObject, 0.6f));
	}
	//===========================2016 ============================================
	// 보스 패턴 표
	public void BossMove(BossList BossType)
	{
		// Movement half of the boss pattern, called first by SetBossPattern each frame. An
		// airborne boss does not move, and a DEAD boss runs DeathProcess here. Every moving step
		// waits for scrolling and for 0.4 s after the last hit.
		if(GetState() == MonState.AIR) return;
		if(GetState() == MonState.DEAD) {
			DeathProcess(0, 0);
			return;
		}

		if(BossType == BossList.Skeleton_Warrior)
		{
			if( patternCounter == 0 )
			{
				if( GetState() != MonState.AIR && GameManager.Instance.IsScroll() ) {
					if( Time.time - delayMove > 0.4f ) myTransform.Translate (Vector3.right * speed * Time.deltaTime);
				}

			}
			else if( patternCounter == 1 )
			{
				if( GetState() != MonState.AIR && GameManager.Instance.IsScroll() ) {	// 뒤로가기...
					if( Time.time - delayMove > 0.4f ) {
						// Skeleton Warrior's attack step backs off at half speed in the opposite
						// direction, but only while x is under 400.
						if(myTransform.localPosition.x < 400)
							myTransform.Translate (Vector3.left * (speed/2) * Time.deltaTime);
					}
				}
			}
			else if( patternCounter == 2 )
			{
			}
		}
		else if (BossType == BossList.Cycops)
		{
			if( patternCounter == 0 )
			{
				if( GameManager.Instance.IsScroll() ) {
					if( Time.time - delayMove > 0.4f )
						myTransform.Translate (Vector3.right * speed * Time.deltaTime);
				}
			}
			else if( patternCounter == 1 )
			{
			}
		}
		else if(BossType == BossList.Death)
		{
			if( patternCounter == 0 )
			{
				if( GameManager.Instance.IsScroll() ) {
					if( Time.time - delayMove > 0.4f )
						myTransform.Translate (Vector3.right * speed * Time.deltaTime);
				}
			}
			else if( patternCounter == 1 )
			{
				if( GameManager.Instance.IsScroll() ) {
					// Death's attack step moves at four times the normal speed.
					if( Time.time - delayMove > 0.4f )
						myTransform.Translate (Vector3.right * speed * Time.deltaTime * 4);
				}
			}
			else if(patternCounter == 2)
			{
			}
		}
		else if(BossType == BossList.Troll)
		{
			if( patternCounter == 0 )
			{
				if( GetState() != MonState.AIR && GameManager.Instance.IsScroll() ) {
					if( Time.time - delayMove > 0.4f )
						myTransform.Translate (Vector3.right * speed * Time.deltaTime);
				}
			}
			else if(patternCounter == 1)
			{
				if( GetState() != MonState.AIR && GameManager.Instance.IsScroll() ) {
					if( Time.time - delayMove > 0.4f )
						myTransform.Translate (Vector3.right * speed * Time.deltaTime);
				}
			}
		}
		else if(BossType == BossList.Mud_Golem)
		{
			if( patternCounter == 0 )
			{
				if( GetState() != MonState.AIR && GameManager.Instance.IsScroll() ) {
					// Mud Golem's shield step moves at fBossSpeed times speed, and fBossSpeed
					// rises by 0.5 on each attack step.
					if( Time.time - delayMove > 0.4f )
						myTransform.Translate (Vector3.right * speed * fBossSpeed * Time.deltaTime);
				}
			}
			else if(patternCounter == 1)
			{
				if( GetState() != MonState.AIR && GameManager.Instance.IsScroll() ) {
					if( Time.time - delayMove > 0.4f ) {
						// Mud Golem retreats until x reaches 400, then advances to step 2, whose 3
						// s timer restarts the pattern.
						if(myTransform.localPosition.x < 400)
							myTransform.Translate (Vector3.left * speed * Time.deltaTime);
						else {
							BossNextStep();
						}
					}
				}
			}
			else if(patternCounter == 2)
			{
			}
		}
		else if(BossType == BossList.Troll_Captain)
		{
			if( patternCounter == 0 )
			{
				if( GetState() != MonState.AIR && GameManager.Instance.IsScroll() ) {
					if( Time.time - delayMove > 0.4f ) myTransform.Translate (Vector3.right * speed * Time.deltaTime);
				}

			}
			else if(patternCounter == 1)
			{
				if( GetState() != MonState.AIR && GameManager.Instance.IsScroll() ) {
					// Troll Captain's DEF step moves 25% faster.
					if( Time.time - delayMove > 0.4f ) myTransform.Translate (Vector3.right * speed * 1.25f * Time.deltaTime);
				}

			}
			else if(patternCounter == 2)
			{
				if( GetState() != MonState.AIR && GameManager.Instance.IsScroll() ) {
					if( Time.time - delayMove > 0.4f )
						myTransform.Translate (Vector3.right * speed * Time.deltaTime);
				}
			}
		}
		else if(BossType == BossList.Ettin)
		{
			if( GetState() != MonState.AIR )
			{
				if( patternCounter == 0 )
				{
					if( GameManager.Instance.IsScroll() ) {
						if( Time.time - delayMove > 0.4f )
							myTransform.Translate (Vector3.right * speed * Time.deltaTime);
					}
				}
			}
		}
		else if(BossType == BossList.Horned_Demon)
		{
			if( GetState() != MonState.AIR )
			{
				if( GameManager.Instance.IsScroll() ) {
					if( Time.time - delayMove > 0.4f )
					{
						// Horned Demon advances only while x is over 400.
						if(myTransform.localPosition.x> 400)
							myTransform.Translate (Vector3.right * speed * Time.deltaTime);
					}
				}
			}
		}
		else if(BossType == BossList.Gold_Dragon)
		{
			if( patternCounter == 0 )
			{
				if( GetState() != MonState.AIR && GameManager.Instance.IsScroll() ) {
					if( Time.time - delayMove > 0.4f )
						myTransform.Translate (Vector3.right * speed * Time.deltaTime);
				}
			}
			else if(patternCounter == 1 || patternCounter == 2 || patternCounter == 3)
			{
			}
		}
		else if(BossType == BossList.Green_Dragon)
		{
			if( patternCounter == 0)
			{
				if( GetState() != MonState.AIR && GameManager.Instance.IsScroll() ) {
					if( Time.time - delayMove > 0.4f )
						myTransform.Translate (Vector3.right * speed * Time.deltaTime);
				}
			}
			else if( patternCounter == 1)
			{
				if( GameManager.Instance.IsScroll() ) {
					if( Time.time - delayMove > 0.4f )
					{
						// Retreat steps move opposite to the normal advance while x is under 400
						// and stand still beyond that.
						if(myTransform.localPosition.x < 400)
							myTransform.Translate (Vector3.left * speed * Time.deltaTime);
					}
				}
			}
			else if( patternCounter == 2)
			{
				if( GameManager.Instance.IsScroll() ) {
					if( Time.time - delayMove > 0.4f )
					{
						if(myTransform.localPosition.x < 400)
							myTransform.Translate (Vector3.left * speed * Time.deltaTime);
					}
				}
			}
		}
		else if(BossType == BossList.Purple_Dragon)
		{
			if( patternCounter == 1 )
			{
				if( GameManager.Instance.IsScroll() ) {
					if( Time.time - delayMove > 0.4f ) {
						if(myTransform.localPosition.x < 400)
							myTransform.Translate (Vector3.left * speed * Time.deltaTime);
					}
				}
			}
			else if( patternCounter == 0 )
			{
				if( GameManager.Instance.IsScroll() ) {
					if( Time.time - delayMove > 0.4f ) myTransform.Translate (Vector3.right * speed * Time.deltaTime);
				}
			}
		}
		else if(BossType == BossList.Red_Dragon)
		{
			if( patternCounter == 0 )
			{
				if( GameManager.Instance.IsScroll() ) {
					if( Time.time - delayMove > 0.4f ) myTransform.Translate (Vector3.right * speed * Time.deltaTime);
				}
			}
			else if( patternCounter == 1 )
			{
				if( GameManager.Instance.IsScroll() ) {
					if( Time.time - delayMove > 0.4f ) {
						if(myTransform.localPosition.x < 400)
							myTransform.Translate (Vector3.left * speed * Time.deltaTime);
					}
				}
			}
			else if( patternCounter == 2 )
			{
				if( GameManager.Instance.IsScroll() ) {
					if( Time.time - delayMove > 0.4f )
						myTransform.Translate (Vector3.right * speed * Time.deltaTime);
				}
			}
			else if( patternCounter == 3 || patternCounter == 4 )
			{
			}
			else if( patternCounter == 5 )
			{
				if( GameManager.Instance.IsScroll() ) {
					if( Time.time - delayMove > 0.4f )
						myTransform.Translate (Vector3.right * speed * Time.deltaTime);
				}
			}
		}
	}
	//
	public void BossHitted(int type)
	{
		// Per-boss gate for outside hits. Depending on bossState, a hit is ignored, passed to
		// Hitted with isBoss true and a reflect or critical option, or used only to advance the
		// pattern.
		if( BossType == BossList.Skeleton_Warrior  )
		{
			if(bossState == BossState.DEF)
			{
				Hitted (type, true, 6);
			}
			else if(bossState == BossState.ATK)
			{
				// A hit during the Skeleton Warrior's 1 s attack step deals no damage. It moves
				// the boss to STUN and cancels the pending return to DEF, and bHittLock stops
				// further hits from stepping past STUN.
				if(bHittLock==false)
				{
					BossNextStep();
					CancelInvoke("BossPreviousStep");
					bHittLock = true;
				}
			}
			else if( bossState == BossState.STUN)
			{
				Hitted (type,true, 2);
			}
		}
		else if( BossType == BossList.Cycops)
		{
			if( bossState == BossState.NORMAL)
			{
				// Each hit is checked against the threshold before its own damage is applied. With
				// hpMax 10000 the first threshold is 10000 - 1000 = 9000; once hp is below it, the
				// boss stuns and the next threshold becomes 8000.
				int recoverHp = (int)(hpMax * 0.1f);
				int tempHp = tempHpMax - recoverHp;

				if(hp < tempHp) {
					BossNextStep();
					tempHpMax = tempHpMax - recoverHp;
				}
				Hitted (type,true);
			}

			if( bossState == BossState.STUN)
			{
				// A stunned Cycops takes skill hits as criticals.
				if(type== 1) {
					Hitted (type,true, 2);
				}else {
					Hitted (type,true);
				}
			}
		}

		else if( BossType == BossList.Death)
		{
			if( bossState == BossState.W_SHILD)
			{
				// Death's shield takes no damage and breaks only to a power sword (6) or laser
				// (7).
				if(type == 6 || type == 7) {
					objWShild.SetActive(false);
					BossNextStep();
				}
			}
			if( bossState == BossState.ATK)
			{
				Hitted (type, true); // 독 디버프
			}
		}
		else if(BossType == BossList.Troll)
		{
			if( bossState == BossState.DEF)
			{
				Debug.Log("blockCount =" + blockCount);
				// Skill hits count toward breaking DEF, and the fifth one switches to NORMAL. Hits
				// during DEF still deal damage.
				if(type == 1) {
					if(blockCount >= 4) {
						bossState = BossState.NORMAL;
						BossNextStep();
						blockCount = 0;
					}else {
						blockCount++;
					}
				}
				Hitted (type, true);
			}
			else if(bossState == BossState.NORMAL)
			{
				Hitted (type, true);
			}
		}
		else if(BossType == BossList.Mud_Golem)
		{
			if( bossState == BossState.W_SHILD)
			{
				// Power sword or laser hits while shielded count toward five, and every hit still
				// passes through with option 5.
				if(type == 6 || type == 7) {
					blockCount++;
					Debug.Log("block Count 2 =" + blockCount);
					if(blockCount >= 5) {
						BossNextStep();
						blockCount =0;
					}
				}
				Hitted (type, true, 5);
			}

			if( bossState == BossState.ATK)
			{
				Hitted (type, true);
			}
		}

		else if(BossType == BossList.Troll_Captain)
		{
			// Troll Captain's shield blocks all damage. A power sword or laser hit moves it to
			// DEF, where five skill hits reach NORMAL as they do for Troll.
			if(bossState == BossState.W_SHILD)
			{
				if(type == 6 || type == 7) {
					BossNextStep();
				}
			}
			else if( bossState == BossState.DEF)
			{
				if(type == 1) {
					if(blockCount >= 4) {
						bossState = BossState.NORMAL;
						BossNextStep();
						blockCount = 0;
					}else {
						blockCount++;
					}
				}
				Hitted (type, true);
			}
			else if(bossState == BossState.NORMAL)
			{
				Hitted (type, true);
			}
		}
		else if(BossType == BossList.Ettin)
		{
			if(bossState == BossState.R_SHILD)
			{
				// Under objRShild, normal hits land while skill hits are reflected onto the
				// character as criticals; under objBShild it is the reverse. Other types are
				// ignored.
				if(type == 0 || type == 5)
				{
					Hitted (type, true);
				}else if(type == 1){  //skill
					Hitted (type, true, 3);
				}

			}
			else if(bossState == BossState.B_SHILD)
			{
				if(type == 1)  //skill
				{
					Hitted (type, true);
				}else if(type == 0 || type == 5){	//normal
					Hitted (type, true, 3);
				}
			}
		}
		else if(BossType == BossList.Horned_Demon)
		{
			if( bossState == BossState.ATK)
			{
				// Only an explosion (type 8) during the attack step stuns the Horned Demon, and
				// only once per attack step. Otherwise it takes no damage, except for stunned
				// skill hits, which are critical.
				if(type == 8 && bHittLock == false) {
					BossNextStep();
					bHittLock=true;
				}
			}

			if(bossState == BossState.STUN)	// 상대방이 스턴
			{
				if(type == 1)
					Hitted(type,true, 2);
			}
		}
		else if( BossType == BossList.Gold_Dragon)
		{
			if( bossState == BossState.ATK)
			{	// 현재 브레스 쏘는 중
				Hitted (type,true);
			}
			else if( bossState == BossState.CHARGE)
			{
				// A power sword or laser hit during charge or breath interrupts it: the pending
				// step timer is cancelled, the pattern restarts at step 0, and the hit passes
				// through with option 5.
				if(type == 6 || type ==7) {
					CancelInvoke("BossNextStep");
					setBossStep(0);
					Hitted (type, true, 5);
				}
				else {
					Hitted (type,true);
				}
			}
			else if( bossState == BossState.BREATH)
			{
				if(type == 6 || type ==7) {
					CancelInvoke("BossFirstStep");
					setBossStep(0);
					Hitted (type, true, 5);
				}
				else {
					Hitted (type,true);
				}
			}
			else if( bossState == BossState.STUN)
			{

				Hitted (type, true);
			}
		}
		else if(BossType == BossList.Green_Dragon)
		{
			if( bossState == BossState.ATK)
			{
				Hitted (type,true);
			}
			else if( bossState == BossState.DEF)
			{
				// A skill hit in DEF moves on to NORMAL and spawns one fire; each skill hit in
				// NORMAL also spawns one fire.
				if(type == 1)
				{
					BossNextStep();
					StartCoroutine(BossFireSpawn());	// type = skill
				}
				Hitted (type, true);
			}
			else if( bossState == BossState.NORMAL)
			{
				if(type == 1)
				{
					StartCoroutine(BossFireSpawn());
				}
				Hitted (type, true);
			}
		}
		else if(BossType == BossList.Purple_Dragon)
		{
			if( bossState == BossState.ATK)
			{
				// During the attack step, only skill hits deal damage.
				if(type == 1) {  // skill
					Hitted (type,true);
				}
			}
			else if( bossState == BossState.P_SHILD)
			{
				// Each hit runs Hitted twice with separate rolls: first with option 4, which also
				// sends half to the character, then with option 0.
				Hitted (type,true, 4);
				Hitted (type,true);
			}
		}
		else if(BossType == BossList.Red_Dragon)
		{
			if( bossState == BossState.M_SHILD)
			{
				// This shield takes no damage; the third power sword or laser hit jumps to step 5,
				// which is NORMAL.
				if(type == 6 || type == 7) {
					blockCount++;
					Debug.Log("block Count =" + blockCount);
					if(blockCount >= 3) {
						setBossStep(5);
						blockCount=0;
						objWShild.SetActive(false);
					}

				}
			}
			else if( bossState == BossState.NORMAL)
			{
				Hitted (type,true);
			}
			else if( bossState == BossState.ATK)
			{
				Hitted (type,true);
			}
			else if( bossState == BossState.R_SHILD)
			{
				if(type == 0 || type == 5)
				{
					Hitted (type,true);
				}else if(type == 1){  //skill
					Hitted (type,true, 3);
				}

			}
			else if(bossState == BossState.B_SHILD)
			{
				if(type == 1) //skill
				{
					Hitted (type,true);
				}else if(type == 0 || type == 5){	//normal
					Hitted (type,true, 3);
				}
			}
			else if( bossState == BossState.CHARGE)
			{
				// Interrupting the charge cancels the move to breath and picks a random step.
				// Interrupting the breath jumps to step 5.
				if(type == 6 || type ==7) {
					CancelInvoke("BossNextStep");
					BossRandomStep();
				}
				Hitted (type,true);
			}
			else if( bossState == BossState.BREATH)
			{
				if(type == 6 || type ==7) {
					setBossStep(5);
					objBreathCharge.SetActive(false);
					objBreathShot.SetActive(false);
				}
				Hitted (type,true);
			}
		}
	}
	//
	private void SetBossPattern(BossList BossType)
	{
		// Runs every frame for a live boss, movement first and then the step body. Each step sets
		// bossState every frame, but its one-time setup of timers, coroutines and hidden effects
		// runs only while bKeyLock is false. A counter outside a boss's range resets to 0.
		BossMove(BossType);
		if(BossType == BossList.Skeleton_Warrior)
		{
			// Skeleton Warrior cycle: DEF with objDefShild for 5 s, then a 1 s attack that returns
			// to DEF unless a hit stuns it, then a 3 s stun and back to step 0.
			if( patternCounter == 0 )
			{
				// 실드 생성
				bossState = BossState.DEF;

				BossShild(4);

				if(bKeyLock == false)
				{
					objBossStun.SetActive(false);	// buf, Debuff 삭제
					Invoke("BossNextStep", 5f);
					bKeyLock = true;
				}
			}
			else if( patternCounter == 1 )
			{
				// 공격 실행
				bossState = BossState.ATK;	// 실드 처리에 따른 검 처리

				if(bKeyLock == false)
				{
					objDefShild.SetActive(false);	// 버프 버젼 이펙트 처리			
					Invoke("BossPreviousStep", 1f);
					bKeyLock = true;
				}
			}
			else if( patternCounter == 2 )
			{
				// 스턴 실행
				bossState = BossState.STUN;
				BossStun();

				if(bKeyLock == false)
				{
					// Reset here so that the next attack step can be interrupted again.
					bHittLock = false;
					GetComponent<Rigidbody>().velocity = Vector3.zero;
					Invoke("BossFirstStep", 3f);
					bKeyLock = true;
				}
			}
			else
			{
				patternCounter = 0;
			}
		}

		else if (BossType == BossList.Cycops)
		{
			// Cycops stays NORMAL until BossHitted pushes it to STUN, which lasts 2 s.
			if( patternCounter == 0 )
			{
				bossState = BossState.NORMAL;
				objBossStun.SetActive(false);	// buf, Debuff 삭제
			}
			else if( patternCounter == 1 )
			{
				//일정 데미지 입히면...
				bossState = BossState.STUN;

				BossStun();
				if(bKeyLock == false)
				{
					Invoke("BossFirstStep", 2f);	//일정 데미지 전까지 무한루프
					bKeyLock = true;
				}
			}
			else
			{
				patternCounter = 0;
			}
		}

		else if(BossType == BossList.Death)
		{
			// Death holds its shield until it is broken, then has a 3 s attack step, then raises
			// the shield again.
			if( patternCounter == 0 )
			{
				// 실드 생성
				bossState = BossState.W_SHILD;

				BossShild(2);
			}
			else if( patternCounter == 1 )
			{
				bossState = BossState.ATK;

				if(bKeyLock == false)
				{
					Invoke("BossFirstStep", 3f);
					bKeyLock = true;
				}
			}
			else
			{
				patternCounter = 0;
			}
		}

		else if(BossType == BossList.Troll)
		{
			// Troll in DEF heals 3% of hpMax at once and every 0.5 s while DEF lasts. After five
			// skill hits it is NORMAL for 5 s.
			if( patternCounter == 0 )
			{
				bossState = BossState.DEF;

				RecoverHp();	// 체력회복 이펙트

				if(bKeyLock == false)
				{
					StartCoroutine(BossRecoverHp(0.03f));
					bKeyLock = true;
				}
			}
			else if( patternCounter == 1 )
			{
				bossState = BossState.NORMAL;
				if(bKeyLock == false)
				{
					objHpRecover.SetActive(false);
					Invoke("BossFirstStep", 5f);
					bKeyLock = true;
				}
			}
			else
			{
				patternCounter = 0;
			}
		}

		else if(BossType == BossList.Mud_Golem)
		{
			// Mud Golem holds its shield until five power sword or laser hits. The attack step
			// raises its speed by 0.5 and retreats until BossMove advances it at x 400, and step 2
			// waits 3 s.
			if( patternCounter == 0 )
			{
				// 실드 생성
				bossState = BossState.W_SHILD;

				BossShild(2);		//보호막처리

				if(bKeyLock == false)
				{
					bKeyLock = true;
				}
			}
			else if( patternCounter == 1 )
			{
				bossState = BossState.ATK;
				if(bKeyLock == false)
				{
					objWShild.SetActive(false);
					fBossSpeed += 0.5f;
					Debug.Log("boss Speed =" + fBossSpeed);

					bKeyLock = true;
				}
			}
			else if( patternCounter == 2 )
			{
				if(bKeyLock == false)
				{
					Invoke("BossFirstStep", 3f);
					bKeyLock = true;
				}
			}
			else
			{
				patternCounter = 0;
			}
		}

		else if(BossType == BossList.Troll_Captain)
		{
			// Troll Captain heals 6% every 0.5 s behind its shield and keeps healing through DEF
			// until NORMAL, which lasts 10 s.
			if( patternCounter == 0 )
			{
				// 실드 생성
				bossState = BossState.W_SHILD;

				BossShild(2);		//보호막처리
				RecoverHp();		// 체력회복 이펙트

				if(bKeyLock == false)
				{
					StartCoroutine(BossRecoverHp(0.06f));
					bKeyLock = true;
				}
			}
			else if( patternCounter == 1 )
			{
				bossState = BossState.DEF;

				RecoverHp();	// 체력회복 이펙트

				if(bKeyLock == false)
				{
					objWShild.SetActive(false);
					bKeyLock = true;
				}
			}
			else if( patternCounter == 2 )
			{
				bossState = BossState.NORMAL;
				if(bKeyLock == false)
				{
					objHpRecover.SetActive(false);
					Invoke("BossFirstStep", 10f);
					bKeyLock = true;
				}
			}
			else
			{
				patternCounter = 0;
			}
		}


		else if(BossType == BossList.Ettin)
		{
			if( patternCounter == 0 )
			{
				// Ettin picks one of its two shields at random and holds it for 1–5 s before
				// choosing again.
				if(bKeyLock == false)
				{
					// Range(0, 100) % 2 gives 0 or 1 with equal odds, 50 values each.
					iSelectShild = UnityEngine.Random.Range(0, 100) ;
					iSelectShild = iSelectShild % 2;

					if(iSelectShild == 0)
					{
						bossState = BossState.B_SHILD;
						objRShild.SetActive(false);
					}

					else
					{
						bossState = BossState.R_SHILD;
						objBShild.SetActive(false);
					}

					bKeyLock = true;
					Invoke("BossFirstStep", UnityEngine.Random.Range(1.0f, 5.0f));
				}

				BossShild(iSelectShild);
			}
			else
			{
				patternCounter = 0;
			}
		}



		else if(BossType == BossList.Horned_Demon)
		{
			// The attack step starts the self-repeating horn shot and angel coroutines. The stun
			// step stops all coroutines on this object, which also ends any running recovery or
			// fire loop, and returns after 1.5 s.
			if( patternCounter == 0 )
			{
				bossState = BossState.ATK;

				if(bKeyLock == false)
				{
					objBossStun.SetActive(false);	// buf, Debuff 삭제

					StartCoroutine(HornShotSpawn());
					StartCoroutine(AngelSpawn());

					bKeyLock = true;
				}
			}
			else if( patternCounter == 1 )
			{
				bossState = BossState.STUN;
				BossStun();

				if(bKeyLock == false)
				{
					Invoke("BossFirstStep", 1.5f);
					bHittLock = false;
					StopAllCoroutines();
					bKeyLock = true;
				}
			}
			else
			{
				patternCounter = 0;
			}
		}





		else if(BossType == BossList.Gold_Dragon)
		{
			// Gold Dragon cycle: attack for 1–5 s, charge for 1.8 s, breath for 3 s, then back to
			// step 0.
			if( patternCounter == 0 )
			{
				bossState = BossState.ATK;
				if(bKeyLock == false)
				{
					objBreathShot.SetActive(false);
					objBreathCharge.SetActive(false);
					objBossStun.SetActive(false);	// buf, Debuff 삭제
					Invoke("BossNextStep", UnityEngine.Random.Range(1.0f, 5.0f));
					bKeyLock = true;
				}
			}
			else if( patternCounter == 1 )
			{
				bossState = BossState.CHARGE;

				BossBreathCharge();

				if(bKeyLock == false)
				{
					Invoke("BossNextStep", 1.8f);
					bKeyLock = true;
				}

			}
			else if( patternCounter == 2 )
			{
				bossState = BossState.BREATH;

				BossBreathShot();

				if(bKeyLock == false)
				{
					Invoke("BossFirstStep", 3f);
					bKeyLock = true;
				}
			}
			else if( patternCounter == 3 )
			{
				bossState = BossState.STUN;
				BossStun();

				if(bKeyLock == false)
				{
					GetComponent<Rigidbody>().velocity = Vector3.zero;
					objBreathShot.SetActive(false);
					objBreathCharge.SetActive(false);
					Invoke("BossFirstStep", 2f);
					bKeyLock = true;
				}
			}
			else
			{
				patternCounter = 0;
			}
		}

		else if(BossType == BossList.Green_Dragon)
		{
			if( patternCounter == 0 )
			{
				// BossNextStep at 7 s and BossFirstStep at 12 s are both queued on entry, and any
				// leftover BossPreviousStep is cancelled. In between, DEF heals 5% every 0.5 s,
				// and NORMAL, reached by a skill hit, falls back to DEF after 2 s until the 12 s
				// reset.
				float duration = 7f;
				bossState = BossState.ATK;

				if(bKeyLock == false)
				{
					objHpRecover.SetActive(false);
					Invoke("BossNextStep", duration);
					Invoke("BossFirstStep", duration + 5f);
					CancelInvoke("BossPreviousStep");
					bKeyLock = true;
				}
			}
			else if( patternCounter == 1 )
			{
				bossState = BossState.DEF;

				RecoverHp();	// 체력회복 이펙트

				if(bKeyLock == false)
				{
					StartCoroutine(BossRecoverHp(0.05f));
					bKeyLock = true;
				}
			}
			else if( patternCounter == 2 )
			{
				bossState = BossState.NORMAL;

				if(bKeyLock == false)
				{
					objHpRecover.SetActive(false);
					Invoke("BossPreviousStep", 2f);
					bKeyLock = true;
				}
			}
			else
			{
				patternCounter = 0;
			}
		}
		else if(BossType == BossList.Purple_Dragon)
		{
			// Purple Dragon holds its shield for 7 s, then attacks for 7 s with a fire every
			// 0.4–1.3 s.
			if( patternCounter == 0 )
			{
				// 실드 생성
				bossState = BossState.P_SHILD;
				BossShild(3);

				if(bKeyLock == false)
				{
					Invoke("BossNextStep", 7f);
					bKeyLock = true;
				}
			}
			if( patternCounter == 1 )
			{
				bossState = BossState.ATK;
				if(bKeyLock == false)
				{
					objPShild.SetActive(false);
					StartCoroutine(BossFireSpawn());	//여러발 쏘는....공격
					Invoke("BossFirstStep", 7f);
					bKeyLock = true;
				}
			}
			else
			{
				patternCounter = 0;
			}
		}
		else if(BossType == BossList.Red_Dragon)
		{
			// Runs every frame before the step body. Shields and breath objects that belong to
			// other steps are hidden, and blockCount resets outside step 0.
			if( patternCounter != 2)		// R, B 쉴드..
			{
				objBShild.SetActive(false);
				objRShild.SetActive(false);
			}

			if( patternCounter != 0)
			{
				objWShild.SetActive(false);
				blockCount = 0;
			}

			if( patternCounter <= 2)		// charge 상태로 넘어감..
			{
				objBreathCharge.SetActive(false);
				objBreathShot.SetActive(false);
			}


			if( patternCounter == 0 )
			{
				// 실드 생성
				bossState = BossState.M_SHILD;
				BossShild(2);

				if(bKeyLock == false)
				{
					// Steps 0–3 are chosen by BossRandomStep. Step 3 charges for 3 s into step 4,
					// whose breath lasts 2 s.
					Invoke("BossRandomStep", 7f);
					bKeyLock = true;
				}
			}
			else if( patternCounter == 1 )
			{
				bossState = BossState.ATK;
				if(bKeyLock == false)
				{
					StartCoroutine(BossFireSpawn());	//여러발 쏘는....공격
					Invoke("BossRandomStep", 8f);
					bKeyLock = true;
				}
			}
			else if( patternCounter == 2 )
			{
				// R or B Shild //skill_shield, normal_shield
				if(bKeyLock == false)
				{
					iSelectShild = UnityEngine.Random.Range(0, 100);
					iSelectShild = iSelectShild % 2;

					if(iSelectShild == 0)
					{
						bossState = BossState.B_SHILD;
						objRShild.SetActive(false);
					}

					else
					{
						bossState = BossState.R_SHILD;
						objBShild.SetActive(false);
					}

					bKeyLock = true;
					Invoke("BossRandomStep", 5f);
				}

				BossShild(iSelectShild);
			}
			else if( patternCounter == 3 )
			{
				bossState = BossState.CHARGE;
				// 브레스 준비...
				BossBreathCharge();

				if(bKeyLock == false)
				{
					Invoke("BossNextStep", 3f);
					bKeyLock = true;
				}

			}
			else if( patternCounter == 4 )
			{
				//브레스 쏨..
				bossState = BossState.BREATH;
				BossBreathShot();

				if(bKeyLock == false)
				{
					Invoke("BossRandomStep", 2f);
					bKeyLock = true;
				}
			}
			else if( patternCounter == 5 )
			{
				bossState = BossState.NORMAL;
			}
			else
			{
				patternCounter = 0;
			}
		}
	}

	//==============
	// 랜덤처리 ---------
	private IEnumerator HornShotSpawn()
	{
		// Fires a horn shot every 2–5 s and reschedules itself only while the boss is still in
		// ATK.
		float RandomTime = UnityEngine.Random.Range(2.0f, 5.0f);

		yield return new WaitForSeconds(RandomTime);

		if(bossState == BossState.ATK)
		{
			GameManager.Instance.PickupHornshot(transform.position);
			StartCoroutine(HornShotSpawn());
		}

	}

	//-------
	private IEnumerator BossFireSpawn()
	{
		float RandomTime;
		// Purple and Red Dragons repeat every 0.4–1.3 s while in ATK; other bosses fire once after
		// a zero wait.
		if(BossType == BossList.Purple_Dragon || BossType == BossList.Red_Dragon)
		{
			RandomTime = UnityEngine.Random.Range(0.4f, 1.3f);
		}
		else
		{
			RandomTime = 0;
		}

		yield return new WaitForSeconds(RandomTime);

		if(BossType == BossList.Purple_Dragon || BossType == BossList.Red_Dragon)
		{
			if(bossState == BossState.ATK)
			{
				GameManager.Instance.PickupBossFire(transform.position);
				StartCoroutine(BossFireSpawn());
			}
		}
		else
		{
			GameManager.Instance.PickupBossFire(transform.position);
		}
	}

	//--------
	public IEnumerator AngelSpawn()
	{
		// Summons an angel every 5 s until the boss is stunned.
		yield return new WaitForSeconds (5f);

		if(bossState != BossState.STUN)
		{
			SoundManager.Instance.Play_Effect_Sound("sfx_se_angel_appear",false, 0.65f);
			GameManager.Instance.ActiveAngel();
			StartCoroutine(AngelSpawn());
		}
	}

	//--------
	public void RecoverHp()
	{
		objHpRecover.transform.position = myTransform.position;
		objHpRecover.SetActive(true);
	}

	//--------
	public void BossStun()
	{
		objBossStun.transform.position = myTransform.position;
		// The stun marker sits 0.5 units above the boss.
		Vector3 temp = objBossStun.transform.position;
		temp.y = objBossStun.transform.position.y + 0.5f;
		objBossStun.transform.position = temp;
		objBossStun.SetActive(true);
	}

	//--------
	public void BossBreathCharge()
	{
		objBreathCharge.transform.position = myTransform.position;
		Vector3 temp = objBreathCharge.transform.position;
		// The breath effects sit 0.5 units toward -x from the boss.
		temp.x = objBreathCharge.transform.position.x - 0.5f;
		objBreathCharge.transform.position = temp;
		objBreathCharge.SetActive(true);
	}

	//--------
	public void BossBreathShot()
	{
		objBreathCharge.SetActive(false);

		objBreathShot.transform.position = myTransform.position;
		Vector3 temp = objBreathShot.transform.position;
		temp.x = objBreathShot.transform.position.x - 0.5f;
		objBreathShot.transform.position = temp;
		objBreathShot.SetActive(true);
	}

	//--------
	public IEnumerator BossRecoverHp(float percent)
	{
		float tempHp=0;
		// Heals percent of hpMax at once, clamped to hpMax, so 3% of 20000 is 600. Troll and Green
		// Dragon repeat every 0.5 s while in DEF; Troll Captain repeats until NORMAL.
		tempHp = hpMax * percent;
		Debug.Log("recoverHp = " + (int)tempHp);
		hp += (int)tempHp;

		if(hp >= hpMax)
		{
			hp = hpMax;
		}

		UpdateHpBar ();

		if(BossType == BossList.Troll || BossType == BossList.Green_Dragon)
		{
			if(bossState == BossState.DEF)
			{
				yield return new WaitForSeconds (0.5f);
				StartCoroutine(BossRecoverHp(percent));
			}
		}
		else if(BossType == BossList.Troll_Captain)
		{
			if(bossState != BossState.NORMAL)
			{
				yield return new WaitForSeconds (0.5f);
				StartCoroutine(BossRecoverHp(percent));
			}
		}
	}

	//
	public void BossShild(int iOption=0)
	{
		// The option picks the effect: 0 objBShild, 1 objRShild, 2 objWShild, 3 objPShild, 4
		// objDefShild. isShiled is set for any option, even one that matches none of these.
		if(iOption == 0)
		{
			objBShild.transform.position = myTransform.position;	//red shild & blueshild 는 색깔만..
			objBShild.SetActive(true);
		}
		else if(iOption == 1)
		{
			objRShild.transform.position = myTransform.position;
			objRShild.SetActive(true);
		}
		else if(iOption == 2)
		{
			objWShild.transform.position = myTransform.position;	// 화이트 6,7num -->lawet
			objWShild.SetActive(true);
		}
		else if(iOption == 3)
		{
			objPShild.transform.position = myTransform.position;
			objPShild.SetActive(true);
		}
		else if(iOption == 4)
		{
			objDefShild.transform.position = myTransform.position;
			objDefShild.SetActive(true);
		}
		isShiled = true;
	}

	//
	public void BossShild2()
	{
		Debug.Log("Boss Shild2");
		isShiled = true;
	}

	//
	public void BossNextStep()
	{
		Debug.Log("BossNextStep");
		// Every step change clears bKeyLock, so the new step's setup runs on the next frame.
		patternCounter++;
		bKeyLock = false;
	}

	public void BossPreviousStep()
	{
		Debug.Log("BossPreviousStep");
		// Clamped so the step never goes below 0.
		patternCounter--;

		if(patternCounter < 0) patternCounter = 0;
		bKeyLock = false;
	}

	public void BossFirstStep()
	{
		Debug.Log("BossFirstStep");
		patternCounter = 0;
		bKeyLock = false;
	}

	public void setBossStep(int step)
	{
		Debug.Log("setBossStep");
		patternCounter = step;
		bKeyLock = false;
	}

	public void BossRandomStep()
	{
		// Picks 0..3, and a 1 right after a 1 becomes 0.
		int step = UnityEngine.Random.Range(0, 4) ;

		if(tempRandom == 1 && step == 1)
		{
			step = 0;
		}

		tempRandom = step;
		patternCounter = step;
		bKeyLock = false;
	}

	public void SetBossEffect()
	{
		// The effects are created on an object's first boss SetData, reused after that, and start
		// hidden.
		if (objBossStun != null)
		{
			DisableAllEffect();
			return;
		}
		objBossStun = Instantiate(Resources.Load("BossEffect/Boss_effect_01", typeof(GameObject))) as GameObject;	//적이 스턴상태가 되는 효과
		objDefShild = Instantiate(Resources.Load("BossEffect/Boss_effect_03", typeof(GameObject))) as GameObject;	//보스에 걸려서 평타에 대미지가 안 들어 게 하는 버프 표시
		objWShild = Instantiate(Resources.Load("BossEffect/Boss_effect_04", typeof(GameObject))) as GameObject;		// 화이트 실드
		objRShild = Instantiate(Resources.Load("BossEffect/Boss_effect_05", typeof(GameObject))) as GameObject;		//보스의 스킬데미지 차단
		objBShild = Instantiate(Resources.Load("BossEffect/Boss_effect_06", typeof(GameObject))) as GameObject;		//보스의 일반공격이 차단되는 상태기호
		objHpRecover = Instantiate(Resources.Load("BossEffect/Boss_effect_07", typeof(GameObject))) as GameObject;	//체력회복
		objBreathCharge = Instantiate(Resources.Load("BossEffect/Boss_effect_09", typeof(GameObject))) as GameObject;	//보스 차징 이펙트
		objBreathShot = Instantiate(Resources.Load("BossEffect/Boss_effect_10", typeof(GameObject))) as GameObject;	//보스 브레스
		objPShild = Instantiate(Resources.Load("BossEffect/Boss_effect_11", typeof(GameObject))) as GameObject;		//마법방어
		objBerserk = Instantiate(Resources.Load("BossEffect/Boss_effect_12", typeof(GameObject))) as GameObject;
		DisableAllEffect();
	}

	public void DisableAllEffect()
	{
		// Hides every boss effect. It is called when a boss is set up, when it dies, and while the
		// player is dead.
		objBossStun.SetActive(false);
		objDefShild.SetActive(false);
		objWShild.SetActive(false);
		objRShild.SetActive(false);
		objBShild.SetActive(false);
		objHpRecover.SetActive(false);
		objBreathCharge.SetActive(false);
		objBreathShot.SetActive(false);
		objPShild.SetActive(false);

		objBerserk.SetActive(false);
	}

	//
	public void DeathPlayer()
	{
		// Stops the boss's spawn and healing coroutines and pushes patternCounter out of range.
		// Update calls this every frame while the player is dead.
		StopAllCoroutines();

		DisableAllEffect();
		patternCounter = 99;
	}
	//
	void TimeSlow()
	{
		GameManager.Instance.TimeSlow(0.5f);
	}
}
