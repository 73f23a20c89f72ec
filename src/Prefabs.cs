/*
 * Fills the static prefab fields from Resources by reflection on their names.
 */
using UnityEngine;

/// <summary>
/// The prefabs the game instantiates by code, from Resources/Prefabs/{field name}.
/// </summary>
public static class Prefabs {
	public static GameObject Stanza, Coin, Boulder, BouncingBoulder, FallenTree, Eagle, Raven;
	public static GameObject Bramble2, Bramble3, Bramble5;
	public static GameObject TrunkFragment1, TrunkFragment2, TrunkFragment3;
	public static GameObject BeardParticles, BoulderParticles, TreeParticles;
	public static GameObject TreeLayer1, TreeLayer2, TreeLayer3, Cloud;
	public static GameObject ConsoleLine, ToggleButtonItem, ToggleButtonColor;

	public static void Load() {
		// GetFields returns every public field, so any public field added here is loaded by its
		// own name, and a name with no prefab under Resources/Prefabs leaves that field null.
		foreach (var field in typeof(Prefabs).GetFields()) {
			field.SetValue(null, Resources.Load<GameObject>("Prefabs/" + field.Name));
		}
	}
}
