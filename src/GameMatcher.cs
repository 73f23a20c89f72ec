/*
 * Provides one lazily built, cached Entitas matcher per game component, and each matcher accepts
 * the entities that hold that single component. Every static property takes the same path. On its
 * first read the backing field is null, so the getter asks Matcher.AllOf for a matcher over one
 * index from GameComponentIds, casts it to the concrete Matcher, attaches the shared
 * componentNames table and stores the result. Later reads skip straight to the return. The only
 * state is the set of static fields, one per property, and no call order is needed because each
 * getter builds its own matcher when it is first asked for it.
 */
using Entitas;

/// <summary>
/// A static-only holder: callers never create an instance. They read properties such as
/// GameMatcher.Player and pass the result wherever Entitas expects an IMatcher.
/// </summary>
public class GameMatcher {
    /// <summary>
    /// Each backing field starts as null, the default for a static reference field, and only its
    /// own getter writes it, once. A null value here therefore means the matcher has not been built
    /// yet, never that there is no matcher.
    /// </summary>
    static Entitas.IMatcher _matcherAddViewSystem;
    static Entitas.IMatcher _matcherAngularVelocity;
    static Entitas.IMatcher _matcherBeard;
    static Entitas.IMatcher _matcherChopping;
    static Entitas.IMatcher _matcherCoin;
    static Entitas.IMatcher _matcherCoinCount;
    static Entitas.IMatcher _matcherCollision;
    static Entitas.IMatcher _matcherCollisionSystem;
    static Entitas.IMatcher _matcherDamage;
    static Entitas.IMatcher _matcherDamageSystem;
    static Entitas.IMatcher _matcherDead;
    static Entitas.IMatcher _matcherDecorator;
    static Entitas.IMatcher _matcherDecoratorSystem;
    static Entitas.IMatcher _matcherDestroy;
    static Entitas.IMatcher _matcherDestroyOnGameOver;
    static Entitas.IMatcher _matcherDestroyStanza;
    static Entitas.IMatcher _matcherDestroySystem;
    static Entitas.IMatcher _matcherDirector;
    static Entitas.IMatcher _matcherDirectorSystem;
    static Entitas.IMatcher _matcherDontCleanup;
    static Entitas.IMatcher _matcherFloor;
    static Entitas.IMatcher _matcherFloorSystem;
    static Entitas.IMatcher _matcherGameOverSystem;
    static Entitas.IMatcher _matcherGravity;
    static Entitas.IMatcher _matcherGravitySystem;
    static Entitas.IMatcher _matcherHurt;
    static Entitas.IMatcher _matcherInStanza;
    static Entitas.IMatcher _matcherJumping;
    static Entitas.IMatcher _matcherJumpingSystem;
    static Entitas.IMatcher _matcherLifetime;
    static Entitas.IMatcher _matcherLifetimeSystem;
    static Entitas.IMatcher _matcherObstacle;
    static Entitas.IMatcher _matcherParallax;
    static Entitas.IMatcher _matcherPlayer;
    static Entitas.IMatcher _matcherPlayerHit;
    static Entitas.IMatcher _matcherPlayerState;
    static Entitas.IMatcher _matcherPlayerStateSystem;
    static Entitas.IMatcher _matcherPosition;
    static Entitas.IMatcher _matcherPrefab;
    static Entitas.IMatcher _matcherRemoveViewSystem;
    static Entitas.IMatcher _matcherRolling;
    static Entitas.IMatcher _matcherRotation;
    static Entitas.IMatcher _matcherRotationSystem;
    static Entitas.IMatcher _matcherRunVelocity;
    static Entitas.IMatcher _matcherSceneObject;
    static Entitas.IMatcher _matcherScenery;
    static Entitas.IMatcher _matcherScore;
    static Entitas.IMatcher _matcherScoreSystem;
    static Entitas.IMatcher _matcherSineMove;
    static Entitas.IMatcher _matcherSineMoveSystem;
    static Entitas.IMatcher _matcherSpawn;
    static Entitas.IMatcher _matcherSpeed;
    static Entitas.IMatcher _matcherStanza;
    static Entitas.IMatcher _matcherStanzaDestructId;
    static Entitas.IMatcher _matcherStanzaDestructSystem;
    static Entitas.IMatcher _matcherStanzaUpdateSystem;
    static Entitas.IMatcher _matcherThrowing;
    static Entitas.IMatcher _matcherTime;
    static Entitas.IMatcher _matcherTimeScale;
    static Entitas.IMatcher _matcherTimer;
    static Entitas.IMatcher _matcherUpdateTransformSystem;
    static Entitas.IMatcher _matcherVelocity;
    static Entitas.IMatcher _matcherVelocitySystem;
    static Entitas.IMatcher _matcherView;
    /// <summary>
    /// Last backing field. Adding a component means adding a field here and a getter below that
    /// both tests and assigns that same field; otherwise the getter would rebuild on every read or
    /// return another component's matcher.
    /// </summary>
    static Entitas.IMatcher _matcherWatchedEntity;

    /// <summary>
    /// Worked path: the first read finds _matcherAddViewSystem null, so it builds and caches a
    /// matcher. The second read finds the field set and returns the very same object, so a
    /// reference comparison between the two results is true.
    /// </summary>
    public static Entitas.IMatcher AddViewSystem {
        get {
            if(_matcherAddViewSystem == null) {
                // AllOf is declared to return an interface type, and the cast to the concrete
                // Entitas.Matcher is what exposes the componentNames field set below. With a
                // single index passed, the matcher accepts any entity that has that component,
                // whatever else the entity carries.
                var matcher = (Entitas.Matcher)Entitas.Matcher.AllOf(
                    GameComponentIds.AddViewSystem
                );
                // componentNames only lets the matcher describe itself with readable component
                // names instead of bare indices. It does not change which entities match.
                matcher.componentNames = GameComponentIds.componentNames;
                // The field is assigned only after the names are attached, so the cached matcher
                // is fully set up before any later read returns it.
                _matcherAddViewSystem = matcher;
            }

            // Never null here: either the field was already set, or the branch above has just set
            // it.
            return _matcherAddViewSystem;
        }
    }

    /// <summary>
    /// Matches entities holding AngularVelocity. Like every getter in this class it ignores other
    /// components, so it neither requires nor excludes Rotation.
    /// </summary>
    public static Entitas.IMatcher AngularVelocity {
        get {
            if(_matcherAngularVelocity == null) {
                var matcher = (Entitas.Matcher)Entitas.Matcher.AllOf(
                    GameComponentIds.AngularVelocity
                );
                matcher.componentNames = GameComponentIds.componentNames;
                _matcherAngularVelocity = matcher;
            }

            return _matcherAngularVelocity;
        }
    }

    /// <summary>
    /// Matcher for Beard; it differs from the getters around it only in the index it passes and the
    /// field it caches in.
    /// </summary>
    public static Entitas.IMatcher Beard {
        get {
            if(_matcherBeard == null) {
                var matcher = (Entitas.Matcher)Entitas.Matcher.AllOf(
                    GameComponentIds.Beard
                );
                matcher.componentNames = GameComponentIds.componentNames;
                _matcherBeard = matcher;
            }

            return _matcherBeard;
        }
    }

    /// <summary>
    /// Same lazy build for Chopping. The returned instance is shared by every caller, so changing
    /// its fields would change them for all callers at once.
    /// </summary>
    public static Entitas.IMatcher Chopping {
        get {
            if(_matcherChopping == null) {
                var matcher = (Entitas.Matcher)Entitas.Matcher.AllOf(
                    GameComponentIds.Chopping
                );
                matcher.componentNames = GameComponentIds.componentNames;
                _matcherChopping = matcher;
            }

            return _matcherChopping;
        }
    }

    /// <summary>
    /// Coin and CoinCount use separate indices and separate fields, so an entity carrying only
    /// CoinCount does not satisfy this matcher.
    /// </summary>
    public static Entitas.IMatcher Coin {
        get {
            if(_matcherCoin == null) {
                var matcher = (Entitas.Matcher)Entitas.Matcher.AllOf(
                    GameComponentIds.Coin
                );
                matcher.componentNames = GameComponentIds.componentNames;
                _matcherCoin = matcher;
            }

            return _matcherCoin;
        }
    }

    /// <summary>
    /// Cached like the rest: the cost of AllOf and the cast is paid on the first read of CoinCount
    /// only.
    /// </summary>
    public static Entitas.IMatcher CoinCount {
        get {
            if(_matcherCoinCount == null) {
                var matcher = (Entitas.Matcher)Entitas.Matcher.AllOf(
                    GameComponentIds.CoinCount
                );
                matcher.componentNames = GameComponentIds.componentNames;
                _matcherCoinCount = matcher;
            }

            return _matcherCoinCount;
        }
    }

    /// <summary>
    /// Collision and CollisionSystem below are distinct component ids, so each one has its own
    /// field and its own cached matcher.
    /// </summary>
    public static Entitas.IMatcher Collision {
        get {
            if(_matcherCollision == null) {
                var matcher = (Entitas.Matcher)Entitas.Matcher.AllOf(
                    GameComponentIds.Collision
                );
                matcher.componentNames = GameComponentIds.componentNames;
                _matcherCollision = matcher;
            }

            return _matcherCollision;
        }
    }

    /// <summary>
    /// Still a component matcher despite its name. It selects entities that carry the component
    /// whose id is GameComponentIds.CollisionSystem.
    /// </summary>
    public static Entitas.IMatcher CollisionSystem {
        get {
            if(_matcherCollisionSystem == null) {
                var matcher = (Entitas.Matcher)Entitas.Matcher.AllOf(
                    GameComponentIds.CollisionSystem
                );
                matcher.componentNames = GameComponentIds.componentNames;
                _matcherCollisionSystem = matcher;
            }

            return _matcherCollisionSystem;
        }
    }

    /// <summary>
    /// Matches every entity that has Damage. A matcher tests only whether the component is present,
    /// never the values stored in it.
    /// </summary>
    public static Entitas.IMatcher Damage {
        get {
            if(_matcherDamage == null) {
                var matcher = (Entitas.Matcher)Entitas.Matcher.AllOf(
                    GameComponentIds.Damage
                );
                matcher.componentNames = GameComponentIds.componentNames;
                _matcherDamage = matcher;
            }

            return _matcherDamage;
        }
    }

    /// <summary>
    /// Built from GameComponentIds.DamageSystem and labelled with the same componentNames array
    /// that every other getter attaches.
    /// </summary>
    public static Entitas.IMatcher DamageSystem {
        get {
            if(_matcherDamageSystem == null) {
                var matcher = (Entitas.Matcher)Entitas.Matcher.AllOf(
                    GameComponentIds.DamageSystem
                );
                matcher.componentNames = GameComponentIds.componentNames;
                _matcherDamageSystem = matcher;
            }

            return _matcherDamageSystem;
        }
    }

    /// <summary>
    /// Presence-only test: an entity starts matching once Dead is added to it and stops matching
    /// once Dead is removed.
    /// </summary>
    public static Entitas.IMatcher Dead {
        get {
            if(_matcherDead == null) {
                var matcher = (Entitas.Matcher)Entitas.Matcher.AllOf(
                    GameComponentIds.Dead
                );
                matcher.componentNames = GameComponentIds.componentNames;
                _matcherDead = matcher;
            }

            return _matcherDead;
        }
    }

    /// <summary>
    /// Decorator and DecoratorSystem are related only by name; each matcher selects its own
    /// entities on its own.
    /// </summary>
    public static Entitas.IMatcher Decorator {
        get {
            if(_matcherDecorator == null) {
                var matcher = (Entitas.Matcher)Entitas.Matcher.AllOf(
                    GameComponentIds.Decorator
                );
                matcher.componentNames = GameComponentIds.componentNames;
                _matcherDecorator = matcher;
            }

            return _matcherDecorator;
        }
    }

    /// <summary>
    /// Keyed on the DecoratorSystem index; the first read allocates it and every later read reuses
    /// it.
    /// </summary>
    public static Entitas.IMatcher DecoratorSystem {
        get {
            if(_matcherDecoratorSystem == null) {
                var matcher = (Entitas.Matcher)Entitas.Matcher.AllOf(
                    GameComponentIds.DecoratorSystem
                );
                matcher.componentNames = GameComponentIds.componentNames;
                _matcherDecoratorSystem = matcher;
            }

            return _matcherDecoratorSystem;
        }
    }

    /// <summary>
    /// Destroy, DestroyOnGameOver, DestroyStanza and DestroySystem each get their own index, so an
    /// entity that has one of these components is not picked up by the other three matchers.
    /// </summary>
    public static Entitas.IMatcher Destroy {
        get {
            if(_matcherDestroy == null) {
                var matcher = (Entitas.Matcher)Entitas.Matcher.AllOf(
                    GameComponentIds.Destroy
                );
                matcher.componentNames = GameComponentIds.componentNames;
                _matcherDestroy = matcher;
            }

            return _matcherDestroy;
        }
    }

    /// <summary>
    /// If this getter read or wrote a different field, such as _matcherDestroy, it would hand back
    /// the Destroy matcher once that one existed. The field and the index must stay paired.
    /// </summary>
    public static Entitas.IMatcher DestroyOnGameOver {
        get {
            if(_matcherDestroyOnGameOver == null) {
                var matcher = (Entitas.Matcher)Entitas.Matcher.AllOf(
                    GameComponentIds.DestroyOnGameOver
                );
                matcher.componentNames = GameComponentIds.componentNames;
                _matcherDestroyOnGameOver = matcher;
            }

            return _matcherDestroyOnGameOver;
        }
    }

    /// <summary>
    /// A single-index AllOf over DestroyStanza; the index is taken straight from GameComponentIds
    /// with no adjustment.
    /// </summary>
    public static Entitas.IMatcher DestroyStanza {
        get {
            if(_matcherDestroyStanza == null) {
                var matcher = (Entitas.Matcher)Entitas.Matcher.AllOf(
                    GameComponentIds.DestroyStanza
                );
                matcher.componentNames = GameComponentIds.componentNames;
                _matcherDestroyStanza = matcher;
            }

            return _matcherDestroyStanza;
        }
    }

    /// <summary>
    /// Reading DestroySystem has no side effect beyond the one-time assignment of its backing
    /// field.
    /// </summary>
    public static Entitas.IMatcher DestroySystem {
        get {
            if(_matcherDestroySystem == null) {
                var matcher = (Entitas.Matcher)Entitas.Matcher.AllOf(
                    GameComponentIds.DestroySystem
                );
                matcher.componentNames = GameComponentIds.componentNames;
                _matcherDestroySystem = matcher;
            }

            return _matcherDestroySystem;
        }
    }

    /// <summary>
    /// Selects Director entities by the presence of that component alone.
    /// </summary>
    public static Entitas.IMatcher Director {
        get {
            if(_matcherDirector == null) {
                var matcher = (Entitas.Matcher)Entitas.Matcher.AllOf(
                    GameComponentIds.Director
                );
                matcher.componentNames = GameComponentIds.componentNames;
                _matcherDirector = matcher;
            }

            return _matcherDirector;
        }
    }

    /// <summary>
    /// Same shape as Director's getter, keyed on the DirectorSystem index instead.
    /// </summary>
    public static Entitas.IMatcher DirectorSystem {
        get {
            if(_matcherDirectorSystem == null) {
                var matcher = (Entitas.Matcher)Entitas.Matcher.AllOf(
                    GameComponentIds.DirectorSystem
                );
                matcher.componentNames = GameComponentIds.componentNames;
                _matcherDirectorSystem = matcher;
            }

            return _matcherDirectorSystem;
        }
    }

    /// <summary>
    /// Matches entities that carry DontCleanup. Selecting entities that lack it would need a
    /// separate matcher built with NoneOf, not this one.
    /// </summary>
    public static Entitas.IMatcher DontCleanup {
        get {
            if(_matcherDontCleanup == null) {
                var matcher = (Entitas.Matcher)Entitas.Matcher.AllOf(
                    GameComponentIds.DontCleanup
                );
                matcher.componentNames = GameComponentIds.componentNames;
                _matcherDontCleanup = matcher;
            }

            return _matcherDontCleanup;
        }
    }

    /// <summary>
    /// Matcher for Floor, built on its first read and returned from the cache after that.
    /// </summary>
    public static Entitas.IMatcher Floor {
        get {
            if(_matcherFloor == null) {
                var matcher = (Entitas.Matcher)Entitas.Matcher.AllOf(
                    GameComponentIds.Floor
                );
                matcher.componentNames = GameComponentIds.componentNames;
                _matcherFloor = matcher;
            }

            return _matcherFloor;
        }
    }

    /// <summary>
    /// FloorSystem has its own index, so it never shares a cached object with Floor.
    /// </summary>
    public static Entitas.IMatcher FloorSystem {
        get {
            if(_matcherFloorSystem == null) {
                var matcher = (Entitas.Matcher)Entitas.Matcher.AllOf(
                    GameComponentIds.FloorSystem
                );
                matcher.componentNames = GameComponentIds.componentNames;
                _matcherFloorSystem = matcher;
            }

            return _matcherFloorSystem;
        }
    }

    /// <summary>
    /// Lazy matcher for the GameOverSystem component index.
    /// </summary>
    public static Entitas.IMatcher GameOverSystem {
        get {
            if(_matcherGameOverSystem == null) {
                var matcher = (Entitas.Matcher)Entitas.Matcher.AllOf(
                    GameComponentIds.GameOverSystem
                );
                matcher.componentNames = GameComponentIds.componentNames;
                _matcherGameOverSystem = matcher;
            }

            return _matcherGameOverSystem;
        }
    }

    /// <summary>
    /// Matches entities with Gravity, whatever their Velocity or Position components are.
    /// </summary>
    public static Entitas.IMatcher Gravity {
        get {
            if(_matcherGravity == null) {
                var matcher = (Entitas.Matcher)Entitas.Matcher.AllOf(
                    GameComponentIds.Gravity
                );
                matcher.componentNames = GameComponentIds.componentNames;
                _matcherGravity = matcher;
            }

            return _matcherGravity;
        }
    }

    /// <summary>
    /// GravitySystem getter; like every getter here it is read-only, since the property has no
    /// setter.
    /// </summary>
    public static Entitas.IMatcher GravitySystem {
        get {
            if(_matcherGravitySystem == null) {
                var matcher = (Entitas.Matcher)Entitas.Matcher.AllOf(
                    GameComponentIds.GravitySystem
                );
                matcher.componentNames = GameComponentIds.componentNames;
                _matcherGravitySystem = matcher;
            }

            return _matcherGravitySystem;
        }
    }

    /// <summary>
    /// Presence test for Hurt. Any entity holding the component matches, and one without it never
    /// does.
    /// </summary>
    public static Entitas.IMatcher Hurt {
        get {
            if(_matcherHurt == null) {
                var matcher = (Entitas.Matcher)Entitas.Matcher.AllOf(
                    GameComponentIds.Hurt
                );
                matcher.componentNames = GameComponentIds.componentNames;
                _matcherHurt = matcher;
            }

            return _matcherHurt;
        }
    }

    /// <summary>
    /// InStanza and Stanza are separate indices, so an entity marked with one is not matched by the
    /// other's matcher.
    /// </summary>
    public static Entitas.IMatcher InStanza {
        get {
            if(_matcherInStanza == null) {
                var matcher = (Entitas.Matcher)Entitas.Matcher.AllOf(
                    GameComponentIds.InStanza
                );
                matcher.componentNames = GameComponentIds.componentNames;
                _matcherInStanza = matcher;
            }

            return _matcherInStanza;
        }
    }

    /// <summary>
    /// Matcher for Jumping, cached after its first build.
    /// </summary>
    public static Entitas.IMatcher Jumping {
        get {
            if(_matcherJumping == null) {
                var matcher = (Entitas.Matcher)Entitas.Matcher.AllOf(
                    GameComponentIds.Jumping
                );
                matcher.componentNames = GameComponentIds.componentNames;
                _matcherJumping = matcher;
            }

            return _matcherJumping;
        }
    }

    /// <summary>
    /// Keyed on JumpingSystem; it is independent of the Jumping matcher just above.
    /// </summary>
    public static Entitas.IMatcher JumpingSystem {
        get {
            if(_matcherJumpingSystem == null) {
                var matcher = (Entitas.Matcher)Entitas.Matcher.AllOf(
                    GameComponentIds.JumpingSystem
                );
                matcher.componentNames = GameComponentIds.componentNames;
                _matcherJumpingSystem = matcher;
            }

            return _matcherJumpingSystem;
        }
    }

    /// <summary>
    /// Selects entities that carry Lifetime; the value stored in the component plays no part in the
    /// match.
    /// </summary>
    public static Entitas.IMatcher Lifetime {
        get {
            if(_matcherLifetime == null) {
                var matcher = (Entitas.Matcher)Entitas.Matcher.AllOf(
                    GameComponentIds.Lifetime
                );
                matcher.componentNames = GameComponentIds.componentNames;
                _matcherLifetime = matcher;
            }

            return _matcherLifetime;
        }
    }

    /// <summary>
    /// LifetimeSystem matcher, built with the same single-index AllOf pattern.
    /// </summary>
    public static Entitas.IMatcher LifetimeSystem {
        get {
            if(_matcherLifetimeSystem == null) {
                var matcher = (Entitas.Matcher)Entitas.Matcher.AllOf(
                    GameComponentIds.LifetimeSystem
                );
                matcher.componentNames = GameComponentIds.componentNames;
                _matcherLifetimeSystem = matcher;
            }

            return _matcherLifetimeSystem;
        }
    }

    /// <summary>
    /// Matches Obstacle entities by presence only.
    /// </summary>
    public static Entitas.IMatcher Obstacle {
        get {
            if(_matcherObstacle == null) {
                var matcher = (Entitas.Matcher)Entitas.Matcher.AllOf(
                    GameComponentIds.Obstacle
                );
                matcher.componentNames = GameComponentIds.componentNames;
                _matcherObstacle = matcher;
            }

            return _matcherObstacle;
        }
    }

    /// <summary>
    /// Parallax getter. The first call pays for construction and later calls are plain field reads.
    /// </summary>
    public static Entitas.IMatcher Parallax {
        get {
            if(_matcherParallax == null) {
                var matcher = (Entitas.Matcher)Entitas.Matcher.AllOf(
                    GameComponentIds.Parallax
                );
                matcher.componentNames = GameComponentIds.componentNames;
                _matcherParallax = matcher;
            }

            return _matcherParallax;
        }
    }

    /// <summary>
    /// Player, PlayerHit, PlayerState and PlayerStateSystem are four distinct indices, so matching
    /// Player says nothing about the other three.
    /// </summary>
    public static Entitas.IMatcher Player {
        get {
            if(_matcherPlayer == null) {
                var matcher = (Entitas.Matcher)Entitas.Matcher.AllOf(
                    GameComponentIds.Player
                );
                matcher.componentNames = GameComponentIds.componentNames;
                _matcherPlayer = matcher;
            }

            return _matcherPlayer;
        }
    }

    /// <summary>
    /// Matcher for PlayerHit, built lazily and kept in its own field.
    /// </summary>
    public static Entitas.IMatcher PlayerHit {
        get {
            if(_matcherPlayerHit == null) {
                var matcher = (Entitas.Matcher)Entitas.Matcher.AllOf(
                    GameComponentIds.PlayerHit
                );
                matcher.componentNames = GameComponentIds.componentNames;
                _matcherPlayerHit = matcher;
            }

            return _matcherPlayerHit;
        }
    }

    /// <summary>
    /// Selects entities holding PlayerState, without looking at the state stored inside it.
    /// </summary>
    public static Entitas.IMatcher PlayerState {
        get {
            if(_matcherPlayerState == null) {
                var matcher = (Entitas.Matcher)Entitas.Matcher.AllOf(
                    GameComponentIds.PlayerState
                );
                matcher.componentNames = GameComponentIds.componentNames;
                _matcherPlayerState = matcher;
            }

            return _matcherPlayerState;
        }
    }

    /// <summary>
    /// Keyed on PlayerStateSystem; it is separate from the PlayerState matcher above.
    /// </summary>
    public static Entitas.IMatcher PlayerStateSystem {
        get {
            if(_matcherPlayerStateSystem == null) {
                var matcher = (Entitas.Matcher)Entitas.Matcher.AllOf(
                    GameComponentIds.PlayerStateSystem
                );
                matcher.componentNames = GameComponentIds.componentNames;
                _matcherPlayerStateSystem = matcher;
            }

            return _matcherPlayerStateSystem;
        }
    }

    /// <summary>
    /// Matches any entity that has Position, whether or not it also has Velocity.
    /// </summary>
    public static Entitas.IMatcher Position {
        get {
            if(_matcherPosition == null) {
                var matcher = (Entitas.Matcher)Entitas.Matcher.AllOf(
                    GameComponentIds.Position
                );
                matcher.componentNames = GameComponentIds.componentNames;
                _matcherPosition = matcher;
            }

            return _matcherPosition;
        }
    }

    /// <summary>
    /// Prefab matcher, labelled through the shared componentNames array.
    /// </summary>
    public static Entitas.IMatcher Prefab {
        get {
            if(_matcherPrefab == null) {
                var matcher = (Entitas.Matcher)Entitas.Matcher.AllOf(
                    GameComponentIds.Prefab
                );
                matcher.componentNames = GameComponentIds.componentNames;
                _matcherPrefab = matcher;
            }

            return _matcherPrefab;
        }
    }

    /// <summary>
    /// RemoveViewSystem pairs with AddViewSystem by name only; each uses its own index and its own
    /// cached matcher.
    /// </summary>
    public static Entitas.IMatcher RemoveViewSystem {
        get {
            if(_matcherRemoveViewSystem == null) {
                var matcher = (Entitas.Matcher)Entitas.Matcher.AllOf(
                    GameComponentIds.RemoveViewSystem
                );
                matcher.componentNames = GameComponentIds.componentNames;
                _matcherRemoveViewSystem = matcher;
            }

            return _matcherRemoveViewSystem;
        }
    }

    /// <summary>
    /// Presence test for Rolling.
    /// </summary>
    public static Entitas.IMatcher Rolling {
        get {
            if(_matcherRolling == null) {
                var matcher = (Entitas.Matcher)Entitas.Matcher.AllOf(
                    GameComponentIds.Rolling
                );
                matcher.componentNames = GameComponentIds.componentNames;
                _matcherRolling = matcher;
            }

            return _matcherRolling;
        }
    }

    /// <summary>
    /// Matches Rotation; an entity that has AngularVelocity but no Rotation does not match.
    /// </summary>
    public static Entitas.IMatcher Rotation {
        get {
            if(_matcherRotation == null) {
                var matcher = (Entitas.Matcher)Entitas.Matcher.AllOf(
                    GameComponentIds.Rotation
                );
                matcher.componentNames = GameComponentIds.componentNames;
                _matcherRotation = matcher;
            }

            return _matcherRotation;
        }
    }

    /// <summary>
    /// RotationSystem getter, cached after its first build.
    /// </summary>
    public static Entitas.IMatcher RotationSystem {
        get {
            if(_matcherRotationSystem == null) {
                var matcher = (Entitas.Matcher)Entitas.Matcher.AllOf(
                    GameComponentIds.RotationSystem
                );
                matcher.componentNames = GameComponentIds.componentNames;
                _matcherRotationSystem = matcher;
            }

            return _matcherRotationSystem;
        }
    }

    /// <summary>
    /// RunVelocity and Velocity are different indices, so neither matcher accepts entities that
    /// hold only the other component.
    /// </summary>
    public static Entitas.IMatcher RunVelocity {
        get {
            if(_matcherRunVelocity == null) {
                var matcher = (Entitas.Matcher)Entitas.Matcher.AllOf(
                    GameComponentIds.RunVelocity
                );
                matcher.componentNames = GameComponentIds.componentNames;
                _matcherRunVelocity = matcher;
            }

            return _matcherRunVelocity;
        }
    }

    /// <summary>
    /// SceneObject and Scenery below look alike but use different ids and separate backing fields.
    /// </summary>
    public static Entitas.IMatcher SceneObject {
        get {
            if(_matcherSceneObject == null) {
                var matcher = (Entitas.Matcher)Entitas.Matcher.AllOf(
                    GameComponentIds.SceneObject
                );
                matcher.componentNames = GameComponentIds.componentNames;
                _matcherSceneObject = matcher;
            }

            return _matcherSceneObject;
        }
    }

    /// <summary>
    /// Scenery matcher, built from GameComponentIds.Scenery on its first read.
    /// </summary>
    public static Entitas.IMatcher Scenery {
        get {
            if(_matcherScenery == null) {
                var matcher = (Entitas.Matcher)Entitas.Matcher.AllOf(
                    GameComponentIds.Scenery
                );
                matcher.componentNames = GameComponentIds.componentNames;
                _matcherScenery = matcher;
            }

            return _matcherScenery;
        }
    }

    /// <summary>
    /// Matches entities holding Score, regardless of the number stored in the component.
    /// </summary>
    public static Entitas.IMatcher Score {
        get {
            if(_matcherScore == null) {
                var matcher = (Entitas.Matcher)Entitas.Matcher.AllOf(
                    GameComponentIds.Score
                );
                matcher.componentNames = GameComponentIds.componentNames;
                _matcherScore = matcher;
            }

            return _matcherScore;
        }
    }

    /// <summary>
    /// ScoreSystem getter, built once and reused afterwards.
    /// </summary>
    public static Entitas.IMatcher ScoreSystem {
        get {
            if(_matcherScoreSystem == null) {
                var matcher = (Entitas.Matcher)Entitas.Matcher.AllOf(
                    GameComponentIds.ScoreSystem
                );
                matcher.componentNames = GameComponentIds.componentNames;
                _matcherScoreSystem = matcher;
            }

            return _matcherScoreSystem;
        }
    }

    /// <summary>
    /// Selects entities that carry SineMove.
    /// </summary>
    public static Entitas.IMatcher SineMove {
        get {
            if(_matcherSineMove == null) {
                var matcher = (Entitas.Matcher)Entitas.Matcher.AllOf(
                    GameComponentIds.SineMove
                );
                matcher.componentNames = GameComponentIds.componentNames;
                _matcherSineMove = matcher;
            }

            return _matcherSineMove;
        }
    }

    /// <summary>
    /// Keyed on SineMoveSystem; it is separate from SineMove's matcher.
    /// </summary>
    public static Entitas.IMatcher SineMoveSystem {
        get {
            if(_matcherSineMoveSystem == null) {
                var matcher = (Entitas.Matcher)Entitas.Matcher.AllOf(
                    GameComponentIds.SineMoveSystem
                );
                matcher.componentNames = GameComponentIds.componentNames;
                _matcherSineMoveSystem = matcher;
            }

            return _matcherSineMoveSystem;
        }
    }

    /// <summary>
    /// Spawn matcher, created lazily like the rest.
    /// </summary>
    public static Entitas.IMatcher Spawn {
        get {
            if(_matcherSpawn == null) {
                var matcher = (Entitas.Matcher)Entitas.Matcher.AllOf(
                    GameComponentIds.Spawn
                );
                matcher.componentNames = GameComponentIds.componentNames;
                _matcherSpawn = matcher;
            }

            return _matcherSpawn;
        }
    }

    /// <summary>
    /// Presence test for Speed. The speed value itself is never examined by the matcher.
    /// </summary>
    public static Entitas.IMatcher Speed {
        get {
            if(_matcherSpeed == null) {
                var matcher = (Entitas.Matcher)Entitas.Matcher.AllOf(
                    GameComponentIds.Speed
                );
                matcher.componentNames = GameComponentIds.componentNames;
                _matcherSpeed = matcher;
            }

            return _matcherSpeed;
        }
    }

    /// <summary>
    /// Stanza, StanzaDestructId, StanzaDestructSystem and StanzaUpdateSystem are four indices with
    /// four cached matchers; none of them implies another.
    /// </summary>
    public static Entitas.IMatcher Stanza {
        get {
            if(_matcherStanza == null) {
                var matcher = (Entitas.Matcher)Entitas.Matcher.AllOf(
                    GameComponentIds.Stanza
                );
                matcher.componentNames = GameComponentIds.componentNames;
                _matcherStanza = matcher;
            }

            return _matcherStanza;
        }
    }

    /// <summary>
    /// Matches entities that have StanzaDestructId, whatever id the component holds.
    /// </summary>
    public static Entitas.IMatcher StanzaDestructId {
        get {
            if(_matcherStanzaDestructId == null) {
                var matcher = (Entitas.Matcher)Entitas.Matcher.AllOf(
                    GameComponentIds.StanzaDestructId
                );
                matcher.componentNames = GameComponentIds.componentNames;
                _matcherStanzaDestructId = matcher;
            }

            return _matcherStanzaDestructId;
        }
    }

    /// <summary>
    /// StanzaDestructSystem getter, following the same null-check-then-build path.
    /// </summary>
    public static Entitas.IMatcher StanzaDestructSystem {
        get {
            if(_matcherStanzaDestructSystem == null) {
                var matcher = (Entitas.Matcher)Entitas.Matcher.AllOf(
                    GameComponentIds.StanzaDestructSystem
                );
                matcher.componentNames = GameComponentIds.componentNames;
                _matcherStanzaDestructSystem = matcher;
            }

            return _matcherStanzaDestructSystem;
        }
    }

    /// <summary>
    /// Matcher keyed on StanzaUpdateSystem.
    /// </summary>
    public static Entitas.IMatcher StanzaUpdateSystem {
        get {
            if(_matcherStanzaUpdateSystem == null) {
                var matcher = (Entitas.Matcher)Entitas.Matcher.AllOf(
                    GameComponentIds.StanzaUpdateSystem
                );
                matcher.componentNames = GameComponentIds.componentNames;
                _matcherStanzaUpdateSystem = matcher;
            }

            return _matcherStanzaUpdateSystem;
        }
    }

    /// <summary>
    /// Selects Throwing entities by the presence of the component alone.
    /// </summary>
    public static Entitas.IMatcher Throwing {
        get {
            if(_matcherThrowing == null) {
                var matcher = (Entitas.Matcher)Entitas.Matcher.AllOf(
                    GameComponentIds.Throwing
                );
                matcher.componentNames = GameComponentIds.componentNames;
                _matcherThrowing = matcher;
            }

            return _matcherThrowing;
        }
    }

    /// <summary>
    /// Inside GameMatcher an unqualified Time refers to this property. Time, TimeScale and Timer
    /// differ only in the index and the field they use.
    /// </summary>
    public static Entitas.IMatcher Time {
        get {
            if(_matcherTime == null) {
                var matcher = (Entitas.Matcher)Entitas.Matcher.AllOf(
                    GameComponentIds.Time
                );
                matcher.componentNames = GameComponentIds.componentNames;
                _matcherTime = matcher;
            }

            return _matcherTime;
        }
    }

    /// <summary>
    /// TimeScale matcher; it matches on presence, not on the scale value the component holds.
    /// </summary>
    public static Entitas.IMatcher TimeScale {
        get {
            if(_matcherTimeScale == null) {
                var matcher = (Entitas.Matcher)Entitas.Matcher.AllOf(
                    GameComponentIds.TimeScale
                );
                matcher.componentNames = GameComponentIds.componentNames;
                _matcherTimeScale = matcher;
            }

            return _matcherTimeScale;
        }
    }

    /// <summary>
    /// Timer getter, built once and then served from _matcherTimer.
    /// </summary>
    public static Entitas.IMatcher Timer {
        get {
            if(_matcherTimer == null) {
                var matcher = (Entitas.Matcher)Entitas.Matcher.AllOf(
                    GameComponentIds.Timer
                );
                matcher.componentNames = GameComponentIds.componentNames;
                _matcherTimer = matcher;
            }

            return _matcherTimer;
        }
    }

    /// <summary>
    /// Keyed on UpdateTransformSystem, with its own backing field.
    /// </summary>
    public static Entitas.IMatcher UpdateTransformSystem {
        get {
            if(_matcherUpdateTransformSystem == null) {
                var matcher = (Entitas.Matcher)Entitas.Matcher.AllOf(
                    GameComponentIds.UpdateTransformSystem
                );
                matcher.componentNames = GameComponentIds.componentNames;
                _matcherUpdateTransformSystem = matcher;
            }

            return _matcherUpdateTransformSystem;
        }
    }

    /// <summary>
    /// Matches entities that have Velocity; RunVelocity alone is not enough.
    /// </summary>
    public static Entitas.IMatcher Velocity {
        get {
            if(_matcherVelocity == null) {
                var matcher = (Entitas.Matcher)Entitas.Matcher.AllOf(
                    GameComponentIds.Velocity
                );
                matcher.componentNames = GameComponentIds.componentNames;
                _matcherVelocity = matcher;
            }

            return _matcherVelocity;
        }
    }

    /// <summary>
    /// VelocitySystem matcher, independent of the Velocity matcher above.
    /// </summary>
    public static Entitas.IMatcher VelocitySystem {
        get {
            if(_matcherVelocitySystem == null) {
                var matcher = (Entitas.Matcher)Entitas.Matcher.AllOf(
                    GameComponentIds.VelocitySystem
                );
                matcher.componentNames = GameComponentIds.componentNames;
                _matcherVelocitySystem = matcher;
            }

            return _matcherVelocitySystem;
        }
    }

    /// <summary>
    /// View is not implied by AddViewSystem or RemoveViewSystem; each of the three components is
    /// tested on its own.
    /// </summary>
    public static Entitas.IMatcher View {
        get {
            if(_matcherView == null) {
                var matcher = (Entitas.Matcher)Entitas.Matcher.AllOf(
                    GameComponentIds.View
                );
                matcher.componentNames = GameComponentIds.componentNames;
                _matcherView = matcher;
            }

            return _matcherView;
        }
    }

    /// <summary>
    /// Last getter, for WatchedEntity, following the same lazy pattern as all the others.
    /// </summary>
    public static Entitas.IMatcher WatchedEntity {
        get {
            if(_matcherWatchedEntity == null) {
                var matcher = (Entitas.Matcher)Entitas.Matcher.AllOf(
                    GameComponentIds.WatchedEntity
                );
                matcher.componentNames = GameComponentIds.componentNames;
                _matcherWatchedEntity = matcher;
            }

            // Returns the cached instance, so repeated reads allocate nothing further.
            return _matcherWatchedEntity;
        }
    }
}
