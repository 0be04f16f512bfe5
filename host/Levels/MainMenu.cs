// The MainMenu level, as its scene holds it: the menu, the status screen with its buildings, the
// tutorial's dialogs and the debug labels.
using UnityEngine;
using static Host.Scene;

namespace Host
{
	/// <summary>
	/// Builds the MainMenu level in code: the menu, the status screen, the UI controller and the
	/// main logic. The objects are created and the named fields are wired first. Groups are hidden
	/// only after that, and last of all the cross-links between the scripts are set.
	/// </summary>
	static class MainMenuLevel
	{
		public static void Build()
		{
			MainLogic logic = Script<MainLogic>("MainLogic");
			Script<BuildingData>("BuildingData");
			GameUIController ui = Script<GameUIController>("UIController", null, "UIController");
			// The tutorial is built early because both the status screen and the main logic take
			// its object.
			TutorialManager tutorial = Tutorial.Build(ui.gameObject);
			DebugScript debug = Script<DebugScript>("DebugScript", null, "Debug");
			Wire(debug);

			// the menu
			MenuManager menu = Script<MenuManager>("MenuManager");
			menu.GameUIController = ui.gameObject;
			menu.m_pUIPanelManager = Script<UIPanelManager>("MenuPanels");
			menu.m_LogoPanel = Obj("LogoPanel", menu.m_pUIPanelManager.gameObject);
			menu.m_MainPanel = Obj("MainPanel", menu.m_pUIPanelManager.gameObject, null, false);
			Obj("PanelTemple", menu.m_pUIPanelManager.gameObject, null, false);
			menu.m_TouchScreen = Obj("TouchScreen", menu.m_LogoPanel);
			Add<Renderer>(menu.m_TouchScreen);
			Add<TouchScreen>(menu.m_TouchScreen);
			menu.m_OptionGroup = Obj("OptionGroup", menu.m_MainPanel);
			// Creates these eight objects under OptionGroup. The recursive call that follows then
			// hides the group together with them.
			WireFields(menu, menu.m_OptionGroup, "m_MusicOff", "m_MusicOn", "m_SoundOff", "m_SoundOn", "m_MusicOff_Cover", "m_MusicOn_Cover", "m_SoundOff_Cover", "m_SoundOn_Cover");
			menu.m_OptionGroup.SetActiveRecursively(false);
			menu.m_BackGround = Obj("BackGround");
			// Creates three layers, BG_Layer_00 through BG_Layer_02, each scrolling at 0.02.
			menu.m_BG_Group = Objs("BG_Layer", 3, menu.m_BackGround);
			foreach (GameObject layer in menu.m_BG_Group)
			{
				Add<Renderer>(layer);
				Add<MainMenuMovement>(layer).scrollSpeed = 0.02f;
			}
			// With no parent given, Wire puts new objects under the menu's own object. It must run
			// before the loop below, which hides four of the fields it fills.
			Wire(menu, null);
			foreach (GameObject go in new[] { menu.m_ComfirmGroup, menu.m_CreditsRoot, menu.m_CreditsBG, menu.m_CreditsBack })
				go.SetActive(false);

			// the status screen
			StatusManager status = Script<StatusManager>("StatusManager");
			status.GameUIController = ui.gameObject;
			status.TutorialManager = tutorial.gameObject;
			status.StatusGroup = Obj("StatusGroup", status.gameObject);
			status.Confirm = Obj("Confirm", status.gameObject);
			// Creates 23 weapon icons, 7 shadow icons and 7 build units; each unit gets its own
			// wired BuildUnit.
			status.Icon_WeaponGroup = Objs("Icon_Weapon", 23, status.StatusGroup);
			status.Icon_ShadowGroup = Objs("Icon_Shadow", 7, status.StatusGroup);
			status.BuildUnit = Objs("BuildUnit", 7, status.Confirm);
			foreach (GameObject unit in status.BuildUnit) Wire(Add<BuildUnit>(unit));
			WireFields(status, status.Confirm, "BuildLevel", "CurrentBuild", "BuildTittle", "m_BuildProgress", "Des_01_Number", "Des_01", "Des_02", "Des_03");
			// The named fields were already placed under Confirm; this call puts the rest under
			// StatusGroup.
			Wire(status, status.StatusGroup);
			status.StatusGroup.SetActiveRecursively(false);
			status.Confirm.SetActiveRecursively(false);
			// BackGroundCover is not set anywhere above, so it gets its object from the Wire call.
			status.BackGroundCover.SetActive(false);

			ui.LodingGroup = Obj("LodingGroup", ui.gameObject);
			ui.StatusManager = status.gameObject;
			ui.TutorialManager = tutorial.gameObject;
			ui.m_DebugManager = debug.gameObject;
			ui.MenuManager = menu.gameObject;

			logic.UIController = ui.gameObject;
			logic.TutorialManager = tutorial.gameObject;
			logic.DebugInfo = Script<SpriteText>("DebugInfo", logic.gameObject);
			ui.MainLogic = logic.gameObject;
		}
	}
}
