/*
 * Seven enum values named for player states, numbered Run at zero through Roll at six.
 */
namespace Player {
    public enum State {
        Run,
        RunTransition,
        Jump,
        Chop,
        Throw,
        Fall,
        Roll,
    }
}
