/*
 * Gives Entity typed access to a PlayerStateComponent holding current and last Player.State values
 * plus a Player.PlayerStateMachine reference. It offers a presence check and Add, Replace and
 * Remove methods that store new components.
 */
namespace Entitas {
    public partial class Entity {
        public PlayerStateComponent playerState { get { return (PlayerStateComponent)GetComponent(GameComponentIds.PlayerState); } }

        public bool hasPlayerState { get { return HasComponent(GameComponentIds.PlayerState); } }

        public Entity AddPlayerState(Player.State newCurrent, Player.State newLast, Player.PlayerStateMachine newFsm) {
            var component = new PlayerStateComponent();
            component.current = newCurrent;
            component.last = newLast;
            component.fsm = newFsm;
            return AddComponent(GameComponentIds.PlayerState, component);
        }

        /// <summary>
        /// Each value is set exactly as passed. Nothing here copies current into last, so a caller
        /// moving to a new state must pass the old current as newLast itself.
        /// </summary>
        public Entity ReplacePlayerState(Player.State newCurrent, Player.State newLast, Player.PlayerStateMachine newFsm) {
            var component = new PlayerStateComponent();
            component.current = newCurrent;
            component.last = newLast;
            component.fsm = newFsm;
            return ReplaceComponent(GameComponentIds.PlayerState, component);
        }

        public Entity RemovePlayerState() {
            return RemoveComponent(GameComponentIds.PlayerState);
        }
    }
}
