/*
 * Moves a fireball each frame along a fixed direction until it drops to the target's height. It
 * then sends SpellFinish_FireBall with its position to the object tagged SkillUIController and
 * removes itself. SetDestination derives the direction from a start point above and to the left of
 * the target.
 */
using UnityEngine;
using EasyMotion2D;

public class EffectFireBall : EffectBase
{
    /// <summary>
    /// 终点
    /// </summary>
    public Vector3 SpellPosition;

    public float Speed;

    private Vector3 Direction;
    private Vector3 FireBallStartPosition;

    Transform myTransform;

    /// <summary>
    /// Horizontal offset from the target's x to the start point that SetDestination computes.
    /// </summary>
    float PositionAdjust = -300;


    public override void StartEffect()
    {
        myTransform = transform;
        m_EffectType = EFFECT_TYPE.Effect_Bomb;
        m_EffectName = "EffectFireBall";
        spriteAnimation.StopAll();
        spriteAnimation.Play(m_EffectName + "Start");
    }

    public override void UpdateEffect()
    {
        // Direction is not normalised, so each second moves Speed times the whole start-to-target
        // vector.
        myTransform.position += Direction * Speed * Time.deltaTime;
        // The fireball finishes on height alone, at whatever x it has reached.
        if (myTransform.position.y <= SpellPosition.y)
        {
            GameObject scrip = GameObject.FindWithTag("SkillUIController");
            scrip.SendMessage("SpellFinish_FireBall", transform.position);
            Remove();
        }

    }
    public override void EndEffect() { }
    public override void ProcessAnimEvent(SpriteAnimationEvent evt)
    {
        if (evt.stringParameter == "Die")
        {
            Debug.Log(":EffectFireBall Die   ");
            Remove();
        }
    }
    void SetDestination(Vector3 vDestination)
    {
        SpellPosition = vDestination;
        FireBallStartPosition = transform.position;
        FireBallStartPosition = new Vector3(SpellPosition.x + PositionAdjust, 360, 0);
        // For a target at (500, 60), the start is (200, 360) and Direction is (300, -300, 0).
        Direction = SpellPosition - FireBallStartPosition;
    }
}
