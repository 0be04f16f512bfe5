/*
 * Computes a building's level and buff value from a saved progress counter. Each subclass
 * constructor fills in a name, six requirement amounts, six buff values and an Index. GetLevel
 * reads the PlayerPrefs counter chosen by Index and walks the tables to set m_Level,
 * CurrentProgress, NextRequire, NextValue and CurrentValue, which callers read afterwards.
 * Building_04_Defender instead compares the saved stage number against absolute thresholds.
 */
using UnityEngine;

/// <summary>
/// 下次升級需求，每次存檔只存[目前的累積量]
/// </summary>

public class BuildingBase : MonoBehaviour
{	
	public const int MAXLEVEL = 6;
	public string	m_Name;					//名稱
    public int      m_Level;				//目前建物等級
	public int		m_MaxLevel;				//目前建物MAX等級
	/// <summary>
	/// Per-level increments; GetLevel sums them, so leaving level k needs the total of entries 0
	/// through k+1.
	/// </summary>
	public int[]	RequireList;			//需求升級資訊
	public int[] 	ValueList;				//提升Buff資訊
	public int		CurrentValue;			//目前提升buff數值
	
	//以下for建築用
	public int		m_Data;					//目前累積量
	public int		TempCounter;
	public int		NextRequire;			//下次升級需求量
	public int		NextValue;				//下次升級炤昇值
	/// <summary>
	/// Amount gathered since the current level's threshold, shown against NextRequire.
	/// </summary>
	public int		CurrentProgress;		//目前需求進度
	public int		Index;					//ref to building index
	
	virtual public void GetLevel()
	{
        // Index picks the saved counter; no branch here reads anything for Index 3, which
        // Building_04_Defender covers in its override.
        if (Index == 0)
            m_Data = PlayerPrefs.GetInt("MoneyEarned");
        else if (Index == 1)
            m_Data = PlayerPrefs.GetInt("MeatUsed");
        else if (Index == 2)
            m_Data = PlayerPrefs.GetInt("MonsterKilled");
        else if (Index == 4)
            m_Data = PlayerPrefs.GetInt("FireUsed");
        else if (Index == 5)
            m_Data = PlayerPrefs.GetInt("IceUsed");
        else if (Index == 6)
            m_Data = PlayerPrefs.GetInt("ThunderUsed");
				
		TempCounter = 0;
		for (int i = 0; i < MAXLEVEL; i++)
		{
			TempCounter += RequireList[i];
			// The first i whose running sum exceeds the counter gives level i-1. Example with the
			// mage tables {0,50,100,200,500,1000} and a counter of 120: the sums are 0, 50, 150,
			// so i=2 stops, giving level 1, progress 120-50=70, NextRequire 100, NextValue 15,
			// CurrentValue 10.
			if (m_Data < TempCounter)
			{
                m_Level 			= i - 1;
                CurrentProgress 	= m_Data - (TempCounter - RequireList[i]);
				NextRequire 		= RequireList[m_Level + 1];
				NextValue			= ValueList[m_Level + 1];
				CurrentValue 		= ValueList[m_Level];
				break;
			}
			else if (i == MAXLEVEL - 1)
			{
				m_Level 		= i;
                CurrentProgress = RequireList[MAXLEVEL-1];
				NextValue		= ValueList[MAXLEVEL-1];
				CurrentValue 	= NextValue;
				break;
			}
		}
	}
}

public class Building_01_BigBoss : BuildingBase
{
	public Building_01_BigBoss ()
	{
		m_Name 			= "Big Boss";
		m_MaxLevel 		= MAXLEVEL;
		RequireList 	= new int[]	{0, 50000, 100000, 200000, 1000000, 2000000	};
		ValueList  		= new int[]	{0, 	1, 	2, 	3, 	4, 	5	};
		Index 			= 0;
	}	
}

public class Building_02_GreatMage : BuildingBase
{
	public Building_02_GreatMage ()
	{
		m_Name 			= "Archmage";
		m_MaxLevel 		= MAXLEVEL;
		RequireList 	= new int[]	{0, 30, 60, 120, 180, 300 };
		ValueList  		= new int[]	{0, 10, 20, 30,  40,  60  };
		Index 			= 1;
	}	
}

public class Building_03_MonsterHunter : BuildingBase
{
	public Building_03_MonsterHunter ()
	{
		m_Name 			= "Monster Hunter";
		m_MaxLevel 		= MAXLEVEL;
        RequireList  	= new int[] { 0, 2000, 50000, 20000, 80000, 200000 };
		ValueList  		= new int[]	{0, 	5, 	6, 	7, 	8, 	10	};
		Index 			= 2;
	}	
}
public class Building_05_FireMaster : BuildingBase
{
	public Building_05_FireMaster ()
	{
		m_Name 			= "Fire Mage";
		m_MaxLevel 		= MAXLEVEL;
		RequireList 	= new int[]	{0, 50, 100, 200, 500, 1000	};
		ValueList  		= new int[]	{0, 10, 15, 20, 25, 35	};
		Index 			= 4;
	}	
}
public class Building_06_IceMaster : BuildingBase
{
	public Building_06_IceMaster ()
	{
		m_Name 			= "Ice Mage";
		m_MaxLevel 		= MAXLEVEL;
		RequireList 	= new int[]	{0, 50, 100, 200, 500, 1000	};
		ValueList  		= new int[]	{0, 10, 15, 20, 25, 35	};
		Index 			= 5;
	}	
}
public class Building_07_ThunderMaster : BuildingBase
{
	public Building_07_ThunderMaster ()
	{
		m_Name 			= "Wind Mage";
		m_MaxLevel 		= MAXLEVEL;
		RequireList 	= new int[]	{0, 50, 100, 200, 500, 1000	};
		ValueList  		= new int[]	{0, 10, 15, 20, 25, 35	};
		Index 			= 6;
	}	
}

public class Building_04_Defender : BuildingBase
{
	public Building_04_Defender ()
	{
		m_Name 			= "Conqueror";
		m_MaxLevel 		= MAXLEVEL;
		RequireList 	= new int[]	{0, 50, 100, 200, 400, 800	};
		ValueList  		= new int[]	{0, 5, 10, 15, 20, 30	};
		Index 			= 3;
	}
	
	override public void GetLevel()
	{
                m_Data = PlayerPrefs.GetInt("Level");
		// Clamping to 1 keeps the first threshold of 0 from matching, so m_Level never becomes -1
		// here.
		if (m_Data < 1)
			m_Data = 1;
		
		for (int i = 0; i < MAXLEVEL; i++)
		{
			// Thresholds are absolute, not summed, and progress is the raw stage. Example: stage
			// 120 first falls below 200 at i=3, giving level 2, NextRequire 200, NextValue 15,
			// CurrentValue 10.
			if (m_Data < RequireList[i])
			{
                m_Level 			= i - 1;
                CurrentProgress 	= m_Data;
				NextRequire 		= RequireList[m_Level + 1];
				NextValue			= ValueList[m_Level + 1];
				CurrentValue 		= ValueList[m_Level];
				break;
			}
			else if (i == MAXLEVEL - 1)
			{
				m_Level 		= i;
                CurrentProgress = RequireList[MAXLEVEL-1];
				NextValue		= ValueList[MAXLEVEL-1];
				CurrentValue 	= NextValue;
				break;
			}
		}
	}
}
