/*
 * Builds each scene's objects and registers each builder with Engine under a build index and name.
 * Builders create objects through Layout's helpers and then fill in the component fields that the
 * editor would otherwise set. Base must run before any listener calls Enter, because Enter reaches
 * the scene switch through AppCon.Instance, which Base creates. Character and GameOver read
 * PrefabLayouts.UiCoin, so Program.Boot registers prefabs before it calls RegisterAll here. Button
 * listeners are added at build time but only run when clicked, so they may refer to objects from
 * other scenes.
 */
using Assets.Tools.PurchaseTest;
using Game.Views;
using LorveRo.Game.Views;
using LorveRo.Game.Views.UI;
using LorveRo.Meta;
using LorveRo.Meta.UI;
using LorveRo.Meta.Views;
using Meta;
using Meta.Character;
using Meta.GameOver;
using Meta.UI;
using Spine.Unity;
using UnityEngine;
using UnityEngine.UI;
using static Host.Layout;
using MetaScene = Meta.Scene;

namespace Host {
	/// <summary>
	/// The scenes as object layouts: build index 0 Base (AppCon, its dialogs, camera, sound), 1
	/// MainMenu, 2 Character, 3 Game, 4 GameOver, and the tool scenes PurchaseTest (5) and
	/// GradientPanel (6), loaded by name. Button listeners stand for the calls wired in the editor.
	/// </summary>
	public static class Scenes {
		public static void RegisterAll() {
			// Indices 0 to 4 are the game's own scenes; Program.Boot loads the two tool scenes by
			// name through SceneManager.LoadSceneAsync.
			Engine.RegisterScene(0, "Base", Base);
			Engine.RegisterScene(1, "MainMenu", MainMenu);
			Engine.RegisterScene(2, "Character", Character);
			Engine.RegisterScene(3, "Game", Game);
			Engine.RegisterScene(4, "GameOver", GameOver);
			Engine.RegisterScene(5, "PurchaseTest", PurchaseTest);
			Engine.RegisterScene(6, "GradientPanel", GradientPanel);
		}

		/// <summary>
		/// AppCon.Instance is read when a button fires, not when the scene is built, so MainMenu,
		/// Character and GameOver can wire this call before any AppCon exists.
		/// </summary>
		static void Enter(MetaScene scene) => AppCon.Instance.Scenes.Enter(scene);

		public static void Base() {
			// The "MainCamera" tag is what Unity's Camera.main looks up.
			var cam = Obj("Main Camera", null, typeof(Camera), typeof(CameraShake), typeof(CameraSize)).At(0f, 7f);
			cam.tag = "MainCamera";
			var app = Obj<AppCon>("AppCon", null);
			app.sfx = Obj<AudioSource>("Sfx", null);

			app.music = Obj<MusicCon>("Music", null);
			app.music.maxVolume = 0.8f;
			app.music.fadeDuration = 1f;
			// songClips is not public, so it goes through reflection. The string must match the
			// field name exactly; otherwise GetField returns null and SetValue throws.
			SetField(app.music, "songClips", new SongIndex {
				badAndUgly = Clip("BadAndUgly", 150f), downHomeRag = Clip("DownHomeRag", 150f),
				rockingCountryMan = Clip("RockingCountryMan", 150f), stompTheCountry = Clip("StompTheCountry", 150f)
			});

			// This is a bare object with only a Transform; it just groups the dialogs under one
			// parent.
			var canvas = Obj("Canvas", null);
			app.loadingUi = Obj<LoadingUi>("Loading", canvas);
			Label("LoadingText", app.loadingUi.gameObject, "Loading...");
			Obj<LoadingBar>("LoadingBar", app.loadingUi.gameObject);

			app.errorDialog = Obj<ErrorDialog>("ErrorDialog", canvas);
			app.errorDialog.messageDisplay = Label("ErrorMessage", app.errorDialog.gameObject);
			app.errorDialog.okay = Btn("ErrorOkay", app.errorDialog.gameObject);
			// The dialogs are built and then switched off, but AppCon keeps references to them so
			// game code can show them again. MainMenu's SettingsButton does this with
			// SetActive(true).
			app.errorDialog.gameObject.Off();

			app.settingsDialog = Obj<SettingsDialog>("SettingsDialog", canvas);
			Label("SettingsTitle", app.settingsDialog.gameObject, "Music volume");
			app.settingsDialog.musicVolume = Slide("MusicVolume", app.settingsDialog.gameObject);
			app.settingsDialog.close = Btn("SettingsClose", app.settingsDialog.gameObject);
			app.settingsDialog.gameObject.Off();

			app.confirmDialog = Obj<ConfirmDialog>("ConfirmDialog", canvas);
			app.confirmDialog.gameObject.Off();

			var console = Obj<ConsoleDialog>("ConsoleDialog", canvas);
			// ConsoleScreen is a sibling under Canvas rather than a child of the console, so
			// switching off the console does not hide it; it is switched off on its own.
			console.dialogScreen = Obj("ConsoleScreen", canvas, typeof(Image)).Off();
			console.linesContainer = Obj("ConsoleLines", console.gameObject);
			console.input = Obj<InputField>("ConsoleInput", console.gameObject);
			app.consoleDialog = console;
			console.gameObject.Off();
		}

		public static void MainMenu() {
			var menu = Obj("MainMenu", null);
			var logo = Obj<LogoAnimation>("Logo", menu);
			logo.mountain = Img("Mountain", logo.gameObject);
			logo.title = Img("Title", logo.gameObject);
			logo.leftArm = Img("LeftArm", logo.gameObject);
			logo.rightArm = Img("RightArm", logo.gameObject);
			Obj("Version", menu, typeof(Text), typeof(VersionText));
			Obj("Coins", menu, typeof(Text), typeof(CoinInventoryUI));
			Btn("PlayButton", menu, () => Enter(MetaScene.Game));
			Btn("CharacterButton", menu, () => Enter(MetaScene.Character));
			// This reopens the SettingsDialog that Base built inactive, reaching it through
			// AppCon.Instance.
			Btn("SettingsButton", menu, () => AppCon.Instance.settingsDialog.gameObject.SetActive(true));
			var tutorial = Obj("TutorialToggle", menu, typeof(TutorialToggle));
			Label("TutorialLabel", tutorial, "Tutorial");
			Obj("ConsoleButton", menu, typeof(Image), typeof(ConsoleButtonUI));
		}

		/// <summary>
		/// The character screen: body choices on one panel, gear (hats, axes, beards) on the other;
		/// the groups' listeners are OutfitSelection's and BeardSelection's setters.
		/// </summary>
		public static void Character() {
			// The three extra components sit on the same root object so the GetComponent calls
			// below find them.
			var ui = Obj<CharacterUI>("Character", null, typeof(AddButtonSound), typeof(CoinCascade), typeof(BeardSelection));
			var root = ui.gameObject;
			ui.canvas = root.transform;
			ui.addButtonSound = root.GetComponent<AddButtonSound>();
			ui.addButtonSound.clickSound = Clip("Click", 0.1f);
			ui.coinCascade = root.GetComponent<CoinCascade>();
			// PrefabLayouts builds UiCoin as a root and then clears Roots, so the cascade's
			// template never shows up in Program.Screen.
			ui.coinCascade.coinPrefab = PrefabLayouts.UiCoin;
			var outfit = ui.outfitSelection = LumberjackView("Lumberjack", root);

			var beards = root.GetComponent<BeardSelection>();
			beards.outfitSelection = outfit;
			beards.selectionArrow = Obj<BoneFollower>("BeardArrow", root, typeof(ArrowBounce));
			beards.selectionArrow.skeletonRenderer = outfit.GetComponent<SkeletonAnimation>();
			// The arrow follows the bone named by the first entry of the beard slot list.
			beards.selectionArrow.boneName = Outfits.Beards.Slots[0];
			beards.arrowAnimation = beards.selectionArrow.GetComponent<ArrowBounce>();
			beards.selectionArrow.gameObject.Off();

			Obj("Coins", root, typeof(Text), typeof(CoinInventoryUI));
			ui.cartTotalUi = Obj<CartTotalUI>("CartTotal", root);
			ui.cartTotalUi.characterUi = ui;
			ui.cartTotalUi.icon = Img("CartIcon", ui.cartTotalUi.gameObject);
			ui.cartTotalUi.text = Label("CartText", ui.cartTotalUi.gameObject, "0");

			ui.description = Obj<ItemDescription>("Description", root, typeof(CanvasGroup));
			ui.description.characterUI = ui;
			ui.description.descriptionGroup = ui.description.GetComponent<CanvasGroup>();
			ui.description.itemName = Label("ItemName", ui.description.gameObject);
			ui.description.descriptionText = Label("ItemText", ui.description.gameObject);
			ui.description.coin = Img("ItemCoin", ui.description.gameObject);
			ui.description.cost = Label("ItemCost", ui.description.gameObject);

			var body = Obj("BodyPanel", root);
			var gear = Obj("GearPanel", root);
			// Only gender and outfit colour get fixed buttons here; skin, hair, hats, axes and
			// beards start with an empty ButtonGroup.
			ui.genderGroup = Group("GenderGroup", body, outfit.SetGender, "Male", "Female");
			ui.skinGroup = Group("SkinGroup", body, outfit.SetSkinColor);
			ui.hairGroup = Group("HairGroup", body, outfit.SetHairColor);
			ui.outfitColorGroup = Group("OutfitColorGroup", body, outfit.SetOutfitColor, "Red", "Green", "Blue", "Purple");
			// Group added the setter listener first and UnityEvent calls listeners in the order
			// they were added. So on a body-panel click the outfit changes first and then the
			// description is cleared.
			foreach (var g in new[] { ui.genderGroup, ui.skinGroup, ui.hairGroup, ui.outfitColorGroup })
				g.onClick.AddListener(_ => ui.ClearDescription());
			ui.hatGroup = Group("HatGroup", gear, outfit.SetHat);
			ui.axeGroup = Group("AxeGroup", gear, outfit.SetAxe);
			// BeardSelection and CharacterUI share the same group instance.
			ui.beardGroup = beards.beardGroup = Group("BeardGroup", gear, beards.SetBeard);
			Btn("BeardUp", gear, beards.SelectionUp);
			Btn("BeardDown", gear, beards.SelectionDown);
			// GearButton sits on the body panel and switches to gear; BodyButton does the reverse.
			// Each one also shows or hides the beard arrow.
			Panel(Btn("GearButton", body, beards.Show), body, gear);
			Panel(Btn("BodyButton", gear, beards.Hide), gear, body);
			// The gear panel starts inactive, so Program.Find cannot reach "GearPanel/..." paths
			// until GearButton has been clicked.
			gear.Off();

			Btn("AcceptButton", root, ui.GotoAcceptOutfit);
			Btn("BackButton", root, () => Enter(MetaScene.MainMenu));

			ui.dialogShade = Obj("DialogShade", root, typeof(Image));
			// Both character dialogs are children of DialogShade.
			var buy = ui.purchaseDialog = Obj<PurchaseDialog>("PurchaseDialog", ui.dialogShade);
			buy.characterUi = ui;
			buy.messageDisplay = Label("PurchaseMessage", buy.gameObject);
			buy.costDisplay = Label("PurchaseCost", buy.gameObject);
			buy.spinner = Obj<Spinner>("Spinner", buy.gameObject, typeof(Image));
			buy.accept = Btn("BuyButton", buy.gameObject);
			buy.cancel = Btn("CancelButton", buy.gameObject);
			var error = ui.errorDialog = Obj<CharacterErrorDialog>("CharacterErrorDialog", ui.dialogShade);
			error.characterUi = ui;
			error.messageDisplay = Label("CharacterErrorMessage", error.gameObject);
			error.okay = Btn("CharacterErrorOkay", error.gameObject);
		}

		/// <summary> A ToggleButtonGroup with its "ButtonGroup" of plain buttons (more come from the catalog). </summary>
		static ToggleButtonGroup Group(string name, GameObject panel, UnityEngine.Events.UnityAction<string> onClick, params string[] values) {
			// Buttons go under a child named "ButtonGroup", and each button's name equals its
			// value. This gives command paths such as "GenderGroup/ButtonGroup/Female" for
			// Program.Find.
			var group = Obj<ToggleButtonGroup>(name, panel);
			var buttons = Obj("ButtonGroup", group.gameObject);
			// Each value string becomes a button. For example, values "Male" and "Female" produce
			// buttons named Male and Female with those values, and those values are passed to
			// onClick.
			foreach (var v in values) Obj<ToggleButton>(v, buttons, typeof(Image)).value = v;
			group.onClick.AddListener(onClick);
			return group;
		}

		static void Panel(Button button, GameObject mine, GameObject target) {
			// The switch is added to the button's own object, so each button carries its own pair
			// of panels.
			var s = button.gameObject.AddComponent<SwitchToPanel>();
			s.myPanel = mine;
			s.targetPanel = target;
		}

		/// <summary>
		/// The run: the controller and input, the views (ground axis with tree layers, sky axis, the
		/// lumberjack, particles), the screen collider, the sprite catalog and the game UI.
		/// </summary>
		public static void Game() {
			// InputAdapter shares GameController's object, and the next line reads it from there.
			var gc = Obj<GameController>("GameController", null, typeof(InputAdapter));
			gc.input = gc.GetComponent<InputAdapter>();
			var catalog = Obj<SpriteCatalog>("SpriteCatalog", null);
			catalog.trees = Sprs("Tree", 3);
			catalog.smallTrees = Sprs("SmallTree", 2);
			catalog.clouds = Sprs("Cloud", 2);
			// In Boot's table the Screen layer meets only Ballistic, so this collider reacts only
			// to trunk fragments.
			Obj("CameraPhysics", null, typeof(CameraPhysics)).layer = LayerOf("Screen");

			var views = Obj<Views>("Views", null);
			views.skyAxis = Obj("SkyAxis", views.gameObject);
			views.groundAxis = Obj("GroundAxis", views.gameObject);
			// These three are empty holders named like the TreeLayer1..3 prefabs.
			for (int i = 1; i <= 3; i++) Obj("TreeLayer" + i, views.groundAxis);
			// The ground sits one unit below the axis. Its texture scroll factor (1, 0) moves it
			// along x only.
			var ground = Obj<TiledQuadMesh>("Ground", views.groundAxis, typeof(TextureScroll)).At(0f, -1f);
			ground.cols = 12;
			ground.GetComponent<MeshRenderer>().sharedMaterial = Mat("Ground");
			ground.GetComponent<TextureScroll>().scrollFactor = new Vector2(1f, 0f);

			var player = LumberjackView("Lumberjack", views.gameObject, typeof(PlayerView), typeof(PlayerAnimation));
			// The root goes on the Player layer, which Boot's table lets meet nothing. Body and
			// Axe keep the new-object Default layer, which meets Default and Obstacle, so those
			// children carry the collisions.
			player.gameObject.layer = LayerOf("Player");
			player.GetComponent<PlayerAnimation>().outfitSelection = player;
			var bodyObj = Obj("Body", player.gameObject, typeof(PlayerBody), typeof(EntityCollision));
			bodyObj.tag = "Player";
			// A 1.5 by 4 box offset up by 2 spans y 0 to 4, so its bottom rests on the player's
			// origin; standingSize matches it.
			bodyObj.Box(1.5f, 4f, 0f, 2f);
			var body = bodyObj.GetComponent<PlayerBody>();
			body.standingSize = new Vector2(1.5f, 4f);
			body.rollingSize = new Vector2(1.5f, 1.5f);
			var axe = Obj("Axe", player.gameObject, typeof(PlayerAxe));
			axe.tag = "Axe";
			// Offset 2.5 with width 4 spans x 0.5 to 4.5 and y 0 to 3, which puts the axe box
			// ahead of the body's box.
			axe.Box(4f, 3f, 2.5f, 1.5f);
			// The shadow is parented to Views rather than the player, so it does not inherit the
			// player's position; it tracks the player through follow.
			var shadow = player.GetComponent<PlayerView>().shadow = Obj<BounceShadow>("Shadow", views.gameObject, typeof(SpriteRenderer));
			shadow.follow = player.transform;
			shadow.wobble = true;
			shadow.wobbleAmount = 0.05f;
			shadow.wobbleFrequency = 4f;

			views.particlePool = Obj<ParticlePool>("Particles", views.gameObject);
			views.particlePool.feetParticles = Obj<ParticleSystem>("FeetParticles", views.particlePool.gameObject, typeof(ParticleSystemTimeScale));
			views.particlePool.brambleParticles = Obj<ParticleSystem>("BrambleParticles", views.particlePool.gameObject, typeof(ParticleSystemTimeScale));
			views.particlePool.brambleParticles.loop = true;
			views.particlePool.origBeardParticlesMat = Mat("BeardParticles");

			var ui = gc.gameUi = Obj("GameUI", null);
			// UIRefs is built in one expression, so its three members exist before the remaining
			// UI objects are created.
			views.ui = new UIRefs {
				scoreDisplay = Obj("Score", ui, typeof(Text), typeof(ScoreUI)),
				shout = Obj<ShoutUI>("Shout", ui),
				tutorial = Tutorial(ui)
			};
			Obj("Coins", ui, typeof(Text), typeof(CoinUI));
			Obj("Level", ui, typeof(Text), typeof(LevelUI));
			// Six sprites are handed to BeardUI, one per index 0 to 5.
			Obj<BeardUI>("Beard", ui).sprites = Sprs("Beard", 6);
			var queue = Obj<ActionQueueUI>("ActionQueue", ui);
			queue.icon = Img("QueuedAction", queue.gameObject);
			queue.jump = Spr("Jump");
			queue.roll = Spr("Roll");
			queue.chop = Spr("Chop");
			queue.thro = Spr("Throw");
			Obj("HurtFlash", ui, typeof(Image), typeof(HurtFlash));
			gc.input.tapRegion = Obj<TouchGestureTrigger>("TapRegion", ui);
			gc.input.swipeRegion = Obj<TouchGestureTrigger>("SwipeRegion", ui);
			Obj("JumpButton", ui, typeof(Image), typeof(JumpButton));
			Obj("RollButton", ui, typeof(Image), typeof(RollButton));
		}

		/// <summary> Each indicator's animator tells its TutorialAnimation when the animation is done. </summary>
		static TutorialUI Tutorial(GameObject ui) {
			var t = Obj<TutorialUI>("Tutorial", ui);
			t.instructions = Label("Instructions", t.gameObject);
			t.progressBar = Slide("Progress", t.gameObject);
			TutorialAnimation Indicator(string name) {
				// Only an Image is asked for here, yet the next line reads an Animator from the
				// same object.
				var a = Obj<TutorialAnimation>(name, t.gameObject, typeof(Image));
				// Each indicator gets its own AnimationDoneStateBehaviour instance.
				a.GetComponent<Animator>().AddBehaviour(new AnimationDoneStateBehaviour());
				return a;
			}
			t.gripIndicator = Indicator("GripIndicator");
			t.jumpShortIndicator = Indicator("JumpShortIndicator");
			t.jumpLongIndicator = Indicator("JumpLongIndicator");
			t.rollIndicator = Indicator("RollIndicator");
			t.chopIndicator = Indicator("ChopIndicator");
			// The chop guide starts hidden; the other indicators start active.
			t.chopGuide = Obj("ChopGuide", t.gameObject, typeof(Image)).Off();
			return t;
		}

		public static void GameOver() {
			var ui = Obj<GameOverUI>("GameOver", null, typeof(CoinCascade), typeof(AdDriver));
			var root = ui.gameObject;
			ui.canvas = root.transform;
			ui.coinCascade = root.GetComponent<CoinCascade>();
			ui.coinCascade.coinPrefab = PrefabLayouts.UiCoin;
			ui.finalScoreText = Label("FinalScore", root);
			ui.badgeX2 = Img("BadgeX2", root);
			// The x2 badge starts hidden, so the Screen output shows it only after game code turns
			// it on.
			ui.badgeX2.gameObject.Off();
			ui.gameCoinsIcon = Img("GameCoinsIcon", root);
			ui.gameCoinsText = Label("GameCoins", root);
			ui.playerCoinsIcon = Img("PlayerCoinsIcon", root);
			ui.playerCoinsText = Label("PlayerCoins", root);
			// AdDriver shares the root with GameOverUI and receives only its button here.
			root.GetComponent<AdDriver>().adButton = Btn("AdButton", root);
			Btn("PlayAgainButton", root, () => Enter(MetaScene.Game));
			Btn("MenuButton", root, () => Enter(MetaScene.MainMenu));
		}

		public static void PurchaseTest() => Obj("RunPurchaseTest", null, typeof(RunPurchaseTest));

		public static void GradientPanel() {
			var p = Obj<GradientPanel>("GradientPanel", null);
			// The slider maximum is the shade count minus one, with whole numbers. With 5 shades,
			// for example, it steps 0 to 4, one value per index.
			p.hairTonesSlider = Slide("HairTones", p.gameObject, Outfits.HairShades.Length - 1, true);
			p.skinTonesSlider = Slide("SkinTones", p.gameObject, Outfits.SkinShades.Length - 1, true);
			p.image = Obj<RawImage>("Image", p.gameObject);
			p.skinGradientPreview = Obj<RawImage>("SkinGradient", p.gameObject);
			p.hairGradientPreview = Obj<RawImage>("HairGradient", p.gameObject);
			// A grey ramp; the mask marks the left half skin (red), the right half hair (green).
			p.baseTexture = Tex("Base", 16, 16);
			// Both textures are 16 by 16, so they hold 256 pixels each, which matches the arrays
			// below.
			p.maskTexture = Tex("Mask", 16, 16);
			var ramp = new Color32[256];
			var mask = new Color32[256];
			// SetPixels32 fills rows from the bottom-left corner, so i % 16 is the column. Pixel
			// 35 is column 3: grey 35 and red (skin). Pixel 200 is column 8: green (hair).
			for (int i = 0; i < 256; i++) {
				ramp[i] = new Color32((byte) i, (byte) i, (byte) i, 255);
				mask[i] = i % 16 < 8 ? new Color32(255, 0, 0, 255) : new Color32(0, 255, 0, 255);
			}
			p.baseTexture.SetPixels32(ramp);
			p.maskTexture.SetPixels32(mask);
		}
	}
}
