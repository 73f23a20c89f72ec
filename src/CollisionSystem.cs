/*
 * Handles newly added collision components. For each collision entity whose primary tag is the
 * player, a coin is collected and its secondary entity is destroyed. An obstacle adds damage and
 * marks the containing stanza's stats as hit, at most once per obstacle GameObject within a
 * debounce window. Every collision entity is then flagged for destruction, so each collision is
 * processed a single time.
 */
using System.Collections.Generic;
using LorveRo.Meta;
using Entitas;

[Game]
public class CollisionSystem : ISetPool, IInitializeSystem, IReactiveSystem
{
    /// <summary>
    /// Window in seconds of timeSinceLevelLoad: a repeat hit from the same obstacle object within
    /// it is ignored.
    /// </summary>
    const float CollisionDebounceTime = 10f; 

    Pool pool;
    /// <summary>
    /// Maps a GameObject instance ID to the time of its last counted hit; it is created in
    /// Initialize, which must run before Execute.
    /// </summary>
    Dictionary<int, float> collisionTimes;

    public void SetPool(Pool pool)
    {
        this.pool = pool;
    }

    public void Initialize()
    {
        collisionTimes = new Dictionary<int, float>();
    }

    public TriggerOnEvent trigger
    {
        get { return GameMatcher.Collision.OnEntityAdded(); }
    }

    public void Execute(List<Entity> entities)
    {
        foreach (var e in entities)
        {
            // Handle player being hit
            if (e.collision.primaryTag == Tag.Player)
            {
                PlayerCollision(e);
            }
            e.isDestroy = true;
        }
    }

    private void PlayerCollision(Entity collisionEntity)
    {
        var collision = collisionEntity.collision;

        if (collisionEntity.hasCoin)
        {
            pool.CollectCoins(collisionEntity.coin.value);
            collision.secondary.isDestroy = true;
        }
        else if (collisionEntity.hasObstacle)
        {
            var instanceId = collision.secondary.view.gameObject.GetInstanceID();
            var time = UnityEngine.Time.timeSinceLevelLoad;
            float collisionTime;
            // Example: a hit at 3.0 s is recorded; a hit at 8.0 s gives 5 < 10 and returns; a hit
            // at 14.0 s gives 11, counts, and records 14.0.
            if (collisionTimes.TryGetValue(instanceId, out collisionTime) 
                && ((time - collisionTime) < CollisionDebounceTime))
            {
                return;
            }

            // The time is stored only after the debounce check passes, so ignored hits do not
            // extend the window.
            collisionTimes[instanceId] = time;

            collisionEntity.AddDamage(collisionEntity.obstacle.type);
            // The stanza stats set here are later read as wasHit by StanzaDestructSystem when it
            // reports the stanza as passed.
            collision.containingStanza.ReplaceStanzaStats(true);
        }
    }
}
