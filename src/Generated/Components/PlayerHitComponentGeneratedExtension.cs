/*
 * Exposes a PlayerHit tag on Entity through isPlayerHit and the chainable IsPlayerHit. It also
 * exposes the tag on Pool as a bool that is true when some entity carries it.
 */
namespace Entitas {
    public partial class Entity {
        /// <summary>
        /// One static instance is added to every entity that sets the tag.
        /// </summary>
        static readonly PlayerHitComponent playerHitComponent = new PlayerHitComponent();

        public bool isPlayerHit {
            get { return HasComponent(GameComponentIds.PlayerHit); }
            set {
                if(value != isPlayerHit) {
                    if(value) {
                        AddComponent(GameComponentIds.PlayerHit, playerHitComponent);
                    } else {
                        RemoveComponent(GameComponentIds.PlayerHit);
                    }
                }
            }
        }

        public Entity IsPlayerHit(bool value) {
            isPlayerHit = value;
            return this;
        }
    }

    public partial class Pool {
        public Entity playerHitEntity { get { return GetGroup(GameMatcher.PlayerHit).GetSingleEntity(); } }

        public bool isPlayerHit {
            get { return playerHitEntity != null; }
            set {
                var entity = playerHitEntity;
                // Setting true with no tagged entity creates a new entity just to carry the tag.
                // Setting false destroys the tagged entity itself, not only its tag. Setting the
                // current state does nothing.
                if(value != (entity != null)) {
                    if(value) {
                        CreateEntity().isPlayerHit = true;
                    } else {
                        DestroyEntity(entity);
                    }
                }
            }
        }
    }
}
