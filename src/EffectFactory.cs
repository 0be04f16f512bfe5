/*
 * Keeps a pool of reusable effect instances for each effect type, so effects are handed out again
 * instead of being instantiated on every request. Awake publishes the factory through the static
 * m_pInstance and creates the empty list. Start reads the saved Level to set EffectMaxNumber, then
 * tops up each type to that many inactive copies. CreateEffect tops up the requested type, then
 * hands out the first inactive copy whose name matches the prefab name plus "(Clone)".
 * DestoryAllEffect deactivates every pooled object and reruns the top-up, so instances go back to
 * the pool and are never destroyed.
 */
using UnityEngine;
using System.Collections.Generic;
/// <summary>
/// 创建特效，时间到了，移除特效
/// </summary>
public class EffectFactory : MonoBehaviour
{

    //爆炸
    public GameObject EffectBomb;
    //火球
    public GameObject EffectFireBall;
    //爆炸
    public GameObject EffectBombLeft;
    //钻石闪光
    public GameObject EffectZex;
    //测试
    public GameObject EffectTest;
    //地震
    public GameObject EffectStone;
    //冰冻
    public GameObject EffectIce;
    //闪电
    public GameObject EffectThunder;
    //暴击
    public GameObject EffectCritical;
    //打完地震时的爆炸
    public GameObject EffectStoneBomb;

    public GameObject EffectHited;

    /// <summary>
    /// Holds the pooled instances of all types together in one list. An instance's type is
    /// recognised only by its name matching EffectListName, so two prefabs with the same name would
    /// share one pool.
    /// </summary>
    public List<GameObject> m_EffectList;
    /// <summary>
    /// The number of idle (inactive) instances that CheckEffect keeps on hand for each type.
    /// InitEffectList sets it from the saved Level.
    /// </summary>
    public int EffectMaxNumber;

    protected void Awake()
    {
        // Set in Awake so that other scripts can reach the factory through m_pInstance. The last
        // EffectFactory to wake overwrites it.
        m_pInstance = this;
        if (EffectBomb == null)
        {
            Debug.Log(":EffectFactory	Awake = null   ");
        }

        // The list must exist before Start, because InitEffectList and CheckEffect iterate over it
        // and append to it.
        m_EffectList = new List<GameObject>();
    }
    void Start()
    {
        InitEffectList();
    }

    private void InitEffectList()
    {
        // PlayerPrefs.GetInt returns 0 when the key is absent, which falls into the first band.
        int Level = PlayerPrefs.GetInt("Level");
        // Level 0 to 50 keeps one idle copy per type, 51 to 100 keeps two, and above 100 keeps
        // three. For example, Level 75 keeps two of each.
        if (Level <= 50)
        {
            EffectMaxNumber = 1;
        }
        else if (Level <= 100)
        {
            EffectMaxNumber = 2;
        }
        else
        {
            EffectMaxNumber = 3;
        }
        // Tops up each type in turn. Every prefab field named here must be assigned, because
        // EffectListName reads its name.
        CheckEffect(EFFECT_TYPE.Effect_Stone);
        CheckEffect(EFFECT_TYPE.Effect_Test);
        CheckEffect(EFFECT_TYPE.Effect_Zex);
        CheckEffect(EFFECT_TYPE.Effect_Bomb);
        CheckEffect(EFFECT_TYPE.Effect_FireBall);
        CheckEffect(EFFECT_TYPE.Effect_BombLeft);
        CheckEffect(EFFECT_TYPE.Effect_Ice);
        CheckEffect(EFFECT_TYPE.Effect_Thunder);
        CheckEffect(EFFECT_TYPE.Effect_Critical);
        CheckEffect(EFFECT_TYPE.Effect_StoneBomb);
        CheckEffect(EFFECT_TYPE.Effect_Hited);
    }

    GameObject GetEffectFromList(EFFECT_TYPE EffectType)
    {
        // Topping up first guarantees at least EffectMaxNumber idle copies, so the loop below
        // finds one. The copy handed out leaves the pool one short until the next top-up.
        CheckEffect(EffectType);
        string Name = string.Empty;
        Name = EffectListName(EffectType);
        for (int i = 0; i < m_EffectList.Count; i++)
        {
            // Idle means inactive. An instance in use stays active until it is deactivated, and
            // deactivating it is what returns it to the pool.
            if (m_EffectList[i].transform.name == Name && m_EffectList[i].active == false)
            {
                m_EffectList[i].SetActive(true);
                // Unity calls Start only once per component, so Start is invoked by name through
                // SendMessage to make a reused instance reinitialise.
                m_EffectList[i].SendMessage("Start");
                return m_EffectList[i];
            }
        }
        return null;
    }

    /// <summary>
    /// Counts the idle instances of a type by name and instantiates enough inactive copies to reach
    /// EffectMaxNumber. For example, with EffectMaxNumber 2 and one idle copy it adds one copy;
    /// with three idle copies the loop bound is negative and it adds none.
    /// </summary>
    void CheckEffect(EFFECT_TYPE EffectType)
    {
        int HasNumber = 0;
        GameObject TempEffect;
        GameObject TempEffectPreb = null;
        string Name = string.Empty;

        TempEffectPreb = EffectListPreb(EffectType);
        Name = EffectListName(EffectType);
        for (int i = 0; i < m_EffectList.Count; i++)
        {
            if (m_EffectList[i].transform.name == Name && m_EffectList[i].active == false)
            {
                HasNumber++;
            }
        }
        int Needtotalsum = EffectMaxNumber - HasNumber;
        for (int i = 0; i < Needtotalsum; i++)
        {
            // Unity names a copy after its prefab plus "(Clone)", which is the exact string
            // EffectListName returns, so new copies are counted on later passes.
            TempEffect = (GameObject)GameObject.Instantiate(TempEffectPreb, Vector3.zero, Quaternion.identity);
            // Created inactive so that it counts as idle.
            TempEffect.active = false;
            m_EffectList.Add(TempEffect);
        }
    }

    public static EffectFactory m_pInstance = null;

    /// <summary>
    /// Takes an instance from the pool and places it at position. The overload without a position
    /// leaves the instance wherever its last use left it.
    /// </summary>
    public GameObject CreateEffect(EFFECT_TYPE EffectType, Vector3 position)
    {
        GameObject temp = GetEffectFromList(EffectType);
        temp.transform.position = position;
        return temp;
    }
    public GameObject CreateEffect(EFFECT_TYPE EffectType)
    {
        return GetEffectFromList(EffectType);
    }
    /// <summary>
    /// Deactivates every pooled instance, then rereads Level and tops up again. Nothing is removed,
    /// so the list only grows. Entries destroyed elsewhere compare equal to null under Unity's
    /// equality and are only logged.
    /// </summary>
    public void DestoryAllEffect()
    {
        for (int i = 0; i < m_EffectList.Count; i++)
        {
            if (m_EffectList[i] != null)
            {
                m_EffectList[i].SetActive(false);
            }
            else
            {
                Debug.Log(":  m_EffectList[i]  is null");
            }
        }
        InitEffectList();
    }
    /// <summary>
    /// Maps an effect type to its prefab field. A type without a branch yields null.
    /// </summary>
    GameObject EffectListPreb(EFFECT_TYPE EffectType)
    {
        GameObject TempEffectPreb = null;
        if (EffectType == EFFECT_TYPE.Effect_Bomb)
        {
            TempEffectPreb = EffectBomb;
        }
        else if (EffectType == EFFECT_TYPE.Effect_FireBall)
        {
            TempEffectPreb = EffectFireBall;
        }
        else if (EffectType == EFFECT_TYPE.Effect_BombLeft)
        {
            TempEffectPreb = EffectBombLeft;
        }
        else if (EffectType == EFFECT_TYPE.Effect_Zex)
        {
            TempEffectPreb = EffectZex;
        }
        else if (EffectType == EFFECT_TYPE.Effect_Test)
        {
            TempEffectPreb = EffectTest;
        }
        else if (EffectType == EFFECT_TYPE.Effect_Stone)
        {
            TempEffectPreb = EffectStone;
        }
        else if (EffectType == EFFECT_TYPE.Effect_Ice)
        {
            TempEffectPreb = EffectIce;
        }
        else if (EffectType == EFFECT_TYPE.Effect_Thunder)
        {
            TempEffectPreb = EffectThunder;
        }
        else if (EffectType == EFFECT_TYPE.Effect_Critical)
        {
            TempEffectPreb = EffectCritical;
        }
        else if (EffectType == EFFECT_TYPE.Effect_StoneBomb)
        {
            TempEffectPreb = EffectStoneBomb;
        }
        else if (EffectType == EFFECT_TYPE.Effect_Hited)
        {
            TempEffectPreb = EffectHited;
        }
        return TempEffectPreb;
    }
    /// <summary>
    /// Builds the clone name used to recognise pooled instances. The type's prefab must be
    /// assigned. A type with no branch gives just "(Clone)", because concatenating a null string
    /// adds nothing.
    /// </summary>
    string EffectListName(EFFECT_TYPE EffectType)
    {
        string Name = null;
        if (EffectType == EFFECT_TYPE.Effect_Bomb)
        {
            Name = EffectBomb.transform.name;
        }
        else if (EffectType == EFFECT_TYPE.Effect_FireBall)
        {
            Name = EffectFireBall.transform.name;
        }
        else if (EffectType == EFFECT_TYPE.Effect_BombLeft)
        {
            Name = EffectBombLeft.transform.name;
        }
        else if (EffectType == EFFECT_TYPE.Effect_Zex)
        {
            Name = EffectZex.transform.name;
        }
        else if (EffectType == EFFECT_TYPE.Effect_Test)
        {
            Name = EffectTest.transform.name;
        }
        else if (EffectType == EFFECT_TYPE.Effect_Stone)
        {
            Name = EffectStone.transform.name;
        }
        else if (EffectType == EFFECT_TYPE.Effect_Ice)
        {
            Name = EffectIce.transform.name;
        }
        else if (EffectType == EFFECT_TYPE.Effect_Thunder)
        {
            Name = EffectThunder.transform.name;
        }
        else if (EffectType == EFFECT_TYPE.Effect_Critical)
        {
            Name = EffectCritical.transform.name;
        }
        else if (EffectType == EFFECT_TYPE.Effect_StoneBomb)
        {
            Name = EffectStoneBomb.transform.name;
        }
        else if (EffectType == EFFECT_TYPE.Effect_Hited)
        {
            Name = EffectHited.transform.name;
        }
        Name += "(Clone)";
        return Name;
    }
}
