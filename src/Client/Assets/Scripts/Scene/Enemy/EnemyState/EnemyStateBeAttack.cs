/*
 * Handles an enemy while it is being hit. ProcessMessage sorts incoming messages into the enemy's
 * pending battle slot or effect slot, or forwards some at once. ProcessLogic later applies each
 * filled slot once and clears it. Once the lasting time has passed while the enemy is not pegged,
 * a living, unstunned enemy still beyond its stop line goes back to moving.
 */
using UnityEngine;
using EasyMotion2D;


public class EnemyStateBeAttack : EnemyStateBase
{
	/// <summary>
	/// Accumulates frame time spent in this state; it does not grow while the enemy is pegged.
	/// </summary>
	float    m_CurrentLastingTime;
	float    STATE_LASTING_TIME ;
	
	#region EnemyStateBase
	public override void BeginState( EnemyBase InEnemy )
	{
		m_Enemy = InEnemy;
	}
	
	public override void ProcessLogic()
	{
		// A battle message queued by ProcessMessage is applied once and cleared, so the same hit
		// is not repeated next frame.
		if( m_Enemy.m_CurrentBattleInfo != null )
		{
			m_Enemy.BeAttack();
			m_Enemy.m_CurrentBattleInfo = null;
		}
		
		if ( m_Enemy.m_CurrentEffectBattleInfo != null )
		{
			m_Enemy.ProcessMessage(m_Enemy.m_CurrentEffectBattleInfo);
			m_Enemy.m_CurrentEffectBattleInfo = null;
		}

		if(m_Enemy.m_bPeg == false)
			m_CurrentLastingTime +=Time.deltaTime;
		if( m_CurrentLastingTime > STATE_LASTING_TIME)
		{
			float newX ;
			
			// The stop line is the fence x plus a positive attack distance: fence 100 with
			// distance 40 gives 140, while a distance of 0 or less gives the fence itself.
			if( m_Enemy.m_AttackDistance > 0)
			{
				newX = Common.FENCE_X + m_Enemy.m_AttackDistance;
			}else
			{
				newX = Common.FENCE_X;
			}
			
			if(m_Enemy.m_HP > 0 && !m_Enemy.bStun)
			{
				// Only an enemy to the right of the stop line and not in a boss skill resumes
				// moving; otherwise it stays in this state.
				if( m_Enemy.transform.position.x > newX && !m_Enemy.bSkillToBoss )
				{
					m_Enemy.ChangeState(ENEMY_STATE.ENEMY_MOVE);
				}
			}
		}
	}
	
	public override void ProcessCollision( Collider other )
	{
	}
	
	public override void ProcessMessage ( MessageBase msg)
	{
		Debug.Log(":  msg  " + msg.m_MsgType);
		// The first group is held for BeAttack and the second for the enemy's own handler on the
		// next ProcessLogic. The last group goes to the enemy immediately, and other types are
		// only logged.
		switch(msg.m_MsgType)
		{
		case MESSAGE_TYPE.MSG_BATTLE:
		case MESSAGE_TYPE.MSG_ITEM_FIREBOMB:
		case MESSAGE_TYPE.MSG_ITEM_ICEBOMB:
		case MESSAGE_TYPE.MSG_EFFECT_FREZE_OVER:
		case MESSAGE_TYPE.MSG_EFFECT_CROW:
		case MESSAGE_TYPE.MSG_EFFECT_CROW_OVER:
		case MESSAGE_TYPE.MSG_DAMAGE:
		case MESSAGE_TYPE.MSG_EFFECT_POISON_START:
		case MESSAGE_TYPE.MSG_CHANGECOLORBLACK:
		{
			m_Enemy.m_CurrentBattleInfo = msg;
			break;
		}
		case MESSAGE_TYPE.MSG_EFFECT_ENTANGLED:
		case MESSAGE_TYPE.MSG_EFFECT_ENTANGLED_OVER:
		case MESSAGE_TYPE.MSG_EFFECT_DIZZINESS:
		case MESSAGE_TYPE.MSG_EFFECT_DIZZINESS_OVER:
		{
			m_Enemy.m_CurrentEffectBattleInfo = msg;
			break;
		}
		case MESSAGE_TYPE.MSG_EFFECT_POISONING:
		case MESSAGE_TYPE.MSG_EFFECT_POSION_OVER:
		case MESSAGE_TYPE.MSG_EFFECT_SPEED_DOWN:
		case MESSAGE_TYPE.MSG_EFFECT_SPEED_DOWN_OVER:
			{
				m_Enemy.ProcessMessage(msg);
				break;
			}			
		}
	}
	#endregion
}
