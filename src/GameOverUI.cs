/*
 * Drives the game-over screen. It fills in the score and coin labels from the first game record it
 * receives, then plays a delayed coin cascade from the game's coin icon to the player's total.
 * Each finished rewarded ad published on the shared ad stream starts a second sequence: it flashes
 * a x2 badge, scrambles the game coin label to the doubled count and cascades the bonus coins into
 * the total.
 */
using System;
using System.Collections;
using Assets.Scripts.Meta;
using LorveRo;
using LorveRo.Meta;
using DG.Tweening;
using Meta;
using Meta.GameOver;
using UniRx;
using UnityEngine;
using UnityEngine.UI;
using Utils;

public class GameOverUI : MonoBehaviour {

    /// <summary>
    /// These are scene references set in the Inspector. The two coin icons are the start and end
    /// points of every cascade, and canvas is passed to each cascade.
    /// </summary>
    [Header("References")]
    public Transform canvas;
    public Text finalScoreText;
    public Image badgeX2;
    public Image gameCoinsIcon;
    public Text gameCoinsText;
    public Image playerCoinsIcon;
    public Text playerCoinsText;
    public CoinCascade coinCascade;
    [Header("Config")]
    public bool debug;

    void Start() {
        IObservable<GameRecord> gameRecord;
        if (debug) {
            gameRecord = Observable.Return(new GameRecord(1234, 24, 4, 0, 100, false));
        } else {
            gameRecord = AppCon.Instance.Events.lastGameRecord;
        }
        // First() takes only the first record, so later records don't re-run the labels or the
        // cascade. AddTo ties the subscription to this component's lifetime.
        gameRecord
            .First()
            .Subscribe(record => {
                gameCoinsText.text = record.coins.ToString();
                playerCoinsText.text = record.gameStartCoins.ToString();
                // The "#" format prints the score with no decimal places, and a value of zero
                // prints as an empty string.
                finalScoreText.text = "You ran " + record.score.ToString("#") + " ft! So buff!";
                StartCoroutine(AnimateEarnCoins(2f, record.coins, record.gameStartCoins));
            })
            .AddTo(this);
        // Only finished ads earn the multiplier; skipped and failed views are filtered out here.
        AppCon.Instance.Events.ad
            .Where(a => a.result == AdResult.Finished)
            .Subscribe(AnimateApplyMultiplier)
            .AddTo(this);
    }

    IEnumerator AnimateEarnCoins(float delay, int earnedCoins, int startingCoins) {
        // With nothing earned there is no cascade at all, not even the delay.
        if (earnedCoins == 0) {
            yield break;
        }
        yield return new WaitForSeconds(delay);
        // This starts as an empty sequence so the first eachCallback has a tween to Complete.
        var coinPunchAnim = DOTween.Sequence();
        // At most 20 coins fly whatever the amount, so 57 earned coins show as 20. The total label
        // still scrambles to startingCoins + earnedCoins.
        coinCascade.Cascade(new CoinCascadeConfig {
            canvas = canvas,
            src = gameCoinsIcon.transform,
            dst = playerCoinsIcon.transform,
            count = ValueGenerator.For(Math.Min(earnedCoins, 20)),
            angle = ValueGenerator.For(250f, 360f),
            velocity = ValueGenerator.For(300f, 600f),
            time = ValueGenerator.For(0.5f, 0.8f),
            scale = ValueGenerator.For(0.8f, 1f),
            sinkGravity = 1800f,
            beforeCallback = () => {
                AnimationUtils.Punch(gameCoinsIcon.transform, 0.2f).Play();
                AudioUtils.Play(SFX.Coin_01);
            },
            firstCallback = () => {
                AnimationUtils.ScrambleNumbers(playerCoinsText, (startingCoins + earnedCoins).ToString(), 0.2f).Play();
            },
            eachCallback = () => {
                // Completing the previous punch before starting a new one keeps rapid coin
                // arrivals from stacking scale changes on the player's coin icon.
                coinPunchAnim.Complete();
                coinPunchAnim = AnimationUtils.Punch(playerCoinsIcon.transform, 0.2f);
                coinPunchAnim.Play();
                AudioUtils.Play(SFX.Coin_01);
            }
        });
    }

    /// <summary>
    /// Example: a game that started at 100 coins and earned 24 gets coinValue 24 and startingCoins
    /// 124 from AdDriver. The game label then scrambles to 48, and the second cascade raises the
    /// total label to 148.
    /// </summary>
    public void AnimateApplyMultiplier(AdView adView) {
        DOTween.Sequence()
            .AppendInterval(0.4f)
            .AppendCallback(() => {
                badgeX2.gameObject.SetActive(true);
                AudioUtils.Play(SFX.TitleHit_003);
            })
            .Append(badgeX2.transform.DOPunchScale(new Vector3(1, 1), 0.4f, vibrato: 6, elasticity: 2))
            .Join(AnimationUtils.ScrambleNumbers(gameCoinsText, (adView.coinValue * 2).ToString(), 0.5f))
            .AppendInterval(0.5f)
            .AppendCallback(() => {
                // The delay is zero because the sequence's own intervals already space out the
                // badge and the cascade.
                StartCoroutine(AnimateEarnCoins(0, adView.coinValue, adView.startingCoins));
            })
            .Play();
    }
}
