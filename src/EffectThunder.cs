using UnityEngine;
using EasyMotion2D;

public class EffectThunder : EffectBase
{
    public override void StartEffect()
    {
        m_EffectType = EFFECT_TYPE.Effect_Bomb;
        m_EffectName = "EffectThunder";
        spriteAnimation.StopAll();
        spriteAnimation.Play(m_EffectName + "Start");
        FreshDepth();
    }
    public override void UpdateEffect() { }
    public override void EndEffect()
    {
        // Requires an object tagged SkillUIController, which is told that the skill has ended.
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
            // Depth follows y: y 300 gives 30 + 90 = 120.
            spriteRenderer.depth = (int)(transform.position.y / 10) + 90;
        }
    }
}
