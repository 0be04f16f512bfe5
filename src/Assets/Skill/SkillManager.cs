//-----------------------------------------------------------------------------
public class SkillManager : UnityEngine.MonoBehaviour 
{
	/// <summary>
	/// Damage that TeachFire, TeachIce and TeachThunder each write into all three damage fields, so
	/// a tutorial cast hits far harder than an equipped skill. InitAll puts the level-based values
	/// back.
	/// </summary>
	private const int MAXDAMAGE = 5000;
	//-----------------------------------------------------------------------------
	public UnityEngine.GameObject Fence;
	/// <summary>
	/// Mana cost indexed by skill level 0..2. The same entry is used for the affordability check
	/// and for the amount Spell deducts; for example, fire at level 1 costs 60.
	/// </summary>
	public int[]		CostMana_Fire		= new int[]{30, 60, 120};
	
	public int[]		CostMana_Ice		= new int[]{30, 60, 120};
	
	public int[]		CostMana_Thunder	= new int[]{30, 60, 120};
	
	/// <summary>
	/// Base damage per hit, picked by equipped level in InitAll. SpellFinish_* scale it by the
	/// matching extra-damage percentage.
	/// </summary>
	private int			FireDamage;
	private int			IceDamage;
	private int			ThunderDamage;
	
	/// <summary>
	/// Effects spawned per cast, indexed by level and shared by all three skills. Tutorial casts
	/// always use the last entry, so they spawn 30.
	/// </summary>
	public int[]		MaxNumber = new int[]{1, 5, 30};
	/// <summary>
	/// Radius used for the aiming highlight. The hit radius in SpellFinish_* is this value times
	/// 1.5 for fire and times 1.4 for ice and thunder.
	/// </summary>
	public float		BombRage;
	//-----------------------------------------------------------------------------
	

	private UnityEngine.GameObject CameraObject;
	
	/// <summary>
	/// Prefab that InitAll clones once into InstantedMagicCircle. The clone follows the aimed point
	/// during SKILL_MOVE and is otherwise parked at (1000, 1000, 0).
	/// </summary>
	public UnityEngine.GameObject MagicCircle;
	
	private UnityEngine.GameObject InstantedMagicCircle;
	/// <summary>
	/// Button objects for fire, ice and thunder in that order. They receive CheckSKill, Restart,
	/// Finish, Refresh, Locked, ShowShadow and HideShadow by name.
	/// </summary>
	public 	UnityEngine.GameObject Skill_01;
	public 	UnityEngine.GameObject Skill_02;
	public 	UnityEngine.GameObject Skill_03;
	
	/// <summary>
	/// SKILL_MOVE while the mouse is held to aim, SKILL_SPELL after release while effects are still
	/// spawning, SKILL_NONE when idle. Update only runs the spawning blocks when the state is not
	/// SKILL_NONE.
	/// </summary>
	private SKILL_STATE m_SkillState;
	
	
	//技能施放时，鼠标点击的地点
	private UnityEngine.Vector3 SpellPosition;
	
	//火球起始位置
	private UnityEngine.Vector3 FireBallStartPosition;
	
	//火球方向
	private UnityEngine.Vector3 FireBallDirection;
	
	//火球速度
	public float FireBallSpeed;
	
	
	
	/// <summary>
	/// Minimum seconds between two effects of one cast, indexed by level. Level 0 has no gap, but
	/// it spawns only one effect anyway.
	/// </summary>
	public float[]		Rate_Fire			= new float[]{0.0f, 0.1f, 0.1f};
	public float[]		Rate_Ice			= new float[]{0.0f, 0.1f, 0.1f};
	public float[]		Rate_Thunder		= new float[]{0.0f, 0.1f, 0.1f};
	
	
	
	/// <summary>
	/// Levels are array indexes. The ice and thunder code treats a negative level as not unlocked
	/// and tests for it before indexing.
	/// </summary>
	private int			m_Level_Fire;
	private int			m_Level_Ice;
	private int			m_Level_Thunder;
	
	
	//鼠标按下时出现的法术阵，开始计时，每隔0.1秒出现一个火球
	private float CreatTime_Fire;
	/// <summary>
	/// Created counts effects spawned in the current cast and gates the cadence in Update. Finished
	/// counts resolved hits and is read by SkillFinish. Created returns to 0 when a batch ends, so
	/// the next cast's first effect again lands exactly on SpellPosition.
	/// </summary>
	private int Created_Fire;
	private int Finished_Fire;
	
	private float CreatTime_Ice;
	private int Created_Ice;
	private int Finished_Ice;
	
	private float CreatTime_Thunder;
	private int Created_Thunder;
	private int Finished_Thunder;
	
	
	//更新敌人颜色的帧数
	private int	FrameConter;
	/// <summary>
	/// Number of CheckEnemyInRange calls between two highlight refreshes. FrameConter must reach
	/// exactly this value, so enemy colours update once per 100 held-mouse frames.
	/// </summary>
	public 	int CheckFrame = 100;
	
	//法术技能阴影
	public UnityEngine.GameObject[] Shadow;
	
	//魔法技能是否在施放中
	private bool m_SpellingFire	= false;	
	/// <summary>
	/// Set when a cast is released and cleared in Update once that skill's batch is complete.
	/// Several can be true at once, and the state only drops to SKILL_NONE when the last one
	/// clears.
	/// </summary>
	private bool m_SpellingIce	= false;	
	private bool m_SpellingThunder = false;	
	
	/// <summary>
	/// 1 is fire, 2 is ice, 3 is thunder. It is set by the CreateMagicCircle method pressed last
	/// and read by Spell to choose the cost, cooldown and usage counter.
	/// </summary>
	int nSeletedSkill;
	
	/// <summary>
	/// While one of these is set, Update spawns that skill's level-2 batch and returns early. The
	/// aiming and normal casting logic are skipped for that frame.
	/// </summary>
	private bool bTeachFire;
	private bool bTeachIce;
	private bool bTeachThunder;
	//-----------------------------------------------------------------------------
	// Use this for initialization
	void Start () 
	{
		// Needed by SpellFinish_FireBall, which sends the shake messages to this object.
		CameraObject			= UnityEngine.GameObject.FindGameObjectWithTag("MainCamera");
		

		//--------------------------
		m_SpellingFire			= false;
		m_SpellingIce			= false;
		m_SpellingThunder		= false;
	}
	//-----------------------------------------------------------------------------
	private void Init()
	{
		// Reloads only the equipped levels. InitAll does this and also resets the cast state and
		// damage values.
		m_Level_Fire			= UnityEngine.PlayerPrefs.GetInt("CurrentMagicEquip_Fire");
		m_Level_Ice				= UnityEngine.PlayerPrefs.GetInt("CurrentMagicEquip_Ice");
		m_Level_Thunder			= UnityEngine.PlayerPrefs.GetInt("CurrentMagicEquip_Thunder");
	}
	//-----------------------------------------------------------------------------
	private void Init_Fire()
	{
		// Setting the creation time half a second in the past lets the first effect spawn on the
		// first frame, because every Rate entry is below 0.5. FrameConter is shared, so
		// initialising any skill restarts the highlight countdown. Clearing the spelling flag here
		// undoes the assignment made just before in CreateMagicCircle_01; the flag only becomes
		// true again in Spell.
		FrameConter				= 0;
		Created_Fire			= 0;
		Finished_Fire			= 0;
		CreatTime_Fire			= UnityEngine.Time.time - 0.5f;
		m_SpellingFire			= false;
	}
	//-----------------------------------------------------------------------------
	private void Init_Ice()
	{
		// Same reset as Init_Fire for the ice counters. It also restarts the shared highlight
		// countdown.
		FrameConter				= 0;
		Created_Ice				= 0;
		Finished_Ice			= 0;
		CreatTime_Ice			= UnityEngine.Time.time-0.5f;
		m_SpellingIce			= false;
	}
	//-----------------------------------------------------------------------------
	private void Init_Thunder()
	{
		// Same reset as Init_Fire for the thunder counters. It also restarts the shared highlight
		// countdown.
		FrameConter				= 0;
		Created_Thunder			= 0;
		Finished_Thunder		= 0;
		CreatTime_Thunder		= UnityEngine.Time.time-0.5f;
		m_SpellingThunder		= false;
	}
	//-----------------------------------------------------------------------------
	private void InitAll()
	{
		m_Level_Fire			= UnityEngine.PlayerPrefs.GetInt("CurrentMagicEquip_Fire");
		m_Level_Ice				= UnityEngine.PlayerPrefs.GetInt("CurrentMagicEquip_Ice");
		m_Level_Thunder			= UnityEngine.PlayerPrefs.GetInt("CurrentMagicEquip_Thunder");
		
		// Clears the shared aiming flag that the CreateMagicCircle methods raise.
		GameRunningData.m_pIns.bSpellSkill				= false;

		// The circle is instantiated only once and reused afterwards. It is created off-screen,
		// then moved to the parking position.
		if(InstantedMagicCircle==null)
		{
			InstantedMagicCircle   	= (UnityEngine.GameObject)UnityEngine.Object.Instantiate(
				MagicCircle, 
				new UnityEngine.Vector3(1000.0f, -1000.0f, -1000.0f), 
				UnityEngine.Quaternion.identity);
		}
		
		InstantedMagicCircle.transform.position = new UnityEngine.Vector3(1000.0f, 1000.0f, 0);
		
		Init_Fire();
		Init_Ice();
		Init_Thunder();
		
		// Maps level 0, 1 or 2 to the matching damage value. Any other level, such as a locked -1
		// for ice, leaves the previous damage value in place.
		if(UnityEngine.PlayerPrefs.GetInt("CurrentMagicEquip_Fire")==0)
			FireDamage				= GameRunningData.m_pIns.Fire_01;
		else if(UnityEngine.PlayerPrefs.GetInt("CurrentMagicEquip_Fire")==1)
			FireDamage				= GameRunningData.m_pIns.Fire_02;
		else if(UnityEngine.PlayerPrefs.GetInt("CurrentMagicEquip_Fire")==2)
			FireDamage				= GameRunningData.m_pIns.Fire_03;
		
		// Only fire has a floor: a stored value below 120 is raised to 120.
		if(FireDamage<120)
			FireDamage = 120;
		
		
		if(UnityEngine.PlayerPrefs.GetInt("CurrentMagicEquip_Ice")==0)
			IceDamage				= GameRunningData.m_pIns.Ice_01;
		else if(UnityEngine.PlayerPrefs.GetInt("CurrentMagicEquip_Ice")==1)
			IceDamage				= GameRunningData.m_pIns.Ice_02;
		else if(UnityEngine.PlayerPrefs.GetInt("CurrentMagicEquip_Ice")==2)
			IceDamage				= GameRunningData.m_pIns.Ice_03;
		
		if(UnityEngine.PlayerPrefs.GetInt("CurrentMagicEquip_Thunder")==0)
			ThunderDamage			= GameRunningData.m_pIns.Thunder_01;
		else if(UnityEngine.PlayerPrefs.GetInt("CurrentMagicEquip_Thunder")==1)
			ThunderDamage			= GameRunningData.m_pIns.Thunder_02;
		else if(UnityEngine.PlayerPrefs.GetInt("CurrentMagicEquip_Thunder")==2)
			ThunderDamage			= GameRunningData.m_pIns.Thunder_03;
	}
	//-----------------------------------------------------------------------------
	// Update is called once per frame
	void Update () 
	{
		// After game over nothing spawns, not even a tutorial batch that is still running.
		if(GameRunningData.m_pIns.bGameOver)
			return;
		
		// A tutorial fire cast uses MaxNumber[2] and Rate_Fire[2]: 30 fireballs at least 0.1 s
		// apart, so it lasts about 3 s of scaled game time.
		if(bTeachFire)
		{
			if(Created_Fire < MaxNumber[2] 		//还没有做完
				&& UnityEngine.Time.time > CreatTime_Fire + Rate_Fire[2] 	//且两次创建时间间隔超过
			)
			{
				CreateFireBall();
				CreatTime_Fire       		= UnityEngine.Time.time;
			}
			
			// Once the batch is complete the counter resets and the flag clears. The return below
			// keeps the rest of Update from running during any tutorial frame.
			if(Created_Fire>=MaxNumber[2])
			{
				Created_Fire		= 0;
				bTeachFire			= false;
			}
			return;
		}
		
		if(bTeachIce)
		{
			if(Created_Ice < MaxNumber[2] 		//还没有做完
				&& UnityEngine.Time.time > CreatTime_Ice + Rate_Ice[2] 	//且两次创建时间间隔超过
			)
			{
				CreateIce();
				CreatTime_Ice       = UnityEngine.Time.time;
			}
			
			if(Created_Ice>=MaxNumber[2])
			{
				Created_Ice		= 0;
				bTeachIce		= false;
			}
			return;
		}
		
		if(bTeachThunder)
		{
			if(Created_Thunder < MaxNumber[2] 		//还没有做完
				&& UnityEngine.Time.time > CreatTime_Thunder + Rate_Thunder[2] 	//且两次创建时间间隔超过
			)
			{
				CreateThunder();
				CreatTime_Thunder       = UnityEngine.Time.time;
			}
			
			if(Created_Thunder>=MaxNumber[2])
			{
				Created_Thunder		= 0;
				bTeachThunder		= false;
			}
			return;
		}
		
		// While aiming, each held frame casts a ray from the mouse. The hit point's z is forced to
		// 0 because all range checks use x and y only.
		if(m_SkillState == SKILL_STATE.SKILL_MOVE)
		{
			if(UnityEngine.Input.GetMouseButton(0))
			{
				UnityEngine.Ray RayForMouse	= UnityEngine.Camera.main.ScreenPointToRay(
					UnityEngine.Input.mousePosition);
				
				UnityEngine.RaycastHit RayForMouseHit;
				// A miss returns from Update entirely. The circle and SpellPosition keep their
				// last values, and the spawning blocks are skipped for that frame.
				if(!UnityEngine.Physics.Raycast(RayForMouse, out RayForMouseHit))
					return;
				
				if(null==RayForMouseHit.collider)
					return;
				
				SpellPosition = new UnityEngine.Vector3(RayForMouseHit.point.x, RayForMouseHit.point.y, 0.0f);
				InstantedMagicCircle.transform.position = SpellPosition;
				
				//检查选中范围内的目标，变色
				CheckEnemyInRange(SpellPosition);
			}
			else	//鼠标前一帧按住，本帧放开，发射技能
			{
				// The first frame the button is up casts the skill. Spell changes the state to
				// SKILL_SPELL, so this branch runs only once per aim.
				Spell();
			}
		}
		
		

		// Idle frames stop here, and so does a cast cut short by StopCreate, even if its spelling
		// flags remain set.
		if(SKILL_STATE.SKILL_NONE == m_SkillState)
		{
			return;
		}
		

		// At most one effect spawns per frame. Example at level 1: the first fireball comes on the
		// first frame, then four more at least 0.1 s apart, so the last one appears roughly 0.4 s
		// later.
		if(m_SpellingFire)
		{
			if(Created_Fire < MaxNumber[m_Level_Fire] 		//还没有做完
				&& UnityEngine.Time.time > CreatTime_Fire + Rate_Fire[m_Level_Fire] 	//且两次创建时间间隔超过
			)
			{
				CreateFireBall();
				CreatTime_Fire       		= UnityEngine.Time.time;
			}
			
			
			// The last skill whose batch completes returns the state to idle. A skill that
			// finishes while another is still spawning only clears its own flag.
			if(Created_Fire>=MaxNumber[m_Level_Fire])
			{
				Created_Fire				= 0;
				
				if(!m_SpellingIce  &&  !m_SpellingThunder)
				{
					m_SkillState 		= SKILL_STATE.SKILL_NONE;
				}
				m_SpellingFire				= false;
			}
		}

		
		
		
		// The level test keeps a locked (negative) ice level out of MaxNumber and Rate_Ice.
		if(m_SpellingIce  &&  m_Level_Ice>=0)
		{
			if(Created_Ice < MaxNumber[m_Level_Ice] 		//还没有做完
				&& UnityEngine.Time.time > CreatTime_Ice + Rate_Ice[m_Level_Ice] 	//且两次创建时间间隔超过
			)
			{
				CreateIce();
				CreatTime_Ice       = UnityEngine.Time.time;
			}
		
			
			if(Created_Ice>=MaxNumber[m_Level_Ice])
			{
				Created_Ice				= 0;
				
				if(!m_SpellingFire  &&  !m_SpellingThunder)
				{
					m_SkillState 		= SKILL_STATE.SKILL_NONE;
				}
				m_SpellingIce				= false;
			}
		}
		
		
		
		
		// Same guard and cadence as ice, applied to thunder.
		if(m_SpellingThunder  &&  m_Level_Thunder>=0)
		{
			if(Created_Thunder < MaxNumber[m_Level_Thunder] 		//还没有做完
				&& UnityEngine.Time.time > CreatTime_Thunder + Rate_Thunder[m_Level_Thunder] 	//且两次创建时间间隔超过
			)
			{
				CreateThunder();
				CreatTime_Thunder       		= UnityEngine.Time.time;
			}
			
			if(Created_Thunder>=MaxNumber[m_Level_Thunder])
			{
				Created_Thunder				= 0;
				
				if(!m_SpellingIce  &&  !m_SpellingFire)
				{
					m_SkillState 		= SKILL_STATE.SKILL_NONE;
				}
				m_SpellingThunder			= false;
			}
		}
	}
	//-----------------------------------------------------------------------------
	/// <summary>
	/// 检查是否在范围之内
	/// </summary>
	private void CheckEnemyInRange(UnityEngine.Vector3 Position)
	{
		// Counts calls only while the mouse is held. Every Init_* call restarts the count.
		FrameConter ++;
		
		if(FrameConter==CheckFrame)
		{
			FrameConter = 0;
			
			// Every enemy is re-coloured on each refresh: those closer than BombRage on the x/y
			// plane get the black message, and all others get their original colour back.
			UnityEngine.GameObject[] objs = UnityEngine.GameObject.FindGameObjectsWithTag("Enemy");
			for(int i=0; i<objs.Length; ++i)
			{
				UnityEngine.Vector2 Position1 = 
					new UnityEngine.Vector2(objs[i].transform.position.x, objs[i].transform.position.y);
				UnityEngine.Vector2 Position2 = new UnityEngine.Vector2(Position.x, Position.y);
				
				float Distance = UnityEngine.Vector2.Distance(Position1, Position2);
				
				if(Distance < BombRage)
				{
					MsgChangeColorBlack		Msg				= new MsgChangeColorBlack();
					if(null!=objs[i])
						objs[i].SendMessage("MSG_Game", Msg);
					else
						UnityEngine.Debug.Log(":  objs[i]==null  ");
				}
				else
				{
					MsgChangeColorOrig		Msg				= new MsgChangeColorOrig();
					if(null!=objs[i])
						objs[i].SendMessage("MSG_Game", Msg);
					else
						UnityEngine.Debug.Log(":  objs[i]==null  ");
				}
			}
		}
	}
	//-----------------------------------------------------------------------------
	/// <summary>
	/// 施放开始
	/// </summary>
	private void Spell()
	{		
		// Restores normal speed first, then leaves aim mode and parks the circle, before paying
		// for the selected skill.
		SpeedUp();

		GameRunningData.m_pIns.bSpellSkill			= false;

		m_SkillState	= SKILL_STATE.SKILL_SPELL;
		
		InstantedMagicCircle.transform.position = new UnityEngine.Vector3(1000.0f, 1000.0f, 0);
		
		// If nSeletedSkill is not 1, 2 or 3, none of the branches runs and the message goes out
		// with m_Mana as constructed.
		MsgReduceMana 			MsgRM		= new MsgReduceMana();

		

		
		//水晶球施放时间重置，初始化法术数量
		if(nSeletedSkill==1)
		{
			// Each branch restarts the button's cooldown, deducts that level's cost and increments
			// a persistent usage counter.
			m_SpellingFire			= true;
			
			CDRestart_01();
			
			MsgRM.m_Mana						= CostMana_Fire[m_Level_Fire];
			
			UnityEngine.PlayerPrefs.SetInt("FireUsed", UnityEngine.PlayerPrefs.GetInt("FireUsed")+1);
		}
		else if(nSeletedSkill==2)
		{
			m_SpellingIce			= true;
			
			CDRestart_02();
			
			MsgRM.m_Mana						= CostMana_Ice[m_Level_Ice];
			
			UnityEngine.PlayerPrefs.SetInt("IceUsed", UnityEngine.PlayerPrefs.GetInt("IceUsed")+1);
		}
		else if(nSeletedSkill==3)
		{
			m_SpellingThunder			= true;
			
			CDRestart_03();
			
			MsgRM.m_Mana						= CostMana_Thunder[m_Level_Thunder];
			
			UnityEngine.PlayerPrefs.SetInt("ThunderUsed", UnityEngine.PlayerPrefs.GetInt("ThunderUsed")+1);
		}
		
		
		// CheckMP runs after the mana message is sent. Then every enemy gets ResetColor so the
		// aiming highlight disappears.
		Fence.SendMessage("MSG_Game", MsgRM);
		
		//重置所有颜色
		CheckMP();
		UnityEngine.GameObject[] objs = UnityEngine.GameObject.FindGameObjectsWithTag("Enemy");
		for(int i=0; i<objs.Length; ++i)
		{
			objs[i].SendMessage("ResetColor");
		}
	}
	//-----------------------------------------------------------------------------
	private void CreateThunder()
	{
		// The first strike of a cast lands on SpellPosition. At levels 0 and 1, later strikes are
		// offset 30..80 on each axis; x is negated when Random.value exceeds 0.6 (40% of the time)
		// and y when it exceeds 0.35 (65%). For example, offsets 50 and 40 with only y flipped
		// land at SpellPosition+(50,-40).
		SoundController.m_pIns.PlaySoundByNameSolo("Wind");
		
		UnityEngine.Vector3 FinallyPosition 			= 
				new UnityEngine.Vector3(SpellPosition.x, SpellPosition.y, SpellPosition.z);
		
		if(m_Level_Thunder==1  ||  m_Level_Thunder==0)
		{
			if(Created_Thunder==0)
			{
				FinallyPosition 			= 
				new UnityEngine.Vector3(SpellPosition.x, SpellPosition.y, SpellPosition.z);
			}
			else
			{
				float ActualPositionX			= UnityEngine.Random.Range(30.0f, 80.0f);
				if(UnityEngine.Random.value>0.6f)
				{
					ActualPositionX				= -ActualPositionX;
				}
				
				
				float ActualPositionY			= UnityEngine.Random.Range(30.0f, 80.0f);
				if(UnityEngine.Random.value>0.35f)
				{
					ActualPositionY				= -ActualPositionY;
				}
				
				FinallyPosition 			= 
				new UnityEngine.Vector3(SpellPosition.x+ActualPositionX, SpellPosition.y+ActualPositionY, SpellPosition.z);
			}
		}
		else if(m_Level_Thunder==2)
		{
			// At level 2, later strikes ignore the aimed point and scatter around (80, 0) by up to
			// ±290 in x and ±180 in y, with each sign flipped half the time.
			if(Created_Thunder==0)
			{
				FinallyPosition 			= 
				new UnityEngine.Vector3(SpellPosition.x, SpellPosition.y, SpellPosition.z);
			}
			else
			{
				float ActualPositionX			= UnityEngine.Random.Range(0.0f, 290.0f);
				if(UnityEngine.Random.value>0.5f)
				{
					ActualPositionX				= -ActualPositionX;
				}
				
				
				float ActualPositionY			= UnityEngine.Random.Range(0.0f, 180.0f);
				if(UnityEngine.Random.value>0.5f)
				{
					ActualPositionY				= -ActualPositionY;
				}
				
				FinallyPosition 			= 
				new UnityEngine.Vector3(80.0f+ActualPositionX, 0.0f+ActualPositionY, SpellPosition.z);
			}
		}
		
		// Damage is resolved immediately at the strike position, in the same frame. The effect
		// object only shows the strike.
		UnityEngine.GameObject EffectThunder 							= 
				EffectFactory.m_pInstance.CreateEffect(EFFECT_TYPE.Effect_Thunder);
		
		SpellFinish_Thunder(FinallyPosition);
		
		EffectThunder.transform.position = FinallyPosition;
		Created_Thunder	++;
	}
	//-----------------------------------------------------------------------------
	private void CreateIce()
	{
		// Same placement rules as thunder, with damage resolved at the moment the effect spawns.
		SoundController.m_pIns.PlaySoundByNameSolo("Ice");

		UnityEngine.Vector3 FinallyPosition 			= 
				new UnityEngine.Vector3(SpellPosition.x, SpellPosition.y, SpellPosition.z);
		
		if(m_Level_Ice==1  ||  m_Level_Ice==0)
		{
			if(Created_Ice==0)
			{
				FinallyPosition 			= 
				new UnityEngine.Vector3(SpellPosition.x, SpellPosition.y, SpellPosition.z);
			}
			else
			{
				float ActualPositionX			= UnityEngine.Random.Range(30.0f, 80.0f);
				if(UnityEngine.Random.value>0.6f)
				{
					ActualPositionX				= -ActualPositionX;
				}
				
				
				float ActualPositionY			= UnityEngine.Random.Range(30.0f, 80.0f);
				if(UnityEngine.Random.value>0.35f)
				{
					ActualPositionY				= -ActualPositionY;
				}
				
				FinallyPosition 			= 
				new UnityEngine.Vector3(SpellPosition.x+ActualPositionX, SpellPosition.y+ActualPositionY, SpellPosition.z);
			}
		}
		else if(m_Level_Ice==2)
		{
			if(Created_Ice==0)
			{
				FinallyPosition 			= 
				new UnityEngine.Vector3(SpellPosition.x, SpellPosition.y, SpellPosition.z);
			}
			else
			{
				float ActualPositionX			= UnityEngine.Random.Range(0.0f, 290.0f);
				if(UnityEngine.Random.value>0.5f)
				{
					ActualPositionX				= -ActualPositionX;
				}
				
				
				float ActualPositionY			= UnityEngine.Random.Range(0.0f, 180.0f);
				if(UnityEngine.Random.value>0.5f)
				{
					ActualPositionY				= -ActualPositionY;
				}
				
				FinallyPosition 			= 
				new UnityEngine.Vector3(80.0f+ActualPositionX, 0.0f+ActualPositionY, SpellPosition.z);
			}
		}
		
		// Unlike thunder, the effect is placed before damage is applied. Both happen within this
		// call.
		UnityEngine.GameObject EffectIce 							= 
				EffectFactory.m_pInstance.CreateEffect(EFFECT_TYPE.Effect_Ice);
		
		EffectIce.transform.position 	= FinallyPosition;
		SpellFinish_Ice(FinallyPosition);
		Created_Ice	++;
	}
	//-----------------------------------------------------------------------------
	private void CreateFireBall()
	{
		// Levels 0 and 1 offset later fireballs by 10..100 on each axis, with the same flip
		// chances as thunder. Level 2 scatters them around (20, 0) by up to ±330 in x and ±180 in
		// y.
		UnityEngine.Vector3 TemporaryPosition 			= 
				new UnityEngine.Vector3(SpellPosition.x, SpellPosition.y, SpellPosition.z);
		
		
		if(m_Level_Fire==1  ||  m_Level_Fire==0)
		{
			if(Created_Fire==0)
			{
				TemporaryPosition 			= 
				new UnityEngine.Vector3(SpellPosition.x, SpellPosition.y, SpellPosition.z);
			}
			else
			{
				float ActualPositionX			= UnityEngine.Random.Range(10.0f, 100.0f);
				if(UnityEngine.Random.value>0.6f)
				{
					ActualPositionX				= -ActualPositionX;
				}
				
				
				float ActualPositionY			= UnityEngine.Random.Range(10.0f, 100.0f);
				if(UnityEngine.Random.value>0.35f)
				{
					ActualPositionY				= -ActualPositionY;
				}
				
				TemporaryPosition 			= 
				new UnityEngine.Vector3(SpellPosition.x+ActualPositionX, SpellPosition.y+ActualPositionY, SpellPosition.z);
			}
		}
		else if(m_Level_Fire==2)
		{
			if(Created_Fire==0)
			{
				TemporaryPosition 			= 
				new UnityEngine.Vector3(SpellPosition.x, SpellPosition.y, SpellPosition.z);
			}
			else
			{
				float ActualPositionX			= UnityEngine.Random.Range(0.0f, 330.0f);
				if(UnityEngine.Random.value>0.5f)
				{
					ActualPositionX				= -ActualPositionX;
				}
				
				
				float ActualPositionY			= UnityEngine.Random.Range(0.0f, 180.0f);
				if(UnityEngine.Random.value>0.5f)
				{
					ActualPositionY				= -ActualPositionY;
				}
				
				TemporaryPosition 			= 
				new UnityEngine.Vector3(20.0f+ActualPositionX, 0.0f+ActualPositionY, SpellPosition.z);
			}
		}
		
		// Fire damage is not applied here. The fireball is only told its target through
		// SetDestination, and SpellFinish_FireBall applies the damage when it is invoked.
		UnityEngine.GameObject EffectFireBall 						= 
				EffectFactory.m_pInstance.CreateEffect(EFFECT_TYPE.Effect_FireBall);
		
		
		EffectFireBall.SendMessage("SetDestination", TemporaryPosition);
		
		
		// The fireball starts 300 units left of its target at height 360. Example: a target of
		// (100, -50) gives a start of (-200, 360) and a travel vector of (300, -410).
		FireBallStartPosition		= new UnityEngine.Vector3(TemporaryPosition.x-300.0f, 360.0f, 0.0f);
		TemporaryPosition		= TemporaryPosition-FireBallStartPosition;
		
		
		EffectFireBall.transform.position		= FireBallStartPosition;
		
		// Negating the travel vector gives (-300, 410). Vector3.Angle measures it against +x as an
		// unsigned 126.2 degrees, and the rotation about z uses that angle plus 90 to orient the
		// sprite.
		UnityEngine.Vector3 FireBallPosition 		= new UnityEngine.Vector3(
			-TemporaryPosition.x, 
			-TemporaryPosition.y, 
			0.0f);
				
		float rotateAngle							= 
			UnityEngine.Vector3.Angle(new UnityEngine.Vector3(1.0f, 0.0f, 0.0f), FireBallPosition);
		
		EffectFireBall.transform.rotation			= 
			UnityEngine.Quaternion.AngleAxis(rotateAngle+90.0f, UnityEngine.Vector3.forward);

		
		Created_Fire	++;
	}
	//-----------------------------------------------------------------------------
	private void SpellFinish_FireBall(UnityEngine.Vector3 Position)
	{
		// Finished_Fire is read by SkillFinish. StopShake is sent before ShakeCamera so
		// overlapping hits restart the shake.
		Finished_Fire	++;
		
		
		SoundController.m_pIns.PlaySoundByNameSolo("Fire");
		
		CameraObject.SendMessage("StopShake");
		CameraObject.SendMessage("ShakeCamera");
		
		UnityEngine.GameObject Object 				= EffectFactory.m_pInstance.CreateEffect(EFFECT_TYPE.Effect_Bomb);
		
		Object.transform.position 			= Position;
			
		//通知范围内的怪物掉血
		MsgItemFireBomb 									MsgIFB 	= new MsgItemFireBomb();
		
		UnityEngine.GameObject[] objs = UnityEngine.GameObject.FindGameObjectsWithTag("Enemy");
		for(int i=0; i<objs.Length; ++i)
		{
			UnityEngine.Vector2 Position1 = 
				new UnityEngine.Vector2(objs[i].transform.position.x, objs[i].transform.position.y);
			UnityEngine.Vector2 Position2 = new UnityEngine.Vector2(Position.x, Position.y);
				
			float Distance = UnityEngine.Vector2.Distance(Position1, Position2);
				
			// Enemies within 1.5 times BombRage take FireDamage × (1 + extra/100), truncated to an
			// int. Example: 120 with an extra of 25 gives 150.
			if(Distance < BombRage*1.5f)
			{
				MsgIFB.m_Power = (int)(FireDamage
					*(1.0f+GameRunningData.m_pIns.g_ExtraDamage_Fire
					*0.01f));
				objs[i].SendMessage("MSG_Game", MsgIFB);
			}
		}
	}
	//-----------------------------------------------------------------------------
	private void SpellFinish_Ice(UnityEngine.Vector3 Position)
	{
		// SkillFinish compares Finished_Ice against the batch size.
		Finished_Ice	++;
		
		//通知范围内的怪物掉血
		UnityEngine.GameObject[] objs = UnityEngine.GameObject.FindGameObjectsWithTag("Enemy");
		
		MsgSkillIce							MsgSI 	= new MsgSkillIce();
		
		for(int i=0; i<objs.Length; ++i)
		{
			UnityEngine.Vector2 Position1 = 
				new UnityEngine.Vector2(objs[i].transform.position.x, objs[i].transform.position.y);
			UnityEngine.Vector2 Position2 = new UnityEngine.Vector2(Position.x, Position.y);
				
			float Distance = UnityEngine.Vector2.Distance(Position1, Position2);
				
			// Same formula with a radius of 1.4 times BombRage. All enemies in range share one
			// message object carrying the same power.
			if(Distance < BombRage*1.4f)
			{
				MsgSI.m_Power = (int)(IceDamage
					*(1.0f+GameRunningData.m_pIns.g_ExtraDamage_Ice
					*0.01f));
				objs[i].SendMessage("MSG_Game", MsgSI);
			}
		}

	}
	//-----------------------------------------------------------------------------
	private void SpellFinish_Thunder(UnityEngine.Vector3 Position)
	{
		// SkillFinish compares Finished_Thunder against the batch size.
		Finished_Thunder	++;
		
		//通知范围内的怪物掉血
		UnityEngine.GameObject[] objs = UnityEngine.GameObject.FindGameObjectsWithTag("Enemy");
		
		MsgSkillThunder						MsgST 	= new MsgSkillThunder();
		for(int i=0; i<objs.Length; ++i)
		{
			UnityEngine.Vector2 Position1 = 
				new UnityEngine.Vector2(objs[i].transform.position.x, objs[i].transform.position.y);
			UnityEngine.Vector2 Position2 = new UnityEngine.Vector2(Position.x, Position.y);
				
			float Distance = UnityEngine.Vector2.Distance(Position1, Position2);
				
			if(Distance < BombRage*1.4f)
			{
				// Example: a ThunderDamage of 300 with an extra of 50 gives (int)(300 × 1.5) =
				// 450.
				MsgST.m_Power = (int)(ThunderDamage
					*(1.0f+GameRunningData.m_pIns.g_ExtraDamage_Thunder
					*0.01f));
				objs[i].SendMessage("MSG_Game", MsgST);
			}
		}
	}
	//-----------------------------------------------------------------------------
	
	private void CreateBombLeft(UnityEngine.Vector3 Position)
	{
		// Places one Effect_BombLeft effect at the given position.
		UnityEngine.GameObject BombLeft = EffectFactory.m_pInstance.CreateEffect(EFFECT_TYPE.Effect_BombLeft);
		BombLeft.transform.position 	= Position;
		
	}
	//-----------------------------------------------------------------------------
	private void InvokeSkill_01()
	{
		// Button presses are ignored while loading.
		if(GameRunningData.m_pIns.gLoading)
		{
			return ;
		}
		
		// At tutorial step 3, with time essentially stopped, the tutorial is told the skill was
		// used before the button is checked.
		if(GameRunningData.m_pIns.g_TeachStep == 3
			&&  UnityEngine.Time.timeScale<0.001f	//技能施放阶段
		)
		{
			UnityEngine.GameObject TutorialObject = UnityEngine.GameObject.Find("TutorialManager");
			TutorialObject.SendMessage("TeachSkillFinish");
		}
		
		// CheckSKill is forwarded to the fire button.
		Skill_01.SendMessage("CheckSKill");
	}
	//-----------------------------------------------------------------------------
	private void InvokeSkill_02()
	{
		if(GameRunningData.m_pIns.gLoading)
		{
			return ;
		}
		
		// Same loading guard as InvokeSkill_01, without the tutorial hook.
		Skill_02.SendMessage("CheckSKill");
	}
	//-----------------------------------------------------------------------------
	private void InvokeSkill_03()
	{
		if(GameRunningData.m_pIns.gLoading)
		{
			return ;
		}
		
		// Same loading guard as InvokeSkill_01, without the tutorial hook.
		Skill_03.SendMessage("CheckSKill");
	}
	//-----------------------------------------------------------------------------
	private void CDFinish_01()
	{
		// Forwards a cooldown end to the fire button. The ice and thunder versions below do the
		// same for their buttons.
		Skill_01.SendMessage("Finish");
	}
	//-----------------------------------------------------------------------------
	private void CDFinish_02()
	{
		Skill_02.SendMessage("Finish");
	}
	//-----------------------------------------------------------------------------
	private void CDFinish_03()
	{
		Skill_03.SendMessage("Finish");
	}
	//-----------------------------------------------------------------------------
	private void CDRestart_01()
	{
		// Spell calls the CDRestart methods when a skill is cast.
		Skill_01.SendMessage("Restart");
	}
	//-----------------------------------------------------------------------------
	private void CDRestart_02()
	{
		Skill_02.SendMessage("Restart");
	}
	//-----------------------------------------------------------------------------
	private void CDRestart_03()
	{
		Skill_03.SendMessage("Restart");
	}
	//-----------------------------------------------------------------------------
	private void RestartAll()
	{
		// Fire is always refreshed. Ice and thunder are shown as locked when their level is
		// negative.
		Skill_01.SendMessage("Refresh");
		
		if(m_Level_Ice>=0)
		{
			Skill_02.SendMessage("Refresh");
		}
		else
		{
			Skill_02.SendMessage("Locked");
		}

		if(m_Level_Thunder>=0)
		{
			Skill_03.SendMessage("Refresh");
		}
		else
		{
			Skill_03.SendMessage("Locked");
		}
	}
	//-----------------------------------------------------------------------------
	private void CheckMP()
	{
		// Greys out any unlocked button whose current-level cost exceeds m_MP. Example: with 50 MP
		// and fire at level 1 (cost 60), ShowShadow is sent once, and the active flag prevents
		// repeats.
		Fence FenceScript = (Fence)this.Fence.GetComponent("Fence");
		
		if(	FenceScript.m_MP<CostMana_Fire[m_Level_Fire]	//魔法值不够
			&& !Shadow[0].active								//阴影没有显示
		)
		{
			Skill_01.SendMessage("ShowShadow");
		}
		
		if(m_Level_Ice>=0
			&& FenceScript.m_MP<CostMana_Ice[m_Level_Ice]	//魔法值不够
			&& !Shadow[1].active							//阴影没有显示
		)
		{
			Skill_02.SendMessage("ShowShadow");
		}
		
		if(m_Level_Thunder>=0
			&& FenceScript.m_MP<CostMana_Thunder[m_Level_Thunder]	//魔法值不够
			&& !Shadow[2].active									//阴影没有显示
		)
		{
			Skill_03.SendMessage("ShowShadow");
		}
	}
	//-----------------------------------------------------------------------------
	private void FreshMP()
	{
		// The inverse of CheckMP: a shown shadow is hidden once mana reaches the cost, for example
		// when MP regenerates to 60 for a level-1 fire.
		Fence FenceScript = (Fence)this.Fence.GetComponent("Fence");
		
		if(	FenceScript.m_MP>=CostMana_Fire[m_Level_Fire]	//魔法值足够
			&& Shadow[0].active									//阴影显示着
		)
		{
			Skill_01.SendMessage("HideShadow");
		}
		
		if(m_Level_Ice>=0
			&& FenceScript.m_MP>=CostMana_Ice[m_Level_Ice]	//魔法值足够
			&& Shadow[1].active								//阴影显示着
		)
		{
			Skill_02.SendMessage("HideShadow");
		}
		
		if(m_Level_Thunder>=0
			&& FenceScript.m_MP>=CostMana_Thunder[m_Level_Thunder]	//魔法值足够
			&& Shadow[2].active										//阴影显示着
		)
		{
			Skill_03.SendMessage("HideShadow");
		}
	}
	//-----------------------------------------------------------------------------
	private void CreateMagicCircle_01()
	{
		// The mana test comes before anything else, so an unaffordable press changes no state and
		// keeps normal speed.
		Fence FenceScript = (Fence)this.Fence.GetComponent("Fence");
		if(FenceScript.m_MP<CostMana_Fire[m_Level_Fire])	//魔法值不够
		{
			UnityEngine.Debug.Log(":  Not Enough Mana  ");
			return;
		}
		
		// Slows time and enters aim mode. From here on Update moves the circle, and releasing the
		// mouse casts.
		SpeedDown();
		
		m_SpellingFire = true;
		
		nSeletedSkill = 1;
		
		GameRunningData.m_pIns.bSpellSkill				= true;
		
		Init_Fire();
		
		m_SkillState = SKILL_STATE.SKILL_MOVE;
		
		// If the button is already held, the circle is placed on the current hit at once. A miss
		// returns here, which also skips the instant cast below; the state stays SKILL_MOVE, so
		// release still casts through Update.
		if(UnityEngine.Input.GetMouseButton(0))
		{
			UnityEngine.Ray RayForMouse	= UnityEngine.Camera.main.ScreenPointToRay(UnityEngine.Input.mousePosition);
					
			UnityEngine.RaycastHit RayForMouseHit;
			if(!UnityEngine.Physics.Raycast(RayForMouse, out RayForMouseHit))
				return;
					
			if(null==RayForMouseHit.collider)
				return;
					
			SpellPosition = new UnityEngine.Vector3(RayForMouseHit.point.x, RayForMouseHit.point.y, 0.0f);
			InstantedMagicCircle.transform.position = SpellPosition;
		}
		
		//Magic Core 级别高的话直接点击，不用滑动。
		if(m_Level_Fire>=2)
		{
			Spell();
		}
	}
	//-----------------------------------------------------------------------------
	private void CreateMagicCircle_02()
	{
		//当没有解锁这个技能
		if(m_Level_Ice < 0)
		{
			return;
		}
		
		Fence FenceScript = (Fence)this.Fence.GetComponent("Fence");
		if(FenceScript.m_MP<CostMana_Ice[m_Level_Ice])	//魔法值不够
		{
			UnityEngine.Debug.Log(":  Not Enough Mana  ");
			return;
		}
		
		// Same aiming entry as fire, but for ice.
		SpeedDown();
		
		m_SpellingIce = true;
		
		nSeletedSkill = 2;
		
		GameRunningData.m_pIns.bSpellSkill				= true;
		
		Init_Ice();
		
		m_SkillState = SKILL_STATE.SKILL_MOVE;
		
		if(UnityEngine.Input.GetMouseButton(0))
		{
			UnityEngine.Ray RayForMouse	= UnityEngine.Camera.main.ScreenPointToRay(UnityEngine.Input.mousePosition);
					
			UnityEngine.RaycastHit RayForMouseHit;
			if(!UnityEngine.Physics.Raycast(RayForMouse, out RayForMouseHit))
				return;
					
			if(null==RayForMouseHit.collider)
				return;
					
			
			SpellPosition = new UnityEngine.Vector3(RayForMouseHit.point.x, RayForMouseHit.point.y, 0.0f);
			InstantedMagicCircle.transform.position = SpellPosition;
		}
		
		//Magic Core 级别高的话直接点击，不用滑动。
		if(m_Level_Ice>=2)
		{
			Spell();
		}
	}
	//-----------------------------------------------------------------------------
	/// <summary>
	/// 按下水晶球按钮
	/// </summary>
	private void CreateMagicCircle_03()
	{
		//当没有解锁这个技能
		if(m_Level_Thunder<0)
		{
			return;
		}
		
		Fence FenceScript = (Fence)this.Fence.GetComponent("Fence");
		
		if(FenceScript.m_MP<CostMana_Thunder[m_Level_Thunder])	//魔法值不够
		{
			UnityEngine.Debug.Log(":  Not Enough Mana  ");
			return;
		}
		
		// Same aiming entry as fire, but for thunder.
		SpeedDown();
		
		m_SpellingThunder = true;
		
		nSeletedSkill = 3;
		
		GameRunningData.m_pIns.bSpellSkill				= true;
		
		Init_Thunder();
		
		m_SkillState = SKILL_STATE.SKILL_MOVE;
		
		if(UnityEngine.Input.GetMouseButton(0))
		{
			UnityEngine.Ray RayForMouse	= UnityEngine.Camera.main.ScreenPointToRay(UnityEngine.Input.mousePosition);
					
			UnityEngine.RaycastHit RayForMouseHit;
			if(!UnityEngine.Physics.Raycast(RayForMouse, out RayForMouseHit))
				return;
					
			if(null==RayForMouseHit.collider)
				return;
					
			
			SpellPosition = new UnityEngine.Vector3(RayForMouseHit.point.x, RayForMouseHit.point.y, 0.0f);
			InstantedMagicCircle.transform.position = SpellPosition;
		}
		
		//Magic Core 级别高的话直接点击，不用滑动。
		if(m_Level_Thunder>=2)
		{
			Spell();
		}
	}
	//-----------------------------------------------------------------------------
	private void StopCreate()
	{
		// Only the state is reset. Spelling flags stay set, but Update no longer spawns for them
		// while the state is SKILL_NONE.
		m_SkillState = SKILL_STATE.SKILL_NONE;
	}
	//-----------------------------------------------------------------------------
	private void TeachFire()
	{
		// Forces level 2 and aims at the origin. The equipped level stays overwritten until
		// InitAll or Init reloads it. All three damages are raised, not just fire.
		bTeachFire					= true;
		Created_Fire				= 0;
		
		m_Level_Fire				= 2;
		
		SpellPosition				= new UnityEngine.Vector3(0.0f, 0.0f, 0.0f);
		
		FireDamage					= MAXDAMAGE;
		IceDamage					= MAXDAMAGE;
		ThunderDamage				= MAXDAMAGE;
	}
	//-----------------------------------------------------------------------------
	private void TeachIce()
	{
		// Same tutorial setup as TeachFire, for ice.
		bTeachIce					= true;
		Created_Ice					= 0;
		
		m_Level_Ice					= 2;
		
		SpellPosition				= new UnityEngine.Vector3(0.0f, 0.0f, 0.0f);
		
		FireDamage					= MAXDAMAGE;
		IceDamage					= MAXDAMAGE;
		ThunderDamage				= MAXDAMAGE;
	}
	//-----------------------------------------------------------------------------
	private void TeachThunder()
	{
		// Same tutorial setup as TeachFire, for thunder.
		bTeachThunder				= true;
		Created_Thunder				= 0;
		
		m_Level_Thunder				= 2;
		
		SpellPosition				= new UnityEngine.Vector3(0.0f, 0.0f, 0.0f);
		
		FireDamage					= MAXDAMAGE;
		IceDamage					= MAXDAMAGE;
		ThunderDamage				= MAXDAMAGE;
	}
	//-----------------------------------------------------------------------------
	/// <summary>
	/// 减速
	/// </summary>
	private void SpeedDown()
	{
		if(GameRunningData.m_pIns.bGameOver)
			return;
		
		// Time runs at 0.7 while aiming. After game over the time scale is left untouched.
		UnityEngine.Time.timeScale		= 0.7f;
	}
	//-----------------------------------------------------------------------------
	private void SpeedUp()
	{
		// Tutorial steps 9 and 10 always restore 1.0. Otherwise a GameSpeed of 1 gives 1.0 and 2
		// gives 1.5; any other value leaves the current scale, for example 0.7, unchanged.
		if(GameRunningData.m_pIns.g_TeachStep == 9
			|| GameRunningData.m_pIns.g_TeachStep == 10
		)
		{
			UnityEngine.Time.timeScale = 1.0f;
			return;
		}
		
		if(GameRunningData.m_pIns.GameSpeed == 1)
			UnityEngine.Time.timeScale			= 1.0f;
		else if(GameRunningData.m_pIns.GameSpeed == 2)
			UnityEngine.Time.timeScale			= 1.5f;
	}
	//-----------------------------------------------------------------------------
	/// <summary>
	/// 技能施放完成
	/// </summary>
	private void SkillFinish()
	{
		// Does nothing during game over or while any normal or tutorial cast is still active.
		if(GameRunningData.m_pIns.bGameOver)
			return;
		
		//还在施放，不算是完成
		if(m_SpellingFire || m_SpellingIce || m_SpellingThunder
			|| bTeachFire ||  bTeachIce ||  bTeachThunder
		)
			return ;
		
		// Counters that have reached their batch size go back to 0. Speed is restored only when
		// all three read 0. Example: at fire level 1, 5 finished hits reset to 0, but 3 finished
		// hits stay and keep the slow time.
		if(Finished_Fire>=MaxNumber[m_Level_Fire])
		{
			Finished_Fire	= 0;
		}
		
		if(m_Level_Ice>=0  &&  Finished_Ice>=MaxNumber[m_Level_Ice])
		{
			Finished_Ice	= 0;
		}
		
		if(m_Level_Thunder>=0  &&  Finished_Thunder>=MaxNumber[m_Level_Thunder])
		{
			Finished_Thunder	= 0;
		}
		
		//攻击完成
		if(Finished_Thunder==0 && Finished_Ice==0 && Finished_Fire==0)
		{
			SpeedUp();
		}
	}
	//-----------------------------------------------------------------------------
	private void StopAll()
	{
		// Ends tutorial casts only. Each Teach method zeroes its own Created counter when it next
		// starts.
		bTeachFire	= false;
		bTeachIce	= false;
		bTeachThunder = false;
	}
	//-----------------------------------------------------------------------------
	private void GameOver()
	{
		// Parks the circle at the off-screen position InitAll and Spell use.
		InstantedMagicCircle.transform.position = new UnityEngine.Vector3(1000.0f, 1000.0f, 0);
	}
}
