/*
 * Resizes the player's box collider between its standing and rolling sizes.
 */
using UnityEngine;

[RequireComponent(typeof(BoxCollider2D))]
public class PlayerBody : MonoBehaviour {
	public Vector2 standingSize;

	public Vector2 rollingSize;

	public Vector2 offset;

	private BoxCollider2D boxCollider2D;

	public PlayerBody(){
	}

	private void Awake(){
		// GetComponentsInChildren includes this object and skips inactive ones; the first collider
		// found is used.
		boxCollider2D = base.GetComponentsInChildren<BoxCollider2D>(false)[0];
	}

	public void SetStanding(bool isStanding){
		Vector2 size = isStanding ? this.standingSize : this.rollingSize;
		this.boxCollider2D.size = size;
		// Centering at half the height keeps the box's bottom at offset.y. For example, size (1,
		// 2) with zero offset spans y 0 to 2, and rolling size (1, 1) spans 0 to 1.
		this.boxCollider2D.offset = (new Vector2(0f, size.y / 2f) + this.offset);
	}
}
