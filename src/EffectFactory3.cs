/*
 * Creates effects by instantiating a prefab on every call, with no pooling; Awake publishes the
 * instance through the static m_pInstance. CreateEffect handles three types and returns null for
 * any other type. Every object it creates is placed at the origin.
 */
using UnityEngine;
/// <summary>
/// 创建特效，时间到了，移除特效
/// </summary>
public class EffectFactory3 : MonoBehaviour
{

    //爆炸
    public GameObject EffectBomb;
    //火球
    public GameObject EffectFireBall;
    //魔法阵
    public GameObject EffectMagicCircle;

    protected void Awake()
    {
        m_pInstance = this;
        if (EffectBomb == null)
        {
        }
    }

    public void Test()
    {
        Debug.Log(":  Test  ");
    }

    public static EffectFactory3 m_pInstance = null;
    /// <summary>
    /// Logs and returns null when no bomb prefab is assigned. Otherwise it returns a fresh copy at
    /// the origin.
    /// </summary>
    public GameObject CreateBomb()
    {
        if (EffectBomb == null)
        {
            Debug.Log(": null   ");
            return null;
        }
        return (GameObject)GameObject.Instantiate(EffectBomb, Vector3.zero, Quaternion.identity);
    }
    public GameObject CreateEffect(EFFECT_TYPE EffectType)
    {
        // Only Effect_Bomb, Effect_FireBall and Effect_MagicCircle have cases; any other type
        // reaches the final return null.
        switch (EffectType)
        {
            case (EFFECT_TYPE.Effect_Bomb):
                return (GameObject)GameObject.Instantiate(EffectBomb, Vector3.zero, Quaternion.identity);
            case (EFFECT_TYPE.Effect_FireBall):
                return (GameObject)GameObject.Instantiate(EffectFireBall, Vector3.zero, Quaternion.identity);
            case (EFFECT_TYPE.Effect_MagicCircle):
                return (GameObject)GameObject.Instantiate(EffectMagicCircle, Vector3.zero, Quaternion.identity);
        }
        return null;
    }
}
