/*
 * Holds app-wide streams for finished games and ads, created in Awake and disposed with this
 * component. GameRecord is the read-only result of one game.
 */
using LorveRo.Meta;
using DG.Tweening;
using UniRx;
using UnityEngine;

namespace Assets.Scripts.Meta {
  public class AppEvents : MonoBehaviour {
    public ISubject<GameRecord> gameOver { get; private set; }
    public ReadOnlyReactiveProperty<GameRecord> lastGameRecord { get; private set; }
    public ISubject<global::Meta.GameOver.AdView> ad { get; private set; }

    void Awake() {
      gameOver = new Subject<GameRecord>().AddTo(this);
      // Holds the last record published on gameOver; only records sent after this Awake are seen.
      lastGameRecord = gameOver.ToReadOnlyReactiveProperty();
      ad = new Subject<global::Meta.GameOver.AdView>().AddTo(this);
    }
  }

  /// <summary>
  /// Compare gameStartCoins with coins for the coin change in a game, and gameStartClock with
  /// gameEndClock for its length.
  /// </summary>
  public struct GameRecord {
    public readonly float score;
    public readonly int gameStartCoins, coins;
    public readonly float gameStartClock, gameEndClock;
    public readonly bool tutorial;

    public GameRecord(float score, int gameStartCoins, int coins, float gameStartClock, float gameEndClock, bool tutorial) {
      this.score = score;
      this.gameStartCoins = gameStartCoins;
      this.coins = coins;
      this.gameStartClock = gameStartClock;
      this.gameEndClock = gameEndClock;
      this.tutorial = tutorial;
    }
  }
}
