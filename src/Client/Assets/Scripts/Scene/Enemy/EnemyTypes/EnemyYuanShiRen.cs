/*
 * Sets up the YuanShiRen walker, whose HP is tuned per stage in two passes around Relogic. Init
 * adjusts the base value before stage scaling, and AdjustAffterRelogic adds a second offset
 * afterwards and resets m_HP.
 */
using UnityEngine;

public class EnemyYuanShiRen : EnemyBase
{
    #region EnemyInterface
    public override void Init()
    {
        if (GameRunningData.m_pIns == null)
        {
            return;
        }

		// Offsets to the base value are -10 below stage 3, then +20 from stage 4, +10 from 8, +20
		// from 12 and +10 from 13, so stage 13 and above gets +60.
		int adjustHpValue = 0;
		adjustHpValue = EnemyData.BaseHP_YuanShiRen;
		
		if( GameRunningData.m_pIns.m_CurrentStage < 3)
		{
			adjustHpValue = adjustHpValue - 10;
		}
		
		if (GameRunningData.m_pIns.m_CurrentStage >= 4)
		{
			adjustHpValue = adjustHpValue + 20;
		}
		if (GameRunningData.m_pIns.m_CurrentStage >= 8)
		{
			adjustHpValue = adjustHpValue + 10;
		}
		if (GameRunningData.m_pIns.m_CurrentStage >= 12)
		{
			adjustHpValue = adjustHpValue + 20;
		}
		if (GameRunningData.m_pIns.m_CurrentStage >= 13)
		{
			adjustHpValue = adjustHpValue + 10;
		}
		
        m_BaseHP = (int)((GameRunningData.m_pIns.m_CurrentStage - 1) * m_HPAddRate) + adjustHpValue;
		// Stage 1 halves the HP with integer division, so 45 becomes 22.
		if( GameRunningData.m_pIns.m_CurrentStage == 1)
		{
		 	m_BaseHP = m_BaseHP / 2;
		}
        m_WaitingTime = 3f;
        m_AttackDistance = 0f;
        m_AttackDistancesNear = 0f;
        m_HP = m_BaseHP;

        EnemyName = "YuanShiRen";
        m_MoveType = MOVE_TYPE.MOVE_LINE;
		
		m_ShadowPositionY = 35f;
		
        Relogic();
		AdjustAffterRelogic();
    }
	
    /// <summary>
    /// Runs after Relogic: stages 3 and 4 net -5, stages 5 to 23 get +10, and stage 24 onward gets
    /// +40, then m_HP is reset to the new base.
    /// </summary>
    private void AdjustAffterRelogic()
    {
        int adjustHpValue = 0;
		
		if (GameRunningData.m_pIns.m_CurrentStage == 3)
		{
			adjustHpValue -= 15;
		}
		
		if (GameRunningData.m_pIns.m_CurrentStage == 4)
		{
			adjustHpValue -= 15;
		}
		
        if (GameRunningData.m_pIns.m_CurrentStage >= 3)
        {
            adjustHpValue += 10;
        }
        if (GameRunningData.m_pIns.m_CurrentStage >= 24)
        {
            adjustHpValue += 30;
        }
		
		m_BaseHP = m_BaseHP + adjustHpValue;
        m_HP = m_BaseHP;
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
