/*
 * Follows the same flight as the stone effect, on a lower arc shifted left: it moves left along a
 * parabola while spinning. Once it passes Common.FENCE_X - 40, it places a pooled Effect_Test
 * effect at its position. It then sends MsgDamage with m_Attack to the object named Fence and
 * removes itself. It reads transform directly each frame instead of caching it.
 */
using UnityEngine;
using EasyMotion2D;

public class EffectZex : EffectBase
{

    public float Speed;
     Vector3 Direction;
    private float kAngle;
    public float AngleSpeed;

    public int m_Attack;
    GameObject m_AttackTarget;


    float pStart;
    /// <summary>
    /// 求点的抛物线所需关键参数
    /// </summary>
    private float A, B, C, H, K, OgriY;


    public override void StartEffect()
    {
        m_EffectType = EFFECT_TYPE.Effect_Bomb;
        spriteAnimation.StopAll();
        spriteAnimation.Play(m_EffectName + "Start");
        

        CountPosition();
    }

    /// <summary>
    /// H, the peak x, works out to the midpoint between the start x and FENCE_X - 60. The peak
    /// height K is 50 above the start.
    /// </summary>
    void CountPosition()
    {
        Direction = new Vector3(-1f, 0f, 0f);
        m_AttackTarget = GameObject.Find("Fence");
        OgriY = transform.position.y;
        A = transform.position.x;
        B = transform.position.x - Common.FENCE_X - 20;
        C = 10;
        K = OgriY + 50;
        H = B / 2 + Common.FENCE_X - 20;
    }

    public override void UpdateEffect()
    {
        if (transform.position.x <= Common.FENCE_X - 40)
        {
            // The effect comes from EffectFactory's pool, so it is an existing instance reused
            // there; only its position is set here.
            GameObject effect = EffectFactory.m_pInstance.CreateEffect(EFFECT_TYPE.Effect_Test);
            effect.transform.position = transform.position;

            MsgDamage msg = new MsgDamage();
            msg.m_DirectHarm = m_Attack;
            m_AttackTarget.SendMessage("MSG_Game", msg);
            Remove();
        }
        else
        {
            transform.position += Direction * Speed * Time.deltaTime;

            //抛物线
            float AxSubB = (transform.position.x - A);
            float y = AxSubB * AxSubB * C + B * transform.position.x;
            // The arc peaks at K when x equals H and is 50 lower at x 60. For example, with H 300
            // and K 250, y is 250 at x 300 and 200 at x 60.
            y = -50f / ((60 - H) * (60 - H)) * (transform.position.x - H) * (transform.position.x - H) + K;

            transform.position = new Vector3(transform.position.x, y, transform.position.z);
            kAngle += AngleSpeed * Time.deltaTime;
            if (kAngle >= 360)
            {
                kAngle = 0;
            }
            transform.rotation = Quaternion.AngleAxis(kAngle, Vector3.forward);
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

}
