/*
 * A one-shot countdown that adds frame time while enabled and, once the interval is passed, calls
 * the callback with the stored row numbers and enemy info, then disables itself and drops that
 * info.
 */
using UnityEngine;

public class TimerSpawn {
	public delegate void callFunc( int HNum,int VNum,EnemyInfo InEnemyInfo);//回调通知
	private callFunc m_Func;//成员函数指针
	private float m_fIntervalTime;
	bool m_bEnable = true;
	float m_fTimer;
	int m_HRowNum = -1;
	int m_VRowNum = -1;
	private EnemyInfo m_Info;
	
	public TimerSpawn(callFunc func,float interTime,bool able,int HNum,int VNum,EnemyInfo InEnemyInfo)
	{
		m_Func = func;
		m_fIntervalTime = interTime;
		m_bEnable = able;
		m_fTimer = 0;
		m_HRowNum = HNum;
		m_VRowNum = VNum;
		// Builds a new EnemyInfo from the caller's x, y and type instead of keeping the caller's
		// instance.
		m_Info = new EnemyInfo(InEnemyInfo.x,InEnemyInfo.y);
		m_Info.m_EnemyType = InEnemyInfo.m_EnemyType;
	}
	
	public void Update()
	{
		
		if(!m_bEnable)return ;
		m_fTimer += Time.deltaTime;
		// The comparison is strict: with an interval of 2, it fires on the first frame where the
		// elapsed time exceeds 2.
		if(m_fTimer > m_fIntervalTime)//时间到 发送回调事件
		{
			
			TriggerImmidately();
		}
	}
	
	public void SetEnable(bool able)
	{
		m_bEnable = able;
		m_fTimer = 0;
		if(!able)
		{
			// Re-enabling afterwards does not restore the info.
			m_Info = null;
		}
	}

	public void TriggerImmidately()
	{
		if(m_Func != null)
		{
			m_Func(m_HRowNum,m_VRowNum,m_Info);		
		}
		
		// Runs after the callback, so each trigger fires once.
		SetEnable(false);
	}
	public bool IsEnable()
	{
		return m_bEnable;
	}
}
