/*
 * Base class for sprite effects. On Start it records the time and plays the clip named
 * m_EffectName plus "Start". Each frame it runs the subclass's UpdateEffect. When
 * m_AnimationDuration is positive, it removes the effect once that many seconds have passed. A
 * "Die" animation event also removes it. Removal runs EndEffect first and then deactivates the
 * object, so a subclass's cleanup still runs while the object is active.
 */
using UnityEngine;
using EasyMotion2D;

/// <summary>
/// 特效基类：开始、更新、动画事件、时间到了移除（放回特效池）
/// </summary>
public class EffectBase : MonoBehaviour
{
    public string m_EffectName;
    public EFFECT_TYPE m_EffectType = EFFECT_TYPE.Effect_Base;
    //动画持续时间（0：由动画事件或子类移除）
    public float m_AnimationDuration = 0;

    protected SpriteAnimation spriteAnimation;
    protected SpriteRenderer spriteRenderer;

    private float m_StartTime;

    void Awake()
    {
        spriteAnimation = GetComponent<SpriteAnimation>();
        spriteRenderer = GetComponent<SpriteRenderer>();
    }

    // EffectFactory 重用特效时再次发送 "Start"
    void Start()
    {
        m_StartTime = Time.time;
        StartEffect();
    }

    void Update()
    {
        UpdateEffect();
        // For example, a duration of 1.5 started at time 10 removes the effect on the first frame
        // where Time.time is 11.5 or later.
        if (m_AnimationDuration > 0 && Time.time - m_StartTime >= m_AnimationDuration)
        {
            Remove();
        }
    }

    void OnAnimEventTrigger(SpriteAnimationEvent evt)
    {
        ProcessAnimEvent(evt);
    }

    public void Remove()
    {
        EndEffect();
        gameObject.SetActive(false);
    }

    public virtual void StartEffect()
    {
        spriteAnimation.StopAll();
        spriteAnimation.Play(m_EffectName + "Start");
    }

    public virtual void UpdateEffect() { }

    public virtual void EndEffect() { }

    public virtual void ProcessAnimEvent(SpriteAnimationEvent evt)
    {
        if (evt.stringParameter == "Die")
        {
            Remove();
        }
    }
}
