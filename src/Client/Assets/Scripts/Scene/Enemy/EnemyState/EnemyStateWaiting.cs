/*
 * Keeps an enemy idle before it attacks. BeginState restarts the waiting animation and calls
 * WaitingStart, and EndState calls WaitingEnd. ProcessLogic applies any queued hit and counts time
 * until the enemy's waiting time passes, then switches to attack. Messages are sorted as in the
 * hit state, though fewer types are queued as hits.
 */
using UnityEngine;
using EasyMotion2D;


public class EnemyStateWaiting : EnemyStateBase
{
	private float m_CurrentWaitingTime;
	
	#region EnemyStateBase
	public override void BeginState( EnemyBase InEnemy )
	{
		m_Enemy = InEnemy;
		m_EnemyState = ENEMY_STATE.ENEMY_WAITING;
		
		// StopAll comes first so the previous clip is not left playing. The clip name is the enemy
		// name plus "Waiting".
		m_Enemy.spriteAnimation.StopAll();		
		m_Enemy.spriteAnimation.Play(m_Enemy.EnemyName + "Waiting");

		m_Enemy.WaitingStart();
	}
	
	public override void EndState()
	{
		m_Enemy.WaitingEnd();
	}
	
	public override void ProcessLogic()
	{
		if( m_Enemy.m_CurrentBattleInfo != null )
		{
			m_Enemy.BeAttack();
			m_Enemy.m_CurrentBattleInfo = null;
		}
		m_CurrentWaitingTime += Time.deltaTime;

		// A waiting time of 0.001 or less disables the switch, so the enemy never attacks from
		// here. With 3 seconds, a living enemy attacks on the first frame past 3.
		if( m_Enemy.m_WaitingTime > 0.001f &&  m_CurrentWaitingTime > m_Enemy.m_WaitingTime && m_Enemy.m_HP > 0 )
		{
			m_Enemy.ChangeState(ENEMY_STATE.ENEMY_ATTACK);
		}
	}
	
	public override void ProcessCollision( Collider other )
	{
	}
	
	public override void ProcessMessage ( MessageBase msg)
	{
		switch(msg.m_MsgType)
		{
		case MESSAGE_TYPE.MSG_BATTLE:
		case MESSAGE_TYPE.MSG_ITEM_FIREBOMB:
		case MESSAGE_TYPE.MSG_ITEM_ICEBOMB:
		case MESSAGE_TYPE.MSG_EFFECT_CROW:
		case MESSAGE_TYPE.MSG_DAMAGE:
		case MESSAGE_TYPE.MSG_EFFECT_POISON_START:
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
	
	public override void ProcessAnimEvent( SpriteAnimationEvent evt )
	{
	}
	#endregion
	
}
