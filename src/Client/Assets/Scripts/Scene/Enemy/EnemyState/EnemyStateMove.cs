/*
 * Moves an enemy each frame while it walks toward the fence, and decides when the walk ends.
 * ProcessMessage only queues hits and effects in the enemy's pending fields. ProcessLogic applies
 * them, then steers and translates the enemy, removes it outside the DEAD_LINE box, and finally
 * runs ProcessMovePositionCheck. That check pins the enemy at its stopping x and switches it to
 * attack or waiting. BeginState sets the starting direction and calls MoveStart, and EndState
 * calls MoveEnd.
 */
using UnityEngine;
using System.Collections.Generic;
using EasyMotion2D;


public class EnemyStateMove : EnemyStateBase
{
	private Vector3 m_LastPosition;
	private Vector3 m_TargetPosition;
	private float m_X_Dir_Offset = 0.8f;
	/// <summary>
	/// Cross movement turns after covering this x distance, and confused movement stops once it is
	/// within this distance of its target position.
	/// </summary>
	private float m_DistanceOffset = 100f;
	
	#region EnemyStateBase
	public override void BeginState( EnemyBase InEnemy )
	{
		m_Enemy = InEnemy;
		m_EnemyState = ENEMY_STATE.ENEMY_MOVE;
		
		m_LastPosition = m_Enemy.transform.position;
		
		switch(m_Enemy.m_MoveType)
		{
		case MOVE_TYPE.MOVE_LINE:
			if( !m_Enemy.bSkillToBoss )
			{
	            m_Enemy.m_Direction.x = 0;
				if( m_Enemy.bJiTui )
				{
					m_Enemy.m_Direction.x = -1;
				}
				else
				{
					m_Enemy.m_Direction.x = 1;
				}
			}
	        break;
			
		case MOVE_TYPE.MOVE_CROSS:
			
			// r is 0 to 9, so even values (half of them) start the enemy toward positive x and odd
			// values toward negative x, at a random factor between 0.5 and 1.
			int r = UnityEngine.Random.Range(0,10);
			m_DistanceOffset = 100f;
			m_X_Dir_Offset = UnityEngine.Random.Range(0.5f, 1f);
			if ( r % 2 == 0 )
			{
				m_Enemy.m_Direction.x = m_X_Dir_Offset;
			}
			else
			{
				m_Enemy.m_Direction.x = -m_X_Dir_Offset;
			}
	        break;
	    }
		
		m_Enemy.spriteAnimation.StopAll();		
		m_Enemy.spriteAnimation.Play(m_Enemy.EnemyName + "Walk");

		m_Enemy.MoveStart();
	}
	
	public override void EndState()
	{
		m_Enemy.MoveEnd();
	}
	
	public override void ProcessLogic()
	{
		// Pending effect messages are handled first, then pending hits, and each slot is cleared
		// after use so a message acts only once.
		if ( m_Enemy.m_CurrentEffectBattleInfo != null )
		{
			m_Enemy.ProcessMessage(m_Enemy.m_CurrentEffectBattleInfo);
			m_Enemy.m_CurrentEffectBattleInfo = null;
		}
		
		if ( m_Enemy.m_CurrentBattleInfo != null )
		{
			m_Enemy.BeAttack();
			m_Enemy.m_CurrentBattleInfo = null;
		}
		
		// Unless a boss skill is moving it, the direction is reset every frame: y never stays
		// negative, straight walkers head to -x, and knocked-back enemies (bJiTui) head to +x,
		// while cross movers keep their own x.
		if (!m_Enemy.bSkillToBoss )
		{
			if ( m_Enemy.m_Direction.y < 0 )
			{
				m_Enemy.m_Direction.y = 0;
			}
			
			if ( !m_Enemy.bJiTui && m_Enemy.m_MoveType != MOVE_TYPE.MOVE_CROSS )
			{
				m_Enemy.m_Direction.x = -1;
			}
			else if ( m_Enemy.bJiTui )
			{
				m_Enemy.m_Direction.x = 1;
			}	
		}else
		{
		}
		
		// A boss using its skill travels until its x passes ENEMY_SPAWN_TOP - 10, then resumes
		// walking to -x at base speed, or at half base speed while slowed.
		if( m_Enemy.m_bIsBoss && m_Enemy.bSkillToBoss) 
		{
			if( m_Enemy.transform.position.x > Common.ENEMY_SPAWN_TOP - 10)
			{
				m_Enemy.bSkillToBoss = false;
				
				m_Enemy.m_Direction.y = 0;
				m_Enemy.m_Direction.x = -1;
				
				if( m_Enemy.bSlowDown)
				{
					m_Enemy.m_MoveSpeed = m_Enemy.m_BaseMoveSpeed / 2;
				}
				else
				{
					m_Enemy.m_MoveSpeed = m_Enemy.m_BaseMoveSpeed;
				}			
				m_Enemy.FreshDepth();
			}
		}
		
		switch(m_Enemy.m_MoveType)
		{
		case MOVE_TYPE.MOVE_LINE:
	        m_Enemy.transform.Translate(m_Enemy.m_Direction * m_Enemy.m_MoveSpeed *Time.deltaTime);
	        break;
	        
		case MOVE_TYPE.MOVE_CROSS:
			// Once x is m_DistanceOffset from the start, the direction points back toward the
			// start, so with 100 the enemy sways between start-100 and start+100 and flips only at
			// those edges.
			if ( Mathf.Abs(m_Enemy.transform.position.x - m_LastPosition.x) >= m_DistanceOffset )
			{
				if ( m_Enemy.transform.position.x < m_LastPosition.x )
				{
					
					m_Enemy.m_Direction.x = m_X_Dir_Offset;
				}
				else
				{
					m_Enemy.m_Direction.x = -m_X_Dir_Offset;
				}
			}
			
	        m_Enemy.transform.Translate(m_Enemy.m_Direction * m_Enemy.m_MoveSpeed *Time.deltaTime);
	        break;
	        
		case MOVE_TYPE.MOVE_CONFUSION:
			// Switches to waiting near m_TargetPosition but still moves during this frame.
			if ( Vector3.Distance(m_Enemy.transform.position, m_TargetPosition) < m_DistanceOffset )
			{
				m_Enemy.ChangeState(ENEMY_STATE.ENEMY_WAITING);
			}
			
			m_Enemy.transform.Translate(m_Enemy.m_Direction * m_Enemy.m_MoveSpeed *Time.deltaTime);
	        break;
		}
		
		if( m_Enemy.transform.position.x > Common.DEAD_LINE_X || m_Enemy.transform.position.x < -Common.DEAD_LINE_X || m_Enemy.transform.position.y > Common.DEAD_LINE_Y || m_Enemy.transform.position.y < -Common.DEAD_LINE_Y)
		{
			m_Enemy.Remove();
		}
		
		ProcessMovePositionCheck();
	}
	
	public override void ProcessCollision( Collider other )
	{
	}
	
	public override void ProcessMessage ( MessageBase msg)
	{
		// Hit, damage and effect start or stop messages are stored for the next ProcessLogic, and
		// a second message of the same kind in one frame replaces the first. Poison and slow
		// messages go straight to the enemy, and unlisted types are dropped.
		switch(msg.m_MsgType)
		{
		case MESSAGE_TYPE.MSG_BATTLE:
		case MESSAGE_TYPE.MSG_ITEM_FIREBOMB:
		{
			m_Enemy.m_CurrentBattleInfo = msg;
			break;
		}
		case MESSAGE_TYPE.MSG_SKILL_FIREDOT:
		{
			m_Enemy.m_CurrentBattleInfo = msg;
			break;
		}
		case MESSAGE_TYPE.MSG_SKILL_ICE:
		{
			m_Enemy.m_CurrentBattleInfo = msg;
			break;
		}
		case MESSAGE_TYPE.MSG_SKILL_THUNDER:
		{
			m_Enemy.m_CurrentBattleInfo = msg;
			break;
		}
		case MESSAGE_TYPE.MSG_CHANGECOLORBLACK:
		{
			m_Enemy.m_CurrentBattleInfo = msg;
			break;
		}
		case MESSAGE_TYPE.MSG_CHANGECOLORORIG:
		{
			m_Enemy.m_CurrentBattleInfo = msg;
			break;
		}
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
	#endregion

	/// <summary>
	/// Stopping x is FENCE_X plus a positive m_AttackDistance, otherwise FENCE_X itself, so an
	/// attack distance of 50 stops the enemy 50 past the fence. At that point a living, unstunned,
	/// non-confused enemy with a target attacks, or waits if its skill is already spent.
	/// </summary>
	private void ProcessMovePositionCheck()
	{
		GameObject target = m_Enemy.m_AttackTarget;

		float newX ;
		
		if( m_Enemy.m_AttackDistance > 0)
		{
			newX = Common.FENCE_X + m_Enemy.m_AttackDistance;
		}else
		{
			newX = Common.FENCE_X;
		}
		
		if( m_Enemy.transform.position.x <= newX)
		{
			m_Enemy.transform.position = new Vector3(newX, m_Enemy.transform.position.y, m_Enemy.transform.position.z);
			
			if(target != null && m_Enemy.m_MoveType != MOVE_TYPE.MOVE_CONFUSION && m_Enemy.m_HP > 0 && !m_Enemy.bStun)
			{
				// Start attack status
	
				m_Enemy.m_AttackTarget = target;
	
				if ( !m_Enemy.m_bUsedSkill )
				{
					m_Enemy.ChangeState(ENEMY_STATE.ENEMY_ATTACK);
				}
				else 
				{
					m_Enemy.ChangeState(ENEMY_STATE.ENEMY_WAITING);
				}
			}
		}
	}
	
	
	/// <summary>
	/// Uses the x distance to the target minus a fixed 100. Within 10 above m_AttackDistancesNear
	/// the enemy attacks or waits, and between that near distance and m_AttackDistance it fires its
	/// one-time skill.
	/// </summary>
	private void ProcessMoveCollision()
	{
		GameObject target = m_Enemy.m_AttackTarget;
	
		// Has target
		if(target != null && m_Enemy.m_MoveType != MOVE_TYPE.MOVE_CONFUSION)
		{
			float fDistance = Mathf.Abs(m_Enemy.transform.position.x - target.transform.position.x - 100f);
			if( fDistance - m_Enemy.m_AttackDistancesNear < 10 && fDistance - m_Enemy.m_AttackDistancesNear > 0)
			{
				// Start attack status
	
				m_Enemy.m_AttackTarget = target;
	
				if ( !m_Enemy.m_bUsedSkill )
				{
					m_Enemy.ChangeState(ENEMY_STATE.ENEMY_ATTACK);
				}
				else 
				{
					m_Enemy.ChangeState(ENEMY_STATE.ENEMY_WAITING);
				}
			}
			else
			{
				if( fDistance < m_Enemy.m_AttackDistance && fDistance > m_Enemy.m_AttackDistancesNear && m_Enemy.m_AttackDistance > 0 && !m_Enemy.m_bUsedSkill)
				{
					m_Enemy.m_bUsedSkill = true;
					m_Enemy.m_AttackTarget = target;
					m_Enemy.ChangeState(ENEMY_STATE.ENEMY_SKILL);
				}
			}
		}
	}
	
	
	public override void ProcessAnimEvent( SpriteAnimationEvent evt )
	{
		if( evt.stringParameter == "TouchGround" )
		{
			m_Enemy.MovingTouchGround();
		}
	}
}
