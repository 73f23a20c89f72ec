using UnityEngine;

/// <summary>
/// Text assets from Resources.
/// </summary>
public static class Texts {
	/// <summary> The stanza definitions, one a line (see Stanza.Parse). </summary>
	public static TextAsset Stanzas;

	public static void Load() {
		Stanzas = Resources.Load<TextAsset>("Stanzas");
	}
}
