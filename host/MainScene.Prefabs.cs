// MainScene's prefabs, made once per process: the 19 objects GameManager pools and the shop's monster
// grid item. Sizes are in the local units the pools scale them by (128, 64, 40 or 1 NGUI pixels).
// Things that scroll with the land move by Translate(right) and are turned 180° so that moves them left.
using UnityEngine;

namespace Host
{
	public static partial class MainScene
	{
		static GameObject damage, deco, monster, coin, gem, key, potion, manaPotion, treasure, usedKey, special, message,
			bonfire, fireball, bomb, meteo, hornshot, bossFire, food, shopMonster;

		static void MakePrefabs()
		{
			if (damage != null) return;
			damage = Engine.CreatePrefab("Damage");
			B.C<UILabel>(damage);
			B.Body(damage);

			deco = Scroller<DecoManager>("Deco", "Deco");
			Box(deco, 0.8f, 0.8f);
			B.Body(deco, false, true);
			treasure = Scroller<TreasureManager>("Treasure", null);
			Box(treasure, 0.8f, 0.8f);
			bonfire = Scroller<BonfireManager>("Bonfire", null);
			food = Scroller<FoodManager>("Food", null);
			Box(food, 0.5f, 0.5f);
			B.Body(food);

			// Monsters are turned by the code when they spawn; gravity lands them on their row at once.
			monster = Engine.CreatePrefab("Monster");
			monster.tag = "Monster";
			B.C<MeshRenderer>(monster);
			B.Anim(monster, false, "monster_knockback");
			Box(monster, 0.8f, 0.8f);
			// Drag as after a knockback, so pushes and hits die out instead of drifting the monster for good.
			B.Body(monster).drag = 3;
			GameObject bar = B.Go(monster, "miniHpUI");
			bar.transform.localPosition = new Vector3(0, 0.6f, 0);
			bar.transform.localScale = new Vector3(-1 / 128f, 1 / 128f, 1);
			B.C<UISprite>(bar, "miniHpBar");
			B.C<MonsterManager>(monster);

			// Pickups pop up and fall (mass 2 keeps the hop on screen), then fly to their counter.
			coin = Pickup<CoinManager>("Coin");
			B.C<UISprite>(coin);
			gem = Pickup<GemManager>("Gem");
			key = Pickup<KeyManager>("Key");
			potion = Pickup<PotionManager>("Potion");
			manaPotion = Pickup<ManaPotionManager>("ManaPotion");
			special = Pickup<SpecialItemManager>("Special");
			foreach (GameObject p in new[] { gem, key, potion, manaPotion, special })
				B.C<MeshRenderer>(p);
			usedKey = Pickup<UsedKeyManager>("UsedKey");
			B.C<UISprite>(usedKey);

			// Floating text: no gravity, it only drifts by the push it is given.
			message = Engine.CreatePrefab("Message");
			B.C<UIPanel>(message);
			B.Body(message, false);
			B.Label(message, "Label");
			B.C<UISprite>(message, "background");

			// The sorceress's fireball: Translate(left), so turned to fly right.
			fireball = Engine.CreatePrefab("Fireball");
			fireball.tag = "Fireball";
			fireball.transform.localEulerAngles = new Vector3(0, 0, 180);
			B.C<MeshRenderer>(fireball);
			Box(fireball, 0.8f, 0.8f);
			B.Body(fireball, false, true);
			B.C<FireballManager>(fireball);

			bomb = Thrown<BombManager>("Bomb", null, true);
			meteo = Thrown<MeteoManager>("Meteo", null, true);
			// The boss shots keep the prefab's own world size (64 px) when pooled.
			hornshot = Thrown<HornshotManager>("Hornshot", "hornshot", false);
			bossFire = Thrown<BossFireManager>("BossFire", "bossfire", false);
			hornshot.transform.localScale = bossFire.transform.localScale = Vector3.one * (64f / Screen.height * 2f);
			Box(hornshot, 1, 1);
			Box(bossFire, 1, 1);

			// One monster level in the shop grid: NGUITools.AddChild clones it as "<id>(Clone)".
			shopMonster = Engine.CreatePrefab("MonsterItem");
			B.C<ShopMonsterManager>(shopMonster);
			B.C<UITexture>(shopMonster, "MonsterTexture");
			B.C<MonsterTooltip>(shopMonster, "MonsterTexture");
			B.C<BoxCollider>(shopMonster, "MonsterTexture");
			B.Label(shopMonster, "Money/Label");
			B.C<UITexture>(B.Button(shopMonster, "Button", shopMonster, "ClickUp", "Buy"), "Texture");
			B.Label(shopMonster, "Undefined", "?");
		}

		static GameObject Scroller<T>(string name, string tag) where T : Component
		{
			GameObject p = Engine.CreatePrefab(name);
			if (tag != null) p.tag = tag;
			p.transform.localEulerAngles = new Vector3(0, 0, 180);
			B.C<MeshRenderer>(p);
			B.C<T>(p);
			return p;
		}

		static GameObject Pickup<T>(string name) where T : Component
		{
			GameObject p = Engine.CreatePrefab(name);
			B.Body(p).mass = 2;
			B.C<T>(p);
			return p;
		}

		static GameObject Thrown<T>(string name, string tag, bool gravity) where T : Component
		{
			GameObject p = Engine.CreatePrefab(name);
			if (tag != null) p.tag = tag;
			B.C<MeshRenderer>(p);
			Box(p, 0.5f, 0.5f);
			B.Body(p, gravity);
			B.C<T>(p);
			return p;
		}
	}
}
