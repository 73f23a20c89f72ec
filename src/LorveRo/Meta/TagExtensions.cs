/*
 * Checks a GameObject's engine tag, parsed by Tags.ForName, against a given Tag.
 */
using UnityEngine;

namespace LorveRo.Meta {
	public static class TagExtensions {
		public static bool IsTagged(this GameObject obj, Tag tag) {
			return Tags.ForName(obj.tag) == tag;
		}
	}
}
