/*
 * Object tags. None is the zero value, so an unset Tag reads as None.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;
using LorveRo.Meta;

namespace LorveRo.Meta {
	public enum Tag { None, Player, Axe, MainCamera }
}
