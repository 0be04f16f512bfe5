using UnityEngine;


public class GameRunningData : MonoBehaviour
{


  public static GameRunningData m_pIns;

  public UI_STATE m_State;
  public int MAX_STAGE; // 最大关卡数
  public int m_GlobleMoney = 0;
  public int m_GlobleGem = 0;
  public int g_MaxWave = 0;
  public int g_CurrentWave = 0;
  public int m_Killed = 0;
  public bool m_bFailed = false;
  public bool g_bMute = false;
  public int m_CurrentStage = 0; // 当前地图索引
  public float m_MoveAdjust; // 敌机移动速度

  public string NextScene;

  /// <summary>
  /// 游戏速度
  /// </summary>
  public float GameSpeed;


  /// <summary>
  /// 当游戏有胜负的时候，标记为true
  /// </summary>
  public bool bGameOver = false;


  public bool gLoading = false;

  #region work_variable
  public int TotalCreated = 0;
  public int TotalNumber = 0;
  public bool ShowDailyBonus = false;

  /// <summary>
  /// 武器攻击力
  /// </summary>
  public int WeaponAP = 0;

  /// <summary>
  /// 额外的生命值
  /// </summary>
  public int TalentHP = 0;

  /// <summary>
  /// 玩家当前拥有金币数
  /// </summary>
  public int m_GlobleCoins = 0;

  /// <summary>
  /// 暴击几率
  /// </summary>
  public int CriticalRate = 0;

  /// <summary>
  /// 击退时间
  /// </summary>
  public float JiTuiTime = 0; // 几率

  public int extraEXP = 0;
  public int extraGold = 0;

  /// <summary>
  /// 玩家等级
  /// </summary>
  public int g_PlayerLevel;

  /// <summary>
  /// 玩家当前拥有的经验（不同于牧场的经验）
  /// </summary>
  public int g_CurrentEXP = 0;


  public int CurrentHP = 0; // 当前HP
  public int BaseHP = 0; // 基本生存的HP，抢打过的HP可以回复

  public int g_TeachStep = 0; // 教学的实现步骤
  public int g_TeachStep_Talent = 0; // 升级SKILL后的提前教学步骤
  public bool g_IsTutorial = false;

  public bool AllComplete = false; // 所有地图都已经通关

  public bool bMusicMute;//背景音乐开关
  public bool bSoundMute;//音效开关
  #endregion



  /// <summary>
  /// 道具中间会调用到 打钩和批发商店的东西 【采购库存】
  /// </summary>
  // 道具的使用次数
  public int g_ExtraEXP = 0; // 额外的经验（不用，保持0即可）
  public int g_ExtraMana = 0; // 额外的魔法值（不用，保持0即可）

  public int g_ExtraCoins_Killed = 0; // 额外的击杀金币值（娱乐值）
  public int g_ExtraDamage = 0; // 额外的伤害值（以前没用到，保持0即可）
  public int g_ExtraDamage_Fire = 0; // 额外的伤害值(火)
  public int g_ExtraDamage_Ice = 0; // 额外的伤害值（冰）
  public int g_ExtraDamage_Thunder = 0; // 额外的伤害值（雷）

  /// <summary>
  /// 魔法值
  /// </summary>
  public int Mana = 0;

  public int Fire_01 = 0; // 1级火焰技能显示的调试数字，格式如：10/1. （默认值0）
  public int Ice_01 = 0; // 1级冰柱技能显示的调试数字，格式如：10/1. （默认值0）
  public int Thunder_01 = 0; // 1级闪电技能显示的调试数字，格式如：10/1. （默认值0）
  public int Fire_02 = 0; // 2级火焰技能显示的调试数字，格式如：10/1. （默认值0）
  public int Ice_02 = 0; // 2级冰柱技能显示的调试数字，格式如：10/1. （默认值0）
  public int Thunder_02 = 0; // 2级闪电技能显示的调试数字，格式如：10/1. （默认值0）
  public int Fire_03 = 0; // 3级火焰技能显示的调试数字，格式如：10/1. （默认值0）
  public int Ice_03 = 0; // 3级冰柱技能显示的调试数字，格式如：10/1. （默认值0）
  public int Thunder_03 = 0; // 3级闪电技能显示的调试数字，格式如：10/1. （默认值0）

  // 技能的倒计时（表示当前是否可用）
  public float Fire_01_DeltaTime = 0;
  public float Ice_01_DeltaTime = 0;
  public float Thunder_01_DeltaTime = 0;
  public float Fire_02_DeltaTime = 0;
  public float Ice_02_DeltaTime = 0;
  public float Thunder_02_DeltaTime = 0;
  public float Fire_03_DeltaTime = 0;
  public float Ice_03_DeltaTime = 0;
  public float Thunder_03_DeltaTime = 0;


  public int[] PurductNumber = new int[6] { 200000, 85000, 25000, 600, 250, 75 };

  public int MultiArrowDamage = 0; // 多箭伤害点数

  public bool bSpellSkill = false; // 当前技能是否执行中


  #region Item 
  // 打开部分
  public int ItemBombNum = 0; // 爆炸道具
  public int ItemIceNum = 0; // 寒冰道具
  public int ItemAwakeNum = 0; // 清醒道具
  public int ItemScarecrowNum = 0; // 稻草人道具
  public int ItemVaccineNum = 0; // vac道具
  public int ItemWindNum = 0; // 风暴道具
  #endregion

  #region StageInfo_Use

  /// <summary>
  /// 当前选择关卡（Stage_00Page）
  /// </summary>
  public int m_CurrentSelectChapter = 1;

  /// <summary>
  /// 当前已经选择的关卡
  /// </summary>
  public int m_CurrentSelectLevel = 1;

  public int m_FinalLevel = 1; // 最终关卡
  #endregion





  /// <summary>
  /// 武器射击频率（如消除卡顿，此处设置为0.3f）
  /// </summary>
  public float WeaponRate = 0.66666f;

  public int UseMeatRecoverMana = 50; // 使用肉能回复的MANA值

  public bool isSkillCD_On = true; // CD时间开启开关（此处应为CD时间开启后的开关是否可用开关）

  #region Monster_Temple_Show  
  public int[] m_LevelState;
  #endregion

  public bool m_ItemAwakeEffect = false;
  public bool m_ItemWindEffect = false;

  public int JiTuiMoveSpeed = 80; // 击退速度

  public int MultiArrowNumber = 1; // 射出箭矢数量（在瞄准部分已经初始化，外部只可直接调用）
  public bool m_bCanDragItem = true; // 是否可以拖动道具

  public int m_LauncherType = 2; // 指挥部皮肤类型（1：开域机；2：指挥部）


  public bool m_bMusicOn = true; // 是否打开大厅背景音乐
  public bool m_bSoundOn = true; // 是否打开大厅音效

  public void ChangeMusic(bool bState) {
    // This writes through m_pIns, not this instance, so it affects whichever object woke last.
    m_pIns.m_bMusicOn = bState;
  }

  public void ChangeSound(bool bState) {
    m_pIns.m_bSoundOn = bState;
  }

  void Awake()
  {
    // The last object to wake becomes m_pIns, and it is kept across scene loads.
    m_pIns = this;

    DontDestroyOnLoad(gameObject);
  }


  // Use this for initialization
  void Start()
  {
    // Start runs after every Awake, so these values replace Inspector settings; code reading them
    // in an Awake still sees the Inspector values.
    m_MoveAdjust = 0.011f; // 敌机移动速度
    MAX_STAGE = 801; // 最大关卡数量
    // -1 here differs from g_TeachStep_Talent's field default of 0.
    g_TeachStep_Talent = -1;

    // 初始化为未全部通关
    m_pIns.AllComplete = false;
  }

  /// <summary>
  /// 开启自动射击
  /// </summary>
  /// <param name="b"></param>
  public void ChangeAutoShoot(bool b) {
    bAutoShoot = b;
  }

  public bool bAutoShoot = false;

  #region PlayerLevel
  /// <summary>
  /// Returns 50 times the level for levels 1 to 99, so level 3 needs 150. Any other level,
  /// including 0, negatives and 100 or above, falls through the loop and gets 4950, the level-99
  /// value.
  /// </summary>
  public int NextLevelEXP(int Player_level) {
    int exp = 50;
    if (Player_level == 1) {
      return exp;
    }
    // The loop stops at 99, which caps the result.
    for (int level = 2; level < 100; ++level) {
      exp += 50;
      if (level == Player_level) {
        return exp;
      }
    }
    return exp;
  }
  #endregion
}
