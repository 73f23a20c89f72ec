/*
 * Drives the player's jump from the pool's jumping component, using wasJumping to detect press and
 * release edges between frames. A press sets the full jump velocity once. While the button is not
 * held and the player is at or above the break height, upward speed is cut to remJumpVelocity and
 * the jumping entity is destroyed. A release while already slower than remJumpVelocity ends the
 * jump immediately.
 */
using Entitas;
using UnityEngine;
using Utils;

[Game]
public class JumpingSystem : ISetPool, IExecuteSystem
{
    Pool pool;
    GameProperties props;

    public void SetPool(Pool pool)
    {
        this.pool = pool;
        props = GameController.Instance.properties;
    }

    public void Execute()
    {
        if (!pool.hasJumping)
        {
            // With no jumping component there is no jump in progress, so the edge state resets.
            wasJumping = false;
            return;
        }

        if (pool.jumping.on && !wasJumping)
        {
            SetMaxJump();
            wasJumping = true;
        }
        else if (!pool.jumping.on && wasJumping)
        {
            // Here the player is already rising slower than the cut-off speed, so the jump ends
            // without changing velocity.
            if (IsUnderRemVelocity())
            {
               pool.jumpingEntity.isDestroy = true;
            }

            wasJumping = false;
        }

        // Example: minJumpHeight 3 and remJumpHeight 1 put the break height at y >= 2.
        if (!pool.jumping.on && IsAboveBreakHeight())
        {
            if (!IsUnderRemVelocity())
            {
                SetRemJump();
            }
            pool.jumpingEntity.isDestroy = true;
        }
    }

    bool wasJumping;

    void SetMaxJump()
    {
        // Horizontal velocity is zeroed as well.
        pool.playerEntity.ReplaceVelocity(0, pool.player.maxJumpVelocity);
    }

    void SetRemJump()
    {
        pool.playerEntity.ReplaceVelocity(0, pool.player.remJumpVelocity);
    }

    bool IsUnderRemVelocity()
    {
        return pool.playerEntity.velocity.y < pool.player.remJumpVelocity;
    }

    bool IsAboveBreakHeight()
    {
        return pool.playerEntity.position.y >= props.minJumpHeight - props.remJumpHeight;
    }
}
