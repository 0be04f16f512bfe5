/*
 * Describes what a level spawns. A LevelLogicInfo holds an array of SpawnInfo batches, each with a
 * type code in m_Type and an enemy count, plus flags for which kinds appeared in group batches.
 * LevelStaticData, a lazily created singleton, builds a new LevelLogicInfo on each call for boss
 * levels, regular levels and the tutorial. GetLevelInfo also writes the summed enemy count to
 * GameRunningData.TotalNumber, so GameRunningData.m_pIns must exist first. Regular levels use
 * UnityEngine.Random, so repeated calls differ.
 */
using System;
using UnityEngine;

public class EnemyInfo
{
  public int x; // int for X position
  public int y; // int for Y position
  public ENEMY_TYPE m_EnemyType; // 阵营

  /// <summary>
  /// 敌机等待时间
  /// </summary>
  public int m_WaitTime;

  public EnemyInfo(int kX, int kY)
  {
    x = kX;
    y = kY;
    m_WaitTime = 0;
    m_EnemyType = ENEMY_TYPE.ENEMY_YUANSHIREN;
  }
}

public class SpawnInfo
{
  public bool m_bSuperWave; // 是否超级NG班区域
  public int m_Type;
  public int m_EnemyCount;
  public EnemyInfo[] m_EnemyInfo;

  public SpawnInfo(int num)
  {
    m_bSuperWave = false;
    m_Type = 0;
    m_EnemyCount = num;
    // m_EnemyCount starts equal to the array length; changing it later does not resize
    // m_EnemyInfo.
    m_EnemyInfo = new EnemyInfo[m_EnemyCount];
    for (int i = 0; i < m_EnemyInfo.Length; ++i) {
      // Every slot gets a new EnemyInfo placed at Common.SPAWN_TYPE_RANDOM, Common.SPAWN_TYPE_TOP.
      m_EnemyInfo[i] = new EnemyInfo(Common.SPAWN_TYPE_RANDOM, Common.SPAWN_TYPE_TOP);
    }
  }
};


public class LevelLogicInfo
{
  public int m_LevelID;
  public int m_EnemySpawnNum;// 这个关卡一共刷几批怪.(引用后不用再次被改变)
  public SpawnInfo[] m_SpawnInfo;


  /// <summary>
  /// 标记是否Boss关
  /// </summary>
  public bool m_BossLevel;
  public bool[] m_SuperWaveFlag; // 超级Wave标识（总共7种怪物总类）

  public LevelLogicInfo(int num)
  {
    m_EnemySpawnNum = num;
    // Slots start null and are filled by the builder methods.
    m_SpawnInfo = new SpawnInfo[m_EnemySpawnNum];
    // Indexed by enemy kind 0 to 6, or by type minus 18.
    m_SuperWaveFlag = new bool[7];
  }
}

public class LevelStaticData
{
  /// <summary>
  /// 从LevelStaticData类中获取，静态方法不能有实例化变量
  /// </summary>
  private LevelLogicInfo m_LevelInfo; // 关卡信息

  private LevelStaticData()
  {
  }

  private static LevelStaticData m_pInstance = null;

  public static LevelStaticData GetSingleton()
  {
    if (m_pInstance == null) {
      m_pInstance = new LevelStaticData();
    }
    return m_pInstance;
  }



  /// <summary>
  /// 获取可消除卡顿的5大怪物置于上路.
  /// </summary>
  public LevelLogicInfo GetBossLevelInfo(int Level)
  {
    int time;
    int maxTime = 4;

    int currentLevel = Level;    //当前关卡
    // The batch count grows by one per hundred levels and is capped at 4. Level 250 gives 3
    // batches, while exact hundreds get 1.
    time = currentLevel / 100 + 1; // 记录这个Boss关需要刷出几批Boss--time=1or2or3or4.
    if (time > maxTime) {
      time = maxTime; // 600~800这几关,最多出4批Boss
    }
    if (currentLevel % 100 == 0) {
      time = 1; // 100~900三个大关只出1只Boss
    }

    // subLevel is the tens digit: level 250 gives 5 and level 195 gives 9.
    int subLevel = (currentLevel - currentLevel / 100 * 100) / 10; // subLevel范围: 0~9, 刚好是10个小Boss关.
    m_LevelInfo = new LevelLogicInfo(time);//实例化一个关卡信息.
    m_LevelInfo.m_BossLevel = true; // 标记为Boss关
    m_LevelInfo.m_LevelID = 1;// 标记为1
    int[] bossTypes = new int[11] { 25, 30, 26, 31, 27, 32, 28, 33, 29, 34, 35 };
    int bossType = 0;

    // 最后两个Boss
    if (subLevel == 0 || subLevel == 9) {
      // Tens digit 0 or 9 gives one batch: level 800 gets type 35, other tens-0 levels such as 300
      // get 34, and tens-9 levels such as 195 get 29.
      if (currentLevel == 800) {
        bossType = bossTypes[10]; // 600~800 3个大关,最后出星星.
      }
      else if (subLevel == 0) {
        bossType = bossTypes[9]; //900
      }
      else {
        bossType = bossTypes[8]; // 800
      }
      m_LevelInfo.m_SpawnInfo[0] = new SpawnInfo(1);
      m_LevelInfo.m_SpawnInfo[0].m_EnemyCount = 1;
      m_LevelInfo.m_SpawnInfo[0].m_Type = bossType;

      return m_LevelInfo;
    }

    // other: 前8个Boss
    int bossIndex = 0;
    if (time == 1) {
      // Here subLevel is 1 to 8, so bossIndex 0 to 7 is in range; level 50 gives index 4, type 27.
      bossIndex = subLevel - 1; // 100~800这五个关数,要么刷1个小Boss,,,小Boss索引: bossIndex 临界值 0~7
      bossType = bossTypes[bossIndex];
      m_LevelInfo.m_SpawnInfo[0] = new SpawnInfo(1);//target
      m_LevelInfo.m_SpawnInfo[0].m_EnemyCount = 1;
      m_LevelInfo.m_SpawnInfo[0].m_Type = bossType;
    }

    else {//600~700这两个大关数,要么刷两个小Boss.
      bossIndex = subLevel - 1;
      bossType = bossTypes[bossIndex];
      m_LevelInfo.m_SpawnInfo[0] = new SpawnInfo(1);
      m_LevelInfo.m_SpawnInfo[0].m_EnemyCount = 1;
      m_LevelInfo.m_SpawnInfo[0].m_Type = bossType;

      // Each extra batch steps one index lower, clamped at 0. Level 250 yields types 27, 31, 26,
      // and level 110 yields 25 twice.
      for (int i = 0; i < time - 1; ++i) {
        bossIndex -= 1;
        if (bossIndex < 0) {
          bossIndex = 0;
        }
        bossType = bossTypes[bossIndex];
        m_LevelInfo.m_SpawnInfo[i + 1] = new SpawnInfo(1);
        m_LevelInfo.m_SpawnInfo[i + 1].m_EnemyCount = 1;
        m_LevelInfo.m_SpawnInfo[i + 1].m_Type = bossType;
      }
    }
    return m_LevelInfo;
  }

  #region 刷小怪表
  /// <summary>
  /// 获取可消除卡顿的7大怪物置于上路.
  /// </summary>
  /// <param name="Level">索引</param>
  /// <returns></returns>
  public LevelLogicInfo GetLevelInfo(int Level)
  {
    int spawnNumber;
    float levelFactor = 1.15f;
    int enemyTotal = (int)(Level * levelFactor) + 25; // 升三级后数字增大！
    enemyTotal *= 2; // 怪物总数*2.

    int specTime;
    int maxTime;
    float spawnPercent;
    int dragonCount = 0; // 飞龙占用的排数
    int extra = 3;

    if (Level == 1) {
      enemyTotal = 30;//第一关,怪物数量减少 
      specTime = 4;
      spawnPercent = 2.0f;
      maxTime = 5;
      specTime *= 2;
    }
    else if (Level == 2 || Level == 3) {
      enemyTotal -= 20;
      // Random.Range with int arguments excludes the maximum, so this yields 4; the 4-5 branch
      // yields 5, doubled to 10.
      specTime = UnityEngine.Random.Range(4, 5);
      spawnPercent = 2.0f;
      maxTime = 4;
    }
    else if (Level == 4 || Level == 5) {
      enemyTotal -= 10;
      specTime = UnityEngine.Random.Range(5, 6);
      spawnPercent = 2.0f;
      maxTime = 4;
      specTime *= 2;
    }

    else {
      specTime = 9;

      if (Level >= 9) {
        enemyTotal -= 5;
      }
      if (Level == 20) {
        enemyTotal -= 20;
      }
      if (Level >= 40) {
        enemyTotal -= 10;
      }
      if (Level >= 45) {
        enemyTotal -= 10;
      }
      if (Level >= 50) {
        enemyTotal -= 10;
      }
      if (Level >= 55) {
        enemyTotal += 5;
      }
      if (Level >= 80) {
        enemyTotal -= 20;
      }
      // A 20% chance lowers specTime to 7, which changes both maxTime and the batch count.
      if (UnityEngine.Random.value < 0.2f) {
        specTime = 7;
      }

      spawnPercent = 2.5f + Level * 0.15f;
      // spawnPercent is cut to an int in both formulas.
      maxTime = (enemyTotal - specTime * (int)spawnPercent) / specTime;
    }


    // Level 10: (int)(11.5)+25 = 36, doubled to 72, minus 5 for levels 9 and up gives 67. With
    // specTime 9 and spawnPercent 4.0, maxTime is (67-36)/9 = 3 and spawnNumber is 67-36+9 = 40.
    // Level 1 gives 30-16+8 = 22.
    spawnNumber = enemyTotal - specTime * (int)spawnPercent + specTime;
    m_LevelInfo = new LevelLogicInfo(spawnNumber);
    m_LevelInfo.m_BossLevel = false;
    m_LevelInfo.m_LevelID = 1;
    int spawnCounter = 0; // 记录出生时间（0~4）

    for (int i = 0; i < spawnNumber; ++i) {
      spawnCounter += 1;
      int enemyKind = 0; // 思路: 随机解决. enemyKind:范围(0~6)

      // 因随机0事的随机数取值范围不同,故在不同关出生概率大小不同且0事的随机数出生概率大.
      if (Level < 4) {
        // The kind range widens with level: levels 1-3 give only kind 0, 4-7 give kinds 0-1, and
        // level 41 onward gives kinds 0-6.
        enemyKind = 0; //第1~3关 只出生0类怪
      } else if (Level < 8) {
        enemyKind = UnityEngine.Random.Range(0, 2);
      } else if (Level < 13) {
        enemyKind = UnityEngine.Random.Range(0, 3);
      } else if (Level < 21) {
        enemyKind = UnityEngine.Random.Range(0, 4);
      } else if (Level < 31) {
        enemyKind = UnityEngine.Random.Range(0, 5);
      } else if (Level < 41) {
        enemyKind = UnityEngine.Random.Range(0, 6);
      } else {
        enemyKind = UnityEngine.Random.Range(0, 7);
      }

      // 非0类怪有30%几率改为0类怪.
      if (enemyKind != 0 && UnityEngine.Random.value < 0.3f) {
        enemyKind = 0;
      }
      int enemyType = 0; // 一组怪站哪一排
      // Kinds 0 to 5 map to types 18 to 23, and kind 6 to the dragon type 24.
      if (enemyKind == 0) {
        enemyType = 18;//Y_NORMAL_0  post
      }
      else if (enemyKind == 1) {
        enemyType = 19;//Y_NORMAL_1
      }
      else if (enemyKind == 2) {
        enemyType = 20;//Y_NORMAL_2
      }
      else if (enemyKind == 3) {
        enemyType = 21;//Y_NORMAL_3
      }
      else if (enemyKind == 4) {
        enemyType = 22;//Y_TOP_5
      }
      else if (enemyKind == 5) {
        enemyType = 23;//Y_TOP_7
      }
      else if (enemyKind == 6) {
        // While dragonCount is nonzero, kind 6 gives type 18. It is set to 1 on placing a dragon,
        // rises by one at each group batch and is cleared at extra (3): 1, 2, 3, then 0.
        if (dragonCount > 0) {
          enemyType = 18; // 怪物最多占到3排是飞龙,剩下的发生为yuanshiren
        } else {
          enemyType = 24; // 飞龙
          dragonCount += 1; // 计数
        }
      }
      else if (enemyKind == 7) {
        enemyType = 25; // BaoZi
      }
      // Keeps maxTime + 1 from being zero in the modulo below.
      if (maxTime == -1) {
        maxTime = 0;
      }
      // Every (maxTime+1)-th entry becomes a group batch; with maxTime 3 that is every fourth
      // entry.
      if (spawnCounter % (maxTime + 1) == 0) {
        if (dragonCount > 0) {
          dragonCount += 1; // 怪物->出现飞龙关卡后,占位置blue是死的.
        }
        if (dragonCount >= extra) {
          dragonCount = 0;
        } // 飞龙总排数最多为3,取消占位置黑不能走动.
        spawnCounter = 0; // clean0
        float groupFactor = 1f;
        int countOffset = 0;
        if (Level == 1) {
          // These int Range calls always return 2.
          spawnPercent = UnityEngine.Random.Range(2, 3);
        } else if (Level == 2 || Level == 3) {
          spawnPercent = UnityEngine.Random.Range(2, 3);
        } else if (Level == 4 || Level == 5) {
          spawnPercent = UnityEngine.Random.Range(2, 3);
        } else {

          float randomValue = UnityEngine.Random.value;
          // Later level checks override earlier ones, so level 50 gets an offset of -3 to 0. Level
          // 10 gets 0 or 1, giving groups of 4 or 5 with spawnPercent 4.0.
          countOffset = UnityEngine.Random.Range(0, 2);
          if (Level >= 25) {
            countOffset = UnityEngine.Random.Range(-1, 2);
          }
          if (Level >= 35) {
            countOffset = UnityEngine.Random.Range(-2, 2);
          }
          if (Level >= 40) {
            countOffset = UnityEngine.Random.Range(-2, 1);
          }
          if (Level >= 50) {
            countOffset = UnityEngine.Random.Range(-3, 1);
          }

          if (Level >= 33 && enemyType == 23) {
            // From level 33, type-23 groups shrink to 60% of spawnPercent.
            groupFactor = 0.6f;
          }

        }
        if (enemyType == 24) {
          enemyType = 18; // 集体刷怪时不出飞龙,改变阵营为yuanshiren.
        }
        m_LevelInfo.m_SpawnInfo[i] = new SpawnInfo((int)(spawnPercent * groupFactor) + countOffset);
        m_LevelInfo.m_SpawnInfo[i].m_bSuperWave = true;
        // The flag uses enemyKind, so a kind-6 group is flagged at index 6 even though its type
        // became 18.
        m_LevelInfo.m_SuperWaveFlag[enemyKind] = true;
      } else {
        int enemyCount = 1; // 怪物总数
        if (enemyType == 24) {
          // Single entries hold one enemy; dragons hold one or two.
          enemyCount = UnityEngine.Random.Range(1, 3); // 飞龙一次出1~2只
        }
        m_LevelInfo.m_SpawnInfo[i] = new SpawnInfo(enemyCount); // 每次生成一只怪.
      }
      m_LevelInfo.m_SpawnInfo[i].m_Type = enemyType;
    }

    int total = 0; // 清除0
    // The sum of every batch's count goes into GameRunningData.TotalNumber.
    for (int i = 0; i < m_LevelInfo.m_SpawnInfo.Length; ++i) {
      total += m_LevelInfo.m_SpawnInfo[i].m_EnemyCount;
    }

    GameRunningData.m_pIns.TotalNumber = total;

    return m_LevelInfo;
  }

  #endregion
  /// <summary>
  /// 教学关卡特殊安排
  /// </summary>
  public LevelLogicInfo GetTeachLevelInfo()
  {
    int spawnNumber;
    int maxTimes = 152; // 教学总数
    int x = 7; // 批数
    float groupSize = 16f; // 集体同时出现的个数
    // With 152, 7 and 16, interval is (152-112)/7 = 5 and spawnNumber is 152-112+7 = 47.
    int interval = (maxTimes - x * (int)groupSize) / x; // 集体之间的间隔
    spawnNumber = maxTimes - x * (int)groupSize + x;
    m_LevelInfo = new LevelLogicInfo(spawnNumber);
    m_LevelInfo.m_BossLevel = false;
    m_LevelInfo.m_LevelID = 1;


    int counter = 0;
    int iRandX = 18;

    for (int i = 0; i < spawnNumber; i++) {
      counter++;
      int enemyType = 0;
      if (interval == -1) {
        interval = 0;
      }
      // Every sixth entry and the last become groups of 16: indices 5, 11, ..., 41 and 46. That
      // makes eight groups plus 39 singles, 167 enemies in all.
      if (counter % (interval + 1) == 0 || i == spawnNumber - 1) // 每刷到几个间隔，集体刷一次
		    {
        counter = 0;
        m_LevelInfo.m_SpawnInfo[i] = new SpawnInfo((int)groupSize);
        m_LevelInfo.m_SpawnInfo[i].m_bSuperWave = true;

        // Group types cycle through 18 to 23, so the eight groups get 18 to 23, then 18 and 19.
        if (iRandX >= 24)
          iRandX = 18;
        enemyType = iRandX;
        iRandX++;

        m_LevelInfo.m_SuperWaveFlag[enemyType - 18] = true;
      } else {
        m_LevelInfo.m_SpawnInfo[i] = new SpawnInfo(1);
        enemyType = 18;
      }

      m_LevelInfo.m_SpawnInfo[i].m_Type = enemyType;
    }
    return m_LevelInfo;
  }


};
