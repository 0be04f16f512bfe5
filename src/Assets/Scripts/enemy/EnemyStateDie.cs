/*
 * Plays the enemy's death animation on entry and ignores logic ticks and collisions. The enemy is
 * removed only when the animation raises its EnemyDie event.
 */
using UnityEngine;
using EasyMotion2D;
public class EnemyStateDie : EnemyStateBase
{
    public EnemyStateDie()
    {
    }
    public override void BeginState(EnemyBase InEnemy)
    {
        m_Enemy = InEnemy;
        m_EnemyState = ENEMY_STATE.ENEMY_DIE;
        m_Enemy.spriteAnimation.StopAll();
        m_Enemy.spriteAnimation.Play(m_Enemy.EnemyName+"Die");
    }
    public override void ProcessLogic()
    {
    }
    public override void ProcessCollision(Collider other)
    {
    }
    public override void ProcessAnimEvent(SpriteAnimationEvent evt)
    {
        // Any other event name leaves the enemy in place.
        if(evt.stringParameter =="EnemyDie")
        {
            m_Enemy.Remove();
        }
    }
}
