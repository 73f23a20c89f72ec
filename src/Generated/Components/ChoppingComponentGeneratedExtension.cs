/*
 * Exposes the data-free Chopping flag as a bool, both on entities and on the pool, where it is
 * read from the single entity in the Chopping group.
 */
namespace Entitas {
    public partial class Entity {
        /// <summary>
        /// One shared instance is added to every entity flagged as chopping.
        /// </summary>
        static readonly ChoppingComponent choppingComponent = new ChoppingComponent();

        public bool isChopping {
            get { return HasComponent(GameComponentIds.Chopping); }
            set {
                // Acts only on a change, so setting true twice adds the component once.
                if(value != isChopping) {
                    if(value) {
                        AddComponent(GameComponentIds.Chopping, choppingComponent);
                    } else {
                        RemoveComponent(GameComponentIds.Chopping);
                    }
                }
            }
        }

        public Entity IsChopping(bool value) {
            isChopping = value;
            return this;
        }
    }

    public partial class Pool {
        public Entity choppingEntity { get { return GetGroup(GameMatcher.Chopping).GetSingleEntity(); } }

        public bool isChopping {
            get { return choppingEntity != null; }
            set {
                var entity = choppingEntity;
                if(value != (entity != null)) {
                    if(value) {
                        // Setting the pool flag makes a new entity carrying only this flag, and
                        // clearing it destroys that entity whole.
                        CreateEntity().isChopping = true;
                    } else {
                        DestroyEntity(entity);
                    }
                }
            }
        }
    }
}
