/*
 * When an entity gains Dead, publishes a GameRecord with the score, coins and start and end
 * clocks. It then eases the pool time scale to zero over 2 seconds. Only after that tween ends
 * does it destroy every DestroyOnGameOver entity and enter the game-over scene. Initialize
 * captures the start clock and the buff coin balance as the baseline for the record, so it must
 * run before the first death.
 */
using System.Collections.Generic;
using System.Linq;
using Assets.Scripts.Meta;
using DG.Tweening;
using Entitas;

[Game]
public class GameOverSystem : ISetPool, IInitializeSystem, IReactiveSystem
{
    Pool pool;
    Group destroyOnGameOver;
    float gameStartTime;
    int gameStartCoins;

    public void SetPool(Pool pool)
    {
        this.pool = pool;
        this.destroyOnGameOver = pool.GetGroup(GameMatcher.DestroyOnGameOver);
    }

    public TriggerOnEvent trigger
    {
        get { return GameMatcher.Dead.OnEntityAdded(); }
    }

    public void Initialize()
    {
        gameStartTime = UnityEngine.Time.time;
        // This is the coin balance at game start, kept alongside the in-game coin count in the
        // record.
        gameStartCoins = Meta.AppCon.Instance.InventoryBroker.BuffCoins.Value;
    }

    public void Execute(List<Entity> entities)
    {
        var app = Meta.AppCon.Instance;
        var settings = app.SettingsBroker.Current.Value;
        app.Events.gameOver.OnNext(
            new GameRecord(
                score: pool.score.value,
                gameStartCoins: gameStartCoins,
                coins: pool.coinCount.value,
                gameStartClock: gameStartTime,
                gameEndClock: UnityEngine.Time.time,
                tutorial: settings.tutorialOn));

        // TimeSystem multiplies the frame delta by this scale, so easing it to zero slows and then
        // stops everything driven by pool.time.delta.
        DOTween.Sequence().Append(DOTween.To(
            () => pool.timeScale.value,
            (f) => pool.ReplaceTimeScale(f),
            0, 2f).SetEase(Ease.OutCubic))
            .AppendCallback(() =>
            {
                // This runs in the sequence callback, after the slowdown completes.
                destroyOnGameOver.GetEntities().ForEach(e => e.IsDestroy(true));
                app.Scenes.Enter(Meta.Scene.GameOver);
            });
    }
}
