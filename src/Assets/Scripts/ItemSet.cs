/*
 * Holds the game's catalog of weapons and talents as plain data classes: each constructor fills in
 * a name, a description, an unlock text, costs and stat numbers, and the inherited fields carry
 * these to the rest of the game. Most weapons hold fixed talent bonuses set once in the
 * constructor. The four auto-upgrade weapons instead recompute five bonuses in GetValue from the
 * player level saved in PlayerPrefs, so their bonuses reflect that level only after GetValue has
 * run. Each talent builds ten-entry tables in its constructor; Require indexes the cost table by
 * the current m_level, while Value and RealValue map any level of ten or more to the last entry.
 */
using UnityEngine;

/// <summary>
/// Fixed-bonus weapon priced in gems only (5 gems, 0 coins). It overrides the three virtual members
/// with an empty Init, a Description that returns the stored text, and a Value that returns 0.
/// </summary>
public class Weapon_03: WeaponBase
{
	public  Weapon_03()
	{
		m_name = "Hurricane Lv.1";
		m_level = 0;
		m_description = "Strength + 2, Agility + 2";	
		// The unlock text is only a display string; nothing in this class compares the player
		// level with it.
		m_precondition = "Need:\nLevel. 2\nto unlock. ";
		// These bonus fields repeat the numbers written in m_description, and nothing derives one
		// from the other, so a change to either needs the same change in the other.
		m_TalentStrength = 2;
		m_TalentAgility = 2;
		m_CoinsRequires = 0;
		m_GemsRequires = 5;
	}
	public override void Init()
	{

	}	
	public override string Description()
	{
		return m_description ;
	}
	
	/// <summary>
	/// Level is ignored; the result is 0 for every input.
	/// </summary>
	public override int Value(int Level)
	{
		return 0;
	}

}
/// <summary>
/// Only the constructor is defined here, so Init, Description and Value come from WeaponBase. Every
/// Volcano entry (Weapon_04, 07, 10, 13 and 16) sets both coin and gem cost to zero.
/// </summary>
public class Weapon_04: WeaponBase
{
	public  Weapon_04()
	{
		m_precondition = "Need:\nLevel. 5\nto unlock. ";
		m_name = "Volcano Lv.2";
		m_level = 0;
		m_description = "Strength + 2";	
		m_CoinsRequires = 0;
		m_GemsRequires = 0;
		m_TalentStrength = 2;
		m_TalentAgility = 0;
	}
	
}
/// <summary>
/// Phantom entries are priced in coins only, rising 1500, 3000, 9000, 17000 and 23000 across the
/// five tiers.
/// </summary>
public class Weapon_05: WeaponBase
{
	public  Weapon_05()
	{
		m_precondition = "  Need:\nLevel. 5\nto unlock ";
		m_name = "Phantom Lv.2";
		m_level = 0;	
		m_description = "Strength + 2, Agility + 2";	
		m_CoinsRequires = 1500;
		m_GemsRequires = 0;
		m_TalentStrength = 2;
		m_TalentAgility = 2;
	}
}
/// <summary>
/// Hurricane entries are priced in gems only, rising 5, 10, 30, 60, 80 and 100 from Lv.1 to Lv.6.
/// </summary>
public class Weapon_06: WeaponBase
{
	public Weapon_06()
	{
		m_precondition = "Need:\nLevel. 5\nto unlock. ";
		m_name = "Hurricane Lv.2";
		m_level = 0;		
		// "Bash" in the text matches m_TalentPowerShot: both are 1 here.
		m_description = "Strength + 3, Agility + 2, Bash + 1";	
		m_CoinsRequires = 0;
		m_GemsRequires = 10;
		m_TalentStrength = 3;
		m_TalentAgility = 2;
		m_TalentPowerShot = 1;
	}
	
}

public class Weapon_07: WeaponBase
{
	public Weapon_07()
	{
		m_precondition = "Need:\nLevel. 10\nto unlock. ";
		m_name = "Volcano Lv.3";
		m_level = 0;		
		m_description = "Strength + 3, Agility + 1";	
		m_CoinsRequires = 0;
		m_GemsRequires = 0;
		m_TalentStrength = 3;
		m_TalentAgility = 1;
	}
}

public class Weapon_08: WeaponBase
{
	public  Weapon_08()
	{
		m_precondition = "Need:\nLevel. 10\nto unlock. ";
		m_name = "Phantom Lv.3";
		m_level = 0;	
		m_description = "Strength + 3, Agility + 2, Bash + 1";	
		m_CoinsRequires = 3000;
		m_GemsRequires = 0;
		m_TalentStrength = 3;
		m_TalentAgility = 2;
		m_TalentPowerShot = 1;
	}
}
public class Weapon_09: WeaponBase
{
	public Weapon_09()
	{
		m_precondition = "Need:\nLevel. 10\nto unlock. ";
		m_name = "Hurricane Lv.3";
		m_level = 0;	
		// The "\n" splits the text over two lines; "Critical" matches m_TalentFatalBlow.
		m_description = "Strength + 4, Agility + 3, Bash + 1\nCritical +1";	
		m_CoinsRequires = 0;
		m_GemsRequires = 30;
		m_TalentStrength = 4;
		m_TalentAgility = 3;
		m_TalentPowerShot = 1;
		m_TalentFatalBlow = 1;
	}
	
}






public class Weapon_10: WeaponBase
{
	public  Weapon_10()
	{
		m_precondition = "Need:\nLevel. 20\nto unlock. ";
		m_name = "Volcano Lv.4";
		m_level = 0;	
		m_description = "Strength + 5, Agility + 1";	
		m_CoinsRequires = 0;
		m_GemsRequires = 0;
		m_TalentStrength = 5;
		m_TalentAgility = 1;
	}
}
public class Weapon_11: WeaponBase
{
	public  Weapon_11()
	{
		m_precondition = "Need:\nLevel. 20\nto unlock. ";
		m_name = "Phantom Lv.4";
		m_level = 0;	
		m_description = "Strength + 4, Agility + 4, Bash + 2";	
		m_CoinsRequires = 9000;
		m_GemsRequires = 0;
		m_TalentStrength = 4;
		m_TalentAgility = 4;
		m_TalentPowerShot = 2;
	}
}
public class Weapon_12: WeaponBase
{
	public Weapon_12()
	{
		m_precondition = "Need:\nLevel. 20\nto unlock. ";
		m_name = "Hurricane Lv.4";
		m_level = 0;	
		// "Splits Shot" in the text matches m_TalentMultiArrow, and "Critical + 2" matches
		// m_TalentFatalBlow = 2.
		m_description = "Strength + 6, Agility + 5, Bash + 1\nCritical + 2, Splits Shot + 1";	
		m_CoinsRequires = 0;
		m_GemsRequires = 60;
		m_TalentStrength = 6;
		m_TalentAgility = 5;
		m_TalentPowerShot = 1;
		m_TalentFatalBlow = 2;
		m_TalentMultiArrow = 1;
	}
	
}

public class Weapon_13: WeaponBase
{
	public  Weapon_13()
	{
		m_precondition = "Need:\nLevel. 30\nto unlock. ";
		m_name = "Volcano Lv.5";
		m_level = 0;	
		m_description = "Strength + 7, Agility + 2";	
		m_CoinsRequires = 0;
		m_GemsRequires = 0;
		m_TalentStrength = 7;
		m_TalentAgility = 2;
	}
}
public class Weapon_14: WeaponBase
{
	public  Weapon_14()
	{
		m_precondition = "Need:\nLevel. 30\nto unlock. ";
		m_name = "Phantom Lv.5";
		m_level = 0;	
		m_description = "Strength + 6, Agility + 5, Bash + 3";	
		m_CoinsRequires = 17000;
		m_GemsRequires = 0;
		m_TalentStrength = 6;
		m_TalentAgility = 5;
		m_TalentPowerShot = 3;
	}
}
public class Weapon_15: WeaponBase
{
	public Weapon_15()
	{
		m_precondition = "Need:\nLevel. 30\nto unlock. ";
		m_name = "Hurricane Lv.5";
		m_level = 0;	
		m_description = "Strength + 8, Agility + 6, Bash + 2\nCritical + 3, Splits Shot + 2";	
		m_CoinsRequires = 0;
		m_GemsRequires = 80;
		m_TalentStrength = 8;
		m_TalentAgility = 6;
		m_TalentPowerShot = 2;
		m_TalentFatalBlow = 3;
		m_TalentMultiArrow = 2;
	}
	
}


public class Weapon_16: WeaponBase
{
	public  Weapon_16()
	{
		m_precondition = "Need:\nLevel. 40\nto unlock. ";
		m_name = "Volcano Lv.6";
		m_level = 0;	
		m_description = "Strength + 9, Agility + 3";	
		m_CoinsRequires = 0;
		m_GemsRequires = 0;
		m_TalentStrength = 9;
		m_TalentAgility = 3;
	}
}
public class Weapon_17: WeaponBase
{
	public  Weapon_17()
	{
		m_precondition = "Need:\nLevel. 40\nto unlock. ";
		m_name = "Phantom Lv.6";
		m_level = 0;	
		m_description = "Strength + 8, Agility + 6, Bash + 4";	
		m_CoinsRequires = 23000;
		m_GemsRequires = 0;
		m_TalentStrength = 8;
		m_TalentAgility = 6;
		m_TalentPowerShot = 4;
	}
}
public class Weapon_18: WeaponBase
{
	public  Weapon_18()
	{
		m_precondition = "Need:\nLevel. 40\nto unlock. ";
		m_name = "Hurricane Lv.6";
		m_level = 0;	
		m_description = "Strength + 9, Agility + 8, Bash + 3\nCritical + 4, Splits Shot + 3";	
		m_CoinsRequires = 0;
		m_GemsRequires = 100;
		m_TalentStrength = 9;
		m_TalentAgility = 8;
		m_TalentPowerShot = 3;
		m_TalentFatalBlow = 4;
		m_TalentMultiArrow = 3;
	}
	
}

/// <summary>
/// Auto-upgrade weapon: the constructor sets only base values and growth rates. The five talent
/// fields get their values when GetValue is called.
/// </summary>
public class Weapon_97: WeaponBase
{
	public Weapon_97()
	{
		
		
		m_name = "Scout Bow";
		m_level = 0;	
		m_description = "Auto-Upgrade Lv. 1. Power upgrade by level up.";	
		// Each base value is the lowest its bonus can be after GetValue, and it is the whole bonus
		// at player level 0.
		m_BaseStr = 3;
		m_BaseAgi = 3;
		m_BaseThu = 1;
		m_BaseCri = 1;
		m_BaseMut = 1;
		
		// Each rate is the number of player levels per extra point, so a larger rate means slower
		// growth; strength here gains 1 point every 8 levels.
		m_StrAddRate = 8;
		m_AgiAddRate = 10;
		m_ThuAddRate = 15;
		m_CriAddRate = 22;
		m_MutAddRate = 22;
		
		m_CoinsRequires = 0;
		m_GemsRequires = 100;
	}
	
	public override void Init()
	{
		
	}	
	public override string Description()
	{
		return m_description ;
	}
	
	public override int Value(int Level)
	{
		
		return 0;
		
		
	}
	
	public override void GetValue()
	{
		// PlayerPrefs.GetInt returns 0 when the key has never been saved, so a fresh profile gets
		// exactly the base values.
		int playerLevel = PlayerPrefs.GetInt("PlayerLevel");
		
		// Integer division drops the remainder: at player level 24, strength is 24/8 + 3 = 6, and
		// at level 23 it is 23/8 + 3 = 5.
		m_TalentStrength = playerLevel / m_StrAddRate + m_BaseStr;
		// This clamp only takes effect for a negative level, because C# division truncates toward
		// zero: at level -16, -16/8 + 3 = 1, which is raised back to 3.
		if (m_TalentStrength < m_BaseStr)
			m_TalentStrength = m_BaseStr;
		
		// At level 24, agility is 24/10 + 3 = 5.
		m_TalentAgility = playerLevel / m_AgiAddRate + m_BaseAgi;
		if (m_TalentAgility < m_BaseAgi)
			m_TalentAgility = m_BaseAgi;
		
		// At level 24, power shot is 24/15 + 1 = 2; it first reaches 2 at level 15.
		m_TalentPowerShot = playerLevel / m_ThuAddRate + m_BaseThu;
		if (m_TalentPowerShot < m_BaseThu)
			m_TalentPowerShot = m_BaseThu;
		
		// At level 24, fatal blow is 24/22 + 1 = 2; it stays at 1 below level 22.
		m_TalentFatalBlow = playerLevel / m_CriAddRate + m_BaseCri;
		if (m_TalentFatalBlow < m_BaseCri)
			m_TalentFatalBlow = m_BaseCri;
		
		// This uses the same rate and base as fatal blow, so both give equal values at every
		// level.
		m_TalentMultiArrow = playerLevel / m_MutAddRate + m_BaseMut;
		if (m_TalentMultiArrow < m_BaseMut)
			m_TalentMultiArrow = m_BaseMut;
		
	}
	
}

/// <summary>
/// Costs 50000 coins. Its constructor also sets strength and agility to 10, but GetValue overwrites
/// both from the base and rate values below.
/// </summary>
public class Weapon_98: WeaponBase
{
	public  Weapon_98()
	{
		m_name = "Shining Force";
		m_level = 0;	
		m_description = "Strength + 10, Agility + 10";
		m_description = "Auto-Upgrade Lv. 2. Power upgrade by level up.";
		
		m_TalentStrength = 10;
		m_TalentAgility = 10;
		m_CoinsRequires = 50000;
		
		// Higher bases and smaller rates than Weapon_97, so this weapon is ahead at every level
		// and pulls further ahead as the level rises.
		m_BaseStr = 6;
		m_BaseAgi = 4;
		m_BaseThu = 2;
		m_BaseCri = 2;
		m_BaseMut = 2;
		
		m_StrAddRate = 6;
		m_AgiAddRate = 8;
		m_ThuAddRate = 12;
		m_CriAddRate = 18;
		m_MutAddRate = 18;
	}
	
	public override void Init()
	{
		
	}	
	public override string Description()
	{
		return m_description ;
	}
	
	public override int Value(int Level)
	{
		
		return 0;
		
		
	}
	
	public override void GetValue()
	{
		int playerLevel = PlayerPrefs.GetInt("PlayerLevel");
		
		// At player level 24, strength is 24/6 + 6 = 10 and agility is 24/8 + 4 = 7.
		m_TalentStrength = playerLevel / m_StrAddRate + m_BaseStr;
		if (m_TalentStrength < m_BaseStr)
			m_TalentStrength = m_BaseStr;
		
		m_TalentAgility = playerLevel / m_AgiAddRate + m_BaseAgi;
		if (m_TalentAgility < m_BaseAgi)
			m_TalentAgility = m_BaseAgi;
		
		// At level 24, power shot is 24/12 + 2 = 4, and fatal blow and multi-arrow are each 24/18
		// + 2 = 3.
		m_TalentPowerShot = playerLevel / m_ThuAddRate + m_BaseThu;
		if (m_TalentPowerShot < m_BaseThu)
			m_TalentPowerShot = m_BaseThu;
		
		m_TalentFatalBlow = playerLevel / m_CriAddRate + m_BaseCri;
		if (m_TalentFatalBlow < m_BaseCri)
			m_TalentFatalBlow = m_BaseCri;
		
		m_TalentMultiArrow = playerLevel / m_MutAddRate + m_BaseMut;
		if (m_TalentMultiArrow < m_BaseMut)
			m_TalentMultiArrow = m_BaseMut;
		
	}
	
}

/// <summary>
/// Costs 250 gems and no coin cost is set here. The talent fields are filled only by GetValue.
/// </summary>
public class Weapon_99: WeaponBase
{
	public  Weapon_99()
	{
		m_name = "Gem Princess";
		m_level = 0;	
		m_description = "Strength + 20, Agility + 20";	
		m_description = "Auto-Upgrade Lv. 3. Power upgrade by level up.";
		
		m_BaseStr = 8;
		m_BaseAgi = 6;
		m_BaseThu = 3;
		m_BaseCri = 3;
		m_BaseMut = 3;
		
		// The power-shot rate of 15 is slower than the fatal-blow rate of 16 only in spirit: at
		// level 30, power shot is 30/15 + 3 = 5 while fatal blow is 30/16 + 3 = 4.
		m_StrAddRate = 5;
		m_AgiAddRate = 6;
		m_ThuAddRate = 15;
		m_CriAddRate = 16;
		m_MutAddRate = 16;
		
		m_GemsRequires = 250;
	}
	
	public override void Init()
	{
		
	}	
	public override string Description()
	{
		return m_description ;
	}
	
	public override int Value(int Level)
	{
		
		return 0;
		
		
	}
	
	public override void GetValue()
	{
		int playerLevel = PlayerPrefs.GetInt("PlayerLevel");
		
		// At player level 30, strength is 30/5 + 8 = 14 and agility is 30/6 + 6 = 11.
		m_TalentStrength = playerLevel / m_StrAddRate + m_BaseStr;
		if (m_TalentStrength < m_BaseStr)
			m_TalentStrength = m_BaseStr;
		
		m_TalentAgility = playerLevel / m_AgiAddRate + m_BaseAgi;
		if (m_TalentAgility < m_BaseAgi)
			m_TalentAgility = m_BaseAgi;
		
		m_TalentPowerShot = playerLevel / m_ThuAddRate + m_BaseThu;
		if (m_TalentPowerShot < m_BaseThu)
			m_TalentPowerShot = m_BaseThu;
		
		m_TalentFatalBlow = playerLevel / m_CriAddRate + m_BaseCri;
		if (m_TalentFatalBlow < m_BaseCri)
			m_TalentFatalBlow = m_BaseCri;
		
		m_TalentMultiArrow = playerLevel / m_MutAddRate + m_BaseMut;
		if (m_TalentMultiArrow < m_BaseMut)
			m_TalentMultiArrow = m_BaseMut;
		
	}
	
}

/// <summary>
/// The strongest auto-upgrade weapon, costing 600 gems, with the highest bases and the fastest
/// growth of the four.
/// </summary>
public class Weapon_100: WeaponBase
{
	public  Weapon_100()
	{
		
		m_BaseStr = 15;
		m_BaseAgi = 8;
		m_BaseThu = 4;
		m_BaseCri = 4;
		// The multi-arrow base of 7 is well above the power-shot and fatal-blow bases of 4, so
		// multi-arrow leads those two at every level.
		m_BaseMut = 7;
		
		m_StrAddRate = 3;
		m_AgiAddRate = 4;
		m_ThuAddRate = 8;
		m_CriAddRate = 12;
		m_MutAddRate = 12;
		
		m_CoinsRequires = 0;
		m_GemsRequires = 600;
		m_name = "Final Fantasy";
		m_level = 0;	
		m_description = "Auto-Upgrade Lv. 4. Power upgrade by level up.";
	}
	
	public override void Init()
	{
		
	}	
	public override string Description()
	{
		return m_description ;
	}
	
	public override int Value(int Level)
	{
		
		return 0;
		
		
	}
	
	public override void GetValue()
	{
		int playerLevel = PlayerPrefs.GetInt("PlayerLevel");
		
		// At player level 24, strength is 24/3 + 15 = 23 and agility is 24/4 + 8 = 14.
		m_TalentStrength = playerLevel / m_StrAddRate + m_BaseStr;
		if (m_TalentStrength < m_BaseStr)
			m_TalentStrength = m_BaseStr;
		
		m_TalentAgility = playerLevel / m_AgiAddRate + m_BaseAgi;
		if (m_TalentAgility < m_BaseAgi)
			m_TalentAgility = m_BaseAgi;
		
		// At level 24, power shot is 24/8 + 4 = 7, fatal blow is 24/12 + 4 = 6 and multi-arrow is
		// 24/12 + 7 = 9.
		m_TalentPowerShot = playerLevel / m_ThuAddRate + m_BaseThu;
		if (m_TalentPowerShot < m_BaseThu)
			m_TalentPowerShot = m_BaseThu;
		
		m_TalentFatalBlow = playerLevel / m_CriAddRate + m_BaseCri;
		if (m_TalentFatalBlow < m_BaseCri)
			m_TalentFatalBlow = m_BaseCri;
		
		m_TalentMultiArrow = playerLevel / m_MutAddRate + m_BaseMut;
		if (m_TalentMultiArrow < m_BaseMut)
			m_TalentMultiArrow = m_BaseMut;
		
	}
	
}



/// <summary>
/// Mana talent: per-level cost and value tables are built in the constructor and read back by
/// Require and Value. It starts at level 1.
/// </summary>
public class Mana_01: TalentBase
{
	/// <summary>
	/// MAXLEVEL sizes both tables, and the constructor copies it into the public MaxLevel and the
	/// inherited m_MaxLevel.
	/// </summary>
	public const int MAXLEVEL = 10;
	public int MaxLevel;

	
	/// <summary>
	/// Cost table with one entry per level, filled in the constructor.
	/// </summary>
	int [] m_Requires = new int[MAXLEVEL];
	
	public  Mana_01()
	{
		MaxLevel = MAXLEVEL ;
		
		m_MaxLevel = MAXLEVEL ;
		m_name = "Mana Research";
		m_level = 1;
		m_description = "Increase your mana.";
		m_Requires[0] = 5;
		// The new array starts at zero, so += here works the same as plain assignment; the costs
		// come out as 5, 10, 15 and so on up to 50.
		for (int i = 1; i < MAXLEVEL; i++)
		{
			m_Requires[i] += m_Requires[i-1] + 5;
		}
		
		// Values come out as 80, 100, 120 and so on up to 260 at index 9.
		m_value = new int[MAXLEVEL];	
		m_value[0] = 80;			
		for (int i = 1; i<MAXLEVEL; i++)
		{
			m_value[i] += m_value[i-1] + 20;
		}
	}	
	
	/// <summary>
	/// Returns the cost at index m_level, so at the starting level of 1 it returns 10. At m_level
	/// equal to 10 it returns index 9, which is 50.
	/// </summary>
	public override int Require()
	{
		int ret = 0;
		if (m_level < MAXLEVEL)
		{
			ret = m_Requires[m_level];
		}else
		{
			ret = m_Requires[m_level-1];
		}
		return ret;
	}
	
		
	
	/// <summary>
	/// Level 3 gives 140, and any Level of 10 or more gives the index-9 value of 260.
	/// </summary>
	public override int Value(int Level)
	{
		if (Level >= MAXLEVEL)
		{
			return m_value[9];
		}
		return m_value[Level];
	}
	
	

}
/// <summary>
/// First fire spell; it starts at level 1 and also has a float table that RealValue reads.
/// </summary>
public class Fire_01: TalentBase
{
	public const int MAXLEVEL = 10;
	public int MaxLevel;

	
	int [] m_Requires = new int[MAXLEVEL];
	public  Fire_01()
	{
		MaxLevel = MAXLEVEL ;
		
		m_MaxLevel = MAXLEVEL ;
		m_name = "Fire Ball";
		m_level = 1;
		m_description = "Primary Fire Spells, burn monsters.";
		// Costs come out as 4, 9, 14 and so on up to 49.
		m_Requires[0] = 4;
		for (int i = 1; i < MAXLEVEL; i++)
		{
			m_Requires[i] += m_Requires[i-1] + 5;
		}
		
		m_value = new int[MAXLEVEL];	
		m_value[0] = 60;			
		for (int i = 1; i<MAXLEVEL; i++)
		{
			// Plain assignment builds the same sums that += gives on a fresh array: 60, 120 and so
			// on up to 600.
			m_value[i] = m_value[i-1] + 60;
		}
		m_RealValue = new float[MAXLEVEL];
		m_RealValue[0] = 3f;
		for (int i = 1; i<MAXLEVEL; i++)
		{
			// Each step adds i*0.3, giving 3 + 0.15*i*(i+1): 3, 3.3, 3.9, 4.8 and so on up to 16.5
			// at index 9, within float rounding.
			m_RealValue[i]+= m_RealValue[i-1] + i * 0.3f;
		}
		
	}	
	
	/// <summary>
	/// Same lookup as the other talents; any m_level of 10 or more reads the last cost.
	/// </summary>
	public override int Require()
	{
		int ret = 0;
		if (m_level < MAXLEVEL)
		{
			ret = m_Requires[m_level];
		}else
		{
			ret = m_Requires[9];
		}
		return ret;
	}
	
		
	
	public override int Value(int Level)
	{
		if (Level >= MAXLEVEL)
		{
			return m_value[9];
		}
		return m_value[Level];
	}
	
	
	/// <summary>
	/// Level 2 gives about 3.9, and any Level of 10 or more gives the index-9 value of about 16.5.
	/// </summary>
	public float RealValue(int Level)
	{
		if (Level >= MAXLEVEL)
		{
			return m_RealValue[9];
		}
		return m_RealValue[Level];
	}	

}

/// <summary>
/// Second fire spell; it starts at level 0. Its precondition is display text only, and nothing here
/// checks the named talents.
/// </summary>
public class Fire_02: TalentBase
{
	public const int MAXLEVEL = 10;
	public int MaxLevel;

	
	int [] m_Requires = new int[MAXLEVEL];
	public  Fire_02()
	{
		MaxLevel = MAXLEVEL ;
		
		m_MaxLevel = MAXLEVEL ;
		m_name = "Meteor";
		m_level = 0;
		m_description = "Intermediate fire spells.";
		m_precondition= "    Need:\nManaResearch 3\nFireBall 3";
		// Costs come out as 14, 22, 30 and so on up to 86.
		m_Requires[0] = 14;
		for (int i = 1; i < MAXLEVEL; i++)
		{
			m_Requires[i] += m_Requires[i-1] + 8;
		}
		
		m_value = new int[MAXLEVEL];	
		// Values come out as 150, 250 and so on up to 1050.
		m_value[0] = 150;			
		for (int i = 1; i<MAXLEVEL; i++)
		{
			m_value[i] += m_value[i-1] + 100;
		}
		m_RealValue = new float[MAXLEVEL];
		m_RealValue[0] = 3f;
		for (int i = 1; i<MAXLEVEL; i++)
		{
			// This float table is built the same way as Fire_01's, so both return the same
			// RealValue at every level.
			m_RealValue[i]+= m_RealValue[i-1] + i * 0.3f;
		}
		
	}	
	
	public override int Require()
	{
		int ret = 0;
		if (m_level < MAXLEVEL)
		{
			ret = m_Requires[m_level];
		}else
		{
			ret = m_Requires[9];
		}
		return ret;
	}
	
		
	
	public override int Value(int Level)
	{
		if (Level >= MAXLEVEL)
		{
			return m_value[9];
		}
		return m_value[Level];
	}
	
	public float RealValue(int Level)
	{
		if (Level >= MAXLEVEL)
		{
			return m_RealValue[9];
		}
		return m_RealValue[Level];
	}
	

}

/// <summary>
/// Third fire spell with the largest costs and values of the fire set; it starts at level 0.
/// </summary>
public class Fire_03: TalentBase
{
	public const int MAXLEVEL = 10;
	public int MaxLevel;

	
	int [] m_Requires = new int[MAXLEVEL];
	public  Fire_03()
	{
		MaxLevel = MAXLEVEL ;
		
		m_MaxLevel = MAXLEVEL ;
		m_name = "Armageddon";
		m_level = 0;
		m_description = "Advanced fire spells.";
		m_precondition= "    Need:\nManaResearch 5\nMeteor 2";
		// Costs come out as 19, 29 and so on up to 109.
		m_Requires[0] = 19;
		for (int i = 1; i < MAXLEVEL; i++)
		{
			m_Requires[i] += m_Requires[i-1] + 10;
		}
		
		m_value = new int[MAXLEVEL];	
		// Values come out as 400, 600 and so on up to 2200.
		m_value[0] = 400;			
		for (int i = 1; i<MAXLEVEL; i++)
		{
			m_value[i] += m_value[i-1] + 200;
		}
		m_RealValue = new float[MAXLEVEL];
		m_RealValue[0] = 3f;
		for (int i = 1; i<MAXLEVEL; i++)
		{
			m_RealValue[i]+= m_RealValue[i-1] + i * 0.3f;
		}
		
	}	
	
	public override int Require()
	{
		int ret = 0;
		if (m_level < MAXLEVEL)
		{
			ret = m_Requires[m_level];
		}else
		{
			ret = m_Requires[9];
		}
		return ret;
	}
	
		
	
	public override int Value(int Level)
	{
		if (Level >= MAXLEVEL)
		{
			return m_value[9];
		}
		return m_value[Level];
	}
	
	
	
	public float RealValue(int Level)
	{
		if (Level >= MAXLEVEL)
		{
			return m_RealValue[9];
		}
		return m_RealValue[Level];
	}
	
	

}

/// <summary>
/// First ice spell. Unlike Fire_01 it starts at level 0, so Require at that level returns the first
/// cost, 4.
/// </summary>
public class Ice_01: TalentBase
{
	public const int MAXLEVEL = 10;
	public int MaxLevel;

	
	int [] m_Requires = new int[MAXLEVEL];
	public  Ice_01()
	{
		MaxLevel = MAXLEVEL ;
		
		m_MaxLevel = MAXLEVEL ;
		m_name = "Glacial Spike";
		m_level = 0;
		m_description = "Primary Ice Spells, fresze monsters.";
		m_Requires[0] = 4;
		for (int i = 1; i < MAXLEVEL; i++)
		{
			// Costs come out as 4, 8, 12 and so on up to 40.
			m_Requires[i] += m_Requires[i-1] + 4;
		}
		
		m_value = new int[MAXLEVEL];
		// Values come out as 45, 90 and so on up to 450.
		m_value[0] = 45;			
		for (int i = 1; i<MAXLEVEL; i++)
		{
			m_value[i] += m_value[i-1] + 45;
		}
		m_RealValue = new float[MAXLEVEL];
		m_RealValue[0] = 3f;
		for (int i = 1; i<MAXLEVEL; i++)
		{
			m_RealValue[i]+= m_RealValue[i-1] + i * 0.3f;
		}
		
	}	
	
	public override int Require()
	{
		int ret = 0;
		if (m_level < MAXLEVEL)
		{
			ret = m_Requires[m_level];
		}else
		{
			ret = m_Requires[9];
		}
		return ret;
	}
	
		
	
	public override int Value(int Level)
	{
		if (Level >= MAXLEVEL)
		{
			return m_value[9];
		}
		return m_value[Level];
	}
	
	
	
	public float RealValue(int Level)
	{
		if (Level >= MAXLEVEL)
		{
			return m_RealValue[9];
		}
		return m_RealValue[Level];
	}	

}

/// <summary>
/// Second ice spell; it starts at level 0 with a display-only precondition.
/// </summary>
public class Ice_02: TalentBase
{
	public const int MAXLEVEL = 10;
	public int MaxLevel;

	
	int [] m_Requires = new int[MAXLEVEL];
	public  Ice_02()
	{
		MaxLevel = MAXLEVEL ;
		
		m_MaxLevel = MAXLEVEL ;
		m_name = "Frost Nova";
		m_level = 0;
		m_description = "Intermediate ice spells.";
		m_precondition= "    Need:\nManaResearch 3\nGlacialSpike 3";
		// Costs come out as 10, 15 and so on up to 55.
		m_Requires[0] = 10;
		for (int i = 1; i < MAXLEVEL; i++)
		{
			m_Requires[i] += m_Requires[i-1] + 5;
		}
		
		m_value = new int[MAXLEVEL];
		// Values come out as 120, 195 and so on up to 795.
		m_value[0] = 120;			
		for (int i = 1; i<MAXLEVEL; i++)
		{
			m_value[i] += m_value[i-1] + 75;
		}
		m_RealValue = new float[MAXLEVEL];
		m_RealValue[0] = 3f;
		for (int i = 1; i<MAXLEVEL; i++)
		{
			m_RealValue[i]+= m_RealValue[i-1] + i * 0.3f;
		}
		
	}	
	
	public override int Require()
	{
		int ret = 0;
		if (m_level < MAXLEVEL)
		{
			ret = m_Requires[m_level];
		}else
		{
			ret = m_Requires[9];
		}
		return ret;
	}
	
		
	
	public override int Value(int Level)
	{
		if (Level >= MAXLEVEL)
		{
			return m_value[9];
		}
		return m_value[Level];
	}
	
	
	
	public float RealValue(int Level)
	{
		if (Level >= MAXLEVEL)
		{
			return m_RealValue[9];
		}
		return m_RealValue[Level];
	}	

}

/// <summary>
/// Third ice spell; it starts at level 0.
/// </summary>
public class Ice_03: TalentBase
{
	public const int MAXLEVEL = 10;
	public int MaxLevel;

	
	int [] m_Requires = new int[MAXLEVEL];
	public  Ice_03()
	{
		MaxLevel = MAXLEVEL ;
		
		m_MaxLevel = MAXLEVEL ;
		m_name = "Ice Age";
		m_level = 0;
		m_description = "Advanced ice spells.";
		m_precondition= "    Need:\nManaResearch 5\nFrostNova 2";
		// Costs come out as 15, 20 and so on up to 60.
		m_Requires[0] = 15;
		for (int i = 1; i < MAXLEVEL; i++)
		{
			m_Requires[i] += m_Requires[i-1] + 5;
		}
		
		m_value = new int[MAXLEVEL];
		// Values come out as 300, 400 and so on up to 1200.
		m_value[0] = 300;			
		for (int i = 1; i<MAXLEVEL; i++)
		{
			m_value[i] += m_value[i-1] + 100;
		}
		m_RealValue = new float[MAXLEVEL];
		m_RealValue[0] = 3f;
		for (int i = 1; i<MAXLEVEL; i++)
		{
			m_RealValue[i]+= m_RealValue[i-1] + i * 0.3f;
		}
		
	}	
	
	public override int Require()
	{
		int ret = 0;
		if (m_level < MAXLEVEL)
		{
			ret = m_Requires[m_level];
		}else
		{
			ret = m_Requires[9];
		}
		return ret;
	}
	
		
	
	public override int Value(int Level)
	{
		if (Level >= MAXLEVEL)
		{
			return m_value[9];
		}
		return m_value[Level];
	}
	
	public float RealValue(int Level)
	{
		if (Level >= MAXLEVEL)
		{
			return m_RealValue[9];
		}
		return m_RealValue[Level];
	}	

}

/// <summary>
/// First cyclone spell; it starts at level 0, and its float table grows at half the rate of the
/// fire and ice tables.
/// </summary>
public class Thunder_01: TalentBase
{
	public const int MAXLEVEL = 10;
	public int MaxLevel;

	
	int [] m_Requires = new int[MAXLEVEL];
	public  Thunder_01()
	{
		MaxLevel = MAXLEVEL ;
		
		m_MaxLevel = MAXLEVEL ;
		m_name = "Cyclone Strike";
		m_level = 0;
		m_description = "Primary Cyclone spells.";
		// Costs come out as 5, 9, 13 and so on up to 41.
		m_Requires[0] = 5;
		for (int i = 1; i < MAXLEVEL; i++)
		{
			m_Requires[i] += m_Requires[i-1] + 4;
		}
		
		m_value = new int[MAXLEVEL];
		// Values come out as 30, 60 and so on up to 300.
		m_value[0] = 30;			
		for (int i = 1; i<MAXLEVEL; i++)
		{
			m_value[i] += m_value[i-1] + 30;
		}
		m_RealValue = new float[MAXLEVEL];
		m_RealValue[0] = 1.5f;
		for (int i = 1; i<MAXLEVEL; i++)
		{
			// Each step adds i*0.15, giving 1.5 + 0.075*i*(i+1): level 3 is 2.4 and index 9 is
			// 8.25, within float rounding.
			m_RealValue[i]+= m_RealValue[i-1] + i * 0.15f;
		}
		
	}	
	
	public override int Require()
	{
		int ret = 0;
		if (m_level < MAXLEVEL)
		{
			ret = m_Requires[m_level];
		}else
		{
			ret = m_Requires[9];
		}
		return ret;
	}
	
		
	
	public override int Value(int Level)
	{
		if (Level >= MAXLEVEL)
		{
			return m_value[9];
		}
		return m_value[Level];
	}
	
	
	/// <summary>
	/// Any Level of 10 or more returns about 8.25.
	/// </summary>
	public float RealValue(int Level)
	{
		if (Level >= MAXLEVEL)
		{
			return m_RealValue[9];
		}
		return m_RealValue[Level];
	}	

}

/// <summary>
/// Second cyclone spell; it starts at level 0 with a display-only precondition.
/// </summary>
public class Thunder_02: TalentBase
{
	public const int MAXLEVEL = 10;
	public int MaxLevel;

	
	int [] m_Requires = new int[MAXLEVEL];
	public  Thunder_02()
	{
		MaxLevel = MAXLEVEL ;
		
		m_MaxLevel = MAXLEVEL ;
		m_name = "Storm Wind";
		m_level = 0;
		m_description = "Intermediate Cyclone spells.";
		m_precondition= "    Need:\nManaResearch 3\nThunderStrike 3";
		// Costs come out as 10, 15 and so on up to 55.
		m_Requires[0] = 10;
		for (int i = 1; i < MAXLEVEL; i++)
		{
			m_Requires[i] += m_Requires[i-1] + 5;
		}
		
		m_value = new int[MAXLEVEL];
		// Values come out as 80, 130 and so on up to 530.
		m_value[0] = 80;			
		for (int i = 1; i<MAXLEVEL; i++)
		{
			m_value[i] += m_value[i-1] + 50;
		}
		m_RealValue = new float[MAXLEVEL];
		m_RealValue[0] = 1.5f;
		for (int i = 1; i<MAXLEVEL; i++)
		{
			m_RealValue[i]+= m_RealValue[i-1] + i * 0.15f;
		}
		
	}	
	
	public override int Require()
	{
		int ret = 0;
		if (m_level < MAXLEVEL)
		{
			ret = m_Requires[m_level];
		}else
		{
			ret = m_Requires[9];
		}
		return ret;
	}
	
		
	
	public override int Value(int Level)
	{
		if (Level >= MAXLEVEL)
		{
			return m_value[9];
		}
		return m_value[Level];
	}
	
	public float RealValue(int Level)
	{
		if (Level >= MAXLEVEL)
		{
			return m_RealValue[9];
		}
		return m_RealValue[Level];
	}	

}

/// <summary>
/// Third cyclone spell; it starts at level 0.
/// </summary>
public class Thunder_03: TalentBase
{
	public const int MAXLEVEL = 10;
	public int MaxLevel;

	
	int [] m_Requires = new int[MAXLEVEL];
	
	public  Thunder_03()
	{
		MaxLevel = MAXLEVEL ;
		
		m_MaxLevel = MAXLEVEL ;
		m_name = "Tornado";
		m_level = 0;
		m_description = "Advanced cyclone spells.";
		m_precondition= "    Need:\nManaResearch 5\nStormWind 2";
		// Costs come out as 20, 25 and so on up to 65.
		m_Requires[0] = 20;
		for (int i = 1; i < MAXLEVEL; i++)
		{
			m_Requires[i] += m_Requires[i-1] + 5;
		}
		
		m_value = new int[MAXLEVEL];
		// Values come out as 200, 260 and so on up to 740.
		m_value[0] = 200;			
		for (int i = 1; i<MAXLEVEL; i++)
		{
			m_value[i] += m_value[i-1] + 60;
		}
		m_RealValue = new float[MAXLEVEL];
		m_RealValue[0] = 1.5f;
		for (int i = 1; i<MAXLEVEL; i++)
		{
			m_RealValue[i]+= m_RealValue[i-1] + i * 0.15f;
		}
		
	}	
	
	public override int Require()
	{
		int ret = 0;
		if (m_level < MAXLEVEL)
		{
			ret = m_Requires[m_level];
		}else
		{
			ret = m_Requires[9];
		}
		return ret;
	}
	
		
	
	public override int Value(int Level)
	{
		if (Level >= MAXLEVEL)
		{
			return m_value[9];
		}
		return m_value[Level];
	}
	
	

	/// <summary>
	/// Any Level of 10 or more returns the index-9 entry, the same about 8.25 as the other cyclone
	/// spells.
	/// </summary>
	public float RealValue(int Level)
	{
		if (Level >= MAXLEVEL)
		{
			return m_RealValue[9];
		}
		return m_RealValue[Level];
	}	



}
