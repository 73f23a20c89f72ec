/*
 * Offers a rewarded video on the game-over screen and reports its outcome. Start checks the first
 * pairing of the last game record and the current session. It shows the button only when the game
 * earned at least 3 coins, more than one game was completed, the last ad is older than three
 * minutes and an ad is ready. Clicking hides the button, shows the ad and publishes an AdView with
 * the result and coin values on the shared ad stream.
 */
using System;
using Assets.Scripts.Meta;
using LorveRo;
using LorveRo.Meta;
using DG.Tweening;
using UniRx;
using UnityEngine;
using UnityEngine.Advertisements;
using UnityEngine.UI;
using Utils;

namespace Meta.GameOver {

    public class AdDriver : MonoBehaviour {

        public Button adButton;
        public string adZoneId = "rewardedVideo";

        void Awake() {
            // The button is hidden by default, and Start shows it only when every offer condition
            // holds.
            adButton.gameObject.SetActive(false);
        }

        void Start() {
            AppCon.Instance.Events.lastGameRecord.Tuple(AppCon.Instance.SessionBroker.Current).First()
                .Subscribe(t => {
                    var record = t.Item1;
                    var session = t.Item2;
                    if (record.coins >= 3 && session.gamesCompleted > 1 &&
                        session.lastAd.IsOlderThan(TimeSpan.FromMinutes(3)) && Advertisement.IsReady(adZoneId)) {
                        // This is the total after this game's coins, so a reward cascade counts up
                        // from the balance already earned: 100 at start plus 24 earned gives 124.
                        var startingCoins = record.gameStartCoins + record.coins;
                        var adAttempt = new AdAttempt(record.coins, startingCoins);
                        adButton.gameObject.SetActive(true);
                        // Clearing first keeps a single listener bound to this attempt.
                        adButton.onClick.RemoveAllListeners();
                        adButton.onClick.AddListener(() => ShowRewardedAd(adAttempt));
                    }
                })
                .AddTo(this);
        }

        void ShowRewardedAd(AdAttempt adAttempt) {
            // Hiding the button first allows only one attempt per offer.
            adButton.gameObject.SetActive(false);
            var handleResult = HandleShowResult(adAttempt);
            // Readiness can lapse after the offer is made. The failure still goes through
            // handleResult, so subscribers get an outcome for this attempt.
            if (!Advertisement.IsReady(adZoneId)) {
                AppCon.Instance.errorDialog.Show("Looks like the ad broke.|Sorry about that!", null);
                handleResult(ShowResult.Failed);
                return;
            }
            Advertisement.Show(adZoneId, new ShowOptions {
                resultCallback = handleResult
            });
        }

        private static Action<ShowResult> HandleShowResult(AdAttempt adAttempt) {
            return result => {
                // Each result becomes an AdView on the shared ad stream; GameOverUI acts only on
                // Finished.
                AppCon.Instance.Events.ad.OnNext(adAttempt.Complete(Translate(result)));
            };
        }

        private static AdResult Translate(ShowResult result) {
            switch (result) {
                case ShowResult.Failed:
                    return AdResult.Failed;
                case ShowResult.Skipped:
                    return AdResult.Skipped;
                case ShowResult.Finished:
                    return AdResult.Finished;
                default:
                    // Any ShowResult outside the three mapped values throws.
                    throw new ArgumentOutOfRangeException(nameof(result), result, null);
            }
        }
    }

    /// <summary>
    /// Holds the coin values captured when the offer is made; Complete pairs them with the ad's
    /// result.
    /// </summary>
    public struct AdAttempt {
        public readonly int coinValue;
        public readonly int startingCoins;

        public AdAttempt(int coinValue, int startingCoins) {
            this.coinValue = coinValue;
            this.startingCoins = startingCoins;
        }

        public AdView Complete(AdResult result) {
            return new AdView(result, coinValue, startingCoins);
        }
    }

    /// <summary>
    /// This is the immutable payload published on the ad stream.
    /// </summary>
    public struct AdView {
        public readonly AdResult result;
        public readonly int coinValue;
        public readonly int startingCoins;

        public AdView(AdResult result, int coinValue, int startingCoins) {
            this.result = result;
            this.coinValue = coinValue;
            this.startingCoins = startingCoins;
        }
    }
}
