/*
 * Each frame, outlines every enabled BoxCollider2D under this object as a rectangle drawn with
 * Debug.DrawLine. The list is gathered once in Awake and includes inactive children, so colliders
 * added later are not drawn.
 */
using UnityEngine;

public class BoxColliderDebug : MonoBehaviour
{
	BoxCollider2D[] colliders;

	void Awake()
	{
		colliders = GetComponentsInChildren<BoxCollider2D>(true);
	}

	void Update()
	{
		foreach (var collider in colliders)
		{
			if(!collider.enabled)
			{
				continue;
			}

			// All four edges use the bounds' max z, so the rectangle lies in a single plane.
			float greatestZ = collider.bounds.max.z;
			float leastX = collider.bounds.min.x;
			float leastY = collider.bounds.min.y;
			float greatestX = collider.bounds.max.x;
			float greatestY = collider.bounds.max.y;

			Debug.DrawLine(new Vector3(leastX, leastY, greatestZ), new Vector3(greatestX, leastY, greatestZ));
			Debug.DrawLine(new Vector3(leastX, greatestY, greatestZ), new Vector3(greatestX, greatestY, greatestZ));

			Debug.DrawLine(new Vector3(leastX, leastY, greatestZ), new Vector3(leastX, greatestY, greatestZ));
			Debug.DrawLine(new Vector3(greatestX, leastY, greatestZ), new Vector3(greatestX, greatestY, greatestZ));
		}
	}
}
