/*
 * Plays the EffectFireLeftStart animation and sets the draw depth from the object's height. It
 * does nothing per frame, and the Die event does nothing.
 */
using UnityEngine;
using EasyMotion2D;

public class EffectFireLeft : EffectBase
{
    public override void StartEffect()
    {
        m_EffectType = EFFECT_TYPE.Effect_IceLeft;
        m_EffectName = "EffectFireLeft";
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
            // Depth rises by one for every 10 units of y, plus 97. For example, y 250 gives 25 +
            // 97 = 122.
            spriteRenderer.depth = (int)(transform.position.y / 10) + 97;
        }
    }
}
