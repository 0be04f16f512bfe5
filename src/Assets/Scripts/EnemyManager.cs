/*
 * Drives enemy spawning for a level: it loads a level's wave table, keeps a pool of inactive enemy
 * objects, and each frame releases waves and rows of enemies on a timer until all waves have
 * spawned and every created enemy is killed. Enemies move between three lists: m_DeadEnemy holds
 * parked, inactive objects, m_PreloadEnemy holds objects readied for the next spawn, and
 * m_AliveEnemyList holds those in play, which RemoveEnemy sends back to the dead pool. A level is
 * loaded by GetEnemyInfo or GetTeachEnemyInfo, spawning runs only after NextLevel sets bNextLevel,
 * and boss levels also need CreateBoss. Counters shared through GameRunningData.m_pIns
 * (TotalCreated, m_Killed, g_MaxWave) decide when the stage is clear.
 */
using UnityEngine;
using System.Collections.Generic;

public class EnemyManager : MonoBehaviour {
	// enemy type ids
	private static class EnemyIndex
	{
		public const int YUANSHIREN = 18;
		public const int BAOZI = 19;
		public const int YEZHU = 20;
		public const int TOUSHIYUANSHIREN1 = 21;
		public const int FEILONG = 22;
		public const int XINGXING = 23;
		public const int TOUSHICHE1 = 24;
		public const int YUANSHIRENBOSS1 = 25;
		public const int YUANSHIRENBOSS2 = 26;
		public const int YUANSHIRENBOSS3 = 27;
		public const int YUANSHIRENBOSS4 = 28;
		public const int YUANSHIRENBOSS5 = 29;
	}

	// Object Pool
	public static EnemyManager m_pInstance = null;
	/// <summary>
	/// Time base for releasing waves: Update spawns the next wave once Time.time reaches
	/// m_CreateTimer + nCreateRate * m_RateAdjust.
	/// </summary>
	private float m_CreateTimer = 0.0f;
	
	// progress
	public UISlider m_MonsterProgress;
	// enemy data prefabs
	public GameObject[] EnemyData;
	/// <summary>
	/// Index of the next wave in m_LevelLogicInfo.m_SpawnInfo. It ends one past the last wave,
	/// which is what CheckStageClear and Update compare against.
	/// </summary>
	public int m_CurrentSpawnCounter = 0;
	
    // the enemy number in current wave
    private int m_CurrentWaveCreateEnemyCount = 0;
    private LevelLogicInfo m_LevelLogicInfo;
    // 存活中的敌人队列
    public List<GameObject> m_AliveEnemyList;
    //pre loaded box colliders
    public GameObject m_LeftWall;
	public GameObject m_RightWall;
    public GameObject m_Fence;
	public UISlider EnemyProgressBar;
	private List<TimerSpawn> m_TimerList;
	
	/// <summary>
	/// Free lanes 0 to 6 for the wave being laid out. Each spawn removes its lane, and the list
	/// refills with all seven once it is empty.
	/// </summary>
	public List<int> m_SpawnNumList;

	public int m_PositionDepthBase = 150;
	/// <summary>
	/// Vertical size of one depth step. Awake replaces it using the gap from the spawn top to the
	/// fence.
	/// </summary>
	private int m_StepDistance = 32;
	private int m_Steps = 60;
    private float m_RateAdjust = 1.0f;
    /// <summary>
    /// Enemies taken from the dead pool or newly instantiated, waiting to be placed by CreateEnemy
    /// or CreateSuperWaveEnemy, which remove them once they are moved into play.
    /// </summary>
    public List<GameObject> m_PreloadEnemy;
    /// <summary>
    /// Pool of inactive enemies parked at (-1000, -1000). Objects are matched by the "(Clone)"
    /// names Unity gives instantiated prefabs.
    /// </summary>
    public List<GameObject> m_DeadEnemy;
	private GameObject tempGameObject;
	private bool EnterResult = false;
	/// <summary>
	/// Base seconds between waves, computed per level in GetEnemyInfo or GetTeachEnemyInfo.
	/// </summary>
	private float nCreateRate;
	/// <summary>
	/// Set by CreateBoss; on boss levels no wave spawns until it is true.
	/// </summary>
	private bool bCreateBoss = false;
	/// <summary>
	/// Spawning gate: Update spawns nothing until NextLevel sets this.
	/// </summary>
	private bool bNextLevel = false;
	private bool teachEnemy = false;
	/// <summary>
	/// Time.time when the stage was found clear; the result screen is requested five seconds later.
	/// </summary>
	private float EnterResultCounter = 0.0f;
	private string EnemyTypeName;
	/// <summary>
	/// Number of rows in the current super wave, set by Count. Update adds a row every RowDistanse
	/// seconds while CurrentRow is below it.
	/// </summary>
	private int m_X;
	/// <summary>
	/// Enemies per row in the current super wave, set by Count.
	/// </summary>
	private int m_Y;
	private float RowDistanse = 0.5f;
	/// <summary>
	/// Time.time of the last row. ResetLogic pushes it far into the future so no row spawns before
	/// a super wave starts.
	/// </summary>
	private float RowCounter = 0.0f;
	private int CurrentRow = 0;
	/// <summary>
	/// Index of the wave whose rows are being spawned. It is kept apart from m_CurrentSpawnCounter,
	/// which moves on as soon as the first row is out.
	/// </summary>
	private int m_SuperWave;
	private bool m_SuperWaveCreating ;
	
	void Awake()
	{	
		m_pInstance = this;
		m_AliveEnemyList = new List<GameObject>();
		m_TimerList = new List<TimerSpawn>();
		m_SpawnNumList = new List<int>();
		// The lists must exist before ResetLogic, which iterates and clears them. The gap to the
		// fence is cast to int and then integer-divided by m_Steps: a 600-unit gap gives steps of
		// 10.
		ResetLogic();
		// Get the fence position. The step is 1/60 height
        if (m_Fence != null)
            m_StepDistance = (int)(Common.ENEMY_SPAWN_TOP - m_Fence.transform.position.y) / m_Steps;
	}
	
	void Start()
	{
		EnterResult = false;
		if(m_MonsterProgress != null)
		{
			// A full bar means no enemies have been created yet; PrpgressCounter lowers it as
			// enemies spawn.
			m_MonsterProgress.Value = 1.0f;
			m_MonsterProgress.controlIsEnabled = false;
		}
	}
	
	/// <summary>
	/// Clears the previous run: destroys every alive enemy, empties the alive and lane lists,
	/// zeroes the wave counter and tells the Debug-tagged object to show wave 0 and reset its
	/// clock. m_DeadEnemy and m_PreloadEnemy are left as they are.
	/// </summary>
	void ResetLogic()
	{
		// Pushing RowCounter about 99999 seconds ahead keeps Update from spawning super-wave rows
		// until SuperWave stamps a real time.
		RowCounter = Time.time + 99999.0f;
		bNextLevel = false;
		GameRunningData.m_pIns.bGameOver = false;
		m_CurrentSpawnCounter = 0;
        foreach (GameObject monster in m_AliveEnemyList)
		{
            Destroy(monster);
		}
        m_AliveEnemyList.Clear();
		m_SpawnNumList.Clear();
		// The scene must hold an object tagged Debug, because both messages are sent to it without
		// a check.
		GameObject obj = GameObject.FindGameObjectWithTag("Debug");
		
		obj.SendMessage("FreshWaveNumber",m_CurrentSpawnCounter);
		obj.SendMessage("ResetTime");
	}

    /// <summary>
    /// Loads the saved level's wave table and rebuilds the enemy pool for it. It leaves bNextLevel
    /// untouched, so spawning starts only after NextLevel is called.
    /// </summary>
    public void GetEnemyInfo()
	{
		teachEnemy = false;
		
		// Clamps the saved level to MAX_STAGE - 1 before it is used to look up level data.
		if(PlayerPrefs.GetInt("Level") > GameRunningData.m_pIns.MAX_STAGE - 1)
		{
			PlayerPrefs.SetInt("Level",GameRunningData.m_pIns.MAX_STAGE - 1);
		}
	    int level= PlayerPrefs.GetInt("Level");
	    m_LevelLogicInfo = LevelStaticData.GetSingleton().GetLevelInfo(level);

	    // Example: level 10 with 20 waves gives (60 + 1) / 20 = 3.05 s, times 0.8 = 2.44 s between
	    // waves. Levels 60 and above use 0.85 instead.
	    nCreateRate = (60.0f + (level * 0.1f)) / m_LevelLogicInfo.m_SpawnInfo.Length;
	    if(level < 60)
	    {
			nCreateRate *= 0.8f;
		}
		else
		{
			nCreateRate *= 0.85f;
		}
	    // Backdating the timer by nCreateRate minus one second makes the first wave come about one
	    // second after this call, while m_RateAdjust is 1.
	    m_CreateTimer = Time.time - nCreateRate + 1.0f;
	    
	    
	    // m_LevelLogicInfo must be set before this call, since the pool sizing reads its
	    // m_SuperWaveFlag. After that, enemies already in the scene are parked in the pool too.
	    AddProloadToDeadList();
	    AddEnenmyFromSceneToDeadList();
	    DeadListCheck();
	}
	
	/// <summary>
	/// Tutorial variant: resets the run, loads the tutorial wave table and starts spawning at once
	/// through NextLevel. Setting teachEnemy makes the pool hold 18 objects per flagged type.
	/// </summary>
	public void GetTeachEnemyInfo()
	{
		Debug.Log(":  GetTeachEnemyInfo  ");
		teachEnemy = true;
		ResetLogic();
	    m_LevelLogicInfo = LevelStaticData.GetSingleton().GetTeachLevelInfo();
	    // Example: a tutorial table of 7 waves gives 5 s between waves.
	    nCreateRate = 35.0f / m_LevelLogicInfo.m_SpawnInfo.Length;
		
		
		
	    AddProloadToDeadList();
	    AddEnenmyFromSceneToDeadList();
	    DeadListCheck();
	    NextLevel();
	}

    /// <summary>
    /// Arms spawning for a new stage: zeroes the wave, kill and creation counters, clears the boss
    /// flag and publishes the wave count as g_MaxWave, which CheckStageClear compares against.
    /// </summary>
    public void NextLevel()
    {
        bNextLevel = true;
        m_CurrentSpawnCounter = 0;
        GameRunningData.m_pIns.m_Killed = 0;
        GameRunningData.m_pIns.TotalCreated = 0;
        m_CurrentWaveCreateEnemyCount = 0;
        m_RateAdjust = 1.0f;
        bCreateBoss = false;
        if (m_LevelLogicInfo != null)
        {
            GameRunningData.m_pIns.g_MaxWave = m_LevelLogicInfo.m_SpawnInfo.Length;
        }
    }
    /// <summary>
    /// The stage is clear once every wave index has been passed and kills have caught up with
    /// created enemies. Tutorial and loading states never trigger it, and EnterResult keeps the
    /// five-second countdown from restarting.
    /// </summary>
    void CheckStageClear()
    {
		if (bNextLevel && !EnterResult && !GameRunningData.m_pIns.gLoading && !GameRunningData.m_pIns.g_IsTutorial)
		{
			if (m_CurrentSpawnCounter >= GameRunningData.m_pIns.g_MaxWave && GameRunningData.m_pIns.m_Killed >= GameRunningData.m_pIns.TotalCreated)
			{
				EnterResult = true;
				EnterResultCounter = Time.time;
			}
		}
    }
	/// <summary>
	/// Each frame it finishes a pending stage clear, then, while a battle is running, releases the
	/// next wave when its time comes and adds super-wave rows every RowDistanse seconds.
	/// </summary>
	void Update () 
	{	
	    CheckStageClear();
	    if (EnterResult && ((Time.time) > (EnterResultCounter + 5)))
	    {
			EnterResult = false;
			// Setting gLoading here also stops CheckStageClear from firing again while the UI
			// switches.
			GameRunningData.m_pIns.gLoading = true;
			GameObject UIObj = GameObject.Find("UIController");
			UIObj.SendMessage("EnemyManagerCall");
	    }
	    
	    if (GameRunningData.m_pIns.bGameOver)
	    {     
	        return;
	    }
	    
	    if (bNextLevel == false)
	    {
	        return;
	    }

	    if (m_LevelLogicInfo == null)
	    {
	        Debug.Log(": m_LevelLogicInfo == null   ");
	        return;
	    }
	    
	    // Spawning pauses outside the battle UI state and during tutorial steps below 3.
	    if ((GameRunningData.m_pIns.m_State != UI_STATE.UI_BATTLE)||(GameRunningData.m_pIns.g_IsTutorial == true && GameRunningData.m_pIns.g_TeachStep < 3)) return;
	    // spawn enemy
	    if (Time.time >= m_CreateTimer + nCreateRate * m_RateAdjust && m_CurrentSpawnCounter <= (m_LevelLogicInfo.m_SpawnInfo.Length-1))
	    {
            // Boss levels spawn only after CreateBoss has set bCreateBoss; other levels spawn
            // whenever the timer allows.
            if ((m_LevelLogicInfo.m_BossLevel && bCreateBoss) || (!m_LevelLogicInfo.m_BossLevel))
            {
                CreateEnemyWave();
                ProcessTimer();
                // The next wave's base time moves 0.5 to 1 s earlier or later at random. With a
                // 2.44 s rate, the next wave comes either 1.44 to 1.94 s or 2.94 to 3.44 s later.
                float tempFloat = Random.value;
                if (tempFloat > 0.5)
                {

                    m_CreateTimer = Time.time - Random.Range(0.5f, 1f);
                }
                else
                {
                    m_CreateTimer = Time.time + Random.Range(0.5f, 1f);
                }
                
            }
	    }
	    
	    // Further rows of the current super wave follow every RowDistanse seconds until m_X rows
	    // exist. Boss levels, boss mode and a finished wave table stop them.
	    if(Time.time > (RowCounter + RowDistanse) && CurrentRow < m_X)
	    {	
	    	if (m_LevelLogicInfo.m_BossLevel) return;
	    	if (bCreateBoss) return;
	    	if (m_CurrentSpawnCounter > (m_LevelLogicInfo.m_SpawnInfo.Length-1)) return;
	    	SuperWave();
		}
	}
	
	/// <summary>
	/// Advances each TimerSpawn and drops those that report themselves disabled.
	/// </summary>
	void ProcessTimer()
	{
		for(int i = 0; i < m_TimerList.Count; ++i)
		{
			m_TimerList[i].Update();
			if (m_TimerList[i].IsEnable() == false)
			{
				m_TimerList.RemoveAt(i);
			}
		}	
	}
	
	void ProcessEnemySpawn()
	{	
		if (m_LevelLogicInfo == null) return ;
	}
	
	/// <summary>
	/// Places one enemy of the given type for a super-wave row. It readies a pooled object of that
	/// type, takes the first preload entry with the matching clone name, and moves it into play.
	/// HNum picks the y coordinate (ENEMY_SPAWN_MIN_X + HNum * ENEMY_SPAWN_ROW_WIDTH) and VNum
	/// becomes x. Counting the enemy into TotalCreated feeds both the stage-clear check and the
	/// progress bar.
	/// </summary>
	void CreateSuperWaveEnemy(int HNum, int VNum, int Type)
	{
        CheckPreloadEnemy(Type);

        if (Type == EnemyIndex.YUANSHIREN)
        {
            EnemyTypeName = "EnemyYuanshiren(Clone)";
        }
        else if (Type == EnemyIndex.BAOZI)
        {
            EnemyTypeName = "EnemyBaoZi(Clone)";
        }
        else if (Type == EnemyIndex.YEZHU)
        {
            EnemyTypeName = "EnemyYeZhu(Clone)";
        }
        else if (Type == EnemyIndex.TOUSHIYUANSHIREN1)
        {
            EnemyTypeName = "EnemyTouShiYuanShiRen1(Clone)";
        }
        else if (Type == EnemyIndex.FEILONG)
        {
            EnemyTypeName = "EnemyFeiLong(Clone)";
        }
        else if (Type == EnemyIndex.XINGXING)
        {
            EnemyTypeName = "EnemyXingXing(Clone)";
        }
        else if (Type == EnemyIndex.TOUSHICHE1)
        {
            EnemyTypeName = "EnemyTouShiChe1(Clone)";
        }
        else if (Type == EnemyIndex.YUANSHIRENBOSS1)
        {
            EnemyTypeName = "EnemyYuanshirenBoss1(Clone)";
        }
        else if (Type == EnemyIndex.YUANSHIRENBOSS2)
        {
            EnemyTypeName = "EnemyYuanshirenBoss2(Clone)";
        }
        else if (Type == EnemyIndex.YUANSHIRENBOSS3)
        {
            EnemyTypeName = "EnemyYuanshirenBoss3(Clone)";
        }
        else if (Type == EnemyIndex.YUANSHIRENBOSS4)
        {
            EnemyTypeName = "EnemyYuanshirenBoss4(Clone)";
        }
        else if (Type == EnemyIndex.YUANSHIRENBOSS5)
        {
            EnemyTypeName = "EnemyYuanshirenBoss5(Clone)";
        }
        else
        {
            EnemyTypeName = string.Empty;
        }

        int arrayIndex = 0;
        for (int i = 0; i < m_PreloadEnemy.Count; ++i)
        {
            if (m_PreloadEnemy[i] != null && m_PreloadEnemy[i].name == EnemyTypeName)
            {
                arrayIndex = i;
                break;
            }
        }

        // SetMove and Init reach the enemy's own scripts through SendMessage. After that, the
        // object leaves the preload list for the alive list.
        m_PreloadEnemy[arrayIndex].SendMessage("SetMove");
        // reset the position
        m_PreloadEnemy[arrayIndex].transform.position = new Vector3(VNum, Common.ENEMY_SPAWN_MIN_X + HNum * Common.ENEMY_SPAWN_ROW_WIDTH, 0);
        // init data
        m_PreloadEnemy[arrayIndex].SendMessage("Init");
        m_PreloadEnemy[arrayIndex].tag = "Enemy";
        AddEnemy(m_PreloadEnemy[arrayIndex]);
        m_PreloadEnemy.RemoveAt(arrayIndex);
        // update
        m_CurrentWaveCreateEnemyCount++;
        GameRunningData.m_pIns.TotalCreated++;
        PrpgressCounter();
	}
	
	
	/// <summary>
	/// Shows the enemies still to come as 1 - TotalCreated / TotalNumber, never below 0.05. For
	/// example, 10 of 40 created gives 0.75, and 39 of 40 gives 0.025, which is shown as 0.05. When
	/// TotalNumber is 0 the value is not recomputed, and only the floor applies.
	/// </summary>
	void PrpgressCounter()
	{	
		int totalNumber = GameRunningData.m_pIns.TotalNumber;
		if(totalNumber > 0)
		{
			m_MonsterProgress.Value = 1.0f - (float)GameRunningData.m_pIns.TotalCreated / totalNumber;
		}
		if(m_MonsterProgress.Value <= 0.05f)
		{
			m_MonsterProgress.Value = 0.05f;
		}
	}

	/// <summary>
	/// Spawns one row of the super wave at m_SuperWave. CurrentRow is counted before the bounds
	/// check, so a row is used up even when the index is past the table. The row size is m_Y, or
	/// the wave's whole enemy count in boss mode.
	/// </summary>
	void SuperWave()
	{
		CurrentRow++;
		
		if (m_SuperWave > ( m_LevelLogicInfo.m_SpawnInfo.Length-1) ) return ;
		
		SpawnInfo info = m_LevelLogicInfo.m_SpawnInfo[m_SuperWave];
		
		RowCounter = Time.time;
		int spawnNum = -1;
        List<int> list = new List<int>();
		list.Clear();
		for(int i = 0; i < 7; ++i)
		{
			list.Add(i);
		}
		
		int create = 0;
		if(bCreateBoss == false)
		{
			create = m_Y;
		}
		else
		{
			create = m_LevelLogicInfo.m_SpawnInfo[m_SuperWave].m_EnemyCount;
		}		
		for(int i = 0; i < create; ++i)
		{
			if(list.Count == 0)
			{
				for(int j = 0; j < 7; ++j)
				{
					list.Add(j);
				}
			}
			int index;
			// Lane choice: two or fewer enemies take any free lane at random. Larger waves always
			// take the middle of the remaining list, which from a full list yields lanes 3, 4, 2,
			// 5, 1, 6, 0, spreading out from the centre.
			if(info.m_EnemyCount <= 2)
			{
				index = UnityEngine.Random.Range(0, list.Count);
			}
			else
			{
				index = list.Count/2;
			}
			
			spawnNum = list[index];
			list.RemoveAt(index);
			// Every super-wave row spawns at ENEMY_SPAWN_TOP.
			CreateSuperWaveEnemy(spawnNum, Common.ENEMY_SPAWN_TOP, info.m_Type);
		}
	}

    /// <summary>
    /// Releases wave m_CurrentSpawnCounter. On non-boss levels, a wave flagged as super, or the
    /// last wave, becomes a grid: Count sizes it into rows, the first row goes out now and Update
    /// sends the rest. Otherwise each entry with a random lane and zero wait time spawns at once.
    /// In both cases the wave counter moves on and is published as g_CurrentWave.
    /// </summary>
    void CreateEnemyWave()
	{	
		if ( m_CurrentSpawnCounter > (m_LevelLogicInfo.m_SpawnInfo.Length-1) ) return ;
		
		GameObject obj = GameObject.FindGameObjectWithTag("Debug");
		
		obj.SendMessage("FreshWaveNumber",m_CurrentSpawnCounter);
		
		SpawnInfo info = m_LevelLogicInfo.m_SpawnInfo[m_CurrentSpawnCounter];
		int spawnNum = -1;
		m_SpawnNumList.Clear();
		for(int i = 0; i < 7; ++i)
		{
			m_SpawnNumList.Add(i);
		}
        if (info != null && m_LevelLogicInfo != null)
        {
            bool superWaveCreated = false;
            if ((info.m_bSuperWave) || (m_CurrentSpawnCounter == (m_LevelLogicInfo.m_SpawnInfo.Length - 1)))
            {
            	if(m_LevelLogicInfo.m_BossLevel == false)
            	{
					Count(info.m_EnemyCount);
					CurrentRow = 0;
					m_SuperWave = m_CurrentSpawnCounter;
					SuperWave();
					superWaveCreated = true;
				}
			}
			
            if (!superWaveCreated)
            {
                for (int i = 0; i < info.m_EnemyCount; ++i)
                {
                    int horizontal = info.m_EnemyInfo[i].x;
                    int vertical = info.m_EnemyInfo[i].y;
                    // SPAWN_TYPE_TOP is a marker that is replaced by the real spawn coordinate.
                    if (vertical == Common.SPAWN_TYPE_TOP)
                    {
                        vertical = Common.ENEMY_SPAWN_TOP;
                    }
                    if (horizontal == Common.SPAWN_TYPE_RANDOM)
                    {	
                        if(m_SpawnNumList.Count == 0)
                        {
                            for(int wellCome = 0; wellCome < 7; ++wellCome)
                            {
                                m_SpawnNumList.Add(wellCome);
                            }
                        }
                        
                        int index;
                        if(info.m_EnemyCount <= 2)
                        {
                            index = UnityEngine.Random.Range(0, m_SpawnNumList.Count);
                        }
                        else
                        {
                            index = m_SpawnNumList.Count/2;
                        }
                        
                        spawnNum = m_SpawnNumList[index];
                        m_SpawnNumList.RemoveAt(index);
            
                        // Entries with a non-zero wait time still use up a lane here, but this
                        // method does not spawn them.
                        if (info.m_EnemyInfo[i].m_WaitTime == 0)
                        {
                            CreateEnemy(spawnNum, vertical, info.m_EnemyInfo[i], info.m_Type);
                        }
                    }
                }
            }
        }
		// Next Wave
		m_CurrentSpawnCounter++;
		GameRunningData.m_pIns.g_CurrentWave = m_CurrentSpawnCounter;
	}
    // when init , or increace enemy number , may use this function .
	
	void CheckPreloadEnemy(int EnemyType)
	{
        if (m_PreloadEnemy == null)
        {
            m_PreloadEnemy = new List<GameObject>();
        }
        AddEnemyList(1, EnemyType);
	}

    void KillAll() // testing code , destory all of the enemys
    {
        GameObject[] enemyes = GameObject.FindGameObjectsWithTag("Enemy");
        for (int i = 0; i < enemyes.Length; i++)
        {
            Destroy(enemyes[i]);
        } 
    }
    /// <summary>
    /// Readies Num objects of a type. It reuses the first dead object with the matching clone name
    /// by reactivating it and sending SetWait. If no dead object matches, it instantiates the
    /// prefab at EnemyData[type - 18]. Reusing a dead object returns from the whole method at once.
    /// </summary>
    void AddEnemyList(int Num, int EnemyType)
    {
        for (int i = 0; i < Num; ++i)
        {
            if (m_PreloadEnemy == null)
            {
                break;
            }
           

            if (m_DeadEnemy.Count != 0)
            {
                bool copy = false;
                for (int j = 0; j < m_DeadEnemy.Count; j++)
                {
                    if (EnemyType == EnemyIndex.YUANSHIREN)
                    {
                        EnemyTypeName = "EnemyYuanshiren(Clone)";
                    }
                    else if (EnemyType == EnemyIndex.BAOZI)
                    {
                        EnemyTypeName = "EnemyBaoZi(Clone)";
                    }
                    else if (EnemyType == EnemyIndex.YEZHU)
                    {
                        EnemyTypeName = "EnemyYeZhu(Clone)";
                    }
                    else if (EnemyType == EnemyIndex.TOUSHIYUANSHIREN1)
                    {
                        EnemyTypeName = "EnemyTouShiYuanShiRen1(Clone)";
                    }
                    else if (EnemyType == EnemyIndex.FEILONG)
                    {
                        EnemyTypeName = "EnemyFeiLong(Clone)";
                    }
                    else if (EnemyType == EnemyIndex.XINGXING)
                    {
                        EnemyTypeName = "EnemyXingXing(Clone)";
                    }
                    else if (EnemyType == EnemyIndex.TOUSHICHE1)
                    {
                        EnemyTypeName = "EnemyTouShiChe1(Clone)";
                    }
                    else if (EnemyType == EnemyIndex.YUANSHIRENBOSS1)
                    {
                        EnemyTypeName = "EnemyYuanshirenBoss1(Clone)";
                    }
                    else if (EnemyType == EnemyIndex.YUANSHIRENBOSS2)
                    {
                        EnemyTypeName = "EnemyYuanshirenBoss2(Clone)";
                    }
                    else if (EnemyType == EnemyIndex.YUANSHIRENBOSS3)
                    {
                        EnemyTypeName = "EnemyYuanshirenBoss3(Clone)";
                    }
                    else if (EnemyType == EnemyIndex.YUANSHIRENBOSS4)
                    {
                        EnemyTypeName = "EnemyYuanshirenBoss4(Clone)";
                    }
                    else if (EnemyType == EnemyIndex.YUANSHIRENBOSS5)
                    {
                        EnemyTypeName = "EnemyYuanshirenBoss5(Clone)";
                    }
                    else
                    {
                        EnemyTypeName = string.Empty;
                    }
                    // find the same enemy
                    if (m_DeadEnemy[j] != null && m_DeadEnemy[j].name == EnemyTypeName)
                    {
                        copy = true;
                        m_DeadEnemy[j].active = true;
                        m_DeadEnemy[j].SendMessage("SetWait");
                        m_PreloadEnemy.Add(m_DeadEnemy[j]);
                        m_DeadEnemy.RemoveAt(j);
                        return;
                    }
                }
                if (!copy)
                {
                    int index = 0;
                    // Example: FEILONG (22) minus YUANSHIREN (18) selects EnemyData[4].
                    index = EnemyType - EnemyIndex.YUANSHIREN;
                    // The new object is parked at (-1000, -1000) so it stays out of view until a
                    // spawn moves it.
                    GameObject temp = (GameObject)Instantiate(this.EnemyData[index], new Vector3(-1000, -1000, 0), Quaternion.identity);
                    temp.SendMessage("SetWait");
                    m_PreloadEnemy.Add(temp);
                }
            }
            else
            {
                int index = 0;
                index = EnemyType - EnemyIndex.YUANSHIREN;
                GameObject temp = (GameObject)Instantiate(this.EnemyData[index], new Vector3(-1000, -1000, 0), Quaternion.identity);
                temp.SendMessage("SetWait");
                m_PreloadEnemy.Add(temp);
            }
        }
    }

    /// <summary>
    /// Spawns one enemy of a regular wave. Negative types are logged and skipped. Otherwise a
    /// pooled object of the type is readied, picked by clone name, placed at lane HNum with VNum as
    /// x, tagged Enemy and moved into the alive list. Like CreateSuperWaveEnemy, it counts toward
    /// TotalCreated and the progress bar.
    /// </summary>
    void CreateEnemy(int HNum, int VNum, EnemyInfo InEnemyInfo, int Type)
    {
        int enemyIndex = Type;
        if (enemyIndex < 0)
        {
            Debug.LogError("EnemyIndex out of range at CreateEnemy. EnemyIndex:" + enemyIndex);
            return ;
        }

        CheckPreloadEnemy(Type);

        // load enemy from scene

        int index = 0;
        for (int i = 0; i < m_PreloadEnemy.Count; ++i)
        {
            if (enemyIndex == EnemyIndex.YUANSHIREN)
            {
                EnemyTypeName = "EnemyYuanshiren(Clone)";
            }
            else if (enemyIndex == EnemyIndex.BAOZI)
            {
                EnemyTypeName = "EnemyBaoZi(Clone)";
            }
            else if (enemyIndex == EnemyIndex.YEZHU)
            {
                EnemyTypeName = "EnemyYeZhu(Clone)";
            }
            else if (enemyIndex == EnemyIndex.TOUSHIYUANSHIREN1)
            {
                EnemyTypeName = "EnemyTouShiYuanShiRen1(Clone)";
            }
            else if (enemyIndex == EnemyIndex.FEILONG)
            {
                EnemyTypeName = "EnemyFeiLong(Clone)";
            }
            else if (enemyIndex == EnemyIndex.XINGXING)
            {
                EnemyTypeName = "EnemyXingXing(Clone)";
            }
            else if (enemyIndex == EnemyIndex.TOUSHICHE1)
            {
                EnemyTypeName = "EnemyTouShiChe1(Clone)";
            }
            else if (enemyIndex == EnemyIndex.YUANSHIRENBOSS1)
            {
                EnemyTypeName = "EnemyYuanshirenBoss1(Clone)";
            }
            else if (enemyIndex == EnemyIndex.YUANSHIRENBOSS2)
            {
                EnemyTypeName = "EnemyYuanshirenBoss2(Clone)";
            }
            else if (enemyIndex == EnemyIndex.YUANSHIRENBOSS3)
            {
                EnemyTypeName = "EnemyYuanshirenBoss3(Clone)";
            }
            else if (enemyIndex == EnemyIndex.YUANSHIRENBOSS4)
            {
                EnemyTypeName = "EnemyYuanshirenBoss4(Clone)";
            }
            else if (enemyIndex == EnemyIndex.YUANSHIRENBOSS5)
            {
                EnemyTypeName = "EnemyYuanshirenBoss5(Clone)";
            }
            else
            {
                EnemyTypeName = string.Empty;
            }

            if (m_PreloadEnemy[i] != null && m_PreloadEnemy[i].name == EnemyTypeName)
            {
                index = i;
                break;
            }
        }

        m_PreloadEnemy[index].SendMessage("SetMove");
        // reset the position
        m_PreloadEnemy[index].transform.position = new Vector3(VNum, Common.ENEMY_SPAWN_MIN_X + HNum * Common.ENEMY_SPAWN_ROW_WIDTH, 0);
        // init data
        m_PreloadEnemy[index].SendMessage("Init");
        m_PreloadEnemy[index].tag = "Enemy";
        AddEnemy(m_PreloadEnemy[index]);
        m_PreloadEnemy.RemoveAt(index);
        // update
        m_CurrentWaveCreateEnemyCount++;
        GameRunningData.m_pIns.TotalCreated++;
        PrpgressCounter();
    }

	/// <summary>
	/// Enemies in this list are destroyed by ResetLogic and returned to the pool by RemoveEnemy.
	/// </summary>
	public void AddEnemy(GameObject enemy)
    {
        if (m_AliveEnemyList != null)
        {
            m_AliveEnemyList.Add(enemy);
        }
        return;
    }

    /// <summary>
    /// Sends an alive enemy back to the pool: parks it at (-1000, -1000), deactivates it and its
    /// children, and moves it to m_DeadEnemy, where AddEnemyList can reuse it.
    /// </summary>
    public void RemoveEnemy(GameObject enemy)
    {
        for (int i = 0; i < m_AliveEnemyList.Count; ++i)
        {
            if (enemy == m_AliveEnemyList[i])
            {
                enemy.transform.position = new Vector3(-1000, -1000, 0);
                enemy.SetActiveRecursively(false);
                m_DeadEnemy.Add(enemy);
                m_AliveEnemyList.Remove(m_AliveEnemyList[i]);
            }
        }
    }
    
    /// <summary>
    /// Switches to the boss wave table for the saved level and restarts wave counting at 0. Setting
    /// bCreateBoss lets Update spawn on boss levels. It also asks MusicController to play track
    /// index 3.
    /// </summary>
    public void CreateBoss()
    {
        Debug.Log(":  CreateBoss  ");
        m_CurrentSpawnCounter = 0;
        int level = PlayerPrefs.GetInt("Level");
        bCreateBoss = true;
        m_LevelLogicInfo = LevelStaticData.GetSingleton().GetBossLevelInfo(level);
		
        MusicController.m_pIns.PlayMusicByIndex(3,true);
        
    }

	/// <summary>
	/// Ends the run: bGameOver halts spawning in Update, and a timeScale of 0 stops Time.time from
	/// advancing. The UIController-tagged object is told whether the stage was won, and m_bFailed
	/// records the result.
	/// </summary>
	public void GameOver(bool win)
	{	
		GameRunningData.m_pIns.bGameOver = true;
		Time.timeScale = 0;
		
		if(win == true)
		{

			GameObject UIObj = GameObject.FindWithTag("UIController");
			UIObj.SendMessage("msg_FnishGame",true); // 下一关
			Debug.Log("pass the stage!");
			GameRunningData.m_pIns.m_bFailed = false;
		}
		else
		{	
			GameObject UIObj = GameObject.FindWithTag("UIController");
			UIObj.SendMessage("msg_FnishGame",false); // 重玩
			GameRunningData.m_pIns.m_bFailed = true;
		}
	}

    /// <summary>
    /// Maps a y position to a depth step. The sum (int)(ENEMY_SPAWN_MAX_X + positionY) is negated
    /// and divided by m_StepDistance, truncating toward zero, and the sign is flipped for negative
    /// positionY. Example: a sum of 95 with steps of 10 gives -9, or 9 when positionY is below
    /// zero. Without a fence the result is 0.
    /// </summary>
    public int PositionDepthIndex(float positionY)
    {
        int depthIndex = 0;
        if (m_Fence != null)
        {
            depthIndex = -(int)(Common.ENEMY_SPAWN_MAX_X + positionY) / (m_StepDistance);
            if (positionY < 0)
            {
                depthIndex = -depthIndex;
            }
        }

        return depthIndex;
    }

    /// <summary>
    /// Returns the left wall's x moved 40 units inward. A missing wall is logged and 0 is returned;
    /// the other wall and fence getters follow the same pattern.
    /// </summary>
    public float GetLeftWallPositionX()
    {
        if(m_LeftWall != null)
			return m_LeftWall.transform.position.x+40;
		else
			Debug.LogError("m_LeftWall is null in EnemyManager");
		return 0;
    }
	/// <summary>
	/// Right wall x moved 40 units to the left, toward the play area.
	/// </summary>
	public float GetRightWallPositionX()
    {
		if(m_RightWall != null)
			return m_RightWall.transform.position.x-40;
		else
			Debug.LogError("m_RightWall is null in EnemyManager");
		return 0;
    }
    /// <summary>
    /// Fence y raised by 40; GetFencePositionY below raises it by only 10.
    /// </summary>
    public float GetFenceTopPositionY()
    {
        if (m_Fence != null)
            return m_Fence.transform.position.y+40;
        else
            Debug.LogError("GetFenceTopPositionY:m_Fence is null in EnemyManager");
        return 0;
    }
	public float GetFencePositionY()
    {
        if (m_Fence != null)
            return m_Fence.transform.position.y + 10;
        else
            Debug.LogError("GetFencePositionY:m_Fence is null in EnemyManager");
        return 0;
    }
    public float GetFencePositionX()
    {
        if (m_Fence != null)
            return m_Fence.transform.position.x;
        else
            Debug.LogError("GetFencePositionX: m_Fence is null in EnemyManager");
        return 0;
    }
  
    /// <summary>
    /// Splits a super wave of Total enemies into m_X rows of m_Y. A count with no divisor from 2 to
    /// 7 is bumped by one. Below 22, the first divisor in the order 4, 3, 5, 2, 6, 7, 1 becomes the
    /// row count with 30% chance, and otherwise the row size. Example: 12 gives 4 rows of 3 or 3
    /// rows of 4, while 13 becomes 14, giving 2 rows of 7 or 7 rows of 2. From 22 up, rows are 7
    /// wide, so 25 gives 4 rows, or 28 enemies in all.
    /// </summary>
    void Count(int Total)
    {
        int[] count = {4,3,5,2,6,7,1};
        bool prime = true; // 假设是素数;
        
        for (int y_Num = 7;y_Num > 1;y_Num--)
		{
			if (Total % y_Num == 0)
			{
				prime = false;
			}
		}
		
		if (prime == true)
		{
			Total ++;
		}
        
		if(Total < 22)
		{
           for(int i = 0; i < 7; ++i)
           {
				if(Total%count[i] == 0)
				{
					float tempInt = Random.value;
	                
					if (tempInt < 0.3f)
					{
					    m_X = count[i]; 
					    m_Y = Total / m_X;

					}
					else
					{
					    m_Y = count[i]; 
					    m_X = Total / m_Y;
					    
					    if (m_Y > 7 && m_X == 1)
					    {
							m_X = count[i]; 
					       	m_Y = Total / m_X;
					    }
					}
					break;
				}
           }
        }
        else
        {
			m_Y = 7;
			m_X = Total / 7;
			if(Total % 7 != 0)
			{
				m_X++;
			}
        }
        
    }
    
    /// <summary>
    /// Parks every active object tagged Enemy in the dead pool, deactivated, so enemies already in
    /// the scene can be reused.
    /// </summary>
    void AddEnenmyFromSceneToDeadList()
    {
        GameObject[] enemyes = GameObject.FindGameObjectsWithTag("Enemy");
        for (int i = 0; i < enemyes.Length; i++)
        {
			m_DeadEnemy.Add(enemyes[i]);
			enemyes[i].SetActiveRecursively(false);
        } 
    }

    /// <summary>
    /// Resizes the dead pool for the first six enemy types. Types flagged in m_SuperWaveFlag get
    /// Number objects each, and others get Number / 6; shortfalls are made with PreCreate and
    /// surplus objects are destroyed. Number is (2.5 + 0.15 * level) times 1.6 below level 33 and
    /// 1.4 from there, truncated and capped at 50; the tutorial uses 18. Example: level 20 gives
    /// 8.8, truncated to 8, so unflagged types keep 1 each.
    /// </summary>
    void AddProloadToDeadList()
    {
    	int DeadListMinNumber = 50; // 不论如何都要部署数量
    	int level = PlayerPrefs.GetInt("Level");
    	int Number;
    	if(teachEnemy == true)
    	{
			Number = 18;
    	}
    	else
    	{
			if(level >= 33) 
			{
				Number = (int)((2.5f+level * 0.15f) * 1.4f); // 每种怪物的数量
			}
			else
			{
				Number = (int)((2.5f+level * 0.15f) * 1.6f); // 每种怪物的数量
			}
    	}
    	
        if (Number > DeadListMinNumber)
        {
			Number = DeadListMinNumber;
        }
        
        int Type = Number / 6;

        //	array for enemy info counter 
        int[]  EnemyInfoCounter = new int[7] { 0, 0, 0, 0, 0, 0, 0 };

        // load enemy from scene
        string[] EnemyName = new string[6] {
	        "EnemyYuanshiren(Clone)" , "EnemyBaoZi(Clone)" , "EnemyYeZhu(Clone)" , "EnemyTouShiYuanShiRen1(Clone)" , "EnemyFeiLong(Clone)", "EnemyXingXing(Clone)"
        };


        // 增加DeadList人数
        for (int i = 0; i < m_DeadEnemy.Count; i++)
        {
            // Counts the pooled objects of each type by matching their clone names.
            for (int j = 0; j < 6; ++j)
            {
                if (m_DeadEnemy[i] != null && m_DeadEnemy[i].name == EnemyName[j])
                {
                    EnemyInfoCounter[j]++;
                }
            }
        }

        // 如果数量不对
        for (int i = 0; i < 6; ++i)
        {
            if (m_LevelLogicInfo.m_SuperWaveFlag[i])
            {
                if (EnemyInfoCounter[i] < Number)
                {
                    for (int j = 0; j < (Number - EnemyInfoCounter[i]); ++j)
                    {
                        PreCreate(i);
                    }
                }
                else if (EnemyInfoCounter[i] > Number)
                {
                    int KillCounter = 0;
                    for (int j = 0; j < m_DeadEnemy.Count; j++)
                    {
                        if (EnemyName[i] != null && m_DeadEnemy[j] != null && m_DeadEnemy[j].name == EnemyName[i])
                        {
                            KillCounter++;
                            Destroy(m_DeadEnemy[j]);
                            m_DeadEnemy.RemoveAt(j);
                            // Steps j back because RemoveAt shifted the next object into slot j;
                            // the loop stops once the surplus is gone.
                            j--;
                            if (KillCounter >= (EnemyInfoCounter[i] - Number))
                            {
                                break;
                            }
                        }
                    }
                }
            }
            else
            {
                if (EnemyInfoCounter[i] < Type)
                {
                    for (int j = 0; j < (Type - EnemyInfoCounter[i]); ++j)
                    {
                        PreCreate(i);
                    }
                }
                else if (EnemyInfoCounter[i] > Type)
                {
                    int KillCounter = 0;
                    for (int j = 0; j < m_DeadEnemy.Count; j++)
                    {
                        if (m_DeadEnemy[j] != null && m_DeadEnemy[j].name == EnemyName[i])
                        {
                            KillCounter++;
                            Destroy(m_DeadEnemy[j]);
                            m_DeadEnemy.RemoveAt(j);
                            j--;
                            if (KillCounter >= (EnemyInfoCounter[i] - Type))
                            {
                                break;
                            }
                        }
                    }
                }
            }
        }
    }

    void DeadListCheck()
    {
    }
    /// <summary>
    /// Instantiates the prefab at EnemyData[Index] offscreen and puts it into its wait state with
    /// SetWait.
    /// </summary>
    void PreCreate(int Index)
    {
        tempGameObject = (GameObject)Instantiate(this.EnemyData[Index], new Vector3(-1000, -1000, 0), Quaternion.identity);
        tempGameObject.SendMessage("SetWait");
    }
    void DestoryActived()  // 临时消灭SetWait状态，且不在列队中的敌人
    {
        GameObject[] enemyDead = GameObject.FindGameObjectsWithTag("InDeadList");
        foreach (GameObject enemyD in enemyDead)
        {
            Destroy(enemyD);
        }

        GameObject[] enemyes = GameObject.FindGameObjectsWithTag("Enemy");
        foreach (GameObject enemy in enemyes)
        {
            Destroy(enemy);
        }
    }
}
