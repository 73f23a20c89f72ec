using System;

namespace LorveRo.Meta {
	public static class Tags {
		/// <summary> The Tag named like the engine's tag; any other name, "Untagged" too, gives None. </summary>
		public static Tag ForName(string name) {
			Tag tag;
			return Enum.TryParse(name, out tag) ? tag : Tag.None;
		}
	}
}
