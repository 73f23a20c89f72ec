/*
 * Scene-level root for a run. It exposes itself through the static Instance, owns the GamePool
 * whose systems it runs every frame, and holds the active configuration. Awake takes a BaseConfig
 * already attached or adds a tutorial or standard one based on saved settings. Start initialises
 * the pool and hands it to the config, and for tutorial runs switches the tutorial setting off on
 * game over. OnDisable unhooks the scene callback, clears the pool and resets Instance.
 */
using UnityEngine;
using UniRx;
using Meta;
using LorveRo.Game.Configurations;

public class GameController : MonoBehaviour {
	public static GameController Instance {
		get; private set;
	}
	public GamePool gamePool {
		get; private set;
	}
	public GameProperties properties;
	public BaseConfig config {
		get; private set;
	}
	public GameObject gameUi;
	public Events events;
	public InputAdapter input;

	void Awake() {
		Instance = this;

		gamePool = new GamePool();

		foreach (var otherConfig in GetComponents<BaseConfig>()) {
			// If several configs are attached, an error is logged for each extra one and the last
			// one wins.
			if (config != null) {
				Debug.LogError("More than one game configuration discovered!");
			}
			config = otherConfig;
		}
		if (config == null) {
			var settings = AppCon.Instance.SettingsBroker;
			// Missing settings count as tutorial off.
			var isTutorial = settings.Current.HasValue && settings.Current.Value.tutorialOn;
			config = isTutorial
				? (BaseConfig) gameObject.AddComponent<TutorialConfig>()
				: gameObject.AddComponent<StandardConfig>();
		}
	}

	void Start() {
		var appCon = AppCon.Instance;
		appCon.Scenes.BeforeSceneLoad += BeforeSceneLoad;

		gamePool.Initialize();
		config.Setup(gamePool.Pool);

		// turn off tutorial after game over
		var settings = appCon.SettingsBroker.Current;
		if (settings.HasValue && settings.Value.tutorialOn) {
			appCon.Events.gameOver.Subscribe(_ => {
				var newSettings = appCon.SettingsBroker.Current.Value.Transform(b => b.SetTutorialOn(false));
				appCon.SettingsBroker.Save(newSettings);
			}).AddTo(this);
		}
	}

	public void SetConfig<T>() where T : BaseConfig {
		// remove existing config
		Destroy(config);

		// Unity's Destroy is deferred to the end of the frame, so the old and new configs briefly
		// sit on the object together.
		config = gameObject.AddComponent<T>();
		config.OnChangeConfig(gamePool.Pool);
	}

	void Update() {
		gamePool.Execute();
	}

	void OnDisable() {
		AppCon.Instance.Scenes.BeforeSceneLoad -= BeforeSceneLoad;

		gamePool.Clear();
		Instance = null;
	}

	private void BeforeSceneLoad(Meta.Scene scene) {
		if (scene == Scene.GameOver) {
			gameUi.SetActive(false);
		}
	}
}
