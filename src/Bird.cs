/*
 * Makes a raven or eagle obstacle that flaps until the player touches it. On contact it plays its
 * death animation and a hit sound, then hands itself to the entity physics as a spinning,
 * gravity-driven projectile on the ballistic layer.
 */
using Meta;
using UnityEngine;
using Utils;

[RequireComponent(typeof(EntityHandle))]
public class Bird : MonoBehaviour {
	public ObstacleType obstacleType;

	private Animator animator;

	private EntityHandle handle;

	public Bird(){
	}

	private void Awake(){
		this.animator = base.GetComponentInChildren<Animator>();
		this.handle = base.GetComponent<EntityHandle>();
		// Only these two types get a hit sound on contact; any other type still dies and is
		// launched without a sound.
		if (this.obstacleType != ObstacleType.Raven && this.obstacleType != ObstacleType.Eagle)
		{
			Debug.LogWarning("Bird isn't set to a bird type!");
		}
	}

	private void Start(){
		// A random normalized start time puts separate birds out of phase with one another.
		this.animator.Play("Flying", -1, UnityEngine.Random.value);
	}

	private void OnTriggerEnter2D(Collider2D c){
		if (!LorveRo.Meta.TagExtensions.IsTagged(c.gameObject, LorveRo.Meta.Tag.Player))
		{
			return;
		}
		this.animator.SetTrigger("Die");
		if (this.obstacleType == ObstacleType.Raven)
		{
			AudioUtils.Play(SFX.Set.ravenHits, 1f);
		}
		else if (this.obstacleType == ObstacleType.Eagle)
		{
			AudioUtils.Play(SFX.Set.eagleHits, 1f);
		}
		// The velocity comes from a 45 degree angle, converted to radians, and a magnitude of 25.
		Vector2 velocity = MathUtils.Vector2(45f * Mathf.Deg2Rad, 25f);
		// The ballistic layer lets CameraPhysics flag the bird for destruction once it leaves the
		// view.
		UnityUtils.SetLayer(base.gameObject, LorveRo.Meta.Layers.Ballistic);
		// This reparenting, which keeps the world position, must come first, so the local position
		// and rotation written to the entity are relative to the ground axis.
		base.transform.SetParent(LorveRo.Game.Views.Views.Instance.groundAxis.transform, true);
		Vector3 localPosition = base.transform.localPosition;
		Quaternion localRotation = base.transform.localRotation;
		handle.Entity.ReplacePosition(localPosition.x, localPosition.y, localPosition.z).AddRotation(localRotation.eulerAngles.z - 45f).RemoveStanzaDestructId().AddVelocity(velocity.x, velocity.y).AddAngularVelocity(-180f).IsGravity(true);
	}
}
