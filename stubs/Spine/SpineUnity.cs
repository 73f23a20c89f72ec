// Stand-in for the Spine runtime's Unity components. SkeletonAnimation and BoneFollower are in the
// global namespace, where some game files look for them; others import Spine.Unity, which holds
// the skeleton data asset and their base SkeletonRenderer.
using Spine;
using UnityEngine;

namespace Spine.Unity
{
	/// <summary>The host's SkeletonData as an engine asset, so clones of a prefab share it.</summary>
	public class SkeletonDataAsset : UnityEngine.Object
	{
		public readonly SkeletonData skeletonData;
		public SkeletonDataAsset(SkeletonData data) { skeletonData = data; name = "SkeletonDataAsset"; }
	}

	/// <summary>
	/// Holds a skeleton built, on first use, from skeletonDataAsset (no asset: an empty
	/// SkeletonData); a clone builds its own.
	/// </summary>
	public class SkeletonRenderer : MonoBehaviour
	{
		public SkeletonDataAsset skeletonDataAsset;
		Skeleton built;
		SkeletonDataAsset builtFrom;

		public Skeleton skeleton { get { Build(); return built; } }

		protected void Build() {
			if (built != null && ReferenceEquals(builtFrom, skeletonDataAsset)) return;
			builtFrom = skeletonDataAsset;
			var data = builtFrom != null ? builtFrom.skeletonData : new SkeletonData();
			built = new Skeleton(data);
			OnBuilt(data);
		}

		protected virtual void OnBuilt(SkeletonData data) { }
	}
}

/// <summary>Plays the skeleton's animations, advanced each frame by Time.deltaTime * timeScale.</summary>
public class SkeletonAnimation : Spine.Unity.SkeletonRenderer
{
	public float timeScale = 1f;
	Spine.AnimationState builtState;

	public Spine.AnimationState state { get { Build(); return builtState; } }

	protected override void OnBuilt(SkeletonData data) { builtState = new Spine.AnimationState(data); }

	void Update() { state.Update(Time.deltaTime * timeScale); }
}

/// <summary>
/// Finds the bone named boneName (again after bone is set to null) on skeletonRenderer's skeleton.
/// Bones have no position here, so the object stays where it is.
/// </summary>
public class BoneFollower : MonoBehaviour
{
	public Spine.Unity.SkeletonRenderer skeletonRenderer;
	public string boneName;
	public Bone bone;

	void Update() {
		if (bone == null && skeletonRenderer != null && boneName != null)
			bone = skeletonRenderer.skeleton.FindBone(boneName);
	}
}
