/*
 * Gathers the player's particle effects: foot dust, brambles, and pooled bursts for damage,
 * boulders and trees. Start tints the damage particles to the current outfit's hair shade. It then
 * builds three round-robin pools of five ParticlePlayer instances, so Damage and DestroyTree need
 * Start to have run first.
 */
using System;
using System.Runtime.CompilerServices;
using Assets.Scripts.Meta;
using Assets.Scripts.Utils;
using Meta;
using UniRx;
using UnityEngine;

public class ParticlePool : MonoBehaviour {
	public ParticleSystem feetParticles;

	public ParticleSystem brambleParticles;

	public Material origBeardParticlesMat;

	private GameObject damageParticlesPrefab;

	private Vector3 damageOffset;

	private Material beardParticlesMat;

	private IObjectPool<ParticlePlayer> damagePool;

	private IObjectPool<ParticlePlayer> boulderPool;
	private IObjectPool<ParticlePlayer> treePool;

	public ParticlePool(){
	}

	private void Start(){
		this.damageParticlesPrefab = Prefabs.BeardParticles;
		this.damageOffset = this.damageParticlesPrefab.transform.localPosition;
		Outfit outfit = AppCon.Instance.SettingsBroker.Current.Value.outfit;
		// Cloning keeps the tint from changing the original material; OnDestroy releases the
		// clone.
		this.beardParticlesMat = UnityEngine.Object.Instantiate<Material>(this.origBeardParticlesMat);
		Color32[] colors = GradientGenerator.GenerateHairGradient(outfit.HairShade());
		this.beardParticlesMat.mainTexture = ColorUtils.Colorize(this.beardParticlesMat.mainTexture as Texture2D, colors);
		// This is set on the prefab before its pool is built, so instances made from the prefab
		// carry the tinted material.
		this.damageParticlesPrefab.GetComponent<ParticleSystemRenderer>().material = this.beardParticlesMat;
		this.damagePool = new RoundRobinObjectPool<ParticlePlayer>(Constructors.FromPrefabComponent<ParticlePlayer>(base.gameObject, this.damageParticlesPrefab), 5);
		this.boulderPool = new RoundRobinObjectPool<ParticlePlayer>(Constructors.FromPrefabComponent<ParticlePlayer>(base.gameObject, Prefabs.BoulderParticles), 5);
		this.treePool = new RoundRobinObjectPool<ParticlePlayer>(Constructors.FromPrefabComponent<ParticlePlayer>(base.gameObject, Prefabs.TreeParticles), 5);
		// Game over stops bramble particles even if the player never left the brambles.
		AppCon.Instance.Events.gameOver.Subscribe(delegate(Assets.Scripts.Meta.GameRecord _){
			this.brambleParticles.Stop();
		}).AddTo(this);
	}

	private void OnDestroy(){
		UnityEngine.Object.Destroy(this.beardParticlesMat);
	}

	public void Jump(){
		// Jump emits a one-off burst of four, while Land restarts continuous playback.
		this.feetParticles.Emit(4);
	}

	public void Land(){
		this.feetParticles.Play();
	}

	public void Damage(ObstacleType source, Vector3 position){
		// Every burst here is shifted by the offset stored on the beard particle prefab.
		Vector3 pos = position + this.damageOffset;
		// Boulder types add a boulder burst and a fallen tree adds a tree burst; other sources add
		// nothing extra. The beard burst below plays in every case.
		switch (source){
		case ObstacleType.Boulder:
		case ObstacleType.BouncingBoulder:
				this.boulderPool.Get().PlayAt(pos);
				break;
		case ObstacleType.FallenTree:
				this.treePool.Get().PlayAt(pos);
				break;
		}
		this.damagePool.Get().PlayAt(pos);
	}

	public void DestroyTree(GameObject tree){
		this.treePool.Get().PlayAt(tree.transform.position);
	}

	public void EnterBrambles(){
		this.brambleParticles.Emit(3);
		this.brambleParticles.Play();
	}

	public void LeaveBrambles(){
		this.brambleParticles.Stop();
	}
}
