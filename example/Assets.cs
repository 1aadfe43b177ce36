// The host's part: the blank placeholder assets that the scripts load through Resources. No art
// and no sound: models are bare renderers, clips are named blanks. The track sections are laid
// out so that lanes 2 and 3 carry coins, a star and a power-up slot, while trains and barriers
// stand in lanes 1 and 4; from section 6 on, barriers close lanes 2 and 3 too, lane 3's an
// overhead one on odd sections.
using UnityEngine;
using static Example.Build;

namespace Example
{
	static class Assets
	{
		public const int Sections = 34;

		public static readonly string[] Sounds =
		{
			"Snd_Coin", "Snd_PowerUp", "Snd_Dodge", "Snd_HitDeath_A", "Snd_HitDeath_B", "Snd_Jump", "Snd_Smash_A",
			"Snd_Smash_B", "Snd_Stumble", "Snd_FemaleChase", "Snd_Count", "Snd_FemaleHey", "Snd_MaleOhOh", "Snd_Music",
		};

		public static void Register()
		{
			foreach (string sound in Sounds) Host.AddAsset("Sounds/" + sound, new AudioClip(sound));
			foreach (string item in new[] { "Magnet", "DoubleX", "Shield", "Turbo", "FirstAid" })
				Host.AddAsset("InGame/Models/Items/" + item, Model(item, null));
			Host.AddAsset("InGame/Prefabs/startup/PrefabMoveBack", Model("PrefabMoveBack", null));

			GameObject coin = Coin(null, 0f, 0f);
			Host.AddAsset("InGame/Prefabs/Items/Coin", coin);
			Host.AddAsset("InGame/Prefabs/pf_DemoSet/Demo_00", Section("Demo_00", 0, coin.transform));
			for (int i = 0; i < Sections; i++)
				Host.AddAsset("InGame/Prefabs/Pf_Obstacles/Section_" + i.ToString("00"), Section("Section_" + i.ToString("00"), i, coin.transform));
		}

		static GameObject Coin(Transform parent, float x, float z)
		{
			GameObject coin = Box("Coin", parent, x, 0.5f, z, 1f, 1f, 1f);
			coin.tag = "Coin";
			coin.AddComponent<Coin_Controller>();
			Model("Obj_Coin", coin.transform, 0f, 0.5f, 0f);
			return coin;
		}

		static GameObject Section(string name, int index, Transform coinPrefab)
		{
			GameObject section = Obj(name, null);
			section.AddComponent<ObstaclePrefab_Controller>();
			Transform s = section.transform;

			Transform coins = Tagged("Coins", "Coin_Parent", s).transform;
			for (float z = 4f; z <= 20f; z += 4f)
			{
				Coin(coins, Lane2, z);
				Coin(coins, Lane3, z);
			}

			Transform barriers = Tagged("Barriers", "Barricade_Parent", s).transform;
			Barrier(s, barriers, Lane1, 10f);
			Barrier(s, barriers, Lane4, 10f);
			if (index >= 6)
			{
				Barrier(s, barriers, Lane2, 40f);
				// Odd sections from 7 on have an overhead barrier in lane 3: roll under it.
				if (index % 2 == 1) Box("OverheadBarrier", barriers, Lane3, 0.8f, 40f, 2f, 4.5f, 0.5f);
				else Barrier(s, barriers, Lane3, 40f);
			}

			Transform trains = Tagged("Trains", "Loco_Parent", s).transform;
			Box("Train", trains, Lane1, 0f, 40f, 2f, 3f, 20f);
			Box("Train", trains, Lane4, 0f, 40f, 2f, 3f, 20f);

			Star(s, Lane3, 24f);
			PowerUpSlot(s, Lane2, 28f);

			if (index % 2 == 0)
			{
				CoinChain_Controller arch = Obj("CoinArch", s, Lane2, 0f, 36f).AddComponent<CoinChain_Controller>();
				arch.CoinPrefab = coinPrefab;
			}

			if (index % 3 == 0)
			{
				// The train stands 75 behind its start and runs down lane 4 once the runner
				// crosses the trigger at the section's start.
				DynamicLocomotive_Controller loco = Obj("DynamicLoco", s).AddComponent<DynamicLocomotive_Controller>();
				Box("TriggerPrefab", loco.transform, 0f, 0f, 0f, 10f, 3f, 1f);
				loco.DynamicLocoObject = Box("MovingTrain", trains, Lane4, 0f, -20f, 2f, 3f, 10f).transform;
			}
			return section;
		}

		static void Barrier(Transform section, Transform barriers, float x, float z)
		{
			Box("Barrier", barriers, x, 0f, z, 2f, 1f, 0.5f);
			// The detector floats above the barrier, so only a jumping runner passes through it.
			Box("JumpOver", section, x, 2.2f, z, 2f, 1.6f, 0.5f).AddComponent<JumpOverDetector_Controller>();
		}

		static void Star(Transform section, float x, float z)
		{
			GameObject star = Box("Star", section, x, 0.5f, z, 1f, 1f, 1f);
			Model("Obj_Star", star.transform, 0f, 0.5f, 0f);
			star.AddComponent<Star_Controller>().CombineFXQuad = LeafQuad(star.transform);
		}

		static void PowerUpSlot(Transform section, float x, float z)
		{
			GameObject slot = Box("PowerUpSlot", section, x, 0f, z, 1.5f, 2f, 1f);
			slot.AddComponent<PowerUp_Controller>().CombineFXQuad = LeafQuad(slot.transform);
		}
	}
}
