/*
 * Shows a slider that tracks scene-loading progress. The bar hides itself at start and reappears
 * when the scene manager announces a load; each frame it then copies the current load operation's
 * progress into the slider.
 */
using Meta;
using UnityEngine;
using UnityEngine.UI;

[RequireComponent(typeof(Slider))]
public class LoadingBar : MonoBehaviour {

    public AudioSource music;

    Slider slider;

    void Awake() {
        slider = GetComponent<Slider>();
    }

    void Start() {
        AppCon.Instance.Scenes.BeforeSceneLoad += BeforeSceneLoad;
        // The bar stays hidden until a load starts, and while it is inactive Update doesn't run.
        gameObject.SetActive(false);
    }

    void OnDestroy() {
        // Unsubscribing stops the scene event from calling into a destroyed component.
        AppCon.Instance.Scenes.BeforeSceneLoad -= BeforeSceneLoad;
    }

    void BeforeSceneLoad(Scene scene) {
        gameObject.SetActive(true);
    }

    void Update() {
        // Loading is null outside a load, which leaves the slider at its last value.
        if (AppCon.Instance.Scenes.Loading != null) {
            slider.value = AppCon.Instance.Scenes.Loading.progress;
        }
    }
}
