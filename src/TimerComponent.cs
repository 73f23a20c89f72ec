/*
 * Game component holding a remaining time; the scenery spawners start at 0.
 */
using Entitas;

[Game]
public class TimerComponent : IComponent {
	public float remaining;
}
