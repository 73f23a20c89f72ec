/*
 * Game component holding a prefab object, its parent and a scale vector.
 */
using Entitas;

using UnityEngine;

[Game]
public class PrefabComponent : IComponent {
	public GameObject gameObject;
	public GameObject parent;
	public Vector3 scale;
}
