// The Result level, as its scene holds it: the result screen and a GameUIController of its own.
using UnityEngine;
using static Host.Scene;

namespace Host
{
	static class ResultLevel
	{
		public static void Build()
		{
			GameUIController ui = Script<GameUIController>("UIController", null, "UIController");
			ResultManager result = Script<ResultManager>("ResultManager");
			result.GameUIManager = ui.gameObject;
			result.ResultUI = Obj("ResultUI", result.gameObject);
			result.EXP_AddRate = 1;
			Wire(result, result.ResultUI);
			result.ResultUI.SetActiveRecursively(false);
			ui.LodingGroup = Obj("LodingGroup", ui.gameObject);
			ui.ResultManager = result.gameObject;
		}
	}
}
