/*
 * Flashes a screen image when the player is hit, and fades it to dim black on game over. A single
 * paused, reusable DOTween sequence plays the hit flash; game over completes that sequence and
 * then starts a separate two-second fade.
 */
using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;
using UniRx;

using Meta;
using Assets.Scripts.Meta;

namespace LorveRo.Game.Views.UI
{
    public class HurtFlash : MonoBehaviour
    {
        private Image image;
        private Sequence anim;

        void Awake()
        {
            image = GetComponent<Image>();
            image.enabled = false;

            // Built once, kept alive and paused so that each hit can replay it; OnDestroy kills it.
            // The flash lasts 0.2 seconds and peaks at alpha 0.25.
            anim = DOTween.Sequence().SetAutoKill(false).Pause()
                .AppendCallback(() => image.enabled = true)
                .Append(image.DOFade(0.25f, 0.1f))
                .Append(image.DOFade(0f, 0.1f))
                .AppendCallback(() => image.enabled = false);
        }

        void Start()
        {
            GameController.Instance.events.PlayerHit
                .Subscribe(__ => {
                    // Completing first snaps a running flash to its end state, so a hit during a
                    // flash replays it from the start.
                    anim.Complete();
                    anim.Restart(true);
                }).AddTo(this);

            AppCon.Instance.Events.gameOver
                .Subscribe(__ => {
                    anim.Complete();
                    // Alpha starts at zero so that the two-second fade to 0.25 rises from
                    // transparent; the colour becomes black, unlike the hit flash.
                    image.color = Color.black.WithAlpha(0f);
                    image.enabled = true;
                    image.DOFade(0.25f, 2f);
                }).AddTo(this);
        }

        void OnDestroy()
        {
            anim.Kill();
        }
    }
}
