/*
 * Lazily created singleton around the local save; Init checks PlayerPrefs for the SaveFile key
 * "Save_".
 */
using UnityEngine;
/// <summary>
/// 初始化游戏数据（游戏只依靠本地存储进行数据维护）
/// </summary>
public class ProfileManager
{
  public static ProfileManager m_pIns;
  public static string SaveFile = "Save_";

  /// <summary>
  /// 获取单例对象
  /// </summary>    
  public static ProfileManager GetSingleton()
  {
    // Created on the first call and reused afterwards.
    if(m_pIns == null)
    {
      m_pIns = new ProfileManager();
      return m_pIns;
    }
    return m_pIns;
  }

  /// <summary>
  /// 初始化游戏角色数据
  /// </summary>    
  public void Init()
  {
    if(!PlayerPrefs.HasKey(SaveFile))
    {

    }
  }
}
