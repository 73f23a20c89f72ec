/*
 * Entity accessors for CoinCount, plus pool accessors that treat it as one pool-wide count on a
 * single entity. Events follows the CoinCount group and turns a rise in the count, such as 3 to 5,
 * into 2 coins collected.
 */
namespace Entitas {
    public partial class Entity {
        public CoinCountComponent coinCount { get { return (CoinCountComponent)GetComponent(GameComponentIds.CoinCount); } }

        public bool hasCoinCount { get { return HasComponent(GameComponentIds.CoinCount); } }

        public Entity AddCoinCount(int newValue) {
            var component = new CoinCountComponent();
            component.value = newValue;
            return AddComponent(GameComponentIds.CoinCount, component);
        }

        public Entity ReplaceCoinCount(int newValue) {
            var component = new CoinCountComponent();
            component.value = newValue;
            return ReplaceComponent(GameComponentIds.CoinCount, component);
        }

        public Entity RemoveCoinCount() {
            return RemoveComponent(GameComponentIds.CoinCount);
        }
    }

    public partial class Pool {
        public Entity coinCountEntity { get { return GetGroup(GameMatcher.CoinCount).GetSingleEntity(); } }

        /// <summary>
        /// With no count entity this dereferences null and throws a NullReferenceException, so
        /// check hasCoinCount first.
        /// </summary>
        public CoinCountComponent coinCount { get { return coinCountEntity.coinCount; } }

        public bool hasCoinCount { get { return coinCountEntity != null; } }

        public Entity SetCoinCount(int newValue) {
            // Set throws when a count entity already exists, while ReplaceCoinCount handles both
            // cases.
            if(hasCoinCount) {
                throw new System.InvalidOperationException("Could not set CoinCount: the pool already has an entity with CoinCountComponent. Use pool.ReplaceCoinCount() instead.");
            }
            var entity = CreateEntity();
            entity.AddCoinCount(newValue);
            return entity;
        }

        public Entity ReplaceCoinCount(int newValue) {
            var entity = coinCountEntity;
            if(entity == null) {
                entity = SetCoinCount(newValue);
            } else {
                entity.ReplaceCoinCount(newValue);
            }

            return entity;
        }

        public void RemoveCoinCount() {
            // Removes the whole entity holding the count, not just the component.
            DestroyEntity(coinCountEntity);
        }
    }
}
