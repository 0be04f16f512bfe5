/*
 * A final enemy state: BeginState records the enemy and marks the state as game over, and every
 * other handler does nothing, so the enemy stops reacting.
 */
using UnityEngine;
using EasyMotion2D;


public class EnemyStateGameOver : EnemyStateBase
{
	#region EnemyStateBase
	public override void BeginState( EnemyBase InEnemy )
	{
		m_Enemy = InEnemy;
		m_EnemyState = ENEMY_STATE.ENEMY_GAMEOVER;
		
	}
	
	public override void EndState()
	{
	}
	
	public override void ProcessLogic()
	{
	}
	
	public override void ProcessCollision( Collider other )
	{
	}
	
	public override void ProcessMessage ( MessageBase msg)
	{
	}
	
	public override void ProcessAnimEvent( SpriteAnimationEvent evt )
	{
	}
	#endregion
}
