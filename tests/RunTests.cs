using System.Linq;
using Host;
using UnityEngine;
using Xunit;
using static Play;

/// <summary>A run in MainScene, driven as a player plays, and the rules it rests on.</summary>
public class RunTests
{
	/// <summary>A new game (Play.Game) with the random numbers seeded, so every run plays the same.</summary>
	static Play Game(string character = "Knight", bool go = true)
	{
		Random.InitState(1);
		return Play.Game(character, go);
	}

	static int Score() { return int.Parse(Play.Text("MainUI/Score")); }

	static MonsterManager[] Monsters() { return Play.Obj("StagePool").GetComponentsInChildren<MonsterManager>(); }

	/// <summary>How far the land scrolled left in 0.2 s (the two tiles leapfrog by 2590).</summary>
	static float Scrolled(Play p)
	{
		float x = Play.Obj("Land1").transform.localPosition.x;
		p.Do("wait 0.2");
		return (x - Play.Obj("Land1").transform.localPosition.x + 2590) % 2590;
	}

	/// <summary>Runs until a monster walks within x of the hero's side of the screen.</summary>
	static MonsterManager WaitMonster(Play p, float x)
	{
		for (int i = 0; i < 100; i++)
		{
			MonsterManager m = Monsters().FirstOrDefault(mm => mm.transform.localPosition.x < x);
			if (m != null) return m;
			p.Do("wait 0.1");
		}
		return null;
	}

	/// <summary>A monster from the pool as PickupMonster places one: table level 1 with the given hp.</summary>
	static MonsterManager Spawn(float x, int hp)
	{
		GameObject go = GameManager.Instance.monsterPool.pop();
		go.transform.localPosition = new Vector3(x, -155, -3);
		go.transform.localEulerAngles = new Vector3(0, 0, -180);
		MonsterProperty data = GameManager.Instance.monsterArray[0];
		data.hp = hp;
		MonsterManager m = go.GetComponent<MonsterManager>();
		m.SetData(data, 0);
		m.UpdateSpeed();
		go.SetActive(true);
		return m;
	}

	[Fact]
	public void GoButtonStartsAndStopsTheRun()
	{
		using (Play p = Game(go: false))
		{
			Assert.Equal(0, Scrolled(p));
			p.Do("tap MainUI/GoButton");
			Assert.True(Scrolled(p) > 0);
			Assert.True(Play.Obj("Character").GetComponent<Animation>().IsPlaying("hero_move"));
			p.Do("tap MainUI/GoButton");
			Assert.Equal(0, Scrolled(p));
			Assert.Empty(Engine.Exceptions);
		}
	}

	// The speed button shows once the stage has been cleared.
	[Fact]
	public void SpeedButtonDoublesTheScrollAndIsSaved()
	{
		using (Play p = Game(go: false))
		{
			Assert.False(Active("MainUI/SpeedButton"));
			EncryptedPlayerPrefs.SetString("Slot0_StateStage", "110000000000");
			Engine.LoadScene("MainScene");
			p.Do("wait 0.1", "tap MainUI/GoButton");
			float slow = Scrolled(p);
			p.Do("tap MainUI/SpeedButton");
			Assert.True(Active("MainUI/SpeedButton/Check"));
			Assert.Equal(1, EncryptedPlayerPrefs.GetInt("SpeedCheck"));
			Assert.InRange(Scrolled(p) / slow, 1.9f, 2.1f);
			p.Do("tap MainUI/SpeedButton");
			Assert.False(Active("MainUI/SpeedButton/Check"));
			Assert.Equal(0, EncryptedPlayerPrefs.GetInt("SpeedCheck"));
			Assert.InRange(Scrolled(p) / slow, 0.9f, 1.1f);
		}
	}

	[Fact]
	public void MonstersComeAndTheirLevelRisesWithDistance()
	{
		using (Play p = Game())
		{
			MonsterManager first = WaitMonster(p, 1000);
			Assert.Equal("Monster 1", first.mon_name);
			Assert.True(first.transform.localPosition.x > 640);
			Assert.Equal("Progress : 0%", Play.Text("MainUI/Progress"));
			p.Do("wait 13");
			Assert.Equal("Progress : 10%", Play.Text("MainUI/Progress"));
			Assert.Empty(Engine.Exceptions);
		}
	}

	// The knight's sword kills the first monster; its coins fly to the gold counter.
	[Fact]
	public void SwordKillsAMonsterForCoinsAndScore()
	{
		using (Play p = Game())
		{
			WaitMonster(p, 0);
			for (int i = 0; i < 20 && EncryptedPlayerPrefs.GetInt("Slot0_killTotal") == 0; i++)
				p.Do("tap MainUI/WSkillButton", "wait 0.3");
			Assert.NotEqual(0, EncryptedPlayerPrefs.GetInt("Slot0_killTotal"));
			Assert.True(Score() >= 500);
			p.Do("wait 2");
			Assert.NotEqual("0 G", Play.Text("MainUI/GoldLabel"));
			Assert.Empty(Engine.Exceptions);
		}
	}

	// The sorceress's fireballs, cast by auto attack when a monster is in range.
	[Fact]
	public void AutoAttackFireballsKillForTheSorceress()
	{
		using (Play p = Game("Sorceress"))
		{
			p.Do("tap MainUI/AutoButton");
			Assert.True(Active("MainUI/AutoButton/Check"));
			Assert.Equal(1, EncryptedPlayerPrefs.GetInt("AutoAttack"));
			WaitMonster(p, 560);
			p.Do("wait 0.2");
			Assert.NotEmpty(Play.Obj("ObjectPool").GetComponentsInChildren<FireballManager>());
			for (int i = 0; i < 30 && EncryptedPlayerPrefs.GetInt("Slot0_killTotal") == 0; i++)
				p.Do("wait 0.1");
			Assert.NotEqual(0, EncryptedPlayerPrefs.GetInt("Slot0_killTotal"));
			Assert.Empty(Engine.Exceptions);
		}
	}

	// Holding the attack button fills the charge bar; releasing it throws the power sword.
	[Fact]
	public void ChargedAttackThrowsThePowerSword()
	{
		using (Play p = Game(go: false))
		{
			MonsterManager m = Spawn(200, 1000);
			p.Do("press MainUI/WSkillButton", "wait 1.6");
			Assert.True(Active("MainUI/ChargeBar"));
			Assert.True(Active("Character/ChargeEffect"));
			p.Do("release MainUI/WSkillButton", "wait 1");
			Assert.False(Active("Character/ChargeEffect"));
			Assert.False(Active("MainUI/ChargeBar"));
			Assert.True(m.hp < 1000);
			Assert.Empty(Engine.Exceptions);
		}
	}

	// The lightning needs a monster on screen; it costs 30 MP.
	[Fact]
	public void LightningSpendsManaOnlyWithAnEnemy()
	{
		using (Play p = Game())
		{
			p.Do("tap MainUI/SkillButton");
			Assert.Contains("Message(Clone)/Label: NoEnemy", p.Screen());
			Assert.Equal("100/100", Play.Text("MainUI/MP/Value"));
			MonsterManager m = WaitMonster(p, 600);
			p.Do("tap MainUI/SkillButton");
			Assert.Equal("70/100", Play.Text("MainUI/MP/Value"));
			Assert.True(m.hp < 30);
			Assert.Empty(Engine.Exceptions);
		}
	}

	// Drink a potion, pick one up from a kill, buy one in the shop.
	[Fact]
	public void PotionsAreDrunkPickedUpAndBought()
	{
		using (Play p = Game(go: false))
		{
			EncryptedPlayerPrefs.SetLong("Slot0_gold", 100);
			Engine.LoadScene("MainScene");
			p.Do("wait 0.1");
			CharacterManager.Instance.Hitted(80);
			int hurt = CharacterManager.Instance.GetCurHP();
			p.Do("tap MainUI/HPPotionButton");
			Assert.Equal((hurt + 50) + "/100", Play.Text("MainUI/HP/Value"));
			Assert.Equal("0", Play.Text("MainUI/HPPotionButton/Label"));
			Assert.Equal(0, EncryptedPlayerPrefs.GetInt("Slot0_hpPotion", -1));
			GameManager.Instance.PickupPotion(new Vector3(0, -100, 0));
			p.Do("wait 2");
			Assert.Equal("1", Play.Text("MainUI/HPPotionButton/Label"));
			p.Do("tap MainUI/ShopButton", "tap Shop/PotionTab", "tap Shop/PotionPanel/hpLabel/Button");
			Assert.Equal("2", Play.Text("MainUI/HPPotionButton/Label"));
			Assert.Equal("54 G", Play.Text("MainUI/GoldLabel"));
			Assert.Equal(54, EncryptedPlayerPrefs.GetLong("Slot0_gold", 0));
			Assert.Empty(Engine.Exceptions);
		}
	}

	[Fact]
	public void CoinsGemsAndKeysFlyToTheirCounters()
	{
		using (Play p = Game(go: false))
		{
			Vector3 at = new Vector3(100, -100, 0);
			GameManager.Instance.DropCoin(123, at);
			GameManager.Instance.DropGem(2, at);
			GameManager.Instance.PickupKey(at);
			p.Do("wait 2");
			Assert.Equal("123 G", Play.Text("MainUI/GoldLabel"));
			Assert.Equal("2", Play.Text("MainUI/Gem"));
			Assert.Equal("1", Play.Text("MainUI/Key"));
			Assert.Equal(2, EncryptedPlayerPrefs.GetInt("Slot0_gem"));
			Assert.Equal(1, EncryptedPlayerPrefs.GetInt("Slot0_key"));
			Assert.Empty(Engine.Exceptions);
		}
	}

	// A dropped elixir flies to the hero, shows on the special button and heals in full when used.
	[Fact]
	public void SpecialItemIsPickedUpAndUsed()
	{
		using (Play p = Game(go: false))
		{
			UITexture slot = Play.Obj("MainUI/SpecialButton/Texture").GetComponent<UITexture>();
			CharacterManager.Instance.Hitted(80);
			GameManager.Instance.PickupSpecailItem(4, new Vector3(100, -100, 0));
			for (int i = 0; i < 40 && slot.mainTexture == null; i++)
				p.Do("wait 0.1");
			Assert.Equal("item5_jump", slot.mainTexture.name);
			Assert.Contains("PotionTip", p.Screen());
			p.Do("tap MainUI/SpecialButton");
			Assert.Equal("100/100", Play.Text("MainUI/HP/Value"));
			Assert.Null(slot.mainTexture);
			Assert.Empty(Engine.Exceptions);
		}
	}

	// Food and the kill combo: two monsters felled by one lightning drop food that scores when the hero runs into it.
	[Fact]
	public void KillComboDropsFoodThatScores()
	{
		using (Play p = Game())
		{
			p.Do("wait 0.8");
			Spawn(550, 1);
			Spawn(590, 1);
			// The food's hop is random and often clears the hero; this throw lands in front of him.
			Random.InitState(1);
			p.Do("tap MainUI/SkillButton");
			Assert.Equal("2KILL", Play.Text("MainUI/Kill"));
			Assert.Equal(500 + 1000, Score());
			p.Do("wait 3");
			Assert.Equal(1500 + 320, Score());
			Assert.False(Active("MainUI/Kill"));
			Assert.Equal(2, EncryptedPlayerPrefs.GetInt("Slot0_maxKill"));
			Assert.Empty(Engine.Exceptions);
		}
	}

	// Two pots broken by touch within half a second pay double the second time.
	[Fact]
	public void TouchedPotsBreakWithACombo()
	{
		using (Play p = Game())
		{
			DecoManager[] pots = null;
			for (int i = 0; i < 200; i++)
			{
				pots = Play.Obj("StagePool").GetComponentsInChildren<DecoManager>().Where(d => Mathf.Abs(d.transform.localPosition.x - 100) < 500).ToArray();
				if (pots.Length >= 2) break;
				p.Do("wait 0.1");
			}
			Commands.Touch(pots[0].gameObject, true, true);
			p.Do("wait 0.1");
			Assert.Equal(100, Score());
			Commands.Touch(pots[1].gameObject, true, true);
			Assert.Contains("2X", p.Screen());
			p.Do("wait 2");
			Assert.Equal(100 + 200, Score());
			Assert.NotEqual("0 G", Play.Text("MainUI/GoldLabel"));
			Assert.Empty(Engine.Exceptions);
		}
	}

	// Taps on a monster in the air count hits; the combo scores when it ends and the stage best is saved.
	[Fact]
	public void AirTapsMakeAHitComboThatScores()
	{
		using (Play p = Game(go: false))
		{
			p.Do("wait 0.8");
			MonsterManager m = Spawn(200, 1000);
			m.Hitted(9);
			for (int i = 0; i < 3; i++)
				p.Do("tap StagePool/Monster(Clone)", "wait 0.02");
			Assert.Equal("3HIT", Play.Text("MainUI/Hit"));
			Assert.Equal(0, Score());
			p.Do("wait 1.2");
			Assert.False(Active("MainUI/Hit"));
			Assert.Equal(300, Score());
			Assert.Equal(300, EncryptedPlayerPrefs.GetInt("Slot0_1highscore"));
			Assert.Empty(Engine.Exceptions);
		}
	}

	/// <summary>Damage by attack type against the monster's defences, criticals ×1.5 (never on an
	/// airborne counter or a lamp blast), and the knockback that throws a monster into the air.</summary>
	[Fact]
	public void DamageModel()
	{
		using (Play p = Game(go: false))
		{
			CharacterManager c = CharacterManager.Instance;
			int skill = c.GetSkillAtk();
			c.SetRateCritical(0);
			MonsterManager air = Spawn(200, 1000);
			air.Hitted(9);
			Assert.Equal(MonsterManager.MonState.AIR, air.GetState());
			Assert.InRange(1000 - air.hp, c.GetBombAtk() * 12 / 10 + 1, c.GetBombAtk() * 12 / 10 + 5);
			int hp = air.hp;
			c.SetRateCritical(100);
			air.Hitted(1);
			Assert.InRange(hp - air.hp, (int)(skill * 1.5f) + 1, (int)(skill * 1.5f) + 5);

			MonsterManager ground = Spawn(-300, 1000);
			ground.Hitted(1);
			Assert.InRange(1000 - ground.hp, (int)((skill + 1) * 1.5f), (int)((skill + 5) * 1.5f));
			Assert.Contains("CRITICAL", p.Screen());

			MonsterProperty armoured = GameManager.Instance.monsterArray[0];
			armoured.hp = 1000;
			armoured.p_def = armoured.m_def = 10000;
			MonsterManager tank = Spawn(400, 1);
			tank.SetData(armoured, 0);
			c.SetRateCritical(0);
			tank.Hitted(0);
			Assert.InRange(1000 - tank.hp, 1, 5);
			hp = tank.hp;
			tank.Hitted(1);
			Assert.InRange(hp - tank.hp, 1, 5);
			hp = tank.hp;
			c.SetRateCritical(100);
			tank.Hitted(3);
			Assert.InRange(hp - tank.hp, 1000 / 3 + 1, 1000 / 3 + 5);
			Assert.Empty(Engine.Exceptions);
		}
	}

	/// <summary>A potion is kept at full HP or MP, and nothing happens with none left.</summary>
	[Fact]
	public void PotionRefusals()
	{
		using (Play p = Game(go: false))
		{
			p.Do("tap MainUI/HPPotionButton", "tap MainUI/ManaPotionButton");
			string screen = p.Screen();
			Assert.Contains("Label: FullHP", screen);
			Assert.Contains("Label: FullMP", screen);
			Assert.Equal("1", Play.Text("MainUI/HPPotionButton/Label"));
			Assert.Equal("1", Play.Text("MainUI/ManaPotionButton/Label"));
			CharacterManager.Instance.Hitted(80);
			p.Do("tap MainUI/HPPotionButton");
			string hp = Play.Text("MainUI/HP/Value");
			p.Do("tap MainUI/HPPotionButton");
			Assert.Equal(hp, Play.Text("MainUI/HP/Value"));
			Assert.Equal("0", Play.Text("MainUI/HPPotionButton/Label"));
			Assert.Empty(Engine.Exceptions);
		}
	}

	// The angel that flies by; touching it gives one of the first ten artifacts and counts the angel.
	[Fact]
	public void TouchedAngelGivesAnArtifact()
	{
		using (Play p = Play.Game())
		{
			p.Do("send GameManager ActiveAngel");
			Assert.True(Play.Obj("Angel").activeSelf);
			p.Do("tap Angel");
			Assert.False(Play.Obj("Angel").activeSelf);
			Assert.Equal(1, EncryptedPlayerPrefs.GetString("Slot0_artifact").Substring(0, 10).Count(c => c == '1'));
			Assert.Equal(1, EncryptedPlayerPrefs.GetInt("Slot0_countAngel"));
			Assert.Empty(Engine.Exceptions);
		}
	}
}
