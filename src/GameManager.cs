/*
 * Runs one game scene. Awake sets the static instance, picks the save slot from encrypted
 * preferences and builds object pools whose factories create hidden prefab copies. Start then
 * loads CSV data, the shop, the UI layout, music, ads and saved toggles. Update counts play time,
 * ends timed slow motion, shakes the camera and routes the back key through open panels, and
 * FixedUpdate spawns scenery, monsters and bonfires while the screen scrolls. Most per-save keys
 * are built from saveTempString, so Awake must set it before anything reads them.
 */
using UnityEngine;
using System.Collections.Generic;
using System.Text;
using System.Linq;
using GoogleMobileAds.Api;

public partial class GameManager : MonoBehaviour {
	/// <summary>
	/// Set in Awake and returned by Instance, so Instance is null until this component's Awake has
	/// run.
	/// </summary>
	static GameManager instance;
	public GameState gameState;
	/// <summary>
	/// Twenty characters, the same count as the artifact textures loaded in Awake.
	/// </summary>
	public string artifact = "00000000000000000000";
	int[] charArtifact = new int[3];

	private bool bScroll = false;
	float monsterUpdateCount = 81;
	float monsterEliteCount = 1500;
	float monsterLevelupCount = 1000;
	float angelUpdateCount = 300;
	float bonfireUpdateCount = 2000;
	float bonfireMaxCount = 2000;
	public bool isLevelupMode = true;

	public ArtifactAbility artifactAbility;
	public ArtifactLevel artifactLevel;

	public GameObject stagePool;
	public GameObject objectPool;
	public ObjectPool<GameObject> damagePool;
	public ObjectPool<GameObject> decoPool;
	public ObjectPool<GameObject> monsterPool;
	public ObjectPool<GameObject> coinPool;
	public ObjectPool<GameObject> gemPool;
	public ObjectPool<GameObject> keyPool;
	public ObjectPool<GameObject> potionPool;
	public ObjectPool<GameObject> manaPotionPool;
	public ObjectPool<GameObject> treasurePool;
	public ObjectPool<GameObject> usedKeyPool;
	public ObjectPool<GameObject> messagePool;
	public ObjectPool<GameObject> foodPool;
	public ObjectPool<GameObject> bonfirePool;
	public ObjectPool<GameObject> fireballPool;
	public ObjectPool<GameObject> specialPool;
	public ObjectPool<GameObject> bombPool;
	public ObjectPool<GameObject> meteoPool;
	public ObjectPool<GameObject> hornPool;
	public ObjectPool<GameObject> BossfirePool;

	public GameObject objDamage;
	private GameObject objTempDamage;
	public GameObject objDeco;
	private GameObject objTempDeco;
	public GameObject objMonster;
	private GameObject objTempMonster;
	public GameObject objCoin;
	private GameObject objTempCoin;
	public GameObject objGem;
	private GameObject objTempGem;
	public GameObject objKey;
	private GameObject objTempKey;
	public GameObject objPotion;
	private GameObject objTempPotion;
	public GameObject objManaPotion;
	private GameObject objTempManaPotion;
	public GameObject objTreasure;
	private GameObject objTempTreasure;
	public GameObject objBonfire;
	private GameObject objTempBonfire;
	public GameObject objFireball;
	private GameObject objTempFireball;
	public GameObject objBomb;
	private GameObject objTempBomb;
	public GameObject objMeteo;
	private GameObject objTempMeteo;
	public GameObject objHornshot;
	private GameObject objTempHornshot;
	public GameObject objBossFire;
	private GameObject objTempBossFire;

	//Decoration
	public GameObject objUsedKey;
	private GameObject objTempUsedKey;
	public GameObject objMessage;
	private GameObject objTempMessage;
	public GameObject objFood;
	private GameObject objTempFood;
	private Object[] specialTexture;
	public GameObject objSpecial;
	public GameObject objTempSpecial;

	public GameObject objShop;
	public GameObject objGameover;
	public GameObject objBreaktime;
	public GameObject objBossButton;
	public GameObject objTutorial;
	public GameObject objCharacterUp;
	public GameObject objItemUp;
	public GameObject objTipAbility;
	public GameObject objTipPotion;
	public GameObject objTipAngel;
	public GameObject objTipAir;
	public GameObject objTipChest;
	public GameObject objTipTooltip;
	public GameObject objTipShop;
	public GameObject objTipDeco;
	public GameObject objViral1;
	public GameObject objViral2;
	public GameObject objViral3;
	public GameObject objViral4;
	public GameObject objViral5;
	public GameObject objShare;
	public GameObject objTipCharge;
	public GameObject objTipSpecial;

	public int tutorialStart = 0;
	public int tutorialCharacter = 0;
	public int tutorialItem = 0;
	public int tutorialTipAbility = 0;
	public int tutorialTipPotion = 0;
	public int tutorialTipAngel = 0;
	public int tutorialTipAir = 0;
	public int tutorialTipChest = 0;
	public int tutorialTipTooltip = 0;
	public int tutorialTipShop = 0;
	public int tutorialTipDeco = 0;
	public int tutorialViral1 = 0;
	public int tutorialViral2 = 0;
	public int tutorialViral3 = 0;
	public int tutorialViral4 = 0;
	public int tutorialViral5 = 0;
	public int tutorialTipCharge = 0;
	public int tutorialTipSpecial;

	public GameObject objBuyPotion;

	//Artifact
	public Object[] artifactTexture = new Object[20];

	/// <summary>
	/// Read from LandManager in Start and passed to DistanceProceed on every FixedUpdate step while
	/// scrolling.
	/// </summary>
	float updateUnit;
	/// <summary>
	/// Awake replaces the starting level through SetMonsterLevel(posStage * 10 + 1), so stage index
	/// 2 starts at level 21.
	/// </summary>
	public int MonsterLevel = 1, MonsterMaxLevel = 30;
	
	/// <summary>
	/// Used as the localScale for deco, monster, treasure, bonfire, meteo and food objects from the
	/// pools.
	/// </summary>
	Vector3 ObjectSize = new Vector3(128f, 128f, 5f);
	Vector3 OneHalfSize = new Vector3(192f, 192f, 1f);
	Vector3 DoubleSize = new Vector3(256f, 256f, 1f);
	Vector3 Size40 = new Vector3(40f, 40f, 1f);
	Vector3 Size64 = new Vector3(64f, 64f, 64f);
	Vector3 Size1 = new Vector3(1f, 1f, 1f);
	
	Vector3 temp = new Vector3(0f, 0f, 0f);
	
	/// <summary>
	/// Holds the same RGBA values as orangeColor below.
	/// </summary>
	Color cirticalColor = new Color32(255, 174, 0, 255);
	Color returnColor = new Color32(158, 73, 204, 255);
	
	int[] coin_count = new int[9];

	Color whiteColor = new Color32(255, 255, 255, 255);
	Color orangeColor = new Color32(255, 174, 0, 255);
	Color redColor = new Color32(193, 16, 27, 255);
	Color greenColor = new Color32(140, 255, 9, 255);
	Color activeColor = new Color32(102, 201, 253, 255);
	Color disableColor = new Color32(218, 218, 218, 255);

	StringBuilder sb = new StringBuilder();
	Vector3 power = new Vector3(0f, 0f, 0f);

	bool bFirstOpenChest = true;
	public bool isBadEnding = true;
	bool bAngelStone = true;

	List<GameObject> objList = new List<GameObject>();

	int countDecoDrop = 1;
	int killCount = 1;
	int hitCount = 1;

	//UI
	public UILabel coinLabel;
	public long coinAmount; //for labeling
	long coinAmountCheckSum;
	float timeDrop;
	float timeKill;
	float timeHit;
	public UILabel killLabel;
	public UILabel hitLabel;

	public GameObject objGotoMenu;
	
	bool isBossReady = false;
	bool isBossStage = false;
	public GameObject objWarning;
	bool isTimeSlow = false;
	float timeCheck;
	float timeTerm;
	float timeButtonA;
	int GradeCount = 0;

	public int curScore;
	int curScoreCheckSum;
	int highScore;
	int highScoreCheckSum;
	public UILabel labelScore;

	public GameObject objMainUI;
	public GameObject objEnding;
	public GameObject objCredit;
	public GameObject objWinLabel;
	public GameObject objResult;
	public GameObject objRealEnding;
	public GameObject objBadEnding;
	public GameObject objOptionWindow;
	public GameObject objGoButton;
	public GameObject objPause;
	public GameObject objItemPanel;
	public GameObject objPotionPanel;
	public GameObject objCharPanel;
	public GameObject objChar2Panel;
	public GameObject objGemPanel;
	public GameObject objRemoveAds;
	public GameObject objFireballButton;
	public Font pickupFont;
	public Font unicodeFont;
	public Font krFont;
	public Font enFont;
	public Font ruFont;
	public Font jaFont;
	public Font chFont;
	public Font commonFont;
	public UILabel labelHp;
	public UILabel labelMp;
	public UILabel labelArtifact;
	public UILabel labelShop;
	public UILabel labelBoss;
	public UILabel labelCharacter;
	public UILabel labelItem;
	public UILabel labelMonster;
	public UILabel labelPotion;
	public UILabel labelTooltip;
	public UILabel labelStr;
	public UILabel labelDex;
	public UILabel labelInt;
	public UILabel labelHPPotion;
	public UILabel labelManaPotion;
	public UILabel labelEnd;
	public UILabel labelArmor;
	public UILabel labelHelmet;
	public UILabel labelPatns;
	public UILabel labelShield;
	public UILabel labelWeapon;
	public UILabel labelShoes;

	//Camera shaking
	float shake_decay;
	/// <summary>
	/// Each Update moves the camera to a random point within this radius of originPosition and then
	/// lowers it by shake_decay. For example, intensity 2 with decay 0.5 shakes for four frames
	/// before the camera snaps back.
	/// </summary>
	float shake_intensity;
	/// <summary>
	/// Captured in Start from the main camera, and the camera returns to it whenever
	/// shake_intensity is not above zero.
	/// </summary>
	Vector3 originPosition;

	public int countDestoryDeco = 0;
	int countAppearChest = 0;

	bool bNewbie;
	bool bHaveDecoArtifact;
	bool bHaveSkyArtifact;
	bool bHaveChestArtifact;
	bool bHaveTechnicArtifact;
	bool bHaveDeathArtifact;
	bool bHavePotionArtifact;
	int countDragonArtifact;

	public GameObject objArtifact;
	public GameObject objEffectArtifact1;
	public GameObject objEffectArtifact2;
	public GameObject objEffectArtifact3;
	public GameObject objPrincess;
	public GameObject objAngel;
	public bool isAdmob;
	int weatherState = 0;

	//For result
	int prevScore;
	long prevGold;
	int clearTime;
	float varDistance;
	public GameObject objDistance;

	Transform mainCameraTransform;

	public int posSlot;
	public string saveTempString;

	public GameObject objArtifactPanel;

	public UILabel labelProgress;
	public UILabel labelStage;
	public GameObject objClearPanel;

	int posStage;

	//For Special item
	public UITexture textureSpecailItem;
	int typeSpecial;

	//For charging bar
	public GameObject objChargeBar;
	public UISprite sprChargeBar;

	//Enemy types
	public bool isEndlessMode = false;
	public bool isRich = false;
	public bool isMillion = false;
	public bool isBossMode = false;
	public bool bPlayerDeath = false;
	public int iBossType = 0;

	public bool isEliteMode = false;

	//Monster Info
	public GameObject objMonsterTab;

	bool bAutoAttack;
	bool bSpeedCheck;

	Object mapTexture;
	Object[] decoTexture;
	float decoUpdateCount = 0f;
	Object[] monsterTexture;
	Object[] treasureTexture;

	//Pick from Database
	public TextAsset monDB;
	public MonsterProperty[] monsterArray;
	public TextAsset itemDB;
	public ITEM[] itemArray;
	public TextAsset characterDB;
	public CharacterProperty[] charArray;
	public TextAsset foodDB;
	public FoodProperty[] foodArray;
	public ResultData resultData = new ResultData();
	int MonsterLevelCheckSum = 0;

	public GameObject objSpeedCheck;
	public GameObject objMark;

	public GameObject objRebirth;

	//For Rewarding
	long startGold;
	int bCallBoss;

	int retryCount;

	RewardBasedVideoAd rewardBasedVideo;

	Vector3 buttonPos1;
	Vector3 buttonPos2;
	Vector3 buttonPos3;
	Vector3 buttonPos4;

	int numLang;
	Vector3 decoPos;
	Vector3 monPos;
	Vector3 monRotation;
	Vector3 bonfirePos;
	Vector3 fireballPos;
	Vector3 bombPos;
	Vector3 meteoPos;
	Vector3 foodPos;

	bool isChangedGrade;
	bool isGetArtifact;
	int tempHitCount;
	Vector3 tempPos;
	int rewardType;
	int posOverMenu;
	int posPauseMenu;
	bool bCharge;
	public RenderTexture playScrShotRT;
	public Texture2D playScrShot;
	int requireGems;
	int noRebirth;
	long tempLastGold;
	bool _isRewardVideoRewarded;
	static Dictionary<string, int> agg;

	public int selectedChar = 1;
	int cntBoss = 1;
	/// <summary>
	/// Nine gem amounts rising from 20 to 500.
	/// </summary>
	int[] RebirthGems = new int[] { 20, 40, 80, 130, 190, 260, 340, 420, 500 };

	/// <summary>
	/// Gives other scripts the instance that Awake stored.
	/// </summary>
	public static GameManager Instance {
		get { return instance; }
	}

	/// <summary>
	/// Runs before Start, so the pools, textures and slot prefix are ready by the time Start and
	/// the spawn methods use them.
	/// </summary>
	private void Awake() {
		instance = this;

		// The keys are assigned only when nothing has set them yet, so keys already set elsewhere
		// are kept. They come before the first read below.
		if (EncryptedPlayerPrefs.keys == null)
		{
			EncryptedPlayerPrefs.keys = new string[5];
			EncryptedPlayerPrefs.keys[0] = "KEY_PLACEHOLDER_0";
			EncryptedPlayerPrefs.keys[1] = "KEY_PLACEHOLDER_1";
			EncryptedPlayerPrefs.keys[2] = "KEY_PLACEHOLDER_2";
			EncryptedPlayerPrefs.keys[3] = "KEY_PLACEHOLDER_3";
			EncryptedPlayerPrefs.keys[4] = "KEY_PLACEHOLDER_4";
		}

		// Defaults to slot 0, which gives the prefix "Slot0_". Slot-specific keys below are built
		// from this prefix, so it has to be set first.
		posSlot = EncryptedPlayerPrefs.GetInt("SlotPos", 0);
		saveTempString = "Slot" + posSlot.ToString() + "_";

		// Read under the slot prefix, giving the key "Slot0_RebirthCount" for slot 0, and defaults
		// to 0.
		noRebirth = EncryptedPlayerPrefs.GetInt(saveTempString + "RebirthCount", 0);
		Debug.Log("noRebirth : " + noRebirth);

		// Each pool gets a size and a factory. The factory instantiates the prefab, parents it
		// under a container and deactivates it, so objects stay hidden until they are taken from
		// the pool.
		damagePool = new ObjectPool<GameObject> (50, () => {
			GameObject temp = Instantiate (objDamage);
			temp.transform.parent = objectPool.transform;
			temp.SetActive (false);
			return temp;
		});

		// Loaded before decoPool because its factory indexes this array. The folder needs at least
		// one texture for that index to be valid.
		decoTexture = Resources.LoadAll("texture/deco", typeof(Texture));

		decoPool = new ObjectPool<GameObject> (10, () => {
			GameObject temp = Instantiate (objDeco);
			// The texture is picked once, when the object is created, so a reused deco object
			// keeps the texture it was first given.
			temp.GetComponent<Renderer>().material.mainTexture = decoTexture[UnityEngine.Random.Range(0, decoTexture.Length)] as Texture;
			temp.transform.parent = stagePool.transform;
			temp.transform.localScale = ObjectSize;
			temp.SetActive (false);
			return temp;
		});

		// Monsters, deco, treasure and food go under stagePool, while pickups, text and effects go
		// under objectPool.
		monsterPool = new ObjectPool<GameObject> (20, () => {
			GameObject temp = Instantiate (objMonster);
			temp.transform.parent = stagePool.transform;
			temp.transform.localScale = ObjectSize;
			temp.SetActive (false);
			return temp;
		});

		// The largest pool, with a size of 200, because coins are the most numerous pickup.
		coinPool = new ObjectPool<GameObject> (200, () => {
			GameObject temp = Instantiate (objCoin);
			temp.transform.parent = objectPool.transform;
			temp.transform.localScale = Size1;
			temp.SetActive (false);
			return temp;
		});

		gemPool = new ObjectPool<GameObject> (15, () => {
			GameObject temp = Instantiate (objGem);
			temp.transform.parent = objectPool.transform;
			temp.transform.localScale = Size40;
			temp.SetActive (false);
			return temp;
		});

		keyPool = new ObjectPool<GameObject> (5, () => {
			GameObject temp = Instantiate (objKey);
			temp.transform.parent = objectPool.transform;
			temp.transform.localScale = Size40;
			temp.SetActive (false);
			return temp;
		});

		potionPool = new ObjectPool<GameObject> (10, () => {
			GameObject temp = Instantiate (objPotion);
			temp.transform.parent = objectPool.transform;
			temp.transform.localScale = Size40;
			temp.SetActive (false);
			return temp;
		});

		manaPotionPool = new ObjectPool<GameObject> (10, () => {
			GameObject temp = Instantiate (objManaPotion);
			temp.transform.parent = objectPool.transform;
			temp.transform.localScale = Size40;
			temp.SetActive (false);
			return temp;
		});

		treasureTexture = Resources.LoadAll("texture/chest", typeof(Texture));

		treasurePool = new ObjectPool<GameObject> (5, () => {
			GameObject temp = Instantiate (objTreasure);
			temp.transform.parent = stagePool.transform;
			temp.transform.localScale = ObjectSize;
			temp.SetActive (false);
			return temp;
		});

		usedKeyPool = new ObjectPool<GameObject> (5, () => {
			GameObject temp = Instantiate (objUsedKey);
			temp.transform.parent = objectPool.transform;
			temp.transform.localScale = Size1;
			temp.SetActive (false);
			return temp;
		});

		// Loaded before specialPool for the same reason as decoTexture, and each special object
		// also keeps the texture it was first given.
		specialTexture = Resources.LoadAll("texture/special", typeof(Texture));

		specialPool = new ObjectPool<GameObject> (5, () => {
			GameObject temp = Instantiate (objSpecial);
			temp.GetComponent<Renderer>().material.mainTexture = specialTexture[UnityEngine.Random.Range(0, specialTexture.Length)] as Texture;
			temp.transform.parent = objectPool.transform;
			temp.transform.localScale = Size40;
			temp.SetActive (false);
			return temp;
		});

		messagePool = new ObjectPool<GameObject> (20, () => {
			GameObject temp = Instantiate (objMessage);
			temp.transform.parent = objectPool.transform;
			temp.transform.localScale = Size1;
			temp.SetActive (false);
			return temp;
		});

		// A size of 1, the smallest of the pools.
		bonfirePool = new ObjectPool<GameObject> (1, () => {
			GameObject temp = Instantiate (objBonfire);
			temp.transform.parent = objectPool.transform;
			temp.transform.localScale = ObjectSize;
			temp.SetActive (false);
			return temp;
		});

		fireballPool = new ObjectPool<GameObject> (15, () => {
			GameObject temp = Instantiate (objFireball);
			temp.transform.parent = objectPool.transform;
			temp.transform.localScale = Size64;
			temp.SetActive (false);
			return temp;
		});

		bombPool = new ObjectPool<GameObject> (5, () => {
			GameObject temp = Instantiate (objBomb);
			temp.transform.parent = objectPool.transform;
			temp.transform.localScale = Size64;
			temp.SetActive (false);
			return temp;
		});

		meteoPool = new ObjectPool<GameObject> (10, () => {
			GameObject temp = Instantiate (objMeteo);
			temp.transform.parent = objectPool.transform;
			temp.transform.localScale = ObjectSize;
			temp.SetActive (false);
			return temp;
		});

		// The horn and boss fire factories set no localScale, so these objects keep their prefab
		// scale.
		hornPool = new ObjectPool<GameObject> (5, () => {
			GameObject temp = Instantiate (objHornshot);
			temp.transform.parent = objectPool.transform;
			temp.SetActive (false);
			return temp;
		});

		BossfirePool = new ObjectPool<GameObject> (5, () => {
			GameObject temp = Instantiate (objBossFire);
			temp.transform.parent = objectPool.transform;
			temp.SetActive (false);
			return temp;
		});

		foodPool = new ObjectPool<GameObject> (10, () => {
			GameObject temp = Instantiate (objFood);
			temp.transform.parent = stagePool.transform;
			temp.transform.localScale = ObjectSize;
			temp.SetActive (false);
			return temp;
		});

		// Loads "texture/artifact/1" through "texture/artifact/20" into slots 0 to 19.
		for (int i = 0; i < 20; i++) {
			artifactTexture [i] = Resources.Load ("texture/artifact/" + (i + 1).ToString(), typeof(Texture));
		}

		// Caps the frame rate at 60 and keeps the screen from dimming during play.
		Application.targetFrameRate = 60;
		Screen.sleepTimeout = SleepTimeout.NeverSleep;

		// Cached for the camera shake in Update and for originPosition in Start.
		mainCameraTransform = UICamera.mainCamera.transform;

		// Read without an explicit default and without the slot prefix, so the stage index is
		// shared by all slots.
		posStage = EncryptedPlayerPrefs.GetInt("StagePos");

		// For example, posStage 0 gives level 1 and posStage 3 gives level 31.
		SetMonsterLevel (posStage * 10 + 1);

		// Resets the displayed gold, score and high score to zero before Start loads the saved
		// data.
		SetHaveGold (0);
		SetCurScore (0);
		SetHighscore (0);

		// One specific application identifier turns ads off and any other identifier turns them
		// on. The purchase flag checked next can still turn them off.
		if (Application.identifier == "com.dravitix.bka") {
			isAdmob = false;
		} else {
			isAdmob = true;
		}

		int isRemove = EncryptedPlayerPrefs.GetInt("RemoveAds", 0);

		Debug.Log("Inapp: " + isRemove);
		Debug.Log("isAdmob: " + isAdmob);
		// A stored RemoveAds value of 1 turns ads off whatever the identifier gave.
		if (isRemove == 1) {
			isAdmob = false;
		}

		// Defaults to character 1 when the slot has no saved choice.
		selectedChar = EncryptedPlayerPrefs.GetInt(saveTempString+"SelectCharacter", 1);

		// The key joins the slot prefix and the stage index, giving "Slot0_2retryCount" for slot 0
		// and stage 2. It is increased and saved on every Awake, so it counts how many times the
		// stage scene has loaded.
		retryCount = EncryptedPlayerPrefs.GetInt(saveTempString+posStage.ToString()+"retryCount", 0);
		retryCount++;
		EncryptedPlayerPrefs.SetInt(saveTempString+posStage.ToString()+"retryCount", retryCount);

		// Subscribes the reward and close handlers on the shared rewarded-video instance before
		// Start requests a video.
		rewardBasedVideo = RewardBasedVideoAd.Instance;
		rewardBasedVideo.OnAdRewarded += HandleRewardBasedVideoRewarded;
		rewardBasedVideo.OnAdClosed += HandleRewardBasedVideoClosed;
	}

	string unityAppId = "UNITY_ADS_APP_ID";

	bool isCanEndingTouch;

	// Use this for initialization
	void Start () {

		// Swaps in the other ads app id for the free build, before RequestRewardVideo runs.
		if (Application.identifier == "com.dravitix.bkafree") {
			unityAppId = "UNITY_ADS_APP_ID_FREE";
		}
			
		RequestRewardVideo();

		TnkAd.Plugin.Instance.queryPublishState("testhandler");

		SetUIforJoyPad ();

		LoadMode();
		SetDataMode();

		OptionManager.Instance.LoadOption();

		SoundManager.Instance.ApplySFXOption();

		// The four CSV databases are parsed before the shop updates and before PickupMonster and
		// the boss button texture, all of which index these arrays.
		LoadMonsterData(CSVReader.SplitCsvGrid(monDB.text));
		LoadItemData(CSVReader.SplitCsvGrid(itemDB.text));
		LoadCharacterData(CSVReader.SplitCsvGrid(characterDB.text));
		LoadFoodData(CSVReader.SplitCsvGrid(foodDB.text));
		FxManager.Instance.LoadFx();
		LoadArtifact ();
		ArtifactEquipManager.Instance.InitArtifact ();
		LoadTutorialState();
		LoadData();

		ShopManager.Instance.CharacterUpdate();
		ShopManager.Instance.InitItemPanel();
		ShopManager.Instance.InitMonster();
		ShopManager.Instance.ItemUpdate();
		ShopManager.Instance.PotionUpdate();
		ShopManager.Instance.SelectedItemUpdate("weapon");

		// Found by object name in the scene, so the scene needs an object called LandManager with
		// that component.
		updateUnit = GameObject.Find("LandManager").GetComponent<LandManager>().GetSpeed();

		// The positions of the four buttons are captured before TypeOne or TypeTwo runs, so the
		// original layout is kept.
		buttonPos1 = objMainUI.transform.Find("HPPotionButton").localPosition;
		buttonPos2 = objMainUI.transform.Find("ManaPotionButton").localPosition;

		buttonPos3 = objMainUI.transform.Find("WSkillButton").localPosition;
		buttonPos4 = objMainUI.transform.Find("SkillButton").localPosition;


		// Option value 1 selects TypeOne, and any other value selects TypeTwo.
		if (OptionManager.Instance.GetButtonOption() == 1) {
			TypeOne();
		} else {
			TypeTwo();
		}

		if (isEndlessMode) {
			SoundManager.Instance.PlayBGM("sfx_bgm_endless_01", 0.35f);
		} else {
			// The track name is one-based: posStage 2 plays "sfx_bgm_stage3".
			SoundManager.Instance.PlayBGM("sfx_bgm_stage" + (posStage + 1), 0.35f);
		}

		if (isEndlessMode) {
			// Endless mode hides the shop button on the game-over panel.
			objGameover.transform.Find("ShopButton").gameObject.SetActive(false);
		}

		PickupMap ();

		// The label is one-based, like the music track.
		labelStage.text = "STAGE " + (posStage + 1);

		SetStageMonsterMaxLevel();

		PickupMonster ();

		// Adding zero gold updates the coin display without changing the amount.
		AddGold (0);
		timeDrop = Time.time;
		DisplayGrade();
	
		// Taken after the scene is set up, so the camera shake settles back at this position.
		originPosition = mainCameraTransform.position;

		LoadDragonArtifactCount();
		LoadFindArtifactState();

		SetLanguage();

		SaveGold();
		SaveAcquiredGold();

		UpdateProgress(false);

		// With ads on, a banner is shown. Otherwise the remove-ads UI is handled through
		// DisableRemoveAds.
		if (isAdmob) {
			MoPubAndroid.ShowBanner("MOPUB_AD_UNIT_ID", false);
		} else  {
			DisableRemoveAds();
		}

		// Stores the gold held at the start of the stage.
		startGold = GetHaveGold();

		// A per-slot, per-stage flag. The boss button is shown only when the flag equals
		// E_Flag.Active.
		bCallBoss = EncryptedPlayerPrefs.GetInt(saveTempString+ posStage.ToString() +"bCallBoss", 0);
		if (bCallBoss == (int)E_Flag.Active) {
			objBossButton.SetActive(true);
		}
		// The index ((posStage + 1) * 10) - 1 is the last monster in the stage's block of ten: 9
		// for stage 0 and 29 for stage 2. monsterArray must therefore have at least that many
		// entries.
		objBossButton.transform.Find("Texture").GetComponent<UITexture>().mainTexture = monsterArray[((posStage+1) * 10) - 1].texture1; 

		// Auto attack and speed check are shared by all slots and are switched on only when their
		// stored value is 1.
		int isAutoAttack = EncryptedPlayerPrefs.GetInt("AutoAttack", 0);
		if (isAutoAttack == 1) {
			AutoCheck();
		}

		int isSpeedCheck = EncryptedPlayerPrefs.GetInt("SpeedCheck", 0);
		if (isSpeedCheck == 1) {
			SpeedCheck();
		}
	}
	
	// Update is called once per frame
	void Update () {

		// Play time is counted in every state except PAUSE, scaled by the current timeScale.
		if (GetState() != GameState.PAUSE) {
			resultData.playTime += Time.deltaTime;
		}
			
	    CheckTutorialViral();

		UpdateChargeBar ();
		
		// Uses real time, because timeScale is lowered while the slow-motion effect is on. For
		// example, timeCheck 10 and timeTerm 0.5 restore normal speed on the first frame after
		// 10.5 seconds.
		if (isTimeSlow == true) {
			Debug.Log("timeTerm : " + (Time.realtimeSinceStartup - timeCheck));
			if (Time.realtimeSinceStartup - timeCheck > timeTerm) {
				timeTerm = 0f;
				isTimeSlow = false;
			    Time.timeScale = 1f;
			}
		}

		// The shake offset is random each frame and is applied on top of the stored origin, not
		// added to the last position, so the camera never drifts.
		if (shake_intensity > 0)
		{
			mainCameraTransform.position = originPosition + UnityEngine.Random.insideUnitSphere * shake_intensity;
			shake_intensity -= shake_decay;
		}
		else
		{
			mainCameraTransform.position = originPosition;
		}

		// A click or tap anywhere dismisses the tooltip tip while it is shown.
		if (Input.GetMouseButtonDown (0) && objTipTooltip.activeSelf) {
			DeactiveTutorialTipTooltip ();
		}


	    /* Android back key */
        if (Input.GetKeyDown(KeyCode.Escape)) {
            // The back key closes one thing per press, in priority order: options, the artifact
            // inventory, any popup, then pause. Each branch returns so that one press never closes
            // two layers.
            if (OptionManager.Instance.IsOpend())
            {
                CloseOption();
                return;
            }

            if (ArtifactEquipManager.Instance.IsOpened())
            {
                CloseArtifactInven();
                return;
            }
        
            if (DeactivePopup())
            {
                return;
            }

            if (objPause.activeSelf)
            {
                DisablePause();
                // Closing the pause panel with the back key also puts the game back into PLAY.
                SetState(GameState.PLAY);
                return;
            }

            // After the panels, the game state decides the action: the shop closes, PLAY opens
            // pause, and any other state checks the menu panels.
            if (GetState() == GameState.SHOP)
            {
                CloseShop();
            }
            else
            {
                if (GetState() == GameState.PLAY)
                {
                    ActivePause();
                }
                else
                {
                    // Outside PLAY and SHOP, the first open panel among the main-menu prompt,
                    // rebirth and game over is handled, and game over leads back to the main menu.
                    if (objGotoMenu.activeSelf)
                    {
                        CancelMainMenu();
                        return;
                    }
                    if (objRebirth.activeSelf)
                    {
                        CancelRebirth();
                        return;
                    }
                    if (objGameover.activeSelf)
                    {
                        GotoMainMenu();
                        return;
                    }
                }
            }
        }

		// V fires skill 0 and S uses the special item, and both keys work only in PLAY.
		if (Input.GetKeyDown(KeyCode.V)) {
			if (GetState() == GameState.PLAY) {
				CharacterManager.Instance.SkillAttack(0);
			}
		}

		if (Input.GetKeyDown(KeyCode.S)) {
			if (GetState() == GameState.PLAY) {
				UseSpecialItem();
			}
		}

	}

	/// <summary>
	/// Spawning and distance progress happen on the fixed timestep, so their rate depends on
	/// physics steps and not on the frame rate. Nothing spawns or advances while IsScroll is false.
	/// </summary>
	void FixedUpdate() {
		if (IsScroll ()) {

			PickupDeco ();
			PickupMonster ();
			PickupBonfire ();

			DistanceProceed (updateUnit);
		}
	}
}
