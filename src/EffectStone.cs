/*
 * Flies a stone leftward along a parabola while spinning it. Once the stone passes Common.FENCE_X
 * - 40, it takes a StoneBomb effect from the factory pool and places it at the stone's position.
 * It then sends a MsgDamage carrying m_Attack to the object named Fence and removes itself.
 * StartEffect captures the arc parameters once, and UpdateEffect recomputes y from x on every
 * frame.
 */
using UnityEngine;
using EasyMotion2D;

public class EffectStone : EffectBase
{

    public float Speed;
    private Vector3 Direction;
    private float kAngle;
    public float AngleSpeed;

    public int m_Attack;
    GameObject m_AttackTarget;


    float pStart;
    /// <summary>
    /// 求点的抛物线所需关键参数
    /// </summary>
    private float A, B, C, H, K, OgriY;


    Transform myTransform;
    public override void StartEffect()
    {
        myTransform = transform;
        m_EffectType = EFFECT_TYPE.Effect_Bomb;
        spriteAnimation.StopAll();
        spriteAnimation.Play(m_EffectName + "Start");

        CountPosition();
    }

    /// <summary>
    /// H, the x of the arc's peak, is the midpoint between the start x and FENCE_X - 15. K, the
    /// peak height, is 100 above the start height.
    /// </summary>
    void CountPosition()
    {
        Direction = new Vector3(-1f, 0f, 0f);
        m_AttackTarget = GameObject.Find("Fence");
        OgriY = transform.position.y;
        A = transform.position.x;
        B = transform.position.x - Common.FENCE_X - 15;
        C = 10;
        K = OgriY + 100;
        H = B / 2 + Common.FENCE_X;
    }

    public override void UpdateEffect()
    {
        // The impact test looks only at x.
        if (myTransform.position.x <= Common.FENCE_X - 40)
        {
            GameObject effect = EffectFactory.m_pInstance.CreateEffect(EFFECT_TYPE.Effect_StoneBomb);
            effect.transform.position = myTransform.position;

            MsgDamage msg = new MsgDamage();
            msg.m_DirectHarm = m_Attack;
            m_AttackTarget.SendMessage("MSG_Game", msg);
            Remove();
        }
        else
        {
            // Motion is purely in the -x direction; y comes entirely from the parabola below.
            myTransform.position += Direction * Speed * Time.deltaTime;

            //抛物线
            float AxSubB = (myTransform.position.x - A);
            float y = AxSubB * AxSubB * C + B * myTransform.position.x;
            // y = K - 50 * ((x - H) / (60 - H))^2. For example, with H 400 and K 300, y is 300 at
            // x 400 and 250 at x 60.
            y = -50f / ((60 - H) * (60 - H)) * (myTransform.position.x - H) * (myTransform.position.x - H) + K;
            myTransform.position = new Vector3(myTransform.position.x, y, myTransform.position.z);
            kAngle += AngleSpeed * Time.deltaTime;
            // The spin angle wraps back to 0 once it reaches 360, and any overshoot is dropped.
            if (kAngle >= 360)
            {
                kAngle = 0;
            }
            myTransform.rotation = Quaternion.AngleAxis(kAngle, Vector3.forward);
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
