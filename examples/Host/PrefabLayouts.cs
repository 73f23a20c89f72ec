using Game.Views;
using LorveRo.Game.Views;
using UnityEngine;
using UnityEngine.UI;
using static Host.Layout;

namespace Host {
	/// <summary>
	/// The prefabs Prefabs.Load asks for (Resources/Prefabs/{name}), and the UI coin the coin
	/// cascades fly. Built while no scene is loaded, so they stay dormant templates.
	/// </summary>
	public static class PrefabLayouts {
		/// <summary> The flying coin of CoinCascade (a prefab referenced by the scenes). </summary>
		public static GameObject UiCoin { get; private set; }

		public static void RegisterAll() {
			Register("Stanza", Stanza());
			Register("Coin", Coin());
			Register("Boulder", Boulder());
			Register("BouncingBoulder", BouncingBoulder());
			Register("FallenTree", FallenTree());
			Register("Eagle", Bird("Eagle", ObstacleType.Eagle, 3f, 2f));
			Register("Raven", Bird("Raven", ObstacleType.Raven, 2.75f, 1.5f));
			Register("Bramble2", Bramble("Bramble2", 1));
			Register("Bramble3", Bramble("Bramble3", 2));
			Register("Bramble5", Bramble("Bramble5", 4));
			Register("TrunkFragment1", Fragment("TrunkFragment1", 0f, 1f));
			Register("TrunkFragment2", Fragment("TrunkFragment2", 0.5f, 1.5f));
			Register("TrunkFragment3", Fragment("TrunkFragment3", 1f, 1f));
			Register("BeardParticles", Particles("BeardParticles", typeof(ParticleSystemRenderer)).At(0f, 3f));
			Register("BoulderParticles", Particles("BoulderParticles"));
			Register("TreeParticles", Particles("TreeParticles"));
			Register("TreeLayer1", Scenery("TreeLayer1", SpriteSet.Tree));
			Register("TreeLayer2", Scenery("TreeLayer2", SpriteSet.Tree));
			Register("TreeLayer3", Scenery("TreeLayer3", SpriteSet.SmallTree));
			Register("Cloud", Scenery("Cloud", SpriteSet.Cloud));
			Register("ConsoleLine", Obj("ConsoleLine", null, typeof(Text)));
			Register("ToggleButtonItem", ToggleButtonItem());
			Register("ToggleButtonColor", ToggleButtonColor());
			UiCoin = Img("UiCoin", null).gameObject;
			Engine.RegisterPrefab("Host/UiCoin", UiCoin);
			Roots.Clear();
		}

		static void Register(string name, GameObject prefab) => Engine.RegisterPrefab("Prefabs/" + name, prefab);

		/// <summary> Its collider only frames the stanza (the Stanza layer meets nothing), so it is off. </summary>
		static GameObject Stanza() {
			var g = Obj("Stanza", null, typeof(StanzaView));
			g.layer = LayerOf("Stanza");
			g.GetComponent<BoxCollider2D>().enabled = false;
			return g;
		}

		static GameObject Coin() {
			var g = Obj("Coin", null, typeof(SpriteRenderer));
			g.Box(1f, 1f);
			return g;
		}

		static Animator Animated(GameObject parent) =>
			Obj<Animator>("Sprite", parent, typeof(SpriteRenderer), typeof(AnimatorTimeScale));

		static GameObject Boulder() {
			var g = Obj("Boulder", null, typeof(global::Boulder));
			g.layer = LayerOf("Obstacle");
			g.Box(1.5f, 1.2f, 0f, 0.6f);
			Animated(g);
			return g;
		}

		/// <summary> The ball bounces (Bounce) with its collider and handle; its shadow stays on the ground. </summary>
		static GameObject BouncingBoulder() {
			var g = Obj("BouncingBoulder", null);
			var ball = Obj<Bounce>("Ball", g, typeof(global::Boulder), typeof(EntityHandle));
			ball.gameObject.layer = LayerOf("Obstacle");
			ball.gameObject.Box(1.5f, 1.2f, 0f, 0.6f);
			ball.root = g.transform;
			ball.distance = 6f;
			ball.cycles = 1f;
			ball.amplitude = 4f;
			Animated(ball.gameObject);
			var shadow = Obj<BounceShadow>("Shadow", g, typeof(SpriteRenderer));
			shadow.follow = ball.transform;
			shadow.wobbleAmount = 0.1f;
			shadow.wobbleFrequency = 2f;
			return g;
		}

		static GameObject FallenTree() {
			var tree = Obj<global::FallenTree>("FallenTree", null);
			tree.gameObject.layer = LayerOf("Obstacle");
			tree.treeCollider = tree.gameObject.Box(3f, 2.5f, 0f, 1.25f);
			tree.wholeSprites = Obj("Whole", tree.gameObject, typeof(SpriteRenderer));
			tree.smashedSprites = Obj("Smashed", tree.gameObject, typeof(SpriteRenderer)).Off();
			return tree.gameObject;
		}

		static GameObject Bird(string name, ObstacleType type, float y, float width) {
			var bird = Obj<Bird>(name, null).At(0f, y);
			bird.obstacleType = type;
			bird.gameObject.layer = LayerOf("Obstacle");
			bird.gameObject.Box(width, 1f);
			Animated(bird.gameObject);
			return bird.gameObject;
		}

		/// <summary> mids middle pieces of 3 units between two of 1, from x -1; the collider spans them. </summary>
		static GameObject Bramble(string name, int mids) {
			var bramble = Obj<BrambleMesh>(name, null, typeof(Brambles));
			bramble.gameObject.layer = LayerOf("Obstacle");
			bramble.sprite = Spr("Bramble");
			bramble.meshName = name;
			bramble.mids = mids;
			bramble.GetComponent<MeshRenderer>().sharedMaterial = Mat("Bramble");
			var width = 2f + 3f * mids;
			bramble.gameObject.Box(width - 1f, 1.2f, -1f + width / 2f, 0.6f);
			return bramble.gameObject;
		}

		static GameObject Fragment(string name, float x, float y) {
			var g = Obj(name, null, typeof(SpriteRenderer)).At(x, y);
			g.layer = LayerOf("Ballistic");
			g.Box(1f, 1f);
			return g;
		}

		static GameObject Particles(string name, params System.Type[] more) {
			var g = Obj(name, null, typeof(ParticleSystem), typeof(ParticlePlayer));
			foreach (var t in more) g.AddComponent(t);
			return g;
		}

		static GameObject Scenery(string name, SpriteSet set) {
			var g = Obj<RandomSprite>(name, null, typeof(ZOrderCounter));
			g.spriteSet = set;
			return g.gameObject;
		}

		/// <summary> ToggleButtonItem finds its "Coin" and "Text" children by name. </summary>
		static GameObject ToggleButtonItem() {
			var g = Obj("ToggleButtonItem", null, typeof(Image), typeof(global::ToggleButtonItem));
			Img("Coin", g);
			Label("Text", g);
			return g;
		}

		/// <summary> Four shade blocks, then the border: ToggleButtonColor colours the first four Images below it. </summary>
		static GameObject ToggleButtonColor() {
			var b = Obj<global::ToggleButtonColor>("ToggleButtonColor", null, typeof(Image));
			for (int i = 0; i < 4; i++) Img("Shade" + i, b.gameObject);
			b.border = Img("Border", b.gameObject);
			return b.gameObject;
		}
	}
}
