using Entitas;
using UnityEngine;

using LorveRo.Game.Player;

[Game]
public class PlayerStateComponent : IComponent {
	public Player.State current;
	public Player.State last;
	public PlayerStateMachine fsm;
}
