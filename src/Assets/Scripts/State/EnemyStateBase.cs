using UnityEngine;
using EasyMotion2D;


public class EnemyStateBase{

	//caches
	protected EnemyBase m_Enemy;
	protected ENEMY_STATE m_EnemyState;
	//end of caches


	// just because its updating
	public virtual void ProcessLogic()
	{
	}

	// collision
	public virtual void ProcessCollision(Collider other)
	{
	}


	// Begin and End
	public virtual void BeginState(EnemyBase InEnemy)
	{
	}
	
	public virtual void EndState()
	{
	}

	// Message
	public virtual void ProcessMessage(MessageBase msg)
	{
	}

	// Anim Event
	public virtual void ProcessAnimEvent(SpriteAnimationEvent evt)
	{
	}


}
