/*
 * Exposes a Spawn tag on Entity through a bool and a chainable setter backed by one shared static
 * component. It also exposes the tag on Pool as a bool that is true when some entity carries it.
 */
namespace Entitas {
    public partial class Entity {
        static readonly SpawnComponent spawnComponent = new SpawnComponent();

        public bool isSpawn {
            get { return HasComponent(GameComponentIds.Spawn); }
            set {
                if(value != isSpawn) {
                    if(value) {
                        AddComponent(GameComponentIds.Spawn, spawnComponent);
                    } else {
                        RemoveComponent(GameComponentIds.Spawn);
                    }
                }
            }
        }

        public Entity IsSpawn(bool value) {
            isSpawn = value;
            return this;
        }
    }

    public partial class Pool {
        public Entity spawnEntity { get { return GetGroup(GameMatcher.Spawn).GetSingleEntity(); } }

        public bool isSpawn {
            get { return spawnEntity != null; }
            set {
                var entity = spawnEntity;
                // On a change to true, this creates a new entity whose only job is to carry the
                // tag. On a change to false, it destroys the tagged entity. Setting the current
                // state does nothing.
                if(value != (entity != null)) {
                    if(value) {
                        CreateEntity().isSpawn = true;
                    } else {
                        DestroyEntity(entity);
                    }
                }
            }
        }
    }
}
