/*
 * Builds the game feature: one Feature holding every gameplay system created against Pools.game,
 * handed to PoolManager together with that pool. The order matters. Views are added before
 * movement and transform updates, damage follows collision, and RemoveViewSystem, which reacts to
 * Destroy and needs a View, runs ahead of DestroySystem.
 */
using Entitas;
using LorveRo.Game.Features.Director;

public class GamePool : PoolManager {
	public GamePool() : base(Pools.game, CreateSystems(Pools.game)) { }

	static Systems CreateSystems(Pool pool) {
		return new Feature("Game")
			.Add(pool.CreateSystem<TimeSystem>()) 
			.Add(pool.CreateSystem<DirectorSystem>()) 
			.Add(pool.CreateSystem<DecoratorSystem>()) 
			.Add(pool.CreateSystem<AddViewSystem>())
			.Add(pool.CreateSystem<JumpingSystem>())
			.Add(pool.CreateSystem<SineMoveSystem>())
			.Add(pool.CreateSystem<GravitySystem>())
			.Add(pool.CreateSystem<VelocitySystem>())
			.Add(pool.CreateSystem<RotationSystem>())
			.Add(pool.CreateSystem<FloorSystem>())
			.Add(pool.CreateSystem<UpdateTransformSystem>())
			.Add(pool.CreateSystem<CollisionSystem>())
			.Add(pool.CreateSystem<DamageSystem>())
			.Add(pool.CreateSystem<ScoreSystem>())
			.Add(pool.CreateSystem<StanzaUpdateSystem>())
			.Add(pool.CreateSystem<PlayerStateSystem>())
			.Add(pool.CreateSystem<GameOverSystem>())
			.Add(pool.CreateSystem<LifetimeSystem>())
			.Add(pool.CreateSystem<EntityCleanupSystem>())
			.Add(pool.CreateSystem<StanzaDestructSystem>())
			.Add(pool.CreateSystem<RemoveViewSystem>()) 
			.Add(pool.CreateSystem<DestroySystem>()); 
	}
}
