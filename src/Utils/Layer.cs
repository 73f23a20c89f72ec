using UnityEngine;

namespace Utils {
	/// <summary> A physics layer by name; index is the engine's layer number. </summary>
	public struct Layer {
		public readonly int index;

		Layer(int index) {
			this.index = index;
		}

		public static Layer For(string name) {
			return new Layer(LayerMask.NameToLayer(name));
		}
	}
}
