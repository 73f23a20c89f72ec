/*
 * Plays the player's sounds, particles and camera effects in response to gameplay events, and
 * switches the body between standing and rolling. Start builds one randomizer for each sound set,
 * and the subscriptions reuse them. On game over it ends the roll and stand handlers, hides the
 * body and axe, and stops the shadow's wobble.
 */
using System;

using UnityEngine;
using UniRx;
using DG.Tweening;

using Meta;

using AudioUtils = Utils.AudioUtils;
using Unit = UniRx.Unit;
using View = LorveRo.Game.Views.Views;

[RequireComponent(typeof (Rigidbody2D))]
public class PlayerView : MonoBehaviour
{
    public BounceShadow shadow;

    private PlayerBody body;
    private PlayerAxe axe;

    void Awake()
    {
        body = GetComponentInChildren<PlayerBody>();
        axe = GetComponentInChildren<PlayerAxe>();
    }

    void Start()
    {
        var footsteps = AudioUtils.CreateRandomizer(SFX.Set.footsteps);
        var jumps = AudioUtils.CreateRandomizer(SFX.Set.jumps);
        var landings = AudioUtils.CreateRandomizer(SFX.Set.landings);
        var rolls = AudioUtils.CreateRandomizer(SFX.Set.rolls);
        var punches = AudioUtils.CreateRandomizer(SFX.Set.punches);

        var views = View.Instance;
        var events = Events.Get();

        events.CoinCollect
            .Subscribe(_ => AudioUtils.Play(SFX.Set.coinGrabs, 1f))
            .AddTo(this);

        events.Footstep
            .Subscribe(_ => AudioUtils.Play(footsteps, 0.5f))
            .AddTo(this);

        events.PlayerJump
            .Subscribe(_ => {
                AudioUtils.Play(jumps, 0.5f);
                views.particlePool.Jump();
            }).AddTo(this);

        events.PlayerLand
            .Subscribe(_ => {
                AudioUtils.Play(landings, 0.5f);
                views.particlePool.Land();
            }).AddTo(this);

        events.PlayerHit
            .Subscribe(source => {
                AudioUtils.Play(punches, 1f);
                views.particlePool.Damage(source, transform.position);
                // The vector points left, so the camera starts 0.5 units to the right and eases
                // back over 0.2 seconds.
                views.cameraShake.Lurch(0.2f, 0.5f * Vector2.left);
            }).AddTo(this);

        // The roll and stand subscriptions are kept so game over can dispose of them, and a later
        // roll or stand event then cannot change the hidden body.
        var roll = events.PlayerRoll
            .Subscribe(_ => {
                AudioUtils.Play(rolls, 1f);
                views.particlePool.Land();
                body.SetStanding(false);
            }).AddTo(this);

        var stand = events.PlayerStand
            .Subscribe(_ => body.SetStanding(true))
            .AddTo(this);

        AppCon.Instance.Events.gameOver.Subscribe(_ => {
            roll.Dispose();
            stand.Dispose();
            body.gameObject.SetActive(false);
            axe.gameObject.SetActive(false);
            // shadow is an inspector field that may be unassigned, so it is checked before use.
            if (shadow != null)
            {
                shadow.wobble = false;
            }
        }).AddTo(this);
    }
}
