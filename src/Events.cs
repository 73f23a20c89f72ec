using System;
using Entitas;
using UniRx;
using Utils;
using LorveRo.Game.Features.Director;

/// <summary>
/// The streams of one game, a serialized field of GameController; Get() gives the running game's.
/// Score, Coins, Beard and TimeScale follow the pool's single components and hold the latest
/// value. PlayerJump and PlayerRoll fire on entering those states, CoinCollect (the coins gained)
/// whenever the coin count grows, and PlayerAnimationState is the animation of the PlayerState,
/// or Hurt while PlayerHurtState is on. The rest are fed by their callers.
/// </summary>
[Serializable]
public class Events {
	public static Events Get() {
		return GameController.Instance.events;
	}

	/// <summary> The action queued during a move; Empty when nothing is. </summary>
	public readonly Subject<Maybe<PlayerAction>> QueuedAction = new Subject<Maybe<PlayerAction>>();
	public readonly Subject<ObstacleType> PlayerHit = new Subject<ObstacleType>();
	/// <summary> On from a hit until the hurt animation is done. </summary>
	public readonly BehaviorSubject<bool> PlayerHurtState = new BehaviorSubject<bool>(false);
	public readonly ReactiveProperty<int> Level = new ReactiveProperty<int>(0);
	public readonly Subject<StanzaPassed> StanzaPassed = new Subject<StanzaPassed>();
	public readonly Subject<Player.State> PlayerState = new Subject<Player.State>();
	public readonly Subject<Unit> PlayerLand = new Subject<Unit>();
	public readonly Subject<Unit> PlayerStand = new Subject<Unit>();
	public readonly Subject<Unit> PlayerChopCancel = new Subject<Unit>();
	public readonly Subject<Unit> PlayerJump = new Subject<Unit>();
	public readonly Subject<Unit> PlayerRoll = new Subject<Unit>();
	public readonly Subject<int> CoinCollect = new Subject<int>();
	public readonly Subject<Unit> Footstep = new Subject<Unit>();
	public readonly Subject<Unit> AnimChopStart = new Subject<Unit>();
	public readonly Subject<Unit> AnimChopEnd = new Subject<Unit>();

	readonly Subject<float> score = new Subject<float>();
	readonly Subject<int> coins = new Subject<int>();
	readonly Subject<int> beard = new Subject<int>();
	readonly Subject<float> timeScale = new Subject<float>();
	readonly ReactiveProperty<AnimationState> animationState = new ReactiveProperty<AnimationState>(AnimationState.Run);
	Player.State playerState = Player.State.Run;

	public readonly ReadOnlyReactiveProperty<float> Score;
	public readonly ReadOnlyReactiveProperty<int> Coins;
	public readonly ReadOnlyReactiveProperty<int> Beard;
	/// <summary> 1 until the pool has a time scale. </summary>
	public readonly ReadOnlyReactiveProperty<float> TimeScale;
	public readonly IReadOnlyReactiveProperty<AnimationState> PlayerAnimationState;

	public Events() {
		Score = score.ToReadOnlyReactiveProperty();
		Coins = coins.ToReadOnlyReactiveProperty();
		Beard = beard.ToReadOnlyReactiveProperty();
		TimeScale = timeScale.ToReadOnlyReactiveProperty(1f);
		PlayerAnimationState = animationState;

		PlayerState.Subscribe(state => {
			playerState = state;
			if (state == Player.State.Jump) {
				PlayerJump.OnNext(Unit.Default);
			} else if (state == Player.State.Roll) {
				PlayerRoll.OnNext(Unit.Default);
			}
			UpdateAnimationState();
		});
		PlayerHurtState.Subscribe(_ => UpdateAnimationState());

		Follow(GameMatcher.Score, e => score.OnNext(e.score.value));
		Follow(GameMatcher.Beard, e => beard.OnNext(e.beard.value));
		Follow(GameMatcher.TimeScale, e => timeScale.OnNext(e.timeScale.value));
		Follow(GameMatcher.CoinCount, e => {
			var count = e.coinCount.value;
			if (Coins.HasValue && count > Coins.Value) {
				CoinCollect.OnNext(count - Coins.Value);
			}
			coins.OnNext(count);
		});
	}

	void UpdateAnimationState() {
		animationState.Value = PlayerHurtState.Value ? AnimationState.Hurt : playerState.ToAnimationState();
	}

	/// <summary>
	/// Feeds the entity each time the matcher's component is set or replaced in Pools.game, as long
	/// as this is the running game's Events; the first change after that detaches it.
	/// </summary>
	void Follow(IMatcher matcher, Action<Entity> feed) {
		Group.GroupChanged handler = null;
		handler = (group, entity, index, component) => {
			var game = GameController.Instance;
			if (game == null || game.events != this) {
				group.OnEntityAdded -= handler;
			} else {
				feed(entity);
			}
		};
		Pools.game.GetGroup(matcher).OnEntityAdded += handler;
	}
}
