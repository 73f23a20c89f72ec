/*
 * Tracks this run of the app as an immutable Session value. Awake starts it with a fresh GUID, the
 * current time, zero counts, the parsed app version and DateTime.MinValue as the last ad. Each
 * game-over event raises the game count and also emits the new session paired with the game
 * record. Each finished ad raises the ad count and stamps its time. Change swaps the stored value
 * and pushes it to Current, and AddTo ends both subscriptions with this component.
 */
using System;
using Assets.Scripts.Meta;
using UniRx;
using UnityEngine;

namespace LorveRo.Meta {
  /// <summary>
  /// The session of this run of the app: counts game overs and finished ads.
  /// </summary>
  public class SessionBroker : MonoBehaviour {
    /// <summary>
    /// The latest session, kept beside Current so the handlers can build the next value from it.
    /// </summary>
    private Session session;
    private Subject<Session> changes;
    private Subject<Tuple<Session, GameRecord>> gameOvers;

    public ReadOnlyReactiveProperty<Session> Current { get; private set; }

    /// <summary>
    /// Each game over, with the session that counts it.
    /// </summary>
    public IObservable<Tuple<Session, GameRecord>> UpdateFromGameOver { get; private set; }

    void Awake() {
      var start = new Session(Guid.NewGuid().ToString(), DateTime.Now, 0, 0,
        global::Meta.AppCon.ParseVersion(Application.version), DateTime.MinValue);
      session = start;
      changes = new Subject<Session>().AddTo(this);
      // Seeded with start, so subscribers see the initial session before any game or ad.
      Current = changes.ToReadOnlyReactiveProperty(start);
      gameOvers = new Subject<Tuple<Session, GameRecord>>().AddTo(this);
      UpdateFromGameOver = gameOvers.AsObservable();

      var events = global::Meta.AppCon.Instance.Events;
      events.gameOver.Subscribe(record => {
        // Changing first means the emitted tuple already counts this game: the first game over
        // emits gamesCompleted 1.
        Change(session.GameCompleted());
        gameOvers.OnNext(Tuple.Create(session, record));
      }).AddTo(this);
      // Only ads whose result is Finished count; other results leave the session unchanged.
      events.ad
        .Where(a => a.result == global::Meta.GameOver.AdResult.Finished)
        .Subscribe(_ => Change(session.AdCompleted(DateTime.Now)))
        .AddTo(this);
    }

    private void Change(Session next) {
      session = next;
      changes.OnNext(next);
    }
  }

  public struct Session {
    public readonly string id;
    public readonly DateTime started;
    public readonly int gamesCompleted;
    public readonly int adsCompleted;
    public readonly string currentVersion;
    /// <summary>
    /// DateTime.MinValue stands for no ad yet, which ToString prints as "never".
    /// </summary>
    public readonly DateTime lastAd;

    public Session(string id, DateTime started, int gamesCompleted, int adsCompleted, string currentVersion, DateTime lastAd) {
      this.id = id;
      this.started = started;
      this.gamesCompleted = gamesCompleted;
      this.adsCompleted = adsCompleted;
      this.currentVersion = currentVersion;
      this.lastAd = lastAd;
    }

    /// <summary>
    /// Returns a copy; the struct's fields are readonly, so every update produces a new Session.
    /// </summary>
    public Session GameCompleted() {
      return new Session(id, started, gamesCompleted + 1, adsCompleted, currentVersion, lastAd);
    }

    public Session AdCompleted(DateTime at) {
      return new Session(id, started, gamesCompleted, adsCompleted + 1, currentVersion, at);
    }

    public override string ToString() {
      return "Session " + id + ": started " + started.ToString("yyyy-MM-dd HH:mm:ss")
             + ", games " + gamesCompleted + ", ads " + adsCompleted + ", version " + currentVersion
             + ", last ad " + (lastAd == DateTime.MinValue ? "never" : lastAd.ToString("yyyy-MM-dd HH:mm:ss"));
    }
  }
}
