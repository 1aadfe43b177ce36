// The host's part: the "Splash" and "Game" scenes, built in code with the objects, children and
// field links the scripts look up. Objects are made in the order they wake and start: the
// managers that others read come first, as the engine's script order puts them.
using UnityEngine;
using static Example.Build;

namespace Example
{
	static class Scenes
	{
		public static void Splash()
		{
			SplashScreen splash = Obj("Splash", null).AddComponent<SplashScreen>();
			splash.loadingObject = Label("Loading", splash.transform, "Loading...").gameObject;
		}

		public static void Game()
		{
			// Each manager's Instance, set as it wakes, is read by the scripts made below;
			// GameManager's Update, for one, reads GameAttributes.Instance and
			// PowerUp_Manager.Instance.
			GameManager gameManager = Obj("GameManager", null).AddComponent<GameManager>();
			PluginManager plugins = Obj("PluginManager", null).AddComponent<PluginManager>();
			plugins.FacebookPage = "the game's Facebook page";
			plugins.ShareText = "Run with me on four lanes of trains and barriers!";
			GameAttributes attributes = Obj("GameAttributes", null).AddComponent<GameAttributes>();
			// The runner moves forward at this speed and the score gains the same amount per
			// second: one second of running adds 15 at multiplier 1, or 30 while 2X is on.
			attributes.MoveSpeed = 15f;
			attributes.Materials = new[] { new Material("Mat_City") };
			Obj("SoundManager", null).AddComponent<SoundManager>();
			AudioSource music = Obj("MusicManager", null).AddComponent<AudioSource>();
			// The clip comes from the table Assets.Register fills under "Sounds/"; it loops, and
			// MusicManager only starts or stops it.
			music.clip = (AudioClip)Resources.Load("Sounds/Snd_Music");
			music.loop = true;
			music.gameObject.AddComponent<MusicManager>();
			Mgr_Missions missions = Obj("Mgr_Missions", null).AddComponent<Mgr_Missions>();
			Mgr_DailyMissions dailyMissions = Obj("Mgr_DailyMissions", null).AddComponent<Mgr_DailyMissions>();
			Obj("InputManager", null).AddComponent<Input_Manager>();

			// The player is built before PowerUp_Manager, whose turbo effect is the player's
			// TurboFX child looked up below.
			Player_Controller player = Player();
			PowerUp_Manager powerUps = Obj("PowerUp_Manager", null).AddComponent<PowerUp_Manager>();
			foreach (string bar in new[] { "A", "B", "C", "D" })
				Sprite("Icon", Control<dfProgressBar>("ProgressBar_" + bar, powerUps.transform, false).transform, "");
			powerUps.Main2D = Obj("Main2D", null).AddComponent<dfAtlas>();
			powerUps.NewAtlas = Obj("NewAtlas", null).AddComponent<dfAtlas>();
			powerUps.turboEffect = player.transform.FindChild("TurboFX").gameObject;

			CinematicManager cinematic = Obj("CinematicManager", null).AddComponent<CinematicManager>();
			cinematic.MainMenuCamera = Obj("MainMenuCamera", null, 0f, 6f, -50f).transform;
			cinematic.MainMenuCamera.gameObject.AddComponent<MMCamera_Controller>();
			// The player camera stands over Lane2, the runner's start lane, 5 up and 10 behind,
			// and starts inactive until the cinematic switches cameras.
			SmoothFollow follow = Obj("PlayerCamera", null, Lane2, 5f, -10f).AddComponent<SmoothFollow>();
			follow.target = player.transform;
			follow.Follow = true;
			follow.LookAtOffHeight = 1f;
			follow.gameObject.SetActive(false);
			cinematic.PlayerCamera = follow.transform;
			Obj("PlayerLight", null, 0f, 10f, -5f).AddComponent<SmoothLookAt>().Target = player.transform;
			Obj("PlayerShadow", null).AddComponent<PlayerFollower>().mTargetToFollow = player.transform;
			Environment();

			// The menus come after the managers because they are handed the two missions managers
			// to link their pop-ups.
			Menus(gameManager, missions, dailyMissions);

			Obj("Startup", null).AddComponent<Startup_Controller>();
			Obj("ObstacleManager", null).AddComponent<ObstacleManager>();
			Obj("PoolTimerManager", null).AddComponent<PoolTimerManager>();
			Obj("ObstacleDestroyer", null).AddComponent<ObstacleDestroyer_Controller>();
			GameObject fps = Obj("FPS", null);
			fps.AddComponent<FPSPrint>().textStyle = new GUIStyle();
			fps.AddComponent<FPS_Lock>().TargetFPS = 30;
			Obj("ScreenShot", null).AddComponent<TakeScreenShot>();
		}

		static Player_Controller Player()
		{
			// The runner stands on y 0 with a 2-high collider, so when not jumping a roll passes
			// under the overhead barrier, whose bottom is at 0.8, but not under a ground barrier,
			// whose bottom is at 0.
			GameObject player = Box("Player", null, Lane2, 0f, 0f, 1f, 2f, 1f);
			player.tag = "Player";
			Player_Controller controller = player.AddComponent<Player_Controller>();
			controller.CoinHitEffect = Model("CoinHit", player.transform, 0f, 1f, 0f);
			// The effect starts hidden; ShowCoinHit shows it for a quarter of a second.
			controller.CoinHitEffect.SetActive(false);
			GameObject shield = Obj("ShieldFX", player.transform, 0f, 1f, 0f);
			shield.AddComponent<Animator>();
			Model("Bubble", shield.transform);
			shield.AddComponent<ShieldFX_Controller>();
			GameObject effect = Obj("PowerUpEffect", player.transform, 0f, 1f, 0f);
			foreach (string side in new[] { "A", "B" })
				Obj("Trail_0" + side, Obj("Pivot_0" + side, effect.transform).transform).AddComponent<TrailRenderer>();
			effect.AddComponent<PowerUpEffect_Controller>().EffectMaterial = new Material("Mat_Effect");
			// TurboFX starts inactive and is found by name in Game to become the power-up
			// manager's turbo effect.
			Model("TurboFX", player.transform).SetActive(false);
			return controller;
		}

		static void Environment()
		{
			GameObject water = Model("Water", null, 20f, -1f, 0f);
			water.GetComponent<MeshRenderer>().material = new Material("Mat_Water");
			water.AddComponent<Water_Controller>().AnimSpeed = new Vector2(0.1f, 0f);
			GameObject city = Obj("City", null, -15f, 0f, 0f);
			// The three buildings stand 20 apart along z, at 0, 20 and 40, each with a cube mesh
			// from Cube().
			for (int i = 0; i < 3; i++)
			{
				GameObject building = Model("Building_" + i, city.transform, 0f, 0f, i * 20f);
				building.AddComponent<MeshFilter>().mesh = Cube();
			}
			Mat_Item item = city.AddComponent<Mat_Item>();
			item.meshFilters = new MeshFilter[0];
		}

		static void Menus(GameManager gameManager, Mgr_Missions missions, Mgr_DailyMissions dailyMissions)
		{
			dfPanel main = Panel("MainUI", null, false);
			MainUI_Controller mainUI = main.gameObject.AddComponent<MainUI_Controller>();
			Button("Btn_Play", main.transform, "Play");
			Button("Btn_Shop", main.transform, "Shop");
			Button("Btn_Missions", main.transform, "Missions");
			// The sound icon is a sprite inside the sound button, linked to MainUI_Controller so
			// it can swap the sprite.
			mainUI.Icon_Sound = Sprite("Icon_Sound", Button("Btn_Sound", main.transform, "").transform, "Icon_SoundON").transform;
			Button("Btn_LeaderBoard", main.transform, "Leaderboard");
			Button("Btn_FB_Like", main.transform, "Like us");
			Button("Btn_Rate", main.transform, "Rate");
			Button("Btn_Share", main.transform, "Share");
			mainUI.Remove_Ads_Button = Button("Btn_Remove_Ads", main.transform, "Remove ads").gameObject;

			Shop();
			Missions();

			// Both labels start at "0"; GameOver_Controller overwrites them with the run's score
			// and coins whenever the menu is shown.
			dfPanel gameOver = Panel("GameOver", null, false);
			GameOver_Controller gameOverUI = gameOver.gameObject.AddComponent<GameOver_Controller>();
			gameOverUI.Lbl_Score = Label("Lbl_Score", gameOver.transform, "0");
			gameOverUI.Lbl_Coins = Label("Lbl_Coins", gameOver.transform, "0");
			Button("Btn_MainMenu", gameOver.transform, "Main menu");
			Button("Btn_Share", gameOver.transform, "Share");

			dfPanel tutorials = Panel("Tutorials", null, false);
			tutorials.gameObject.AddComponent<Tutorials_Controller>();
			Label("Lbl_Tutorial", tutorials.transform, "Swipe left or right to change lane, up to jump, down to roll.");
			Button("Btn_Continue", tutorials.transform, "Continue");

			dfPanel buyCoins = Panel("BuyCoins", null, false);
			Buy_Controller buy = buyCoins.gameObject.AddComponent<Buy_Controller>();
			// The label starts hidden; Buy_Controller shows it only when the panel opens with
			// NotEnoughCoins set.
			buy.Lbl_NotEnoughCoins = Label("Lbl_NotEnoughCoins", buyCoins.transform, "Not enough coins", false);
			Button("Btn_Buy", buyCoins.transform, "Buy coins");
			Button("Btn_Close", buyCoins.transform, "Close");

			GameObject userPopUp = Obj("UserPopUp", null);
			// Five offers give panels UI_UPU_0 to UI_UPU_4, each with the same Yes and No thanks
			// buttons; the first and last carry the same text.
			string[] offers = { "Rate the game?", "Share the game on Facebook?", "Share your best score on Facebook?", "Share the game?", "Rate the game?" };
			for (int i = 0; i < offers.Length; i++)
			{
				dfPanel offer = Panel("UI_UPU_" + i, userPopUp.transform);
				Label("Lbl_Offer", offer.transform, offers[i]);
				Button("Btn_Yes", offer.transform, "Yes");
				Button("Btn_NoThanks", offer.transform, "No thanks");
			}
			// UserPopUp is added only after all its offer panels exist under it.
			userPopUp.AddComponent<UserPopUp>();

			dfPanel pause = Panel("PauseUI", null, false);
			Label("Lbl_Paused", pause.transform, "Paused");
			// Only the panel's transform is linked; GameManager.ShowHide_PauseUI switches its
			// enabled and visible flags together.
			gameManager.PauseUI = pause.transform;

			// Each missions manager gets its own pop-up, built identically.
			missions.MissionPopUp = PopUp("MissionPopUp");
			dailyMissions.MissionPopUp = PopUp("DailyMissionPopUp");
		}

		static Transform PopUp(string name)
		{
			dfPanel popUp = Panel(name, null);
			// It rests above the screen's top edge and slides 250 down into view.
			popUp.Position = new Vector3(0f, 250f, 0f);
			Label("PopUp_Label", popUp.transform, "");
			// Inactive as well, so GameObject.Find and the click command miss it until a script
			// activates it.
			popUp.gameObject.SetActive(false);
			return popUp.transform;
		}

		static void Shop()
		{
			dfPanel panel = Panel("Shop", null, false);
			Shop_Controller shop = panel.gameObject.AddComponent<Shop_Controller>();
			foreach (string powerUp in new[] { "Magnet", "DoubleX", "Shield", "Turbo" })
			{
				dfPanel level = Panel("PL_" + powerUp, panel.transform);
				// Each power-up's level bar has five slots, Slot_01 to Slot_05, all showing the
				// same sprite.
				for (int i = 1; i <= 5; i++) Sprite("Slot_0" + i, level.transform, "Slot_LevelUp");
				level.gameObject.AddComponent<PowerUpLevel_Controller>();
				Button("Btn_Buy_" + powerUp, panel.transform, "Buy");
				// The cost label's member name is "NUC_" plus the power-up's name, so a power-up
				// added to this list needs a matching shop member.
				Bound("Lbl_Coin_" + powerUp, panel.transform, shop, "NUC_" + powerUp);
			}
			Button("Btn_Buy_AidKit", panel.transform, "Buy health kit");
			Bound("Lbl_Coin_AidKit", panel.transform, shop, "NUC_AidKit");
			dfLabel[] skipLabels = new dfLabel[3];
			GameObject[] parents = new GameObject[3], completed = new GameObject[3];
			// Each mission row's Completed panel is built as a sibling of the row under the shop
			// panel, not inside it, so the two can be shown or hidden separately.
			for (int i = 0; i < 3; i++)
			{
				parents[i] = Panel("Mission_Parent_" + (i + 1), panel.transform).gameObject;
				skipLabels[i] = Label("Lbl_Mission", parents[i].transform, "");
				Button("Btn_Skip", parents[i].transform, "Skip");
				Bound("Lbl_Coin", parents[i].transform, shop, "NUC_SkipMission" + (i + 1));
				completed[i] = Panel("Mission_Completed_" + (i + 1), panel.transform).gameObject;
				Label("Lbl_Completed", completed[i].transform, "Completed");
			}
			// The arrays are linked to the numbered shop fields in order, so row i + 1 goes to the
			// fields ending in i + 1.
			shop.DF_SKIP_MISSION_LABEL_1 = skipLabels[0];
			shop.DF_SKIP_MISSION_LABEL_2 = skipLabels[1];
			shop.DF_SKIP_MISSION_LABEL_3 = skipLabels[2];
			shop.Mission_Parent_1 = parents[0];
			shop.Mission_Parent_2 = parents[1];
			shop.Mission_Parent_3 = parents[2];
			shop.Mission_Completed_1 = completed[0];
			shop.Mission_Completed_2 = completed[1];
			shop.Mission_Completed_3 = completed[2];
			shop.button_Get_FreeCoins = Button("Btn_FreeCoins", panel.transform, "Free coins");
			Button("Btn_BuyCoins", panel.transform, "Buy coins");
			Button("Btn_Back", panel.transform, "Back");
			// The totals labels bind to the shop's TotalCoin and TotalKey members, so they change
			// whenever those do.
			Bound("Lbl_TotalCoins", panel.transform, shop, "TotalCoin");
			Bound("Lbl_TotalKeys", panel.transform, shop, "TotalKey");
		}

		/// <summary>A label that the GUI's data binding keeps showing a field of the shop.</summary>
		static void Bound(string name, Transform parent, Shop_Controller shop, string field)
		{
			dfLabel label = Label(name, parent, "");
			// The binding reads the shop member named by field and writes it into the label's Text
			// property.
			dfPropertyBinding binding = label.gameObject.AddComponent<dfPropertyBinding>();
			binding.DataSource = shop;
			binding.SourceMember = field;
			binding.DataTarget = label;
			binding.TargetMember = "Text";
		}

		static void Missions()
		{
			dfPanel panel = Panel("MissionUI", null, false);
			MissionUI_Controller missionUI = panel.gameObject.AddComponent<MissionUI_Controller>();

			Transform set = Panel("MissionSet", panel.transform).transform;
			for (int i = 1; i <= 3; i++)
			{
				Transform row = Panel("Mission_0" + i, set).transform;
				Label("Mission_Label", row, "");
				// Each row starts with its pending icon shown and its OK icon hidden.
				Sprite("Mission_PG", row, "Icon_Pending");
				Sprite("Misson_OK", row, "Icon_OK", false);
			}
			Label("LBL_NxtScoreLevel", set, "");
			// The congratulations label starts hidden, under the same set as the three rows.
			Label("LBL_Congrats", set, "All missions complete!", false);
			missionUI.MissionSetParent = set;

			Transform daily = Panel("DailyMissionSet", panel.transform).transform;
			Label("LBL_DataConnection", daily, "Daily missions need a data connection.");
			Label("LBL_Next_Mission", daily, "");
			// Five daily rows, Day 1 to Day 5, each carry three state icons, of which only the
			// pending one starts shown.
			for (int i = 1; i <= 5; i++)
			{
				Transform row = Panel("D_Mission_0" + i, daily).transform;
				Label("Lbl_Day", row, "Day " + i);
				Sprite("Mission_PG", row, "Icon_Pending");
				Sprite("Mission_OK", row, "Icon_OK", false);
				Sprite("Mission_CD", row, "Icon_Play", false);
			}
			Label("LBL_NxtScoreLevel", daily, "");
			missionUI.DailyMissionSetParent = daily;
			// The back button sits on the mission panel itself, outside both sets.
			Button("Btn_Back", panel.transform, "Back");
		}
	}
}
