// The Talent level, as its scene holds it: the talent, bow and magic tables, the tips, the cost,
// confirm, equip and daily-reward groups, the shop, the tutorial's dialogs and a GameUIController of
// its own; and the Loading level, which goes on to GameRunningData.NextScene.
using UnityEngine;
using static Host.Scene;

namespace Host
{
	/// <summary>
	/// Builds the Talent level in code, plus the one-script Loading level. The talent tables, tips,
	/// confirm group and shop are created and wired first. The shop's groups are hidden after their
	/// Wire call. The talent screen's nested groups are wired parent first, so each inner
	/// WireFields call finds its parent already made.
	/// </summary>
	static class TalentLevel
	{
		public static void Build()
		{
			GameObject camera = Obj("MainCamera", null, "MainCamera");
			camera.transform.position = new Vector3(0, 0, -100);
			Add<Camera>(camera);
			Script<TalentData>("TalentData");
			GameUIController ui = Script<GameUIController>("UIController", null, "UIController");
			TutorialManager tutorial = Tutorial.Build(ui.gameObject);

			TalentManager talent = Script<TalentManager>("TalentManager");
			talent.GameUIController = ui.gameObject;
			talent.TutorialManager = tutorial.gameObject;
			// The camera component is stored in two fields at once.
			talent.CameraObject = talent.m_Camera = camera.GetComponent<Camera>();
			talent.TalentUI = Obj("TalentUI", talent.gameObject);
			// Creates six tables; only the first three receive units below.
			talent.Classify = Objs("Table", 6, talent.TalentUI);
			// The units are Talent_00 to Talent_08, Weapon_00 to Weapon_22 and Magic_00 to
			// Magic_09.
			talent.Classify_01 = Units("Talent", 9, talent.Classify[0]);
			talent.Classify_02 = Units("Weapon", 23, talent.Classify[1]);
			talent.Classify_03 = Units("Magic", 10, talent.Classify[2]);
			talent.TalentPreIcons = Objs("TalentPreIcon", 6, talent.TalentUI);
			talent.MagicPreIcons = Objs("MagicPreIcon", 6, talent.TalentUI);
			// The tabs are Tab_01 to Tab_03, all under TalentUI.
			talent.RadioBtn_Tab = Array(3, i => Script<UIRadioBtn>("Tab_0" + (i + 1), talent.TalentUI));
			talent.TalentAnimation = Array(2, i => { GameObject go = Obj("TalentAnimation_0" + i, talent.gameObject); Add<Animation>(go); return go; });
			talent.TalentTipsGroup = Script<TipsUnit>("TalentTipsGroup", talent.TalentUI).gameObject;
			talent.MagicTipsGroup = Script<TipsUnit>("MagicTipsGroup", talent.TalentUI).gameObject;
			foreach (GameObject tips in new[] { talent.TalentTipsGroup, talent.MagicTipsGroup }) Wire(tips.GetComponent<TipsUnit>());
			talent.ConfrimUI = Obj("ConfrimUI", talent.gameObject);
			// These two are placed under ConfrimUI before the final Wire, which would otherwise
			// put them under TalentUI.
			WireFields(talent, talent.ConfrimUI, "Confirm_Coins", "Confirm_Meat");
			talent.DailyGroup = Obj("DailyGroup", talent.gameObject, null, false);

			ShopManager shop = Script<ShopManager>("ShopManager");
			shop.ShopUI = Obj("ShopUI", shop.gameObject);
			shop.Tabs = Objs("ShopTab", 4, shop.ShopUI);
			shop.Tab_01 = Objs("Pack", 6, shop.Tabs[0]);
			// Creates four wired shop units, GemBow_01 to GemBow_04, under the second tab.
			shop.Tab_02 = Array(4, i => { ShopUnit unit = Script<ShopUnit>("GemBow_0" + (i + 1), shop.Tabs[1]); Wire(unit); return unit.gameObject; });
			shop.RadioBtn_Tab = Array(4, i => Script<UIRadioBtn>("ShopRadio_0" + (i + 1), shop.ShopUI));
			shop.ConfirmUI = Obj("ConfirmUI", shop.gameObject);
			WireFields(shop, shop.ConfirmUI, "ConfirmDescription", "ConfirmDescription_KR_Coins", "ConfirmDescription_KR_Meat", "ConfirmNumber_Coins", "ConfirmNumber_Meat");
			shop.LoadingGroup = Obj("LoadingGroup", shop.gameObject);
			shop.LoadingGroup_Loading = Obj("LoadingGroup_Loading", shop.LoadingGroup);
			shop.LoadingGroup_Puchasing = Obj("LoadingGroup_Puchasing", shop.LoadingGroup);
			// The three groups are hidden only after Wire, so the objects it creates under them
			// are hidden too.
			Wire(shop, shop.ShopUI);
			shop.LoadingGroup.SetActiveRecursively(false);
			shop.ConfirmUI.SetActiveRecursively(false);
			shop.ShopUI.SetActiveRecursively(false);

			// This call must come first: it creates CurrentAndNext and Group_Cost, which the next
			// two calls use as parents.
			WireFields(talent, talent.TalentUI, "CurrentAndNext", "Group_Cost");
			WireFields(talent, talent.CurrentAndNext, "CurrentValue", "NextValue");
			WireFields(talent, talent.Group_Cost, "CostCoinsNumber");
			talent.ShopManager = shop.gameObject;
			// Runs last, placing only the talent fields still empty under TalentUI.
			Wire(talent, talent.TalentUI);
			tutorial.TalentManager = talent.gameObject;
			ui.LodingGroup = Obj("LodingGroup", ui.gameObject);
			ui.TalentManager = talent.gameObject;
		}

		/// <summary>
		/// Creates count units named prefix_00, prefix_01 and so on under the table, each with a
		/// wired TalentUnit.
		/// </summary>
		static GameObject[] Units(string prefix, int count, GameObject table)
		{
			return Array(count, i =>
			{
				TalentUnit unit = Script<TalentUnit>(prefix + "_" + i.ToString("00"), table);
				Wire(unit);
				return unit.gameObject;
			});
		}

		public static void BuildLoading()
		{
			Script<LoadingManager1>("LoadingManager");
		}
	}
}
