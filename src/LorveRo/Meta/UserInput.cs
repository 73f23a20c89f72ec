using System;
using UnityEngine;

namespace LorveRo.Meta {

	public struct TouchGesture {

		/// <summary> The starting location of the gesture in screen coordinates. </summary>
		public Vector2 started;

		/// <summary> The ending location of the gesture in screen coordinates. </summary>
		public Vector2 ended;

		/// <summary> What kind of gesture did the touch action give us? </summary>
		public TouchGestureType type;

		/// <summary>
		/// Gesture duration comes from comparing times. Keep every time in the same DateTimeKind.
		/// </summary>
		public DateTime time;
	}

	/// <summary>
	/// TouchBegin is the first member, so an unset type reads as TouchBegin.
	/// </summary>
	public enum TouchGestureType { TouchBegin, Tap, SwipeUp, SwipeDown, SwipeLeft, SwipeRight, TouchEnd, Unknown }
}
