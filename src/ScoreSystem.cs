using Entitas;
using UnityEngine;
using Utils;

[Game]
public class ScoreSystem : ISetPool, IExecuteSystem
{
    Pool pool;

    public void SetPool(Pool pool)
    {
        this.pool = pool;
    }

    public void Execute()
    {
        // Do not update score when we are falling to our death
        if (pool.isDead || pool.timeScale.value == 0)
        {
            return;
        }

        // Score grows with distance: speed 5, multiplier 2 and delta 0.016 add 0.16. Delta is
        // already time-scaled.
        var increment = pool.speed.value * pool.score.multiplier * pool.time.delta;
        var score = pool.score.value + increment;
        pool.ReplaceScore(score, pool.score.multiplier);
    }
}
