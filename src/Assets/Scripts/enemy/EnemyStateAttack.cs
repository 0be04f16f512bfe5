/*
 * Runs an enemy's attack phase as one state of a state machine. On entry it readies an attack,
 * plays the enemy's attack animation and starts a timer. Each logic tick it applies any pending
 * hit message and, unless the enemy is stunned, restarts the attack once the attack interval has
 * passed. Incoming messages go to the enemy's pending battle slot or effect slot, or straight to
 * the enemy. Animation events named Begin, Attack and End drive the enemy's attack callbacks.
 */
using UnityEngine;
using EasyMotion2D;
public class EnemyStateAttack : EnemyStateBase
{
    /// <summary>
    /// Time.time at the latest attack start, compared with m_AttackRate to pace repeated attacks.
    /// </summary>
    float AttackConter;
    public EnemyStateAttack()
    {
    }
    public override void BeginState(EnemyBase InEnemy)
    {
        m_Enemy = InEnemy;
        m_EnemyState = ENEMY_STATE.ENEMY_ATTACK;
        m_Enemy.PrepareAttack();
        m_Enemy.spriteAnimation.StopAll();
        m_Enemy.spriteAnimation.Play(m_Enemy.EnemyName+"Attack");
        // The first repeat comes one interval after entry: entering at 10.0 with a rate of 2
        // repeats after 12.0.
        AttackConter = Time.time;
    }
    public override void ProcessLogic()
    {
        if(m_Enemy.m_CurrentBattleInfo !=null)
        {
            //Enemy Be Attacked
            m_Enemy.BeAttack();
            // Clearing the slot keeps the same hit from being applied again on the next tick.
            m_Enemy.m_CurrentBattleInfo =null;
        }
        // While stunned the timer is not reset, so an overdue attack fires on the first tick after
        // the stun.
        if(!m_Enemy.bStun)
        {
            if(Time.time>AttackConter+m_Enemy.m_AttackRate)
            {	
                m_Enemy.PrepareAttack();
                m_Enemy.spriteAnimation.StopAll();
                m_Enemy.spriteAnimation.Play(m_Enemy.EnemyName+"Attack");
                AttackConter = Time.time;
            }    
        }
    }
    public override void ProcessCollision(Collider other)
    {
    }
    public override void ProcessMessage(MessageBase msg)
    {
        switch (msg.m_MsgType) 
        {
            case MESSAGE_TYPE.MSG_BATTLE:
            case MESSAGE_TYPE.MSG_ITEM_FIREBOMB:
                // Only one message is held, so a later one overwrites an earlier unprocessed one.
                m_Enemy.m_CurrentBattleInfo= msg;
                break;
            case MESSAGE_TYPE.MSG_SKILL_FIREDOT:
                m_Enemy.m_CurrentBattleInfo= msg;
                break;
            case MESSAGE_TYPE.MSG_SKILL_ICE:
                m_Enemy.m_CurrentBattleInfo= msg;
                break;
            case MESSAGE_TYPE.MSG_SKILL_THUNDER:
                m_Enemy.m_CurrentBattleInfo= msg;
                break;
            case MESSAGE_TYPE.MSG_CHANGECOLORBLACK:
                m_Enemy.m_CurrentBattleInfo= msg;
                break;
            case MESSAGE_TYPE.MSG_CHANGECOLORORIG:
                m_Enemy.m_CurrentBattleInfo= msg;
                break;
			case MESSAGE_TYPE.MSG_ITEM_ICEBOMB:
            case MESSAGE_TYPE.MSG_EFFECT_CROW:
            case MESSAGE_TYPE.MSG_DAMAGE:
            case MESSAGE_TYPE.MSG_EFFECT_POISON_START:
                m_Enemy.m_CurrentBattleInfo= msg;
                break;
            case MESSAGE_TYPE.MSG_EFFECT_ENTANGLED:
            case MESSAGE_TYPE.MSG_EFFECT_ENTANGLED_OVER:
                // Effect messages go to a separate slot that this state's ProcessLogic does not
                // read.
                m_Enemy.m_CurrentEffectBattleInfo = msg;
                break;
            case MESSAGE_TYPE.MSG_EFFECT_DIZZINESS:
            case MESSAGE_TYPE.MSG_EFFECT_DIZZINESS_OVER:
                m_Enemy.m_CurrentEffectBattleInfo = msg;
                break;
            case MESSAGE_TYPE.MSG_EFFECT_POISONING:
            case MESSAGE_TYPE.MSG_EFFECT_POSION_OVER:
                // Poison and slow messages skip the slots and go to the enemy at once.
                m_Enemy.ProcessMessage(msg);
                break;
            case MESSAGE_TYPE.MSG_EFFECT_SPEED_DOWN:
            case MESSAGE_TYPE.MSG_EFFECT_SPEED_DOWN_OVER:
                m_Enemy.ProcessMessage(msg);
                break;
        }
    }
    public override void ProcessAnimEvent(SpriteAnimationEvent evt)
    {
        if(evt.stringParameter =="Begin")
        {
            m_Enemy.AttackBegin();
        }
        else if(evt.stringParameter =="Attack")
        {
            m_Enemy.Attack();
        }
        else if(evt.stringParameter == "End")
        {
            m_Enemy.AttackEnd();
        }
    }
}
