/*
 * Entitas component of the game pool tying an entity to its scene GameObject.
 */
using Entitas;
using UnityEngine;

[Game]
public class ViewComponent : IComponent {
	public GameObject gameObject;
}
