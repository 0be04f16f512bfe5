// The tutorial's objects, as each level's scene holds them: the dialog group with Babbie, the dialogs
// of every step and the covers.
using UnityEngine;
using static Host.Scene;

namespace Host
{
	static class Tutorial
	{
		public static TutorialManager Build(GameObject ui)
		{
			TutorialManager tutorial = Script<TutorialManager>("TutorialManager");
			tutorial.GameUIController = ui;
			tutorial.TutorialGroup = Obj("TutorialGroup", tutorial.gameObject);
			tutorial.DialogArray = Objs("Dialog", 19, tutorial.TutorialGroup);
			tutorial.m_IsShowUpBG = new bool[19];
			tutorial.TalentTutorialDialogArray = Objs("TalentDialog", 7, tutorial.TutorialGroup);
			tutorial.m_IsShowUpBG_Talent = new bool[7];
			WireFields(tutorial, tutorial.TutorialGroup, "Babbie", "BabbieName", "Jack", "Dialog_BG", "Dialog_BG_Down", "Dialog_Next", "Dialog_Next_Down", "PlayerName", "Cover5", "Cover10", "GameSpeedCover");
			tutorial.TutorialGroup.SetActiveRecursively(false);
			return tutorial;
		}
	}
}
