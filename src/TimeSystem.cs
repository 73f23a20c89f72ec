using Entitas;
using UnityEngine;

public class TimeSystem : ISetPool, IExecuteSystem
{
    Pool pool;

    public void SetPool(Pool pool)
    {
        this.pool = pool;
    }

    /// <summary>
    /// Updates the time entity to keep track of how much time has passed since the last 
    /// update, taking into account the pool's time scale.
    /// </summary>
    public void Execute()
    { 
        // Every system reading pool.time.delta gets this scaled value. For example, 0.02 s at
        // scale 0.5 gives 0.01.
        pool.ReplaceTime(Time.deltaTime * pool.timeScale.value);
    }
}
