using UnityEngine;

/// <summary>
/// This is a struct, so write changes to the stored value, not to a copy.
/// </summary>
public struct TouchInfo {

	/// <summary> Is this a swipe? </summary>
	public bool isSwipe;

	/// <summary> In screen coordinates. </summary>
	public Vector2 started;
}
