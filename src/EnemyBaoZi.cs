/*
 * Sets this enemy's health from the current stage, starting from EnemyData.BaseHP_BaoZi plus
 * bonuses at certain stages. After running Relogic it adds a bonus for late stages. Init returns
 * without doing anything when GameRunningData.m_pIns is null.
 */
using UnityEngine;

public class EnemyBaoZi : EnemyBase
{
	public override void Init()
	{
		if (GameRunningData.m_pIns == null)
		{
			return;
		}

		int tempParam = 0;
		tempParam = EnemyData.BaseHP_BaoZi;
		
		if (GameRunningData.m_pIns.m_CurrentStage >= 8)
		{
            tempParam += 20;
		}
		if (GameRunningData.m_pIns.m_CurrentStage >= 13)
		{
            tempParam += 20;
		}
		if (GameRunningData.m_pIns.m_CurrentStage >= 21)
		{
            tempParam += 20;
		}
        // For example, stage 10 with m_HPAddRate 5 gives (10 - 7) * 5 = 15, plus 20 for stage 8 or
        // higher, added to BaseHP_BaoZi. Stages below 7 make the growth term negative.
        m_BaseHP = (int)((GameRunningData.m_pIns.m_CurrentStage - 1 - 6) * m_HPAddRate) + tempParam;

		m_WaitingTime = 3;
		m_AttackDistance =0;
		m_AttackDistancesNear = 0;
		m_HP = m_BaseHP;
		m_MoveType = MOVE_TYPE.MOVE_LINE;
		m_ShadowPositionY = 35f;
		Relogic();
		AdjustAffterRelogic();
	}

	private void AdjustAffterRelogic()
	{
		int tempParam = 0;

		// The extra 100 for stage 29 and above is added after Relogic, and m_HP is reset to the
		// raised m_BaseHP.
		if (GameRunningData.m_pIns.m_CurrentStage >= 29)
		{
            tempParam += 100;
		}

        m_BaseHP += tempParam;
        m_HP = m_BaseHP;
	}

	public override void RealStart()
	{
		return;
	}

	public override void PrepareToDie()
	{
	}

	public override void BeAttack()
	{
		base.BeAttack();
	}
}
