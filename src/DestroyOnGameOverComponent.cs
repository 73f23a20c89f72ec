/*
 * Flag component that BaseConfig sets on the scenery spawners and the director entity.
 */
using Entitas;
using UnityEngine;

[Game]
public class DestroyOnGameOverComponent : IComponent {
}
