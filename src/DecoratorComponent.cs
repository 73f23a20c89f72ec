/*
 * Describes a scenery spawner: prefab, parent object, a pre-decorate flag, and value generators
 * for period, offset, scale, multiplicity and parallax factor, as BaseConfig.SetupScenery fills
 * them.
 */
using Entitas;
using UnityEngine;
using Utils;

[Game]
public class DecoratorComponent : IComponent {
	public SceneryType sceneryType;
	public GameObject prefab;
	public GameObject parent;
	public bool preDecorate;
	public FloatGenerator period;
	public Vector2Generator offset;
	public FloatGenerator scale;
	public IntGenerator multiplicity;
	public FloatGenerator parallaxFactor;
}
