/*
 * Holds one instance of each of seven building types in a list of fixed order, from index 0 for
 * Building_01_BigBoss to 6 for Building_07_ThunderMaster. Awake registers the static instance and
 * fills the list. GetBuildingList resets the first building's level before returning the shared
 * list.
 */
using System.Collections.Generic;
using UnityEngine;

public class BuildingData : MonoBehaviour
{
  private List<BuildingBase> m_BuildingList; // 建筑数据列表

  private Building_01_BigBoss m_Building_01_BigBoss = new Building_01_BigBoss();
  private Building_02_GreatMage m_Building_02_GreatMage = new Building_02_GreatMage();
  private Building_03_MonsterHunter m_Building_03_MonsterHunter = new Building_03_MonsterHunter();
  private Building_04_Defender m_Building_04_Defender = new Building_04_Defender();
  private Building_05_FireMaster m_Building_05_FireMaster = new Building_05_FireMaster();
  private Building_06_IceMaster m_Building_06_IceMaster = new Building_06_IceMaster();
  private Building_07_ThunderMaster m_Building_07_ThunderMaster = new Building_07_ThunderMaster();

  /// <summary>
  /// 单例模式
  /// </summary>
  private static BuildingData m_pInstance = null;

  void Awake()
  {
    // Whichever BuildingData wakes last becomes the instance that GetSingleton returns.
    m_pInstance = this;

    m_BuildingList = new List<BuildingBase>();
    m_BuildingList.Add(m_Building_01_BigBoss);
    m_BuildingList.Add(m_Building_02_GreatMage);
    m_BuildingList.Add(m_Building_03_MonsterHunter);
    m_BuildingList.Add(m_Building_04_Defender);
    m_BuildingList.Add(m_Building_05_FireMaster);
    m_BuildingList.Add(m_Building_06_IceMaster);
    m_BuildingList.Add(m_Building_07_ThunderMaster);
  }

  void Start()
  {
  }

  // Update is called once per frame
  void Update()
  {

  }

  public static BuildingData GetSingleton()
  {
    // Builds one directly only when no Awake has set the instance.
    if (null == m_pInstance) {
      m_pInstance = new BuildingData();
      Debug.Log(": new TalentData()   ");
    }
    return m_pInstance;
  }

  public List<BuildingBase> GetBuildingList()
  {
    // Each call sets m_BuildingList[0].m_Level back to 0, so the list is returned with level 0 in
    // its first entry.
    GetBuildingData();
    return m_BuildingList;
  }

  public void GetBuildingData()
  {
    m_BuildingList[0].m_Level = 0;// Building_01_BigBoss
  }
}
