// The boot level, as its scene holds it: PreLoad, which loads the main menu, and the singletons kept
// across levels. The sounds and music are blank placeholders: only their names and lengths.
using UnityEngine;
using static Host.Scene;

namespace Host
{
	static class Boot
	{
		public static readonly string[] Sounds =
		{
			"BossBaoZiAttack", "BossDaLongAttack", "BossFeiLongAttack", "BossXingXingAttack", "BossYuanShiRenAttack",
			"Button_Menu", "Buy", "CD", "Equip", "Fail", "Hit", "LevelUp", "MonsterDie", "Shoot", "TouShiCheAttack",
			"TouShiCheDie", "UseMeat", "VillageBeenHit", "Win", "YuanShiRenDie", "Fire", "Ice", "Wind",
		};

		public static void Build()
		{
			Script<PreLoad>("PreLoad");
			Script<GameRunningData>("GameRunningData").MultiArrowDamage = 100;

			SoundController sound = Script<SoundController>("SoundController");
			sound.m_Sounds = Array(Sounds.Length, i => Sound(Sounds[i], 0.5f));
			Add<DonotDestroy>(sound.gameObject);

			GameObject music = Obj("Music");
			Add<DonotDestroy>(music);
			AudioSource source = Add<AudioSource>(music);
			Add<AudioManager>(music).m_Music = source;
			MusicController musicController = Add<MusicController>(music);
			musicController.m_Music = source;
			musicController.m_Musics = Array(5, i => Sound("Music_" + i, 60f));

			Add<DonotDestroy>(Script<TapjoyManager>("TapjoyManager").gameObject);
			Add<DonotDestroy>(Script<FlurryManager>("FlurryManager").gameObject);
			Add<DonotDestroy>(Script<DailyTime>("DailyTime").gameObject);
			Add<DonotDestroy>(Script<PurchaseListener>("PurchaseListener").gameObject);
		}
	}
}
