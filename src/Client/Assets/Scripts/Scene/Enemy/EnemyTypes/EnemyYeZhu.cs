/*
 * Sets this enemy type's stats, then adds a late-stage HP bonus after Relogic. HP scales with the
 * stage minus one, so stage 1 gets only the base value.
 */
using UnityEngine;

public class EnemyYeZhu : EnemyBase
{
    #region EnemyInterface
    public override void Init()
    {
        if (GameRunningData.m_pIns == null)
        {
            return;
        }

        m_BaseHP = (int)((GameRunningData.m_pIns.m_CurrentStage - 1) * m_HPAddRate) + EnemyData.BaseHP_YeZhu;
        m_WaitingTime = 3f;
        m_AttackDistance = 0f;
        m_AttackDistancesNear = 0f;
        m_HP = m_BaseHP;
        m_MoveType = MOVE_TYPE.MOVE_LINE;
		
		m_ShadowPositionY = 35f;
		
        Relogic();
		AdjustAffterRelogic();
    }
	
    /// <summary>
    /// This runs after Relogic, so the bonus sits on top of whatever base HP Relogic leaves. From
    /// stage 28 on, 100 is added and current HP is reset to match.
    /// </summary>
    private void AdjustAffterRelogic()
    {
        int adjustHpValue = 0;
		
        if (GameRunningData.m_pIns.m_CurrentStage >= 28)
        {
            adjustHpValue += 100;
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
