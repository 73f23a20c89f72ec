/*
 * Game component holding a scene path and an orCreate object; the player passes null.
 */
using Entitas;
using UnityEngine;

[Game]
public class SceneObjectComponent : IComponent {
	public string path;
	public GameObject orCreate;
}
