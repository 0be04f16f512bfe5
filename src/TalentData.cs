/*
 * Keeps the game's talent and weapon tables and ties them to PlayerPrefs. One TalentData component
 * creates every talent and weapon object as fields and registers itself as the shared instance in
 * Awake. In Start it fills the static TalentList and WeaponList in a fixed order, and every load,
 * save and reset method finds entries by that position. GetTalentData and GetWeaponData copy
 * stored levels into those objects, while SaveTalentData and ResetTalentData write talent levels
 * back. The two GetTalentArrow methods add the equipped weapon's bonus to a stored talent level
 * and look up arrow count and damage. Each talent class builds its cost and effect tables in its
 * constructor from a start value and a fixed step, and its lookups clamp any level past the last
 * entry to that entry.
 */
using UnityEngine;
using System.Collections.Generic;

public class TalentData : MonoBehaviour
{
	public int test;

	/// <summary>
	/// Static, so every caller shares one list, and it stays null until Start runs. Positions 0-18
	/// come from the Add order in Start, and GetTalentData, SaveTalentData and ResetTalentData
	/// address talents only by those positions.
	/// </summary>
	public static List <TalentBase>		TalentList;
	/// <summary>
	/// Null until Start runs, then holds 23 weapons. Positions 0-18 are Weapon_00 to Weapon_18 and
	/// 19-22 are Weapon_97 to Weapon_100. The CurrentEquip pref is used as a position here, so a
	/// value of 19 selects Weapon_97.
	/// </summary>
	public static List <WeaponBase>		WeaponList;

	/// <summary>
	/// Start adds these same instances to TalentList, so the list and these fields refer to the
	/// same objects.
	/// </summary>
	Talent_Strength			talentStrength			=	new Talent_Strength();
	Talent_Agility			talentAgility			=	new Talent_Agility();
	Talent_PowerShot		talentPowerShot			=	new Talent_PowerShot();
	Talent_FatalBlow		talentFatalBlow			=	new Talent_FatalBlow();
	Talent_PenetrateShot	talentPenetrateShot		=	new Talent_PenetrateShot();
	Talent_StrikeShot		talentStrikeShot		=	new Talent_StrikeShot();
	Talent_ExtraGold		talentExtraGold			=	new Talent_ExtraGold();
	Talent_ExtraEXP			talentExtraEXP			=	new Talent_ExtraEXP();
	Talent_MultiArrow		talentMultiArrow		=	new Talent_MultiArrow();

	Mana_01					talentMana_01			=	new Mana_01();

	Fire_01					talentFire_01			=	new Fire_01();
	Fire_02					talentFire_02			=	new Fire_02();
	Fire_03					talentFire_03			=	new Fire_03();

	Ice_01					talentIce_01			=	new Ice_01();
	Ice_02					talentIce_02			=	new Ice_02();
	Ice_03					talentIce_03			=	new Ice_03();

	Thunder_01				talentThunder_01		=	new Thunder_01();
	Thunder_02				talentThunder_02		=	new Thunder_02();
	Thunder_03				talentThunder_03		=	new Thunder_03();


	#region	WeaponData

	/// <summary>
	/// Start adds these to WeaponList in this declaration order, with Weapon_97 to Weapon_100
	/// following Weapon_18 directly.
	/// </summary>
	Weapon_00	weapon00	=	new Weapon_00();
	Weapon_01	weapon01	=	new Weapon_01();
	Weapon_02	weapon02	=	new Weapon_02();
	Weapon_03	weapon03	=	new Weapon_03();
	Weapon_04	weapon04	=	new Weapon_04();
	Weapon_05	weapon05	=	new Weapon_05();
	Weapon_06	weapon06	=	new Weapon_06();
	Weapon_07	weapon07	=	new Weapon_07();
	Weapon_08	weapon08	=	new Weapon_08();
	Weapon_09	weapon09	=	new Weapon_09();
	Weapon_10	weapon10	=	new Weapon_10();
	Weapon_11	weapon11	=	new Weapon_11();
	Weapon_12	weapon12	=	new Weapon_12();
	Weapon_13	weapon13	=	new Weapon_13();
	Weapon_14	weapon14	=	new Weapon_14();
	Weapon_15	weapon15	=	new Weapon_15();
	Weapon_16	weapon16	=	new Weapon_16();
	Weapon_17	weapon17	=	new Weapon_17();
	Weapon_18	weapon18	=	new Weapon_18();
	Weapon_97	weapon97	=	new Weapon_97();
	Weapon_98	weapon98	=	new Weapon_98();
	Weapon_99	weapon99	=	new Weapon_99();
	Weapon_100	weapon100	=	new Weapon_100();

	#endregion	WeaponData


	/// <summary>
	/// Private, so outside code cannot construct the component; GetSingleton still calls it.
	/// </summary>
	private TalentData()
	{
	}

	/// <summary>
	/// Both arrays hold six entries, paired by index. Every MaxX is -2316 and every MinX lies below
	/// it.
	/// </summary>
	public static	float[] Table_MaxX = new float[]{ -2316f , -2316f , -2316f , -2316f , -2316f , -2316f };
	public static	float[] Table_MinX = new float[]{ -2590f , -2700f , -2588f , -2854f , -2854f , -2854f };



	/// <summary>
	/// Returns how many arrows a shot fires, based on the saved Splits Shot level plus the equipped
	/// weapon's MultiArrow bonus.
	/// </summary>
	public int GetTalentArrowNumber()
	{
		// Tutorial steps 9 and 10 force four arrows, whatever the saved talents or weapon.
		if( GameRunningData.m_pIns.g_TeachStep == 10 || GameRunningData.m_pIns.g_TeachStep == 9 )
			return 4;

		// The stored equip value is used directly as a WeaponList position, and a key never
		// written reads as 0, which is Weapon_00.
		int equip = PlayerPrefs.GetInt("CurrentEquip");
		int TlevelMultiArrow = 1;
		// Before Start has filled WeaponList this falls back to one arrow. Otherwise the summed
		// level picks from ArrowNumber: saved level 6 with a bonus of 1 gives level 7, and
		// ArrowNumber[7] is 3 arrows. Any sum of 20 or more gives 5.
		if( talentMultiArrow != null && WeaponList != null )
			TlevelMultiArrow = 	talentMultiArrow.GetArrowNumber( (PlayerPrefs.GetInt("Talent_09_MultiArrow_Level") ) + WeaponList[ equip ].m_TalentMultiArrow );
		else
			TlevelMultiArrow = 1;

		return TlevelMultiArrow;
	}

	/// <summary>
	/// Returns bow damage from the Strength table, using the saved Strength level plus the equipped
	/// weapon's Strength bonus.
	/// </summary>
	public int GetTalentArrowDamage()
	{
		// Tutorial steps 9 and 10 use a fixed damage of 600.
		if( GameRunningData.m_pIns.g_TeachStep == 10 || GameRunningData.m_pIns.g_TeachStep == 9 )
			return 600;

		int equip = PlayerPrefs.GetInt("CurrentEquip");
		int TlevelStrength = 1;
		// The Strength table is 26 plus 6 per level. Saved level 5 plus Weapon_01's bonus of 1 is
		// level 6, which gives 62.
		if( WeaponList != null )
			TlevelStrength = talentStrength.Value( ( PlayerPrefs.GetInt("Talent_01_Strength_Level") ) + WeaponList[ equip ].m_TalentStrength );
		
		// Floors the result at the level-1 value of 32. A saved level of 0 (value 26) or the
		// fallback of 1 used while WeaponList is null therefore still returns 32.
		if( TlevelStrength < talentStrength.Value( 1 ) )
			TlevelStrength = talentStrength.Value( 1 );

		return TlevelStrength;
	}

	void Awake()
	{
		// Makes this component the instance GetSingleton returns, replacing any instance
		// GetSingleton created earlier.
		m_pInstance = this;
	}

	/// <summary>
	/// Builds both static lists. Every level method addresses these lists by position, so inserting
	/// or reordering an Add changes which PlayerPrefs key each talent or weapon reads and writes.
	/// Calling those methods before Start runs fails because the lists are still null.
	/// </summary>
	void Start () 
	{
		TalentList	=	new List <TalentBase> ();
		TalentList	.Add		(talentStrength);
		TalentList	.Add		(talentAgility);
		TalentList	.Add		(talentPowerShot);
		TalentList	.Add		(talentFatalBlow);
		TalentList	.Add		(talentPenetrateShot);
		TalentList	.Add		(talentStrikeShot);
		// MultiArrow, ExtraEXP and ExtraGold sit at positions 6, 7 and 8, the reverse of their key
		// numbers 09, 08 and 07. The load and save methods map them to match.
		TalentList	.Add		(talentMultiArrow);
		TalentList	.Add		(talentExtraEXP);
		TalentList	.Add		(talentExtraGold);
		
		TalentList	.Add		(talentMana_01);
		
		// Element talents are grouped by tier here: Fire, Ice and Thunder tier 1 at 10-12, tier 2
		// at 13-15 and tier 3 at 16-18. Their PlayerPrefs keys are numbered by element instead.
		TalentList	.Add		(talentFire_01);
		TalentList	.Add		(talentIce_01);
		TalentList	.Add		(talentThunder_01);
		
		TalentList	.Add		(talentFire_02);
		TalentList	.Add		(talentIce_02);
		TalentList	.Add		(talentThunder_02);
		
		TalentList	.Add		(talentFire_03);
		TalentList	.Add		(talentIce_03);
		TalentList	.Add		(talentThunder_03);



		WeaponList	=	new List <WeaponBase> ();
		WeaponList	.Add		(weapon00);
		WeaponList	.Add		(weapon01);
		WeaponList	.Add		(weapon02);
		WeaponList	.Add		(weapon03);
		WeaponList	.Add		(weapon04);
		WeaponList	.Add		(weapon05);
		WeaponList	.Add		(weapon06);
		WeaponList	.Add		(weapon07);
		WeaponList	.Add		(weapon08);
		WeaponList	.Add		(weapon09);
		WeaponList	.Add		(weapon10);
		WeaponList	.Add		(weapon11);
		WeaponList	.Add		(weapon12);
		WeaponList	.Add		(weapon13);
		WeaponList	.Add		(weapon14);
		WeaponList	.Add		(weapon15);
		WeaponList	.Add		(weapon16);
		WeaponList	.Add		(weapon17);
		WeaponList	.Add		(weapon18);
		// Weapon_97 to Weapon_100 take positions 19 to 22, directly after Weapon_18.
		WeaponList	.Add		(weapon97);
		WeaponList	.Add		(weapon98);
		WeaponList	.Add		(weapon99);
		WeaponList	.Add		(weapon100);
	}
	
	// Update is called once per frame
	void Update () 
	{
	
	}




	/// <summary>
	/// Refreshes every talent's m_level from PlayerPrefs, then returns the shared static list
	/// itself.
	/// </summary>
	public List <TalentBase>	GetTalentList()
	{
		GetTalentData();
		return TalentList;
	}

	/// <summary>
	/// Refreshes every weapon's m_level from PlayerPrefs, then returns the shared static list
	/// itself.
	/// </summary>
	public List <WeaponBase>	GetWeaponList()
	{
		GetWeaponData();
		return WeaponList;
	}



	/// <summary>
	/// Returns the static TalentInt, which this code only ever sets to 0.
	/// </summary>
	public int GetTalentInt()
	{
		return TalentInt;
	}


	private static TalentData m_pInstance = null;
	private static int TalentInt = 0;


	/// <summary>
	/// Returns the instance set in Awake, or builds one with new if none exists yet.
	/// </summary>
	public static TalentData GetSingleton()
	{
		if( null == m_pInstance )
		{
			m_pInstance = new TalentData();
		}
		return m_pInstance;
	}


	public void InitTalent()
	{
	}

	public int GetTalentBase()
	{
		return 5240424;
	}



	/// <summary>
	/// Loads each talent's level from its key, and a key never written reads as 0. Keys and
	/// positions do not run in step: key 09 goes to position 6, key 07 to position 8, and Fire_02
	/// (key 12) to position 13.
	/// </summary>
	public void GetTalentData()
	{
		TalentList[0].m_level	= PlayerPrefs.GetInt("Talent_01_Strength_Level");
		TalentList[1].m_level	= PlayerPrefs.GetInt("Talent_02_Agility_Level");
		TalentList[2].m_level	= PlayerPrefs.GetInt("Talent_03_PowerShot_Level");
		TalentList[3].m_level	= PlayerPrefs.GetInt("Talent_04_FatalBlow_Level");
		TalentList[4].m_level	= PlayerPrefs.GetInt("Talent_05_PenetrateShot_Level");
		TalentList[5].m_level	= PlayerPrefs.GetInt("Talent_06_StrikeShot_Level");

		// Position 6 is MultiArrow, so it reads key 09, not 07.
		TalentList[6].m_level	= PlayerPrefs.GetInt("Talent_09_MultiArrow_Level");
		TalentList[7].m_level	= PlayerPrefs.GetInt("Talent_08_ExtraEXP_Level");
		TalentList[8].m_level	= PlayerPrefs.GetInt("Talent_07_ExtraGold_Level");

		TalentList[9].m_level	= PlayerPrefs.GetInt("Talent_10_Mana_01_Level");

		TalentList[10].m_level	= PlayerPrefs.GetInt("Talent_11_Fire_01_Level");
		TalentList[13].m_level	= PlayerPrefs.GetInt("Talent_12_Fire_02_Level");
		TalentList[16].m_level	= PlayerPrefs.GetInt("Talent_13_Fire_03_Level");

		TalentList[11].m_level	= PlayerPrefs.GetInt("Talent_14_Ice_01_Level");
		TalentList[14].m_level	= PlayerPrefs.GetInt("Talent_15_Ice_02_Level");
		TalentList[17].m_level	= PlayerPrefs.GetInt("Talent_16_Ice_03_Level");

		TalentList[12].m_level	= PlayerPrefs.GetInt("Talent_17_Thunder_01_Level");
		TalentList[15].m_level	= PlayerPrefs.GetInt("Talent_18_Thunder_02_Level");
		TalentList[18].m_level	= PlayerPrefs.GetInt("Talent_19_Thunder_03_Level");
	}






	/// <summary>
	/// Loads weapon levels by position, with positions 19-22 reading the Weapon_97 to Weapon_100
	/// keys. An unwritten key gives 0, even for Weapon_00, whose constructor sets level 1.
	/// </summary>
	public void GetWeaponData()
	{
		WeaponList[0].m_level	=	PlayerPrefs.GetInt("Weapon_00_Level");
		WeaponList[1].m_level	=	PlayerPrefs.GetInt("Weapon_01_Level");
		WeaponList[2].m_level	=	PlayerPrefs.GetInt("Weapon_02_Level");
		WeaponList[3].m_level	=	PlayerPrefs.GetInt("Weapon_03_Level");
		WeaponList[4].m_level	=	PlayerPrefs.GetInt("Weapon_04_Level");
		WeaponList[5].m_level	=	PlayerPrefs.GetInt("Weapon_05_Level");
		WeaponList[6].m_level	=	PlayerPrefs.GetInt("Weapon_06_Level");
		WeaponList[7].m_level	=	PlayerPrefs.GetInt("Weapon_07_Level");
		WeaponList[8].m_level	=	PlayerPrefs.GetInt("Weapon_08_Level");
		WeaponList[9].m_level	=	PlayerPrefs.GetInt("Weapon_09_Level");
		WeaponList[10].m_level	=	PlayerPrefs.GetInt("Weapon_10_Level");
		WeaponList[11].m_level	=	PlayerPrefs.GetInt("Weapon_11_Level");
		WeaponList[12].m_level	=	PlayerPrefs.GetInt("Weapon_12_Level");
		WeaponList[13].m_level	=	PlayerPrefs.GetInt("Weapon_13_Level");
		WeaponList[14].m_level	=	PlayerPrefs.GetInt("Weapon_14_Level");
		WeaponList[15].m_level	=	PlayerPrefs.GetInt("Weapon_15_Level");
		WeaponList[16].m_level	=	PlayerPrefs.GetInt("Weapon_16_Level");
		WeaponList[17].m_level	=	PlayerPrefs.GetInt("Weapon_17_Level");
		WeaponList[18].m_level	=	PlayerPrefs.GetInt("Weapon_18_Level");
		WeaponList[19].m_level	=	PlayerPrefs.GetInt("Weapon_97_Level");
		WeaponList[20].m_level	=	PlayerPrefs.GetInt("Weapon_98_Level");
		WeaponList[21].m_level	=	PlayerPrefs.GetInt("Weapon_99_Level");
		WeaponList[22].m_level	=	PlayerPrefs.GetInt("Weapon_100_Level");
	}


	/// <summary>
	/// Restores starting levels both in memory and in PlayerPrefs. Strength, Agility, Mana_01 and
	/// Fire_01 go to 1 and all others to 0. The two halves must agree, because a later
	/// GetTalentData replaces the in-memory values with the stored ones.
	/// </summary>
	public void ResetTalentData()
	{
		Debug.Log(":  ResetTalentData  ");

		TalentList[0].m_level	= 1;
		TalentList[1].m_level	= 1;
		TalentList[2].m_level	= 0;
		TalentList[3].m_level	= 0;
		TalentList[4].m_level	= 0;
		TalentList[5].m_level	= 0;
		
		TalentList[6].m_level	= 0;
		
		TalentList[7].m_level	= 0;
		TalentList[8].m_level	= 0;
		
		TalentList[9].m_level	= 1;
		
		TalentList[10].m_level	= 1;
		TalentList[13].m_level	= 0;
		TalentList[16].m_level	= 0;
		
		TalentList[11].m_level	= 0;
		TalentList[14].m_level	= 0;
		TalentList[17].m_level	= 0;
		
		TalentList[12].m_level	= 0;
		TalentList[15].m_level	= 0;
		TalentList[18].m_level	= 0;

		PlayerPrefs.SetInt("Talent_01_Strength_Level"		,	1);
		PlayerPrefs.SetInt("Talent_02_Agility_Level"		,	1);
		PlayerPrefs.SetInt("Talent_03_PowerShot_Level"		,	0);
		PlayerPrefs.SetInt("Talent_04_FatalBlow_Level"		,	0);
		PlayerPrefs.SetInt("Talent_05_PenetrateShot_Level"	,	0);
		PlayerPrefs.SetInt("Talent_06_StrikeShot_Level"		,	0);
		
		PlayerPrefs.SetInt("Talent_07_ExtraGold_Level"		,	0);
		PlayerPrefs.SetInt("Talent_08_ExtraEXP_Level"		,	0);
		PlayerPrefs.SetInt("Talent_09_MultiArrow_Level"		,	0);
		
		PlayerPrefs.SetInt("Talent_10_Mana_01_Level"		,	1);
		
		PlayerPrefs.SetInt("Talent_11_Fire_01_Level"		,	1	);
		PlayerPrefs.SetInt("Talent_12_Fire_02_Level"		,	0);
		PlayerPrefs.SetInt("Talent_13_Fire_03_Level"		,	0);
		
		PlayerPrefs.SetInt("Talent_14_Ice_01_Level"			,	0);
		PlayerPrefs.SetInt("Talent_15_Ice_02_Level"			,	0);
		PlayerPrefs.SetInt("Talent_16_Ice_03_Level"			,	0);
		
		PlayerPrefs.SetInt("Talent_17_Thunder_01_Level"		,	0);
		PlayerPrefs.SetInt("Talent_18_Thunder_02_Level"		,	0);
		PlayerPrefs.SetInt("Talent_19_Thunder_03_Level"		,	0);
	}


	/// <summary>
	/// Writes every in-memory level to its key using the same position-to-key mapping as
	/// GetTalentData, so a save followed by a load returns the same levels.
	/// </summary>
	public void SaveTalentData()
	{
		PlayerPrefs.SetInt("Talent_01_Strength_Level"		,	TalentList[0].m_level);
		PlayerPrefs.SetInt("Talent_02_Agility_Level"		,	TalentList[1].m_level);
		PlayerPrefs.SetInt("Talent_03_PowerShot_Level"		,	TalentList[2].m_level);
		PlayerPrefs.SetInt("Talent_04_FatalBlow_Level"		,	TalentList[3].m_level);
		PlayerPrefs.SetInt("Talent_05_PenetrateShot_Level"	,	TalentList[4].m_level);
		PlayerPrefs.SetInt("Talent_06_StrikeShot_Level"		,	TalentList[5].m_level);
		
		PlayerPrefs.SetInt("Talent_07_ExtraGold_Level"		,	TalentList[8].m_level);
		PlayerPrefs.SetInt("Talent_08_ExtraEXP_Level"		,	TalentList[7].m_level);
		PlayerPrefs.SetInt("Talent_09_MultiArrow_Level"		,	TalentList[6].m_level);
		
		PlayerPrefs.SetInt("Talent_10_Mana_01_Level"		,	TalentList[9].m_level);
		
		PlayerPrefs.SetInt("Talent_11_Fire_01_Level"		,	TalentList[10].m_level);
		PlayerPrefs.SetInt("Talent_12_Fire_02_Level"		,	TalentList[13].m_level);
		PlayerPrefs.SetInt("Talent_13_Fire_03_Level"		,	TalentList[16].m_level);
		
		PlayerPrefs.SetInt("Talent_14_Ice_01_Level"			,	TalentList[11].m_level);
		PlayerPrefs.SetInt("Talent_15_Ice_02_Level"			,	TalentList[14].m_level);
		PlayerPrefs.SetInt("Talent_16_Ice_03_Level"			,	TalentList[17].m_level);
		
		PlayerPrefs.SetInt("Talent_17_Thunder_01_Level"		,	TalentList[12].m_level);
		PlayerPrefs.SetInt("Talent_18_Thunder_02_Level"		,	TalentList[15].m_level);
		PlayerPrefs.SetInt("Talent_19_Thunder_03_Level"		,	TalentList[18].m_level);
	}

	/// <summary>
	/// Sets Weapon_00 to level 1 and every later position to 0, in memory only. No PlayerPrefs are
	/// written, so a later GetWeaponData restores the stored levels.
	/// </summary>
	public void ResetWeaponData()
	{
		WeaponList[0].m_level	=	1;
		
		for( int i = 1 ; i < WeaponList.Count ; ++i )
		{
			WeaponList[i].m_level = 0;
		}
	}


}


/// <summary>
/// Common shape of a talent: m_level is the current level, and subclasses fill the per-level tables
/// and override Require and Value. The base defaults are a cost of 9999999 and a value of 0 at any
/// level.
/// </summary>
public class TalentBase
{
	public	string	m_name;
	public	int		m_level;
	public	string	m_description;
	public	string	m_precondition;

	/// <summary>
	/// Indexed by level; each subclass constructor allocates it. Of the talents here, only Agility
	/// and PowerShot fill m_RealValue, so it stays null for the rest.
	/// </summary>
	public	int[]	m_value;
	public	float[]	m_RealValue;

	public	bool	m_loaded;

	/// <summary>
	/// Each subclass sets this to its MAXLEVEL, which is also the length of its tables.
	/// </summary>
	public int 	m_MaxLevel;


	public TalentBase()
	{
		m_name			= 	"ADE";
		m_level			=	0;

		// Display text only; no code in this document compares it against other talent levels.
		m_precondition	=	string.Empty;
	}


	public void Init()
	{
	}
	public virtual int Require()
	{
		return 9999999;
	}

	public	string	Description()
	{
		return m_description;
	}

	public	virtual	int	Value( int	Level )
	{
		return 0;
	}
}


/// <summary>
/// Strength has 200 levels. Require reads the cost at the current level, 100 plus 400 per level:
/// 500 at level 1 and 79700 from level 199 on. Value gives 26 plus 6 per level, ending at 1220.
/// </summary>
public class Talent_Strength	:	TalentBase
{

	public	const	int	MAXLEVEL	=	200;
	public	int MaxLevel;
	private	int[]	m_Requires	=	new int[	MAXLEVEL	];

	public Talent_Strength()
	{
		MaxLevel		=	MAXLEVEL;
		m_MaxLevel		=	MAXLEVEL;

		m_name 			= 	"Strength";
		// Starts at 1, the same level ResetTalentData assigns.
		m_level			=	1;

		m_description	=	"Increase bow damage.";

		m_Requires[ 0 ] = 100;

		for( int i = 1 ; i < MAXLEVEL ; ++i )
		{
			m_Requires[i] = m_Requires[i-1] + 400;
		}

		m_value			=	new int[	MAXLEVEL	];
		m_value[0]		=	26;

		int k = 6;

		for( int i = 1 ; i < MAXLEVEL ; ++i )
		{
			m_value[i] = m_value[i-1] + k;
		}
	}

	public override int Require()
	{
		if( m_level < MAXLEVEL )
			return m_Requires[ m_level ];

		return m_Requires[ 199 ];
	}

	public void StrengthData()
	{
	}

	public	override	int	Value( int	Level )
	{
		if( Level >= MAXLEVEL )
			return m_value[ 199 ];

		return m_value[ Level ];
	}
}

/// <summary>
/// Agility has 25 levels, with costs following Strength's 100 plus 400 rule and capping at 9700.
/// Value is 18 plus 3 per level, which is 90 at the top.
/// </summary>
public class Talent_Agility	:	TalentBase
{
	public	const	int	MAXLEVEL	=	25;
	public	int MaxLevel;

	private	int[]	m_Requires	=	new int[	MAXLEVEL	];

	public Talent_Agility()
	{
		MaxLevel		=	MAXLEVEL;
		m_MaxLevel		=	MAXLEVEL;

		m_name 			= 	"Agility";

		m_description	=	"Increase bow attack speed.";

		m_level			=	1;

		m_Requires[ 0 ] = 100;

		for( int i = 1 ; i < MAXLEVEL ; ++i )
		{
			m_Requires[i] = m_Requires[i-1] + 400;
		}

		m_value			=	new int[	MAXLEVEL	];
		m_value[0]		=	18;

		// Starts at 0.5 and falls by 0.024 times g each level. g is 2 for levels 1-5, 1 for levels
		// 6-10 and 0.5 from level 11, so the value is about 0.26 at level 5, 0.14 at level 10 and
		// 0.08 at level 15.
		m_RealValue		=	new float[	MAXLEVEL	];
		m_RealValue[0]	=	0.5f;

		float mm = 0.024f;
		
		float g = 2;

		for( int i = 1 ; i < MAXLEVEL ; ++i )
		{
			// The array is new and zero-filled, so += gives the same result as =: each entry is 3
			// above the one before.
			m_value[i] += m_value[i-1] + 3;

			if( i > 5 )
				g = 1.0f;
			if( i > 10 )
				g = 0.5f;

			m_RealValue[i] = m_RealValue[i-1] - ( mm * g );

			// Floor at 0.07. Level 16 would be about 0.068, so from there on every entry stays at
			// 0.07.
			if( m_RealValue[i] < 0.07f )
				m_RealValue[i] = 0.07f;
		}
	}

	public	override	int	Value( int	Level )
	{
		if( Level >= MAXLEVEL )
			return m_value[ 24 ];

		return m_value[ Level ];
	}

	public override int Require()
	{
		if( m_level < MAXLEVEL )
			return m_Requires[ m_level ];

		return m_Requires[ 24 ];
	}

	/// <summary>
	/// Clamps levels of 25 or more to the level-24 entry, which is the 0.07 floor.
	/// </summary>
	public	float	RealValue( int	Level )
	{
		if( Level >= MAXLEVEL )
			return m_RealValue[ 24 ];
		
		return m_RealValue[ Level ];
	}
}


/// <summary>
/// PowerShot has 10 levels, costing 1000 plus 900 per level (9100 at the cap), and Value equals the
/// level.
/// </summary>
public class Talent_PowerShot	:	TalentBase
{
	public	const	int	MAXLEVEL	=	10;
	public	int MaxLevel;

	private	int[]	m_Requires	=	new int[	MAXLEVEL	];

	public Talent_PowerShot()
	{
		MaxLevel		=	MAXLEVEL;
		m_MaxLevel		=	MAXLEVEL;

		m_name 			= 	"Bash";
		m_description	=	"Your arrow can knockback monsters.";
		m_precondition	=	"    Need:\n\n Strength Lv.5";
		m_level			=	0;

		m_Requires[ 0 ] = 1000;

		for( int i = 1 ; i < MAXLEVEL ; ++i )
		{
			m_Requires[i] = m_Requires[i-1] + 900;
		}



		m_value			=	new int[	MAXLEVEL	];
		m_value[0]		=	0;

		m_RealValue		=	new float[	MAXLEVEL	];
		m_RealValue[0]	=	0.0f;
		// Levels 0 and 1 are set directly, and the loop below adds 0.05 only from level 2, so
		// level 9 reaches 0.5.
		m_RealValue[1]	=	0.1f;

		for( int i = 1 ; i < MAXLEVEL ; ++i )
		{
			m_value[i] += m_value[i-1] + 1;

			if( i > 1 )
				m_RealValue[i] = m_RealValue[i-1] + 0.05f;
		}

	}

	public	override	int	Value( int	Level )
	{
		if( Level >= MAXLEVEL )
			return m_value[ 9 ];

		return m_value[ Level ];
	}

	public	float	RealValue( int	Level )
	{
		if( Level >= MAXLEVEL )
			return m_RealValue[ 9 ];
		
		return m_RealValue[ Level ];
	}

	public override int Require()
	{
		if( m_level < MAXLEVEL )
			return m_Requires[ m_level ];
		
		return m_Requires[ 9 ];
	}
}

/// <summary>
/// FatalBlow has 18 levels, with costs of 1000 plus 1200 per level up to 21400. Value rises by 5
/// per level, reaching 85 at the top.
/// </summary>
public class Talent_FatalBlow	:	TalentBase
{
	public	const	int	MAXLEVEL	=	18;
	public	int MaxLevel;

	private	int[]	m_Requires	=	new int[	MAXLEVEL	];

	public Talent_FatalBlow()
	{
		MaxLevel		=	MAXLEVEL;
		m_MaxLevel		=	MAXLEVEL;

		m_name 			= 	"Critical";
		m_description	=	"Your bow has chance to deal 2x damage.";
		m_precondition	=	"    Need:\n\n Strength Lv.5";
		m_level			=	0;

		m_Requires[ 0 ] = 1000;

		for( int i = 1 ; i < MAXLEVEL ; ++i )
		{
			m_Requires[i] = m_Requires[i-1] + 1200;
		}

		m_value			=	new int[	MAXLEVEL	];
		m_value[0]		=	0;

		for( int i = 1 ; i < MAXLEVEL ; ++i )
		{
			m_value[i] += m_value[i-1] + 5;
		}
	}

	public	override	int	Value( int	Level )
	{
		if( Level >= MAXLEVEL )
			return m_value[ 17 ];

		return m_value[ Level ];
	}

	public override int Require()
	{
		if( m_level < MAXLEVEL )
			return m_Requires[ m_level ];
		
		return m_Requires[ 17 ];
	}
}

/// <summary>
/// PenetrateShot has 30 levels, with costs of 1400 plus 800 per level up to 24600. Value starts at
/// 100 and adds 10 per level, reaching 390 at the top.
/// </summary>
public class Talent_PenetrateShot	:	TalentBase
{
	public	const	int	MAXLEVEL	=	30;
	public	int MaxLevel;

	private	int[]	m_Requires	=	new int[	MAXLEVEL	];

	public Talent_PenetrateShot()
	{
		MaxLevel		=	MAXLEVEL;
		m_MaxLevel		=	MAXLEVEL;

		m_name			= 	"Rampart";
		m_precondition	=	"    Need:\n\n Agility Lv.5";
		m_description	=	"Increase life.";
		m_level			=	0;

		m_Requires[ 0 ] = 1400;

		for( int i = 1 ; i < MAXLEVEL ; ++i )
		{
			m_Requires[i] = m_Requires[i-1] + 800;
		}

		m_value			=	new int[	MAXLEVEL	];
		m_value[0]		=	100;

		for( int i = 1 ; i < MAXLEVEL ; ++i )
		{
			m_value[i] += m_value[i-1] + 10;
		}

	}

	public	override	int	Value( int	Level )
	{
		if( Level >= MAXLEVEL )
			return m_value[ 29 ];

		return m_value[ Level ];
	}

	public override int Require()
	{
		if( m_level < MAXLEVEL )
			return m_Requires[ m_level ];
		
		return m_Requires[ 29 ];
	}
}

/// <summary>
/// StrikeShot has 50 levels. Each cost entry copies the one before it, so every level costs 1500.
/// Value is 2 per level, which is 98 at the top.
/// </summary>
public class Talent_StrikeShot	:	TalentBase
{
	public	const	int	MAXLEVEL	=	50;
	public	int MaxLevel;

	private	int[]	m_Requires	=	new int[	MAXLEVEL	];

	public Talent_StrikeShot()
	{
		MaxLevel		=	MAXLEVEL;
		m_MaxLevel		=	MAXLEVEL;

		m_name 			= 	"StrikeShot no";
		m_description	=	"Your arrow can penetrate monster.";
		m_precondition	=	"    Need:\n\n Agility Lv.5";
		m_level			=	0;
		
		m_Requires[ 0 ] = 1500;

		for( int i = 1 ; i < MAXLEVEL ; ++i )
		{
			m_Requires[i] = m_Requires[i-1];
		}

		m_value			=	new int[	MAXLEVEL	];
		m_value[0]		=	0;

		for( int i = 1 ; i < MAXLEVEL ; ++i )
		{
			m_value[i] += m_value[i-1] + 2;
		}
	}

	public	override	int	Value( int	Level )
	{
		if( Level >= MAXLEVEL )
			return m_value[ 49 ];
		
		return m_value[ Level ];
	}

	public override int Require()
	{
		if( m_level < MAXLEVEL )
			return m_Requires[ m_level ];
		
		return m_Requires[ 49 ];
	}
}

/// <summary>
/// ExtraGold has 20 levels, with costs of 10000 plus 5000 per level up to 105000. Value equals the
/// level, capping at 19.
/// </summary>
public class Talent_ExtraGold	:	TalentBase
{
	public	const	int	MAXLEVEL	=	20;
	public	int MaxLevel;

	private	int[]	m_Requires	=	new int[	MAXLEVEL	];


	public Talent_ExtraGold()
	{
		MaxLevel		=	MAXLEVEL;
		m_MaxLevel		=	MAXLEVEL;

		m_name 			= 	"ExtraGold";
		m_description	=	"You can gain extra gold.";
		m_precondition	=	"    Need:\nMultiArrow 5\n    or\nExtraEXP 5";
		m_level			=	0;

		m_Requires[ 0 ] = 10000;

		for( int i = 1 ; i < MAXLEVEL ; ++i )
		{
			m_Requires[i] = m_Requires[i-1] + 5000;
		}

		m_value			=	new int[	MAXLEVEL	];
		m_value[0]		=	0;

		for( int i = 1 ; i < MAXLEVEL ; ++i )
		{
			m_value[i] += m_value[i-1] + 1;
		}
	}

	public	override	int	Value( int	Level )
	{
		if( Level >= MAXLEVEL )
			return m_value[ 19 ];

		return m_value[ Level ];
	}

	public override int Require()
	{
		if( m_level < MAXLEVEL )
			return m_Requires[ m_level ];
		
		return m_Requires[ 19 ];
	}
}

/// <summary>
/// ExtraEXP has 20 levels, with costs of 5000 plus 6000 per level up to 119000. Value equals the
/// level, capping at 19.
/// </summary>
public class Talent_ExtraEXP	:	TalentBase
{
	public	const	int	MAXLEVEL	=	20;
	public	int MaxLevel;

	private	int[]	m_Requires	=	new int[	MAXLEVEL	];
	
	public Talent_ExtraEXP()
	{
		MaxLevel		=	MAXLEVEL;
		m_MaxLevel		=	MAXLEVEL;

		m_name 			= 	"ExtraEXP";
		m_description	=	"You can gain extra EXP.";
		m_precondition	=	"    Need:\nReinforcement\n    Lv.5";
		m_level			=	0;

		m_Requires[ 0 ] = 5000;

		for( int i = 1 ; i < MAXLEVEL ; ++i )
		{
			m_Requires[i] = m_Requires[i-1] + 6000;
		}

		m_value			=	new int[	MAXLEVEL	];
		m_value[0]		=	0;

		for( int i = 1 ; i < MAXLEVEL ; ++i )
		{
			m_value[i] = m_value[i-1] + 1;
		}
	}

	public	override	int	Value( int	Level )
	{
		if( Level >= MAXLEVEL )
			return m_value[ 19 ];
		
		return m_value[ Level ];
	}

	public override int Require()
	{
		if( m_level < MAXLEVEL )
			return m_Requires[ m_level ];
		
		return m_Requires[ 19 ];
	}
}


/// <summary>
/// MultiArrow has 21 levels, with costs of 10000 plus 8000 per level up to 170000. Value equals the
/// level.
/// </summary>
public class Talent_MultiArrow	:	TalentBase
{
	public	const	int	MAXLEVEL	=	21;
	public	int MaxLevel;

	/// <summary>
	/// Arrow count and a damage figure for each level, 21 entries each to match MAXLEVEL. Whenever
	/// the count rises, the damage figure drops back: level 6 gives 2 arrows at 85, and level 7
	/// gives 3 arrows at 60.
	/// </summary>
	public	int[]	ArrowNumber			=	new int[]{1,2,2,2,2,2,2,3,3,3,3,4,4,4,5,5,5,5,5,5,5};
	public	int[]	ArrowDamage			=	new int[]{100,60,65,70,75,80,85,60,65,70,75,60,65,70,60,65,70,75,80,85,90};
	
	private	int[]	m_Requires	=	new int[	MAXLEVEL	];
	
	public Talent_MultiArrow()
	{
		MaxLevel		=	MAXLEVEL;
		m_MaxLevel		=	MAXLEVEL;

		m_name 			= 	"Splits Shot";
		m_description	=	"Your bow can shoot multiple arrows.";
		m_precondition	=	"    Need:\n Thump 5\n    or\n Critical 5";
		m_level			=	0;

		m_Requires[ 0 ] = 10000;

		for( int i = 1 ; i < MAXLEVEL ; ++i )
		{
			m_Requires[i] = m_Requires[i-1] + 8000;
		}

		m_value			=	new int[	MAXLEVEL	];
		m_value[0]		=	0;

		for( int i = 1 ; i < MAXLEVEL ; ++i )
		{
			m_value[i] += m_value[i-1] + 1;
		}
	}

	public	override	int	Value( int	Level )
	{
		if( Level >= MAXLEVEL )
			return m_value[ 20 ];
		
		return m_value[ Level ];
	}

	public override int Require()
	{
		if( m_level < MAXLEVEL )
			return m_Requires[ m_level ];
		
		return m_Requires[ 20 ];
	}

	/// <summary>
	/// Level 0 returns 1, the same as entry 0. Levels of 21 or more use entry 20, which is five
	/// arrows.
	/// </summary>
	public	int	GetArrowNumber( int Level )
	{
		if( Level == 0 )
			return 1;

		if( Level < MAXLEVEL )
			return ArrowNumber[ Level ];

		return ArrowNumber[ 20 ];
	}

	/// <summary>
	/// Level 0 has no special case and reads entry 0, which is 100. Levels of 21 or more read entry
	/// 20, which is 90.
	/// </summary>
	public	int	GetArrowDamage( int Level )
	{
		if( Level < MAXLEVEL )
			return ArrowDamage[ Level ];
		
		return ArrowDamage[ 20 ];
	}
}

/// <summary>
/// An equippable bow whose m_level is loaded by its WeaponList position. TalentData's arrow lookups
/// add its m_TalentStrength and m_TalentMultiArrow bonuses to the saved talent levels.
/// </summary>
public class WeaponBase
{
	public	string	m_name;
	public	int		m_level;
	public	string	m_description;
	public	string	m_precondition;

	public	int[]	m_value;
	public	float[]	m_RealValue;

	/// <summary>
	/// Price fields; any subclass that does not set them leaves them at 0.
	/// </summary>
	public int		m_CoinsRequires;
	public int		m_GemsRequires;

	public	int		m_TalentStrength;
	public	int		m_TalentAgility;
	public	int		m_TalentPowerShot;
	public	int		m_TalentFatalBlow;
	public	int		m_TalentMultiArrow;

	/// <summary>
	/// Defaults to locked; Weapon_00 clears it in its constructor.
	/// </summary>
	public	bool	m_bLock;

	protected	int	m_BaseThu;
	protected	int	m_BaseCri;
	protected	int	m_BaseMut;

	/// <summary>
	/// Defaults for every weapon; none of the weapon classes here change them.
	/// </summary>
	protected	int	m_BaseStr		=	2;
	protected	int	m_BaseAgi		=	2;

	public	int	m_StrAddRate	=	14;
	public	int	m_AgiAddRate	=	14;
	public	int	m_ThuAddRate	=	14;
	public	int	m_CriAddRate	=	14;
	public	int	m_MutAddRate	=	14;

	public WeaponBase()
	{
		m_name 				= 	"ADE";
		m_level				=	0;
		m_TalentStrength	=	0;
		m_TalentAgility		=	0;
		m_bLock				=	true;
	}


	public	virtual	void	Init()
	{
	}
	

	public virtual	string	Description()
	{
		return m_description;
	}
	
	public	virtual	int	Value( int	Level )
	{
		return 0;
	}

	public	virtual	void	GetValue()
	{
	}
}

// Equipment
public class Weapon_00	:	WeaponBase
{
	/// <summary>
	/// The starting bow at WeaponList position 0. It is unlocked, at level 1 and has no talent
	/// bonuses, matching what ResetWeaponData assigns.
	/// </summary>
	public Weapon_00()
	{
		m_name 				= 	"Light Crossbow";
		m_level				=	1;
		m_description		=	"Base Bow";
		m_bLock				=	false;
	}

	public	override	void	Init()
	{
	}
	
	
	public override	string	Description()
	{
		return m_description;
	}
	
	public	override	int	Value( int	Level )
	{
		return 0;
	}
}

public class Weapon_01	:	WeaponBase
{
	public Weapon_01()
	{
		m_name 				= 	"Volcano Lv.1";
		m_level				=	0;
		m_description		=	"Strength + 1";
		m_precondition		=	"Need:\nLevel. 2\nto unlock.";
		// While this weapon is equipped, GetTalentArrowDamage uses a Strength level one higher. No
		// coin or gem price is set, so both stay 0.
		m_TalentStrength	= 1;
	}
	
	public	override	void	Init()
	{
	}
	
	
	public override	string	Description()
	{
		return m_description;
	}
	
	public	override	int	Value( int	Level )
	{
		return 0;
	}
}

public class Weapon_02	:	WeaponBase
{
	public Weapon_02()
	{
		m_name 				= 	"Phantom Lv.1";
		m_level				=	0;
		m_description		=	"Strength + 1, Agility + 1";
		m_precondition		=	"Need:\nLevel. 2\nto unlock.";

		// Unlike Weapon_01, this sets a coin price, 500, and no gems.
		m_CoinsRequires		= 500;
		m_GemsRequires		= 0;

		m_TalentStrength	= 1;
		// m_TalentAgility is stored, but TalentData's arrow lookups read only the Strength and
		// MultiArrow bonuses.
		m_TalentAgility		= 1;
	}

	public	override	void	Init()
	{
	}
	
	
	public override	string	Description()
	{
		return m_description;
	}
	
	public	override	int	Value( int	Level )
	{
		return 0;
	}
}
