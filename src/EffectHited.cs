/*
 * Restarts the animation named from the current m_EffectName plus "Start". It does no per-frame
 * work, and the Die event does nothing.
 */
using UnityEngine;
using EasyMotion2D;

public class EffectHited : EffectBase
{
    public override void StartEffect()
    {
        spriteAnimation.StopAll();
        spriteAnimation.Play(m_EffectName + "Start");
    }

    public override void UpdateEffect() { }
    public override void EndEffect() { }
    public override void ProcessAnimEvent(SpriteAnimationEvent evt)
    {
        if (evt.stringParameter == "Die")
        {

        }
    }

}
