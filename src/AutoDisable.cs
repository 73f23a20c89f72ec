/*
 * Hides its own GameObject at Start, after Awake and OnEnable have run on it once.
 */
using UnityEngine;

public class AutoDisable : MonoBehaviour
{
	void Start()
	{
		this.gameObject.SetActive(false);
	}
}
