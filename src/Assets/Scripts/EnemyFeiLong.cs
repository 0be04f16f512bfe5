using UnityEngine;

public class EnemyFeiLong : EnemyBase
{	
	public override void Init()
	{
		if(GameRunningData.m_pIns == null) return;
		// HP grows linearly from the stage-one base. For example, at stage 3 with a rate of 10,
		// (3-1)*10 = 20 is added, truncated to int.
		m_BaseHP = (int) (( GameRunningData.m_pIns.m_CurrentStage - 1)* m_HPAddRate ) + EnemyData.BaseHP_FeiLong;

		m_WaitingTime = 3.0f;
		
		m_AttackDistance = 0.0f; 
		m_AttackDistancesNear = 0.0f;
		m_HP = m_BaseHP;
		m_MoveType = MOVE_TYPE.MOVE_LINE;
		
		m_ShadowPositionY = 35;
		
		
		// Called last, so that it sees the values set above.
		Relogic();
	}
	
	public override void RealStart()
	{
	}
	
	public override void PrepareToDie()
	{

	}
	
	public override void BeAttack()
	{
		base.BeAttack();
	}
}
