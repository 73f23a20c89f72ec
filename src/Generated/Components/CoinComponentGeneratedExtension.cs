/*
 * Reads, tests, adds, replaces and removes CoinComponent and its int value on an entity.
 */
namespace Entitas {
    public partial class Entity {
        public CoinComponent coin { get { return (CoinComponent)GetComponent(GameComponentIds.Coin); } }

        public bool hasCoin { get { return HasComponent(GameComponentIds.Coin); } }

        public Entity AddCoin(int newValue) {
            var component = new CoinComponent();
            component.value = newValue;
            return AddComponent(GameComponentIds.Coin, component);
        }

        /// <summary>
        /// Installs a new component instead of editing value, so a component read earlier keeps its
        /// old number.
        /// </summary>
        public Entity ReplaceCoin(int newValue) {
            var component = new CoinComponent();
            component.value = newValue;
            return ReplaceComponent(GameComponentIds.Coin, component);
        }

        public Entity RemoveCoin() {
            return RemoveComponent(GameComponentIds.Coin);
        }
    }
}
