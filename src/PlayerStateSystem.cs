/*
 * Each frame, ticks the state machine stored on every PlayerState entity. When the tick yields a
 * state, it replaces the component with that state, the previous current state and the same
 * machine.
 */
using Entitas;

[Game]
public class PlayerStateSystem : ISetPool, IExecuteSystem {
    private Group group;

    public void SetPool(Pool pool) {
        group = pool.GetGroup(GameMatcher.PlayerState);
    }

    public void Execute() {
        foreach (var entity in group.GetEntities()) {
            var oldState = entity.playerState;
            var transition = oldState.fsm.Tell(entity);
            if (transition.state.hasValue) {
                entity.ReplacePlayerState(transition.state.value, oldState.current, oldState.fsm);
            }
        }
    }
}
