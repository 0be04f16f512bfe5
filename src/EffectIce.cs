/*
 * Plays the ice animation at a depth based on height and removes itself when the animation raises
 * its Die event. EndEffect sends SkillFinish to the object tagged SkillUIController.
 */
using UnityEngine;
using EasyMotion2D;

public class EffectIce : EffectBase
{
    public override void StartEffect()
    {
        FreshDepth();
        m_EffectType = EFFECT_TYPE.Effect_Bomb;
        m_EffectName = "EffectIce";
        spriteAnimation.StopAll();
        spriteAnimation.Play(m_EffectName + "Start");
    }

    public override void UpdateEffect() { }
    public override void EndEffect()
    {
        GameObject scrip = GameObject.FindWithTag("SkillUIController");
        scrip.SendMessage("SkillFinish");
    }
    public override void ProcessAnimEvent(SpriteAnimationEvent evt)
    {
        if (evt.stringParameter == "Die")
        {
            Remove();
        }
    }

    public void FreshDepth()
    {
        if (null != spriteRenderer)
        {
            // Depth is y / 10, truncated, plus 90. For example, y 250 gives 115.
            spriteRenderer.depth = (int)(transform.position.y / 10) + 90;
        }
    }
}
