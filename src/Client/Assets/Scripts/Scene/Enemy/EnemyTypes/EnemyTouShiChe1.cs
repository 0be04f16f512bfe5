/*
 * Sets this enemy type's stats: HP grows with the current stage, it waits 3 seconds, and it moves
 * in a line. Relogic runs after the fields are set.
 */
using UnityEngine;

public class EnemyTouShiChe1 : EnemyBase
{
	
    #region EnemyInterface
    public override void Init()
    {
        if (GameRunningData.m_pIns == null)
        {
            return;
        }

        // For example, stage 5 with rate 10 adds 50 to the base HP. The int cast truncates any
        // fraction.
        m_BaseHP = (int)((GameRunningData.m_pIns.m_CurrentStage) * m_HPAddRate) + EnemyData.BaseHP_TouShiChe;
        m_WaitingTime = 3f;
		m_AttackDistancesNear = 0;
		m_HP = m_BaseHP;
		
        m_MoveType = MOVE_TYPE.MOVE_LINE;
		
		m_ShadowPositionY = 35f;
		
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
	
    #endregion
}
