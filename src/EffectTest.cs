using UnityEngine;
using EasyMotion2D;

public class EffectTest : EffectBase
{
    public override void StartEffect()
    {
        spriteAnimation.StopAll();
        spriteAnimation.Play(m_EffectName + "Start");
        // Fixed at 0.7 seconds. m_EffectName is not set here and comes from the object's existing
        // value.
        m_AnimationDuration = 0.7f;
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
