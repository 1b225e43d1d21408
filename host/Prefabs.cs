// The prefabs the scripts load from Resources by path: the sound manager, the pooled effects under
// Effect/PS and the boss effects under BossEffect, registered with the Resources stand-in.
using UnityEngine;

namespace Host
{
	public static class Prefabs
	{
		public static void Register()
		{
			GameObject sound = Engine.CreatePrefab("SoundManager");
			B.C<AudioSource>(sound);
			Resources.Register("Prefab/SoundManager", sound);

			foreach (string n in new[] { "FX_Attack", "FX_Attack_Way", "FX_Ghost", "FX_BossDeath", "FX_Heal", "FX_Lightning",
				"FX_Explosion", "FX_Jump", "FX_Artifact", "FX_HiddenJewel", "FX_UseArtifact", "effect02",
				"FX_Destroy001", "FX_Destroy002", "FX_Destroy003", "FX_Destroy004", "FX_Destroy005" })
				Effect(n, null, 0, 0);
			// The hitting effects: an explosion (tagged at run time by bomb or meteor), the knight's
			// three slashes, the knight's charged sword that flies right, and the sorceress's laser.
			Effect("effect03", null, 0.5f, 0.5f);
			for (int i = 1; i <= 3; i++) Effect("effect05_0" + i, "sword", 0.3f, 0.4f);
			B.Body(Effect("effect07", "power_sword", 0.3f, 0.4f), false);
			Effect("effect08", "laser", 3f, 0.3f);

			foreach (string n in new[] { "01", "03", "04", "05", "06", "07", "09", "11", "12" })
				Resources.Register("BossEffect/Boss_effect_" + n, Engine.CreatePrefab("Boss_effect_" + n));
			GameObject breath = Engine.CreatePrefab("Boss_effect_10");
			breath.tag = "breath";
			B.Box(breath, 1f, 0.3f);
			B.Body(breath, false, true);
			Resources.Register("BossEffect/Boss_effect_10", breath);
		}

		static GameObject Effect(string name, string tag, float w, float h)
		{
			GameObject fx = Engine.CreatePrefab(name);
			B.C<ParticleSystem>(fx);
			if (tag != null) fx.tag = tag;
			if (w > 0)
			{
				B.Box(fx, w, h);
				if (fx.GetComponent<Rigidbody>() == null) B.Body(fx, false, true);
			}
			Resources.Register("Effect/PS/" + name, fx);
			return fx;
		}
	}
}
