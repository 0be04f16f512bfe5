/*
 * Derives a boss's health from the current stage, growing linearly from 2600. For most boss types
 * it is cut at stage 100 and above, then it is scaled by 0.8 before Relogic.
 */
using UnityEngine;

public class EnemyBoss : EnemyBase
{
	public override void Init()
	{
		float tempParam = 0.8f;
        m_BaseHP = (int)((GameRunningData.m_pIns.m_CurrentStage - 1) * m_HPAddRate) + 2600;
        // This is integer division: stages 100 to 199 give level 1, and stages 200 and above give
        // a level greater than 1.
        int level = GameRunningData.m_pIns.m_CurrentStage / 100;

        if ((m_EnemyType != ENEMY_TYPE.ENEMY_YUANSHIRENBOSS5)
            && (m_EnemyType != ENEMY_TYPE.ENEMY_XIAOLONG_BOSS)
            && (m_EnemyType != ENEMY_TYPE.ENEMY_DALONG_BOSS))
        {
            if (level == 1)
            {
                m_BaseHP = (int)(m_BaseHP * 0.6f);
            }
            else if (level > 1)
            {
                m_BaseHP = (int)(m_BaseHP * 0.5f);
            }
        }
        // For example, stage 101, m_HPAddRate 10 and an ordinary boss give 100 * 10 + 2600 = 3600.
        // That is cut to 2160 by the 0.6 factor, then scaled to 1728.
        m_BaseHP = (int)(m_BaseHP * tempParam);

        m_MoveSpeed = m_BaseMoveSpeed;
		m_WaitingTime = 3;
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
}
