/*
 * Handles a fallen tree obstacle. A player hit only plays a sound. An axe hit disables the tree's
 * collider and swaps its whole sprites for smashed ones. It also triggers tree particles, camera
 * shake and two sounds, and launches three trunk fragments as gravity-driven entities.
 */
using System;
using System.Runtime.CompilerServices;
using LorveRo.Game.Views;
using LorveRo.Meta;
using Meta;
using UnityEngine;
using Utils;

public class FallenTree : MonoBehaviour {
	public Collider2D treeCollider;

	public GameObject wholeSprites;

	public GameObject smashedSprites;

	public FallenTree(){
	}

	private void OnTriggerEnter2D(Collider2D c){
		// The axe is checked first, so an axe contact is never treated as a player hit.
		if (c.gameObject.IsTagged(Tag.Axe)){
			this.AxeHit();
		} else if (c.gameObject.IsTagged(Tag.Player)){
			this.PlayerHit();
		} 
	}

	private void PlayerHit() {
		AudioUtils.Play(SFX.Set.treeHits, 1f);
	}

	private void AxeHit(){
		// Turning the collider off stops later contacts from hitting the smashed tree again.
		this.treeCollider.enabled = false;
		wholeSprites.SetActive(false);
		smashedSprites.SetActive(true);

		Views views = Views.Instance;
		views.particlePool.DestroyTree(base.gameObject);
		views.cameraShake.Shake(0.2f, 0.2f);
		AudioUtils.Play(SFX.Set.treeHits, 1f);
		AudioUtils.Play(SFX.AxeChop_001, 1f);
		
		GameObject[] fragments = new GameObject[]{
			Prefabs.TrunkFragment1,
			Prefabs.TrunkFragment2,
			Prefabs.TrunkFragment3
		};
		
		// Ranges are in degrees, converted to radians. Each fragment draws from its own band.
		float[] angles = new float[]{
			UnityEngine.Random.Range(30f, 40f) * Mathf.Deg2Rad,
			UnityEngine.Random.Range(40f, 50f) * Mathf.Deg2Rad,
			UnityEngine.Random.Range(50f, 60f) * Mathf.Deg2Rad
		};

		float[] magnitudes = new float[]{
			UnityEngine.Random.Range(20f, 25f),
			UnityEngine.Random.Range(25f, 30f),
			UnityEngine.Random.Range(35f, 40f)
		};

		// The two arrays are shuffled separately, which randomizes which fragment gets which angle
		// and which magnitude. A steep angle can therefore pair with a low magnitude.
		ArrayExtensions.Shuffle<float>(angles);
		ArrayExtensions.Shuffle<float>(magnitudes);

		for (int i = 0; i < fragments.Length; ++i){
			this.SpawnTrunkFragment(fragments[i], angles[i], magnitudes[i]);
		}
	}

	/// <summary>
	/// Builds a prefab entity with position, zero rotation, velocity, angular velocity and gravity,
	/// and returns it; AxeHit does not use the returned value.
	/// </summary>
	public Entitas.Entity SpawnTrunkFragment(GameObject prefab, float angle, float magnitude){
		Vector2 velocity = MathUtils.Vector2(angle, magnitude);
		Entitas.Entity entity = Pools.game.CreateEntity().AddPrefab(prefab, null, Vector3.one);
		// Each fragment starts at the tree's world position plus the offset stored in its prefab.
		entity.AddPosition(base.transform.position + prefab.transform.localPosition);
		entity.AddRotation(0f);
		entity.AddVelocity(velocity.x, velocity.y);
		entity.AddAngularVelocity(UnityEngine.Random.Range(-720f, -720f));
		entity.IsGravity(true);
		return entity;
	}
}
