using System;
using System.Collections.Generic;
using System.Reflection;
using Spine.Unity;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;

namespace Host {
	/// <summary>
	/// The builder the scene and prefab layouts use: plain objects with components, placed under a
	/// parent, plus placeholder assets (sprites, textures, materials, clips, the lumberjack's skeleton).
	/// </summary>
	public static class Layout {
		/// <summary> The root objects built so far, in build order (Program.Screen reads them). </summary>
		public static readonly List<GameObject> Roots = new List<GameObject>();

		/// <summary> A new object with components of those types, under parent (null: a root). </summary>
		public static GameObject Obj(string name, GameObject parent, params Type[] types) {
			var g = new GameObject(name, types);
			if (parent != null) g.transform.SetParent(parent.transform, false);
			else Roots.Add(g);
			return g;
		}

		/// <summary> As Obj, returning the first component (of type T). </summary>
		public static T Obj<T>(string name, GameObject parent, params Type[] more) where T : Component {
			var types = new List<Type> { typeof(T) };
			types.AddRange(more);
			return Obj(name, parent, types.ToArray()).GetComponent<T>();
		}

		public static T At<T>(this T c, float x, float y) where T : Component {
			c.transform.localPosition = new Vector3(x, y, 0f);
			return c;
		}

		public static GameObject At(this GameObject g, float x, float y) {
			g.transform.localPosition = new Vector3(x, y, 0f);
			return g;
		}

		public static GameObject Off(this GameObject g) {
			g.SetActive(false);
			return g;
		}

		public static Text Label(string name, GameObject parent, string text = "") {
			var t = Obj<Text>(name, parent);
			t.text = text;
			return t;
		}

		public static Image Img(string name, GameObject parent) => Obj<Image>(name, parent);

		/// <summary> An image with a Button; the listeners are the button's persistent calls. </summary>
		public static Button Btn(string name, GameObject parent, params UnityAction[] onClick) {
			var b = Obj<Button>(name, parent, typeof(Image));
			foreach (var a in onClick) b.onClick.AddListener(a);
			return b;
		}

		public static Slider Slide(string name, GameObject parent, float max = 1f, bool whole = false) {
			var s = Obj<Slider>(name, parent);
			s.maxValue = max;
			s.wholeNumbers = whole;
			return s;
		}

		public static BoxCollider2D Box(this GameObject g, float w, float h, float x = 0f, float y = 0f) {
			var b = g.GetComponent<BoxCollider2D>() ?? g.AddComponent<BoxCollider2D>();
			b.size = new Vector2(w, h);
			b.offset = new Vector2(x, y);
			return b;
		}

		/// <summary> Sets a private [SerializeField], as the inspector would. </summary>
		public static void SetField(object target, string field, object value) =>
			target.GetType().GetField(field, BindingFlags.Instance | BindingFlags.NonPublic | BindingFlags.Public).SetValue(target, value);

		public static Texture2D Tex(string name, int w = 4, int h = 4) => new Texture2D(w, h) { name = name };

		public static Sprite Spr(string name) => Sprite.Create(Tex(name), new Rect(0f, 0f, 4f, 4f), new Vector2(0.5f, 0.5f));

		public static Sprite[] Sprs(string name, int n) {
			var sprites = new Sprite[n];
			for (int i = 0; i < n; i++) sprites[i] = Spr(name + i);
			return sprites;
		}

		public static Material Mat(string name) => new Material { name = name, mainTexture = Tex(name) };

		public static AudioClip Clip(string name, float length = 1f) => new AudioClip { name = name, length = length };

		public static int LayerOf(string name) => LayerMask.NameToLayer(name);

		/// <summary>
		/// The lumberjack's skeleton: the animations PlayerAnimation plays (with the Spine events it
		/// forwards), the slots Outfits and PlayerAnimation set, and a default skin.
		/// </summary>
		public static SkeletonDataAsset Lumberjack() => new SkeletonDataAsset(new Spine.SkeletonData { DefaultSkin = "MaleRedSkin" }
			.AddAnimation("Run", 0.5f, ("Footsteps", 0.1f), ("Footsteps", 0.35f))
			.AddAnimation("Jump", 0.5f)
			.AddAnimation("Fall", 0.5f)
			.AddAnimation("RunAttack", 0.7f, ("ChopStart", 0.1f), ("ChopEnd", 0.5f))
			.AddAnimation("RunThrow", 0.8f)
			.AddAnimation("SlideIn", 0.35f)
			.AddAnimation("SlideOut", 0.35f)
			.AddAnimation("Hurt", 0.6f)
			.AddAnimation("Failure", 1.5f)
			.AddSlot("Hair", "Hair").AddSlot("Axe", "Axe").AddSlot("Eyes", "BaseEyes").AddSlot("Beard", "BaseBeard")
			.AddSlot("BeardSeg1", "BeardNormal").AddSlot("BeardSeg2", "BeardNormal")
			.AddSlot("BeardSeg3", "BeardNormal").AddSlot("BeardSeg4", "BeardNormal"));

		/// <summary> A lumberjack figure: skeleton, renderer with its material, OutfitSelection. </summary>
		public static OutfitSelection LumberjackView(string name, GameObject parent, params Type[] more) {
			var types = new List<Type> { typeof(SkeletonAnimation), typeof(MeshRenderer), typeof(OutfitSelection) };
			types.AddRange(more);
			var g = Obj(name, parent, types.ToArray());
			g.GetComponent<SkeletonAnimation>().skeletonDataAsset = Lumberjack();
			g.GetComponent<MeshRenderer>().sharedMaterials = new[] { Mat("Lumberjack") };
			var outfit = g.GetComponent<OutfitSelection>();
			outfit.lumberjackMaskTexture = Tex("LumberjackMask");
			return outfit;
		}
	}
}
