// The Battle level, as its scene holds it: the managers of the fight, the fence, the skills, the camera,
// the field a touch aims at, and the prefabs of the enemies, bows, arrows and effects. Their animation
// clips are blank placeholders with the events the code waits for.
using System.Collections.Generic;
using EasyMotion2D;
using UnityEngine;
using static Host.Scene;

namespace Host
{
	/// <summary>
	/// Builds the Battle level in code. It creates objects and scripts first, then sets the fields
	/// that link them. Wire calls come after the explicit assignments, because Wire fills only
	/// fields that are still empty.
	/// </summary>
	static class BattleLevel
	{
		// EnemyManager.EnemyData, index = ENEMY_TYPE - 18
		static readonly string[] Enemies =
		{
			"EnemyYuanshiren", "EnemyBaoZi", "EnemyYeZhu", "EnemyTouShiYuanShiRen1", "EnemyFeiLong", "EnemyXingXing", "EnemyTouShiChe1",
			"EnemyYuanshirenBoss1", "EnemyYuanshirenBoss2", "EnemyYuanshirenBoss3", "EnemyYuanshirenBoss4", "EnemyYuanshirenBoss5",
			"EnemyBaoZiBoss", "EnemyYeZhuBoss", "EnemyFeiLongBoss", "EnemyXingXingBoss", "EnemyXiaoLongBoss", "EnemyDaLongBoss",
		};

		public static void Build()
		{
			GameObject camera = Obj("MainCamera", null, "MainCamera");
			camera.transform.position = new Vector3(0, 0, -100);
			Add<Camera>(camera);
			Add<Animation>(camera);
			Add<CameraManager>(camera);
			// The collider is sized from Screen.width and Screen.height when the level is built.
			// It sits at z 10, in front of the camera at z -100.
			BoxCollider field = Add<BoxCollider>(Obj("Field"));
			field.size = new Vector3(Screen.width, Screen.height, 1);
			field.transform.position = new Vector3(0, 0, 10);

			Script<TalentData>("TalentData");
			BuildEffects(Script<EffectFactory>("EffectFactory"));

			DebugScript debug = Script<DebugScript>("DebugScript", null, "Debug");
			// The chained assignment sets all four flags to true.
			debug.bDebug = debug.bCheckFPS = debug.bShowTime = debug.bShowWave = true;
			Wire(debug);
			GameUIController ui = Script<GameUIController>("UIController", null, "UIController");
			BattleUIManager battleUI = Script<BattleUIManager>("BattleUIManager");
			EnemyManager enemies = Script<EnemyManager>("EnemyManager");
			Fence fence = Script<Fence>("Fence");
			fence.transform.position = new Vector3(Common.FENCE_X, 0, 0);
			SkillManager skills = Script<SkillManager>("SkillManager", null, "SkillUIController");
			BowManager bows = Script<BowManager>("BowManager");
			TimeScale timeScale = Script<TimeScale>("TimeScale");
			Add<BitmapFontTextRenderer>(timeScale.gameObject);
			// The tutorial must exist before the battle screen is wired, because GameSpeedCover is
			// read from it, and Tutorial.Build fills that field.
			TutorialManager tutorial = Tutorial.Build(ui.gameObject);

			// the battle's screen
			battleUI.GameUIController = ui.gameObject;
			battleUI.TutorialManager = tutorial.gameObject;
			battleUI.GameGroupRoot = Obj("GameGroupRoot");
			battleUI.m_HPMP = Obj("HPMP", battleUI.GameGroupRoot);
			battleUI.m_UI = Obj("UI", battleUI.GameGroupRoot);
			battleUI.SkillGroup = Obj("SkillGroup", battleUI.GameGroupRoot);
			battleUI.m_PauseButton = Obj("PauseButton", battleUI.GameGroupRoot);
			// PauseUI starts inactive. The same object is handed to ui.m_PauseUI below.
			battleUI.m_PauseUI = Obj("PauseUI", battleUI.GameGroupRoot, null, false);
			// Creates TeachGroup_00 through TeachGroup_07.
			battleUI.m_TeachGroup = Objs("TeachGroup", 8, battleUI.GameGroupRoot);
			battleUI.GameSpeedCover = tutorial.GameSpeedCover;
			battleUI.m_GameSpeed_01 = Obj("GameSpeed_01", battleUI.m_UI);
			battleUI.m_GameSpeed_02 = Obj("GameSpeed_02", battleUI.m_UI);
			// Creates objects under GameGroupRoot only for the battleUI fields left empty above;
			// the ones already set are kept.
			Wire(battleUI, battleUI.GameGroupRoot);

			fence.Cross = Obj("Cross", fence.gameObject);
			Add<Renderer>(fence.Cross);
			// Both fence bars sit under the HPMP group of the battle screen, not under the fence.
			fence.m_HP_UI = Script<UIProgressBar>("FenceHP", battleUI.m_HPMP);
			fence.m_MP_UI = Script<UIProgressBar>("FenceMP", battleUI.m_HPMP);
			fence.LiBa = Objs("LiBa", 3, fence.gameObject);
			fence.ManaRecoverRate = 1f;

			UISlider progress = Script<UISlider>("MonsterProgress", battleUI.m_UI);
			enemies.m_MonsterProgress = progress;
			enemies.m_Fence = fence.gameObject;
			enemies.m_PreloadEnemy = new List<GameObject>();
			enemies.m_DeadEnemy = new List<GameObject>();
			// Entry i is the prefab for ENEMY_TYPE 18 + i, so the order of Enemies must follow the
			// enum.
			enemies.EnemyData = Array(Enemies.Length, i => EnemyPrefab(Enemies[i], i));

			skills.Fence = fence.gameObject;
			skills.MagicCircle = Engine.MakePrefab(Obj("MagicCircle"));
			skills.BombRage = 120f;
			skills.FireBallSpeed = 600f;
			// The icons are built first because the Shadow array reads each SkillUI's Shadow,
			// which Wire fills inside SkillIcon.
			GameObject[] icons = Array(3, i => SkillIcon(i + 1, battleUI.SkillGroup));
			skills.Shadow = Array(3, i => icons[i].GetComponent<SkillUI>().Shadow);
			skills.Skill_01 = icons[0];
			skills.Skill_02 = icons[1];
			skills.Skill_03 = icons[2];

			// A single arrow template, tagged "NPC", serves as m_Bullet for every bow built below.
			GameObject arrow = Obj("Arrow", null, "NPC");
			Add<SpriteRenderer>(arrow);
			// The clip name carries the "(Clone)" suffix, the same pattern the bow clips use with
			// bow.name + "(Clone)Shoot".
			Add<SpriteAnimation>(arrow).clips.Add(Clip("Arrow(Clone)Shoot", 0.3f, true));
			BoxCollider arrowBox = Add<BoxCollider>(arrow);
			arrowBox.isTrigger = true;
			arrowBox.size = new Vector3(30, 10, 10);
			Add<ArrowBase>(arrow);
			Engine.MakePrefab(arrow);
			// Creates 23 bow prefabs, Bow_00 through Bow_22, that all share the one arrow.
			// StatusManager's 23 weapon icons and TalentManager's 23 weapon units use the same
			// count.
			bows.Bow = Array(23, i =>
			{
				GameObject bow = Obj("Bow_" + i.ToString("00"), null, "Bow");
				Add<SpriteRenderer>(bow);
				Add<SpriteAnimation>(bow).clips.Add(Clip(bow.name + "(Clone)Shoot", 0.3f, false));
				BowBase b = Add<BowBase>(bow);
				b.m_Bullet = arrow;
				b.m_DeadBullets = new List<GameObject>();
				return Engine.MakePrefab(bow);
			});

			tutorial.SkillManager = skills.gameObject;
			tutorial.BattleUIManager = battleUI.gameObject;
			tutorial.BowManager = bows.gameObject;
			tutorial.EnemyManager = enemies.gameObject;
			// A new Cover5, built inactive, takes the place of the one Tutorial.Build created. The
			// earlier object stays under TutorialGroup.
			tutorial.Cover5 = Obj("Cover5", tutorial.TutorialGroup, null, false);
			tutorial.SpellSKillTimeRate = 2f;

			ui.LodingGroup = Obj("LodingGroup", ui.gameObject);
			ui.BowManager = bows.gameObject;
			ui.BattleUIManager = battleUI.gameObject;
			ui.EnemyManager = enemies.gameObject;
			ui.Fence = fence.gameObject;
			ui.SkillManager = skills.gameObject;
			ui.TutorialManager = tutorial.gameObject;
			ui.m_DebugManager = debug.gameObject;
			// The debug group that the UI controller toggles is the TimeScale object, which has
			// its own text renderer.
			ui.m_DebugGroup = timeScale.gameObject;
			ui.m_MonsterProgress = progress;
			ui.m_MonsterProgressObject = progress.gameObject;
			// GameOverUI is a root object and starts inactive.
			ui.m_GameOverUI = Obj("GameOverUI", null, null, false);
			ui.m_PauseUI = battleUI.m_PauseUI;
			ui.m_PauseButton = battleUI.m_PauseButton;
			ui.m_PauseContent = Obj("PauseContent", battleUI.m_PauseUI);
			ui.StageNumber = Script<SpriteText>("StageNumber", battleUI.m_UI);
			ui.CoinsNumber = Script<SpriteText>("CoinsNumber", battleUI.m_UI);
			ui.GemsNumber = Script<SpriteText>("GemsNumber", battleUI.m_UI);
			ui.m_pUIPanelManager = Script<UIPanelManager>("BattlePanels");
			// Under the panel manager, StageBegin starts active and PanelTemple starts hidden.
			Obj("StageBegin", ui.m_pUIPanelManager.gameObject);
			Obj("PanelTemple", ui.m_pUIPanelManager.gameObject, null, false);
		}

		/// <summary>
		/// The number is 1 to 3, which gives Skill_01 through Skill_03. The "Skill_0" prefix
		/// assumes a single digit. Wire then fills the icon's remaining fields, including the
		/// Shadow that Build reads.
		/// </summary>
		static GameObject SkillIcon(int number, GameObject parent)
		{
			SkillUI skill = Script<SkillUI>("Skill_0" + number, parent);
			skill.Circle = Obj("Circle", skill.gameObject);
			CD_Counter cd = Add<CD_Counter>(skill.Circle);
			cd.SkillNumer = number;
			cd.CD_Number = Script<SpriteText>("CD_Number", skill.Circle);
			cd.Shadow_02 = Obj("Shadow_02", skill.Circle);
			Wire(skill);
			return skill.gameObject;
		}

		static GameObject EnemyPrefab(string name, int index)
		{
			ENEMY_TYPE type = (ENEMY_TYPE)(18 + index);
			// Indexes 7 to 17 are bosses. For example, index 6, EnemyTouShiChe1, gets a 60x60 box
			// and attack 2, while index 7, EnemyYuanshirenBoss1, gets 120x160 and attack 10.
			bool boss = index >= 7;
			GameObject go = Obj(name, null, "Enemy");
			Add<SpriteRenderer>(go);
			SpriteAnimation anim = Add<SpriteAnimation>(go);
			BoxCollider box = Add<BoxCollider>(go);
			box.isTrigger = true;
			box.size = boss ? new Vector3(120, 160, 10) : new Vector3(60, 60, 10);
			EnemyBase enemy;
			// The seven regular types each get their own class; every other type falls to
			// EnemyBoss.
			switch (type)
			{
				case ENEMY_TYPE.ENEMY_YUANSHIREN: enemy = Add<EnemyYuanShiRen>(go); break;
				case ENEMY_TYPE.ENEMY_BAOZI: enemy = Add<EnemyBaoZi>(go); break;
				case ENEMY_TYPE.ENEMY_YEZHU: enemy = Add<EnemyYeZhu>(go); break;
				case ENEMY_TYPE.ENEMY_TOUSHIYUANSHIREN1: enemy = Add<EnemyTouShiYuanShiRen1>(go); break;
				case ENEMY_TYPE.ENEMY_FEILONG: enemy = Add<EnemyFeiLong>(go); break;
				case ENEMY_TYPE.ENEMY_XINGXING: enemy = Add<EnemyXingXing>(go); break;
				case ENEMY_TYPE.ENEMY_TOUSHICHE1: enemy = Add<EnemyTouShiChe1>(go); break;
				default: enemy = Add<EnemyBoss>(go); break;
			}
			enemy.m_EnemyType = type;
			enemy.m_bIsBoss = boss;
			enemy.m_Attack = boss ? 10 : 2;
			// Every name in Enemies starts with the five letters "Enemy", so "EnemyBaoZiBoss"
			// becomes "BaoZiBoss".
			enemy.EnemyName = name.Substring(5);
			// Only these two types get an attack distance set here.
			if (type == ENEMY_TYPE.ENEMY_TOUSHIYUANSHIREN1) enemy.m_AttackDistance = 250;
			if (type == ENEMY_TYPE.ENEMY_TOUSHICHE1) enemy.m_AttackDistance = 350;
			enemy.m_HP_Group = Obj("HP_Group", go);
			enemy.m_HP_ProgressBar = Script<UIProgressBar>("HP_ProgressBar", enemy.m_HP_Group);
			enemy.m_EffectFireLeft = EffectObj<EffectFireLeft>("EffectFireLeft", go);
			enemy.m_EffectIceLeft = EffectObj<EffectIceLeft>("EffectIceLeft", go);
			enemy.m_EffectStar = Obj("EffectStar", go);
			// Each prefab gets two sets of five clips, one named with the "YuanShiRen" prefix and
			// one with the enemy's own name. The two prefixes always differ, even for
			// "Yuanshiren", whose letter case differs.
			foreach (string n in new[] { "YuanShiRen", enemy.EnemyName })
			{
				anim.clips.Add(Clip(n + "Walk", 0.8f, true, (0.4f, "TouchGround")));
				// The End event sits at 0.6, the clip's full length, so it fires as the clip
				// finishes.
				anim.clips.Add(Clip(n + "Attack", 0.6f, false, (0.1f, "Begin"), (0.3f, "Attack"), (0.6f, "End")));
				anim.clips.Add(Clip(n + "Die", 0.5f, false, (0.5f, "EnemyDie")));
				anim.clips.Add(Clip(n + "Waiting", 1f, true));
				anim.clips.Add(Clip(n + "Skill", 0.6f, false, (0.3f, "Attack"), (0.6f, "End")));
			}
			return Engine.MakePrefab(go);
		}

		/// <summary>
		/// Unlike Effect in BuildEffects, this is not made a prefab: it stays a child of the enemy
		/// and loops its Start clip.
		/// </summary>
		static GameObject EffectObj<T>(string name, GameObject parent) where T : EffectBase
		{
			GameObject go = Obj(name, parent);
			Add<SpriteRenderer>(go);
			Add<SpriteAnimation>(go).clips.Add(Clip(name + "Start", 0.5f, true));
			Add<T>(go).m_EffectName = name;
			return go;
		}

		static void BuildEffects(EffectFactory factory)
		{
			// a projectile flies until it arrives; the others end with their clip's "Die"
			GameObject Effect<T>(string name, float duration = 0) where T : EffectBase
			{
				GameObject go = Obj(name);
				Add<SpriteRenderer>(go);
				// The three projectile types loop a clip with no events. Every other effect plays
				// once and fires "Die" at 0.5, its full length.
				bool projectile = typeof(T) == typeof(EffectFireBall) || typeof(T) == typeof(EffectZex) || typeof(T) == typeof(EffectStone);
				Add<SpriteAnimation>(go).clips.Add(projectile ? Clip(name + "Start", 0.5f, true) : Clip(name + "Start", 0.5f, false, (0.5f, "Die")));
				T effect = Add<T>(go);
				effect.m_EffectName = name;
				// The duration defaults to 0; EffectHited is the only effect given one, 0.3.
				effect.m_AnimationDuration = duration;
				return Engine.MakePrefab(go);
			}
			factory.EffectBomb = Effect<EffectBase>("EffectBomb");
			factory.EffectFireBall = Effect<EffectFireBall>("EffectFireBall");
			// Fields are set on the prefab after MakePrefab returns, through the component taken
			// from that returned object.
			factory.EffectFireBall.GetComponent<EffectFireBall>().Speed = 1.5f;
			factory.EffectBombLeft = Effect<EffectBase>("EffectBombLeft");
			factory.EffectZex = Effect<EffectZex>("EffectZex");
			EffectZex zex = factory.EffectZex.GetComponent<EffectZex>();
			zex.Speed = 300;
			zex.AngleSpeed = 360;
			zex.m_Attack = 3;
			factory.EffectTest = Effect<EffectTest>("EffectTest");
			factory.EffectStone = Effect<EffectStone>("EffectStone");
			EffectStone stone = factory.EffectStone.GetComponent<EffectStone>();
			stone.Speed = 250;
			stone.AngleSpeed = 180;
			stone.m_Attack = 5;
			factory.EffectIce = Effect<EffectIce>("EffectIce");
			factory.EffectThunder = Effect<EffectThunder>("EffectThunder");
			factory.EffectCritical = Effect<EffectBase>("EffectCritical");
			factory.EffectStoneBomb = Effect<EffectBase>("EffectStoneBomb");
			factory.EffectHited = Effect<EffectHited>("EffectHited", 0.3f);
		}
	}
}
