/*
 * Plays EffectIceLeftStart with m_AnimationDuration taken from EnemyData.IceDeltaTime and sets the
 * draw depth from height. The Die event does nothing.
 */
using UnityEngine;
using EasyMotion2D;

public class EffectIceLeft : EffectBase
{
    public override void StartEffect()
    {//动画持续时间
        m_AnimationDuration = EnemyData.IceDeltaTime;
        m_EffectType = EFFECT_TYPE.Effect_IceLeft;
        m_EffectName = "EffectIceLeft";
        spriteAnimation.StopAll();
        spriteAnimation.Play(m_EffectName + "Start");
        FreshDepth();
    }
    public override void UpdateEffect() { }
    public override void EndEffect() { }
    public override void ProcessAnimEvent(SpriteAnimationEvent evt)
    {
        if (evt.stringParameter == "Die")
        {

        }

    }

    public void FreshDepth()
    {
        if (null != spriteRenderer)
        {
            // The cast truncates toward zero. For example, y -25 gives (int)(-2.5) = -2, so the
            // depth is 95.
            spriteRenderer.depth = (int)(transform.position.y / 10) + 97;
        }
    }
}
