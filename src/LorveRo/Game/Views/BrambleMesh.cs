/*
 * Builds a horizontally stretchable bramble mesh from a sprite: a left part, one or more middle
 * sections and a right part. Texture coordinates are mapped into the sprite's region of its
 * texture.
 */
using System;
using UnityEngine;

namespace LorveRo.Game.Views {
	[RequireComponent(typeof(MeshFilter), typeof(MeshRenderer))]
	public class BrambleMesh : MonoBehaviour {
		public Sprite sprite;

		public string meshName;

		[Range(1f, 4f)]
		public int mids = 1;

		public BrambleMesh(){
		}

		private void Awake(){
			// A mesh that is already present is kept; Generate can be called directly to rebuild
			// it.
			if (base.GetComponent<MeshFilter>().sharedMesh == null){
				this.Generate();
			}
		}

		public void Generate(){
			MeshRenderer meshRenderer = base.GetComponent<MeshRenderer>();
			// This writes to the shared material, so every renderer using that material gets this
			// texture.
			meshRenderer.sharedMaterial.mainTexture = this.sprite.texture;
			base.GetComponent<MeshFilter>().mesh = BrambleMesh.CreateTileMesh(this.meshName, this.sprite, this.mids);
		}

		private static Mesh CreateTileMesh(string name, Sprite sprite, int mids){
			Vector3 topLeft = new Vector3(-1f, 1f, 0f);
			Utils.MeshBuilder meshBuilder = new Utils.MeshBuilder();
			Utils.Quad quad = meshBuilder.QuadAt(topLeft, 1f, 2f, new Vector2(0f, 1f), new Vector2(0.2f, 0f));
			Utils.Quad prev = meshBuilder.QuadExtendRight(quad, 3f, new Vector2(0.8f, 0f));
			// With mids 1 the loop does not run. The horizontal sizes passed add up to 3 × mids +
			// 2, for example 8 for mids 2.
			for (int i = 1; i < mids; i++){
				prev = meshBuilder.QuadRightOf(prev, 3f, new Vector2(0.2f, 1f), new Vector2(0.8f, 0f));
			}
			meshBuilder.QuadExtendRight(prev, 1f, new Vector2(1f, 0f));
			Vector2 uvOffset = default(Vector2);
			// For example, a 256×64 sprite rect at (128, 0) in a 512×256 texture gives offset
			// (0.25, 0) and size (0.5, 0.25).
			uvOffset.x = sprite.rect.min.x / sprite.texture.width;
			uvOffset.y = sprite.rect.min.y / sprite.texture.height;
			Vector2 uvSize = default(Vector2);
			uvSize.x = sprite.rect.size.x / sprite.texture.width;
			uvSize.y = sprite.rect.size.y / sprite.texture.height;
			return meshBuilder.Build(name, uvOffset, uvSize);
		}
	}
}
