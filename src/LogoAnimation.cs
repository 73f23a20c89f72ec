/*
 * Plays a title intro in which the mountain, the title and two arms each pop in with a shake,
 * spaced by short pauses. The sequence is built once in Awake, kept paused and reusable, and
 * started by ReplayOpening. A static flag makes Start play it automatically only the first time
 * any instance starts.
 */
using LorveRo;
using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;

public class LogoAnimation : MonoBehaviour {

    /// <summary>
    /// The flag is shared by all instances and is kept across scene reloads.
    /// </summary>
    public static bool PlayedAnimation;

    public Image leftArm;
    public Image rightArm;
    public Image mountain;
    public Image title;

    Sequence openingAnim;

    void Awake() {
        // Autokill is off so the sequence survives completion and can be restarted. The first
        // callback zeroes every alpha so each replay begins hidden.
        openingAnim = DOTween.Sequence().SetAutoKill(false).Pause()
            .AppendCallback(() => {
                UnityUtils.SetAlpha(mountain, 0);
                UnityUtils.SetAlpha(title, 0);
                UnityUtils.SetAlpha(leftArm, 0);
                UnityUtils.SetAlpha(rightArm, 0);
            })
            .AppendInterval(0.4f)
            .Append(AppearRumble(mountain, 1, SFX.TitleHit_001))
            .AppendInterval(0.4f)
            .Append(AppearRumble(title, 0.8f, SFX.TitleHit_002))
            .AppendInterval(0.6f)
            .Append(AppearRumble(leftArm, 0.5f, SFX.TitleHit_003))
            .Append(AppearRumble(rightArm, 0.5f));
    }

    void Start() {
        if (!PlayedAnimation) {
            ReplayOpening();
        }
    }

    void OnDestroy() {
        // Kill(true) completes the sequence before killing it; with autokill off, this explicit
        // kill is what frees it.
        openingAnim.Kill(true);
    }

    Sequence AppearRumble(Image img, float factor, AudioClip clip = null) {
        // Duration and shake strength scale with factor: 1 gives 0.4 s and 60 units, 0.8 gives
        // 0.32 s and 48, and 0.5 gives 0.2 s and 30. The right arm passes no clip, so it plays
        // silently.
        var duration = 0.4f * factor;
        var strength = 60 * factor;
        return DOTween.Sequence()
            .Append(img.DOFade(1, 0.01f))
            .AppendCallback(() => {
                if (clip != null) {
                    Utils.AudioUtils.Play(clip, 0.3f);
                }
            })
            .Join(img.transform.DOShakePosition(duration, strength, 80));
    }

    public void ReplayOpening() {
        PlayedAnimation = true;
        // Passing true includes the sequence's delays in the restart.
        openingAnim.Restart(true);
    }
}
