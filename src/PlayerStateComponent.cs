/*
 * Holds the player's current and previous state along with its state machine.
 */
using Entitas;
using UnityEngine;

using Player;

[Game]
public class PlayerStateComponent : IComponent {
	public Player.State current;
	public Player.State last;
	public PlayerStateMachine fsm;
}
