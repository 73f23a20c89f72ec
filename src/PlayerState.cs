/// <summary>
/// Enums for player animation states and the actions the player can take.
/// </summary>
public enum AnimationState { Run, Jump, Chop, Throw, Fall, Slide, Hurt, Failure }
public enum PlayerAction { Jump, Roll, Chop, Throw }
