using Entitas;

/// <summary>
/// Holds a pool and the systems that run on it, for one game.
/// </summary>
public class PoolManager {
	readonly Systems systems;

	public Pool Pool {
		get; private set;
	}

	public PoolManager(Pool pool, Systems systems) {
		Pool = pool;
		this.systems = systems;
	}

	public void Initialize() {
		systems.Initialize();
	}

	public void Execute() {
		systems.Execute();
	}

	/// <summary>
	/// The pool outlives the game (Pools.game is static): the reactive systems stop collecting
	/// from its groups and every entity is destroyed, so the next game starts on an empty pool.
	/// </summary>
	public void Clear() {
		systems.DeactivateReactiveSystems();
		Pool.DestroyAllEntities();
	}
}
