/*
 * Runs one enemy: Relogic resets it per spawn and scales its speed and HP by stage, and a
 * swappable state object (m_pSate) drives its behaviour through ChangeState. Hits reach MSG_Game
 * and go to the current state, while ProcessMessage applies damage by message type and starts
 * burn, slow, stun, JiTui or a boss redirect. Update counts down those effects, the hit tint and
 * the HP bar, then runs the state's ProcessLogic. Removal is delayed after death. On death the
 * object is retagged "InDeadList", coins are paid, the kill is counted, a level-end check runs,
 * and the state becomes ENEMY_DIE.
 */
using UnityEngine;
using System.Collections.Generic;
using EasyMotion2D;

/// <summary>
/// Of the virtual hooks, only Init, RealStart, ProcessMessage (through BeAttack) and PrepareToDie
/// are called inside this class; the rest are overridable entry points for callers elsewhere.
/// </summary>
public class EnemyBase : MonoBehaviour
{
    //enemy type
    public ENEMY_TYPE m_EnemyType = ENEMY_TYPE.ENEMY_BASE;

    /// <summary>
    /// Delay in seconds passed with "EnterResultDelay" when CheckLevelInfo decides the level is
    /// over.
    /// </summary>
    private float m_WaitTime = 3.0f;

    // attribute
    public  GameObject m_EffectFireLeft;
    public  GameObject m_EffectStar;
    public  GameObject m_EffectIceLeft;

    public string EnemyName = "Enemy";
    public string m_CurrentUsedSkillName = "Skill";
    public GameObject m_HP_Group;
    public UIProgressBar m_HP_ProgressBar;

    /// <summary>
    /// Maximum HP and the denominator of the HP bar; Relogic multiplies it in place by HP_Adjust
    /// for non-boss enemies, e.g. 300 becomes 105.
    /// </summary>
    public int m_BaseHP = 300;
    public int m_HP = 300;
    public int m_Attack = 100;


	public MOVE_TYPE m_MoveType;
    /// <summary>
    /// m_OrigSpeed is the unscaled input, m_BaseMoveSpeed the stage-scaled speed Relogic derives
    /// from it, and m_MoveSpeed the live speed that slow, stun and JiTui change and later restore
    /// to m_BaseMoveSpeed.
    /// </summary>
    public float m_BaseMoveSpeed = 30;
    public float m_OrigSpeed = 30;
    public float m_MoveSpeed = 30;
    /// <summary>
    /// Relogic sets x to -1; JiTui, SkillToBoss and lethal bomb or damage messages overwrite it
    /// with a normalized vector.
    /// </summary>
    public Vector3 m_Direction = new Vector3(0.0f, -1.0f, 0.0f);
    public float m_WaitingTime = 3.0f;
    public ENEMY_STATE m_LastState = ENEMY_STATE.ENEMY_MOVE;
    public ENEMY_STATE m_CurrentState = ENEMY_STATE.ENEMY_MOVE;
    /// <summary>
    /// Any value above zero makes Attack take the ranged branch instead of damaging m_AttackTarget
    /// directly.
    /// </summary>
    public float m_AttackDistance = 0.0f;
    public float m_AttackDistancesNear = 0.0f;
    public bool m_bUsedSkill = false;
    public bool m_bPeg = false;
    public bool m_bIsBoss = false;
    public bool m_bUpdateDangerVolume = false;
    /// <summary>
    /// Vertical distance below the enemy at which Start spawns the shadow.
    /// </summary>
    public float m_ShadowPositionY = 35;
    public GameObject m_AttackTarget = null;

    public float  m_AttackRate = 1.0f;
    public float m_HPAddRate = 1.0f;
    protected int m_GoldDropRate = 6;
    protected int m_GoldDropNum = 10;
    protected int m_GemDropRate = 2;
    protected int m_GemDropNum = 1;
    protected int m_Score = 10;
    protected int m_ItemDropRate = 5;

    // battle
    public MessageBase m_CurrentBattleInfo = null;
    public MessageBase m_CurrentEffectBattleInfo = null;

    public List<GameObject> m_EffectList = new List<GameObject>();
    public GameObject m_ParentCreator = null;

    /// <summary>
    /// Vertical offset AddEffect places new effects above the enemy.
    /// </summary>
    private int EffectAdjust = 35;
    private Transform m_Shadow = null;    
    /// <summary>
    /// Current state object; only Start and ChangeState assign it, and MSG_Game, OnTriggerEnter and
    /// Update all forward work to it.
    /// </summary>
    public EnemyStateBase m_pSate = null;
	
	public SpriteRenderer spriteRenderer = null;
	public SpriteAnimation spriteAnimation = null;
	
	public GameObject m_ShadowPrefab = null;

    void Awake()
    {
        // Unity calls Awake before Start, so subclass Init runs before the first state exists.
        Init();
    }
    // Use this for initialization
    virtual public void Init()
    {
       
    }
	
    void Start()
    {
		// Components are cached before the first state begins and before RealStart runs.
		spriteRenderer = GetComponent<SpriteRenderer>();
		spriteAnimation = GetComponent<SpriteAnimation>();
		
        // GameObject.Find returns null when no object named "Fence" exists; the melee branch of
        // Attack checks for that.
        m_AttackTarget = GameObject.Find("Fence");

        // set state
        m_pSate = new EnemyStateMove();
        // m_CurrentState already defaults to ENEMY_MOVE, so the state is built directly rather
        // than through ChangeState.
        m_pSate.BeginState(this);
        // init
        RealStart();

        // add shadow
        if (null != m_ShadowPrefab)
        {
            // The shadow is spawned as a separate object at the enemy's x and m_ShadowPositionY
            // lower; Remove destroys it.
            Vector3 ShadowPos = new Vector3(transform.position.x, transform.position.y - m_ShadowPositionY, 0);
            GameObject objectgo = (GameObject)Instantiate(m_ShadowPrefab, ShadowPos, Quaternion.identity);
            m_Shadow = objectgo.transform;
        }

        // Keeps the HP group's x and y but forces its z to -1.
        m_HP_Group.transform.position = new Vector3(m_HP_Group.transform.position.x, m_HP_Group.transform.position.y, -1);
    }
    // Init logic for different monster
    virtual public void RealStart()
    {
        
    }

    virtual public void StopSkill()
    {

    }

    // reLogic
    public void Relogic()
    {
        // Clears per-spawn flags; setting HitedCreateTime to now delays the first hit effect by
        // HitedCreateRate.
        CriticalTimeCounter = 0;
        m_bDead = false;
        JiTuiTime = GameRunningData.m_pIns.JiTuiTime;
        JiTuiMoveSpeed = GameRunningData.m_pIns.JiTuiMoveSpeed;
        bJiTui = false;
        m_Direction.x = -1;
        HitedCreateTime = Time.time;
        HitedCreateRate = 0.3f;
        m_EffectFireLeft.active = false;
        m_EffectStar.active = false;

        if (null != m_EffectIceLeft)
        {
            m_EffectIceLeft.active = false;
        }
        bSkillToBoss = false;

       

        if (null != m_HP_ProgressBar)
        {
            m_HP_ProgressBar.Value = 1.0f;
        }
        else
        {
            Debug.Log(":  m_HP_ProgressBar==null  ");
        }
        m_HP_Group.SetActiveRecursively(false);

        FreshDepth();

        // pUI is assigned only here and DropItem and CheckLevelInfo send messages to it, so
        // Relogic must run before the enemy can die.
        pUI = GameObject.FindGameObjectWithTag("UIController");
		
        // Integer division with a cap: stage 5 gives 1, stage 30 gives 10, and any stage of 213 or
        // more gives 70.
        int count = GameRunningData.m_pIns.m_CurrentStage/3;
		if(count>70)
        {
			count = 70;
		}
        if(!m_bIsBoss)
        {
            // Speed grows linearly with count; with count 10, an m_MoveAdjust of 0.02 and
            // m_OrigSpeed 30 this is 1.2 * 30 = 36, then 36 * 1.7 = 61.2 after MoveSpeedAdjust.
            m_BaseMoveSpeed = (count*GameRunningData.m_pIns.m_MoveAdjust+1.0f) * m_OrigSpeed;
            m_BaseMoveSpeed *= MoveSpeedAdjust;

            m_BaseHP = (int)(m_BaseHP * HP_Adjust);
        } 
		
        // Live values restart at the scaled maximums on each Relogic.
        m_MoveSpeed = m_BaseMoveSpeed;
        m_HP = m_BaseHP;
		
    }

    virtual public void BeAttack()
    {
        // Applies the stored m_CurrentBattleInfo; a null value is ignored by ProcessMessage.
        ProcessMessage(m_CurrentBattleInfo);
    }

    // Receive message from other thing.
    virtual public void ProcessMessage(MessageBase message)
    {
        if (null == message)
            return;

        MsgDamage msgTemp;
        switch (message.m_MsgType)
        {
            case MESSAGE_TYPE.MSG_BATTLE:
                // The red tint is cleared by Update once ColorShowTime (0.15 s) has passed.
                bChangeColor = true;
                ChangeColorTimeCounter = Time.time;
                 spriteRenderer.color = new Color(0.9f,0,0);
                    MsgBattle msg = (MsgBattle)message;
                    ArrowBase pAttacker = msg.Attacker;
                    int HarmAmount = pAttacker.m_Attack;

                    // CriticalRate is a percentage: 25 gives a 0.25 chance that the arrow's damage
                    // doubles. The critical effect appears at most once per second.
                    float fProbability = Random.value;
                    if (fProbability < GameRunningData.m_pIns.CriticalRate * 0.01f)
                    {
                        HarmAmount = HarmAmount * 2;
                        if (Time.time > CriticalTimeCounter + 1.0f)
                        {
                            CriticalTimeCounter = Time.time;
                            EffectObject = EffectFactory.m_pInstance.CreateEffect(EFFECT_TYPE.Effect_Critical);
                            EffectObject.transform.position = new Vector3(transform.position.x, transform.position.y + 60, transform.position.z);
                        }
                    }
                    // HP is not clamped and may go below zero.
                    m_HP = m_HP - HarmAmount;
                    if (m_HP > 0)
                    {
                            m_HP_Group.SetActiveRecursively(true);
                            m_HP_ProgressBar.Value = (float)m_HP / (float)m_BaseHP;
                            ShowHpTimeCounter = Time.time;
                            bShowHP = true;
                       
                        // JiTui only applies when JiTuiTime is positive and the enemy is not
                        // slowed, stunned, a boss or ENEMY_TOUSHICHE1.
                        if(!bSlowDown && !bStun &&(GameRunningData.m_pIns.JiTuiTime > 0.0f) && !m_bIsBoss && m_EnemyType != ENEMY_TYPE.ENEMY_TOUSHICHE1)
                        {
                            JiTui();
                        }

                        // Hit effects are throttled to one per HitedCreateRate seconds.
                        if (m_EnemyType != ENEMY_TYPE.ENEMY_TOUSHICHE1 && Time.time > HitedCreateTime + HitedCreateRate)
                        {
                            EffectObject = EffectFactory.m_pInstance.CreateEffect(EFFECT_TYPE.Effect_Hited);
                            EffectObject.transform.position = transform.position;
                            HitedCreateTime = Time.time;
                        }
                       
                    }
                    // dead.
                    if (m_HP <= 0)
                    {
                        // The new tag removes this object from the "Enemy" search in
                        // CheckLevelInfo, so a dying boss does not count itself as alive.
                        tag = "InDeadList";

                            m_HP_Group.SetActiveRecursively(false);

                        m_HP_ProgressBar.Value = 1.0f;

                        DropItem();

                        EnemyDead();

                        // EnemyDead has already started the removal timer that Update checks, so
                        // the ENEMY_DIE state has m_AnimationDeadDuration seconds to play.
                        ChangeState(ENEMY_STATE.ENEMY_DIE);
                    }
                break;
                // 火焰弹
            case MESSAGE_TYPE.MSG_ITEM_FIREBOMB:
                // The base power is always subtracted and some types take extra: with power 100,
                // ENEMY_TOUSHICHE1 loses 400, ENEMY_XINGXING 250 and ENEMY_YEZHU 150. The int
                // casts truncate, so power 3 costs ENEMY_YEZHU 3 + 1.
                MsgItemFireBomb Msgfb = (MsgItemFireBomb)message;
                m_HP = m_HP - Msgfb.m_Power;
                if (m_EnemyType == ENEMY_TYPE.ENEMY_TOUSHICHE1)
                {
                    m_HP = m_HP - Msgfb.m_Power * 3;
                }
                if (m_EnemyType == ENEMY_TYPE.ENEMY_XINGXING)
                {
                    m_HP = m_HP - (int)(Msgfb.m_Power * 1.5f);
                }
                if (m_EnemyType == ENEMY_TYPE.ENEMY_YEZHU)
                {
                    m_HP = m_HP - (int)(Msgfb.m_Power * 0.5f);
                }
                if (m_HP > 0)
                {
                        m_HP_Group.SetActiveRecursively(true);
                        m_HP_ProgressBar.Value = (float)m_HP / (float)m_BaseHP;
                        ShowHpTimeCounter = Time.time;
                        bShowHP = true;
                    // Starts or refreshes the three-second burn that Update ticks.
                    BeenFireAttack();
                }
                // Bosses are redirected on every bomb hit, before the death check and whatever
                // their remaining HP.
                if (m_bIsBoss)
                    SkillToBoss();
                // dead.
                if (m_HP <= 0)
                {
                    tag = "InDeadList";
                    DropItem();
                    EnemyDead();
                    // A lethal bomb flings the enemy along the bomb's direction at speed 700 while
                    // it dies.
                    m_Direction = Msgfb.m_Direction;
                    m_Direction.Normalize();
                    m_MoveSpeed = 700;
                    ChangeState(ENEMY_STATE.ENEMY_DIE);
                    m_EffectFireLeft.active = false;
                }
                break;
                // 持续火

            case MESSAGE_TYPE.MSG_SKILL_FIREDOT:
                // Burn ticks arrive here from Update as fresh MsgItemFireDot messages and only
                // subtract HP; they add no extra effects.
                MsgItemFireDot Msgfd = (MsgItemFireDot)message;
                m_HP = m_HP - Msgfd.m_Power;
                if (m_HP > 0)
                {
                        m_HP_Group.SetActiveRecursively(true);
                        m_HP_ProgressBar.Value = (float)m_HP / (float)m_BaseHP;
                        ShowHpTimeCounter = Time.time;
                        bShowHP = true;
                }
                // dead.
                if (m_HP <= 0)
                {
                    tag = "InDeadList";
                    DropItem();
                    EnemyDead();
                    ChangeState(ENEMY_STATE.ENEMY_DIE);
                    m_EffectFireLeft.active = false;
                }
                break;
                // 冰冻flag
            case MESSAGE_TYPE.MSG_SKILL_ICE:
                // Same type multipliers as the fire bomb.
                MsgSkillIce Msgice = (MsgSkillIce)message;
                m_HP = m_HP - Msgice.m_Power;
                if (m_EnemyType == ENEMY_TYPE.ENEMY_TOUSHICHE1)
                {
                    m_HP = m_HP - Msgice.m_Power * 3;
                }
                if (m_EnemyType == ENEMY_TYPE.ENEMY_XINGXING)
                {
                    m_HP = m_HP - (int)(Msgice.m_Power * 1.5f);
                }
                if (m_EnemyType == ENEMY_TYPE.ENEMY_YEZHU)
                {
                   
                    m_HP = m_HP - (int)(Msgice.m_Power *0.5f);
                }
                if (m_HP > 0)
                {
                        m_HP_Group.SetActiveRecursively(true);
                        m_HP_ProgressBar.Value = (float)m_HP / (float)m_BaseHP;
                        ShowHpTimeCounter = Time.time;
                        bShowHP = true;
                        // Bosses are redirected by SkillToBoss instead of being slowed.
                        if (m_bIsBoss)
                        {
                            SkillToBoss();
                        }
                        else
                        {
                            BeenIceAttack();
                        }
                   
                }
                // dead.
                if (m_HP <= 0)
                {
                     tag = "InDeadList";
                    DropItem();
                    EnemyDead();
                    ChangeState(ENEMY_STATE.ENEMY_DIE);
                    m_EffectIceLeft.active = false;
                }
                break;
                // 雷电
            case MESSAGE_TYPE.MSG_SKILL_THUNDER:
                // Same type multipliers again; surviving non-bosses are stunned, bosses
                // redirected.
                MsgSkillThunder Msgstong = (MsgSkillThunder)message;
                m_HP = m_HP - Msgstong.m_Power;
                if (m_EnemyType == ENEMY_TYPE.ENEMY_TOUSHICHE1)
                {
                    m_HP = m_HP - Msgstong.m_Power * 3;
                }
                if (m_EnemyType == ENEMY_TYPE.ENEMY_XINGXING)
                {
                    m_HP = m_HP - (int)(Msgstong.m_Power * 1.5f);
                }
                if (m_EnemyType == ENEMY_TYPE.ENEMY_YEZHU)
                {

                    m_HP = m_HP - (int)(Msgstong.m_Power * 0.5f);
                }
                if (m_HP > 0)
                {
                        m_HP_Group.SetActiveRecursively(true);
                        m_HP_ProgressBar.Value = (float)m_HP / (float)m_BaseHP;
                        ShowHpTimeCounter = Time.time;
                        bShowHP = true;
                    if (m_bIsBoss)
                    {
                        SkillToBoss();
                    }
                    else
                    {
                        BeenThunderAttack();
                    }
                   
                }
                // dead.
                if (m_HP <= 0)
                {
                    tag = "InDeadList";
                    DropItem();
                    EnemyDead();
                    ChangeState(ENEMY_STATE.ENEMY_DIE);
                    m_EffectStar.active = false;
                    m_EffectIceLeft.active = false;
                }
                break;

            case MESSAGE_TYPE.MSG_CHANGECOLORBLACK:
                 // Darkens the sprite to 60% grey; MSG_CHANGECOLORORIG restores white.
                 spriteRenderer.color = new Color(0.6f,0.6f,0.6f);
                break;
            case MESSAGE_TYPE.MSG_CHANGECOLORORIG:
                 spriteRenderer.color = new Color(1.0f,1.0f,1.0f);
                break;

            case MESSAGE_TYPE.MSG_DAMAGE:
                msgTemp = (MsgDamage)message;
                m_HP = m_HP - msgTemp.m_DirectHarm;
                // The percentage part is taken from base HP and truncated: with base 300 and 10,
                // the enemy loses 30 on top of the direct harm.
                m_HP = m_HP - (int)(m_BaseHP * msgTemp.m_PercentageHarm / 100.0f);
                if (m_HP <= 0)
                {
                     tag = "InDeadList";
                    DropItem();
                    m_Direction = msgTemp.m_Direction;

                    // A zero direction means a plain death; any other direction is normalized and
                    // the enemy enters ENEMY_FLY at speed 700.
                    if (m_Direction == Vector3.zero)
                    {
                        Debug.Log("Damage");
                        ChangeState(ENEMY_STATE.ENEMY_DIE);
                    }
                    else
                    {
                        m_Direction.Normalize();
                        m_MoveSpeed = 700;
                        ChangeState(ENEMY_STATE.ENEMY_FLY);
                    }
                }
                break;

            default:
                // Unknown message types are only logged.
                Debug.LogWarning("msg type not found in BeAttack type:" + message.m_MsgType);
                break;

        }
    }
    virtual public void BeFly()
    {

    }
	
	virtual public void MoveStart()
    {
		
    }
    virtual public void MovingTouchGround()
    {
        
    }
    virtual public void MoveEnd()
    {
	    
    }
	
	
    virtual public void PrepareAttack()
    {
		
    }
    virtual public void AttackBegin()
    {
		
    }		
    virtual public void Attack()
    {
        PlayAttackSound();
        // Ranged enemies send no damage themselves unless they are bosses; ENEMY_TOUSHIYUANSHIREN1
        // and ENEMY_TOUSHICHE1 spawn effect objects at fixed offsets and tell them
        // "CountPosition", and other ranged non-bosses only play the sound.
        if (m_AttackDistance > 0)
		{
            if (m_bIsBoss)
            {
                MsgDamage msgDmg = new MsgDamage();
                msgDmg.m_DirectHarm = m_Attack;
                // Unity's SendMessage calls the method named MSG_Game on the target's components,
                // such as MSG_Game in this class.
                m_AttackTarget.SendMessage("MSG_Game", msgDmg);
            }
            else
		    {
                if (m_EnemyType == ENEMY_TYPE.ENEMY_TOUSHIYUANSHIREN1)
                {
                    EffectObject = EffectFactory.m_pInstance.CreateEffect(EFFECT_TYPE.Effect_Zex);
                    EffectObject.transform.position = new Vector3(transform.position.x - 20, transform.position.y + 50, transform.position.z);
                    EffectObject.SendMessage("CountPosition");
                }
                if (m_EnemyType == ENEMY_TYPE.ENEMY_TOUSHICHE1)
                {
                    EffectObject = EffectFactory.m_pInstance.CreateEffect(EFFECT_TYPE.Effect_Stone);
                    EffectObject.transform.position = new Vector3(transform.position.x + 24, transform.position.y + 169, transform.position.z);
                    EffectObject.SendMessage("CountPosition");
                }
		    }
		}
		else if(m_AttackTarget)
		{
            MsgDamage msgDmg = new MsgDamage();
			msgDmg.m_DirectHarm = m_Attack;
			m_AttackTarget.SendMessage("MSG_Game", msgDmg);
		}
    }
	
	virtual public void AttackEnd()
	{
        Debug.Log("AttackEnd");
        // Only an attack moves on to waiting; ending a skill leaves the state unchanged.
        if(m_CurrentState == ENEMY_STATE.ENEMY_ATTACK)
		{
		    ChangeState(ENEMY_STATE.ENEMY_WAITING);	
		}
        else if (m_CurrentState == ENEMY_STATE.ENEMY_SKILL)
		{
			
		}
    }
	
    virtual public void WaitingStart()
    {
    }
    virtual public void WaitingEnd()
    {
    }
	
	void FixedUpdate()
    {
    }
	
    public virtual void Update()
    {
        // Nothing runs while loading; after game over the ENEMY_GAMEOVER state is entered once,
        // guarded by Stoped, and every later frame returns early.
        if(GameRunningData.m_pIns.gLoading) return;
        if(null != GameRunningData.m_pIns && GameRunningData.m_pIns.bGameOver)
        {
            if(!Stoped)
            {
                StopAnimation();
                Stoped = true;
            }
            return;
        }

        // A burn ticks every DotRate seconds within FireDotTime: started at t = 10, it ticks just
        // after 10.9, 11.8 and 12.7 and ends at 13. Ticks go through MSG_Game, so the current
        // state decides what happens to them.
        if (bFireDot && Time.time < FireDotCounter + FireDotTime && Time.time > DotCounter + DotRate)
        {
            DotCounter = Time.time;
            MsgItemFireDot msgFireDot = new MsgItemFireDot();
            MSG_Game(msgFireDot);
        }
        if (bFireDot && Time.time > FireDotCounter + FireDotTime)
        {
            bFireDot = false;
            m_EffectFireLeft.active = false;
        }

        

        // When JiTui ends, speed is restored unless stunned, and living enemies return to the move
        // state.
        if (bJiTui && Time.time > JiTuiCounter+JiTuiTime)
        {
            bJiTui = false;
            if (!bStun)
                m_MoveSpeed = m_BaseMoveSpeed;

            if (m_HP > 0)
            {
                ChangeState(ENEMY_STATE.ENEMY_MOVE);
            }
        }
        // Slow lasts EnemyData.IceDeltaTime seconds; a stun keeps speed at zero until it ends.
        if (bSlowDown && Time.time > SlowDownCounter + EnemyData.IceDeltaTime)
        {
            bSlowDown = false;
            if (!bStun)
                m_MoveSpeed = m_BaseMoveSpeed;

            m_EffectIceLeft.active = false;
        }
        // The stun lasts StunTime (4 s) from the last thunder hit.
        if (bStun && Time.time > StunCounter + StunTime)
        {
            ResumeFormStun();
        }
        if (bChangeColor && Time.time > ChangeColorTimeCounter + ColorShowTime)
        {
            bChangeColor = false;
             spriteRenderer.color = new Color(1.0f,1.0f,1.0f);
        }
        if (bShowHP && Time.time > ShowHpTimeCounter + HpShowTime)
        {
            bShowHP = false;
            m_HP_Group.SetActiveRecursively(false);
        }
        // State logic runs after all timers, so it sees this frame's restored speeds and flags.
        m_pSate.ProcessLogic();
        // Removal waits m_AnimationDeadDuration seconds from the time EnemyDead set m_TimeCounter.
        if (m_bDead && Time.time > m_TimeCounter + m_AnimationDeadDuration)
        {
            m_bDead = false;
            Remove();
        }
    }

    public void FreshDepth()
    {
        if (null != spriteRenderer)
        {
            // Draw depth follows height, truncated toward zero: y = 250 gives 125, and y = -35
            // gives 97.
            int pn = (int)(transform.position.y / 10);
            spriteRenderer.depth = pn + 100;
        }
    }
	
    public void Remove()
    {
        // Order: subclass hook, shadow cleanup, parent notified with "ChildDie", then bosses are
        // destroyed outright and others handed to EnemyManager.RemoveEnemy.
        PrepareToDie();
        if(null != m_Shadow)
        {
            Destroy(m_Shadow.gameObject);
        }
		
		if(m_ParentCreator != null)
		{
			m_ParentCreator.SendMessage("ChildDie", gameObject);
		}
		
        if (m_bIsBoss)
        {

            Destroy(gameObject);
            return;
        }
        EnemyManager.m_pInstance.RemoveEnemy(gameObject);
    }

    virtual public void PrepareToDie()
    {
        Debug.Log(":    " + transform.name);
    }

    public void ChangeState(ENEMY_STATE InState)
    {
		// With no state object the call does nothing, and m_CurrentState is not updated either.
		if(m_pSate == null)
		{
			return;
		}
		// Each case ends the old state and begins a new instance. ENEMY_FLY and any other value
		// without a case keep the current state object but are still recorded in m_CurrentState.
		switch(InState)
		{
		case ENEMY_STATE.ENEMY_MOVE:
			m_pSate.EndState();
			m_pSate = null;
			m_pSate = new EnemyStateMove();
			m_pSate.BeginState(this);
			break;
		case ENEMY_STATE.ENEMY_ATTACK:
			m_pSate.EndState();
			m_pSate = null;
			m_pSate = new EnemyStateAttack();
			m_pSate.BeginState(this);			
			break;
		case ENEMY_STATE.ENEMY_BEATTACK:
			m_pSate.EndState();
			m_pSate = null;
			m_pSate = new EnemyStateBeAttack();
			m_pSate.BeginState(this);
			break;
		case ENEMY_STATE.ENEMY_DIE:
			m_pSate.EndState();
			m_pSate = null;
			m_pSate = new EnemyStateDie();
			m_pSate.BeginState(this);			
			break;
		case ENEMY_STATE.ENEMY_SKILL:
			m_pSate.EndState();
			m_pSate = null;
			m_pSate = new EnemyStateSkill();
			m_pSate.BeginState(this);			
			break;	
		case ENEMY_STATE.ENEMY_WAITING:
			m_pSate.EndState();
			m_pSate = null;
			m_pSate = new EnemyStateWaiting();
			m_pSate.BeginState(this);			
			break;	
		case ENEMY_STATE.ENEMY_GAMEOVER:
			m_pSate.EndState();
			m_pSate = null;
			m_pSate = new EnemyStateGameOver();
			m_pSate.BeginState(this);			
			break;	
		}
        m_LastState = m_CurrentState;
        m_CurrentState = InState;
    }



    void OnTriggerEnter(Collider Other)
    {
        if (null != Other && null != m_pSate)
        {
            // Trigger contacts are handled by the current state.
            m_pSate.ProcessCollision(Other);
        }
    }
	
	public void MSG_Game(MessageBase InBattleInfo)
	{
        if (null != m_pSate)
        {
            // Routes messages to the state; within this class ProcessMessage is called directly
            // only from BeAttack.
            m_pSate.ProcessMessage(InBattleInfo);
        }
        else
        {
            Debug.Log(": m_pSate==null   ");
        }
		
	}
	
    public void BombAttack()
    {
        Debug.Log(":  BombAttack  ");
    }

    public void OnAnimEventTrigger(SpriteAnimationEvent evt)
    {
        // Sprite animation events are handled by the current state.
        m_pSate .ProcessAnimEvent(evt);
    }
    public GameObject AddEffect(EFFECT_TYPE effectType)
    {
        // The effect is kept in m_EffectList and placed EffectAdjust units above the enemy; null
        // is returned when the factory gives none.
        EffectObject = EffectFactory.m_pInstance.CreateEffect(effectType);
        if (null != EffectObject)
        {
            m_EffectList.Add(EffectObject);
            EffectObject.transform.position = transform.position;
            EffectObject.transform.rotation = transform.rotation;
            EffectObject.transform.position = new Vector3(transform.position.x, transform.position.y + EffectAdjust, this.transform.position.z);
        }
        return EffectObject;
    }

    public void changeEquipment(string equipname, EasyMotion2D.Sprite equipSprite)
    {
        SpriteTransform tempSprite = null;
        // Replaces the sprite of a named part; a name the renderer does not have is ignored.
        tempSprite = spriteRenderer.GetSpriteTransform(equipname);
        if (null != tempSprite)
        {
            tempSprite.overrideSprite = equipSprite;
        }
    }
    public void DropItem()
    {
        // Teaching steps 9 and 10 give no coins.
        if (GameRunningData.m_pIns.g_TeachStep == 9 || GameRunningData.m_pIns.g_TeachStep == 10)
        {
            return;
        }

        // The integer overload of Random.Range excludes the maximum, so this yields 2 or 3; with
        // g_ExtraCoins_Killed 1 and extraGold 0 a kill pays 3 or 4.
        int GetCoins = Random.Range(2, 4);

        GameRunningData.m_pIns.m_GlobleCoins += GetCoins + GameRunningData.m_pIns.g_ExtraCoins_Killed + GameRunningData.m_pIns.extraGold;
        pUI.SendMessage("FreshCoins");
    }

    /// <summary>
    /// Set in Relogic; receives "FreshCoins" and "EnterResultDelay".
    /// </summary>
    GameObject pUI;

    public int GetPositionDepth()
    {
        if (spriteRenderer != null)
            return spriteRenderer.depth;
        return 0;
    }

    public float GetBottomPositionY()
    {
        return transform.position.y;
    }

    /// <summary>
    /// Makes Update enter the game-over state once.
    /// </summary>
    private bool Stoped = false;
    public void StopAnimation()
    {
        ChangeState(ENEMY_STATE.ENEMY_GAMEOVER);
    }

    /// <summary>
    /// Plays the sound, counts the kill, checks for level end, hides the HP bar and starts the
    /// removal timer.
    /// </summary>
    private void EnemyDead()
    {
        PlayDeadSound();
        RecordUpdate();
        
        CheckLevelInfo();
        m_HP_Group.SetActiveRecursively(false);
        m_HP_ProgressBar.Value = 1.0f;
        m_TimeCounter = Time.time;
        m_bDead = true;
        
    }
    private void PlayDeadSound()
    {
        // Sound is chosen by enemy type, with "MonsterDie" as the fallback.
        if (m_EnemyType == ENEMY_TYPE.ENEMY_YUANSHIREN || m_EnemyType == ENEMY_TYPE.ENEMY_TOUSHIYUANSHIREN1
            || m_EnemyType == ENEMY_TYPE.ENEMY_YUANSHIRENBOSS1 || m_EnemyType == ENEMY_TYPE.ENEMY_YUANSHIRENBOSS2
            || m_EnemyType == ENEMY_TYPE.ENEMY_YUANSHIRENBOSS3 || m_EnemyType == ENEMY_TYPE.ENEMY_YUANSHIRENBOSS4
            || m_EnemyType == ENEMY_TYPE.ENEMY_YUANSHIRENBOSS5)
        {
            SoundController.m_pIns.PlaySoundByName("YuanShiRenDie");
        }
        else if (m_EnemyType == ENEMY_TYPE.ENEMY_TOUSHICHE1)
        {

            SoundController.m_pIns.PlaySoundByName("TouShiCheDie");
        }
        else
        {
            SoundController.m_pIns.PlaySoundByName("MonsterDie");
        }
    }

    public void ResetColor()
    {
        spriteRenderer.color = new Color(1.0f, 1.0f, 1.0f);

    }

    private void RecordUpdate()
    {
        GameRunningData.m_pIns.m_Killed++;
    }

    private void CheckLevelInfo()
    {
        // True means some enemy still blocks the end of the level.
        bool bFalg = false;
        if (m_bIsBoss)
        {
            // A boss ends the level only when no object still tagged "Enemy" has HP above zero;
            // this one is already retagged.
            GameObject[] objs = GameObject.FindGameObjectsWithTag("Enemy");
            for (int i = 0; i < objs.Length; i++)
            {
                // GetComponent with a string returns a Component, so it is cast with as, which
                // yields null for other types.
                EnemyBaseScript = objs[i].GetComponent("EnemyBase") as EnemyBase;
                if (null != EnemyBaseScript && EnemyBaseScript.m_HP > 0)
                {
                    bFalg = true;
                    Debug.Log(":   objs.Length " + objs.Length);
                    break;
                }
                
            }
            if (!bFalg)
            {
                pUI.SendMessage("EnterResultDelay", m_WaitTime);
            }
            return;
        }
        else if (GameRunningData.m_pIns.g_CurrentWave >= GameRunningData.m_pIns.g_MaxWave)
        {
            if (GameRunningData.m_pIns.m_Killed >= GameRunningData.m_pIns.TotalCreated)
            {
                bFalg = false;
            }
            else
            {
                bFalg = true;
            }

            if (!bFalg)
            {
                bool bIsBossLevel;
                //  第十关 第20关的  特殊设置条件
                if (PlayerPrefs.GetInt("Level") % 10 == 0)
                {
                    bIsBossLevel = true;
                }
                else
                {
                    bIsBossLevel = false;
                }
                if (bIsBossLevel)
                {
                    EnemyManager.m_pInstance.CreateBoss();
                }
                else
                {
                    pUI.SendMessage("EnterResultDelay", m_WaitTime);
                }
            }
        }
    }



    /// <summary>
    /// Set by EnemyDead and cleared when Update calls Remove.
    /// </summary>
    public bool m_bDead = false;
    private float m_TimeCounter = 0;
    public float m_AnimationDeadDuration = 1.0f;
    public bool bSkillToBoss = false;
    Vector3 DesPosition;
    /// <summary>
    /// 技能 被Boss抵抗，转换至攻击目标方向 
    /// </summary>
    private void SkillToBoss()
    {
        // The target x is ENEMY_SPAWN_TOP and y is a random int between ENEMY_SPAWN_MIN_X + 20 and
        // ENEMY_SPAWN_MAX_X - 20 (max excluded); the boss moves there at six times base speed.
        bSkillToBoss = true;
        int PosY = Random.Range(Common.ENEMY_SPAWN_MIN_X + 20, Common.ENEMY_SPAWN_MAX_X - 20);
        DesPosition = new Vector3(Common.ENEMY_SPAWN_TOP, PosY, 0);
        m_Direction = DesPosition - transform.position;
        m_Direction.Normalize();
        m_MoveSpeed = m_BaseMoveSpeed*6;
        ChangeState(ENEMY_STATE.ENEMY_MOVE);
    }

    // 后退
    public bool bJiTui = false;
    /// <summary>
    /// Overwritten from GameRunningData in Relogic and JiTui.
    /// </summary>
    private float JiTuiTime = 0.1f;
    private float JiTuiCounter = 0;
    private int JiTuiMoveSpeed = 27;
    /// <summary>
    /// Multiplies non-boss base speed in Relogic.
    /// </summary>
    public float MoveSpeedAdjust = 1.7f;
    private void JiTui()
    {
        // Pushes the enemy toward x = ENEMY_SPAWN_TOP on its current row at JiTuiMoveSpeed; Update
        // restores speed after JiTuiTime.
        bJiTui = true;
        JiTuiTime = GameRunningData.m_pIns.JiTuiTime;
        JiTuiCounter = Time.time;
        DesPosition = new Vector3(Common.ENEMY_SPAWN_TOP, transform.position.y, 0);
        m_Direction = DesPosition - transform.position;
        m_Direction.Normalize();
        m_MoveSpeed = JiTuiMoveSpeed;
        spriteAnimation.StopAll();
        ChangeState(ENEMY_STATE.ENEMY_MOVE);
    }
    // 冰冻减速
    public bool bSlowDown = false;
    private float SlowDownCounter = 0;
    private void BeenIceAttack()
    {
        // Halves speed unless stunned or a boss; repeat hits only restart the timer.
        bSlowDown = true;
        SlowDownCounter = Time.time;
        if(!bStun && !m_bIsBoss)
            m_MoveSpeed = m_BaseMoveSpeed/2;
        m_EffectIceLeft.active = true;
    }
    // 电击 眩晕
    public bool bStun = false;
    private float StunCounter = 0.0f;
    private float StunTime = 4.0f;
    private void BeenThunderAttack()
    {
        // Speed drops to zero and the Die animation is started and paused at once, holding its
        // first frame.
        bStun = true;
        StunCounter = Time.time;
        m_MoveSpeed = 0;
        spriteAnimation.StopAll();
        spriteAnimation.Play(EnemyName + "Die");
        spriteAnimation.Pause(EnemyName + "Die");
        m_EffectStar.active = true;
    }
    private void ResumeFormStun()
    {
        // Restarts walk or attack animation only for those states, then halves speed again if a
        // slow is still running.
        bStun = false;
        m_MoveSpeed = m_BaseMoveSpeed;

        if(m_CurrentState == ENEMY_STATE.ENEMY_MOVE)
        {
            spriteAnimation.Play(EnemyName + "Walk");
        }
        else if(m_CurrentState == ENEMY_STATE.ENEMY_ATTACK)
        {
            spriteAnimation.Play(EnemyName + "Attack");
        }
        if (bSlowDown && !m_bIsBoss)
            m_MoveSpeed = m_BaseMoveSpeed/2;
        m_EffectStar.active = false;
    }
    // 持续火焰
    private bool bFireDot = false;
    public float FireDotTime = 3.0f;
    private float FireDotCounter = 0.0f;
    private float DotCounter = 0.0f;
    private float DotRate = 0.9f;

    /// <summary>
    /// Non-boss HP multiplier applied in Relogic, e.g. 300 becomes 105.
    /// </summary>
    private float HP_Adjust = 0.35f;
    private void BeenFireAttack()
    {
        // Each fire hit restarts the burn window rather than stacking a second one.
        bFireDot = true;
        FireDotCounter = Time.time;
        DotCounter = Time.time;
        m_EffectFireLeft.active = true;
    }

    // 普通攻击回调
    private void PlayAttackSound()
    {
        // StopShake before ShakeCamera restarts any shake already running.
        if (m_bIsBoss)
        {
            var cameraGo = GameObject.FindGameObjectWithTag("MainCamera");
            cameraGo.SendMessage("StopShake");
            cameraGo.SendMessage("ShakeCamera");
        }
        if (m_EnemyType == ENEMY_TYPE.ENEMY_DALONG_BOSS || m_EnemyType == ENEMY_TYPE.ENEMY_XIAOLONG_BOSS)
        {
            SoundController.m_pIns.PlaySoundByName("BossDaLongAttack");
        }
        else if (m_EnemyType == ENEMY_TYPE.ENEMY_BAOZI_BOSS)
        {
            SoundController.m_pIns.PlaySoundByName("BossBaoZiAttack");
        }
        else if (m_EnemyType == ENEMY_TYPE.ENEMY_FEILONG_BOSS)
        {
            SoundController.m_pIns.PlaySoundByName("BossFeiLongAttack");
        }
        else if (m_EnemyType == ENEMY_TYPE.ENEMY_XINGXING_BOSS || m_EnemyType == ENEMY_TYPE.ENEMY_YEZHU_BOSS || m_EnemyType == ENEMY_TYPE.ENEMY_YUANSHIRENBOSS5)
        {
            SoundController.m_pIns.PlaySoundByName("BossXingXingAttack");
        }
        else if (m_bIsBoss)
        {
            SoundController.m_pIns.PlaySoundByName("BossYuanShiRenAttack");
        }

        // Checked separately from the boss chain, so ENEMY_TOUSHICHE1 always gets its own attack
        // sound.
        if (m_EnemyType == ENEMY_TYPE.ENEMY_TOUSHICHE1)
        { 
            SoundController.m_pIns.PlaySoundByName("TouShiCheAttack");
        }
    }

    /// <summary>
    /// Parameterless wrappers around ChangeState, callable by name through Unity's SendMessage.
    /// </summary>
    void SetWait()
    {
        ChangeState(ENEMY_STATE.ENEMY_WAITING);
    }
    void SetMove()
    {
        ChangeState(ENEMY_STATE.ENEMY_MOVE);
    }

    /// <summary>
    /// Seconds the red hit tint and the HP bar stay visible after a hit.
    /// </summary>
    private float ColorShowTime = 0.15f;
    private float HpShowTime = 1.0f;
    #region 显示扣血相关
    private float ChangeColorTimeCounter = 0;
    private bool bChangeColor = false;
    private float ShowHpTimeCounter = 0;
    private bool bShowHP = false;
    #endregion

    private GameObject EffectObject;
    EnemyBase EnemyBaseScript;

    /// <summary>
    /// Relogic sets these so hit effects appear at most every 0.3 s.
    /// </summary>
    private float HitedCreateTime = 0;
    private float HitedCreateRate = 0;

    /// <summary>
    /// Time of the last critical effect, used to limit it to one per second.
    /// </summary>
    private float CriticalTimeCounter=0;
}
