using UnityEngine;
using UnityEngine.UI;

/// <summary> For fluid animations! </summary>
public struct CoinCascadeConfig {

	/// <summary> Where the coins get parented. </summary>
	public Transform canvas;

	/// <summary> Where the coins spawn. Probably a button. </summary>
	public Transform src;

	/// <summary> Where the coins go to die. </summary>
	public Transform dst;

	/// <summary> See <see cref="Utils.IntGenerator"/>. </summary>
	public Utils.IntGenerator count;

	/// <summary> See <see cref="Utils.FloatGenerator"/>. </summary>
	public Utils.FloatGenerator angle;

	/// <summary> See <see cref="Utils.FloatGenerator"/>. </summary>
	public Utils.FloatGenerator velocity;

	/// <summary> See <see cref="Utils.FloatGenerator"/>. </summary>
	public Utils.FloatGenerator time;

	/// <summary> See <see cref="Utils.FloatGenerator"/>. </summary>
	public Utils.FloatGenerator scale;

	/// <summary> A multiplier for gravity. 1 is normal, 2 is 200%. </summary>
	public float sinkGravity;

	/// <summary> Coins spawn, this happens before they go anywhere. </summary>
	public System.Action beforeCallback;

	/// <summary> Called on the first coin to reach the destination, and not anyone else. </summary>
	public System.Action firstCallback;

	/// <summary> Called on each coin that reaches the destination. </summary>
	public System.Action eachCallback;

	/// <summary> Called on the last coin after, but not instead of, <see cref="eachCallback"/>. </summary>
	public System.Action lastCallback;
}
