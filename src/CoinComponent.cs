/*
 * Game component carrying a coin's integer value, which is copied onto collision entities.
 */
using Entitas;
using UnityEngine;

[Game]
public class CoinComponent : IComponent {
	public int value;
}
