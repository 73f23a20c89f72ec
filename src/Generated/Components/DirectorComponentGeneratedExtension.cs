/*
 * Gives typed access to a DirectorComponent holding a StanzaSequence, both on each entity and as a
 * single-holder shortcut on Pool. The Pool members find the holder through the group for
 * GameMatcher.Director and its single entity. SetDirector creates that holder, ReplaceDirector
 * creates or updates it, and RemoveDirector destroys the whole holder entity.
 */
namespace Entitas {
    public partial class Entity {
        public DirectorComponent director { get { return (DirectorComponent)GetComponent(GameComponentIds.Director); } }

        public bool hasDirector { get { return HasComponent(GameComponentIds.Director); } }

        public Entity AddDirector(LorveRo.Game.Features.Director.StanzaSequence newStanzas) {
            var component = new DirectorComponent();
            component.stanzas = newStanzas;
            return AddComponent(GameComponentIds.Director, component);
        }

        public Entity ReplaceDirector(LorveRo.Game.Features.Director.StanzaSequence newStanzas) {
            var component = new DirectorComponent();
            component.stanzas = newStanzas;
            return ReplaceComponent(GameComponentIds.Director, component);
        }

        public Entity RemoveDirector() {
            return RemoveComponent(GameComponentIds.Director);
        }
    }

    public partial class Pool {
        public Entity directorEntity { get { return GetGroup(GameMatcher.Director).GetSingleEntity(); } }

        /// <summary>
        /// This reads directorEntity without a null check. When no entity holds the component, the
        /// member access throws NullReferenceException, so test hasDirector first.
        /// </summary>
        public DirectorComponent director { get { return directorEntity.director; } }

        public bool hasDirector { get { return directorEntity != null; } }

        public Entity SetDirector(LorveRo.Game.Features.Director.StanzaSequence newStanzas) {
            // Enforces the one-holder rule: a second holder is refused with
            // InvalidOperationException rather than created.
            if(hasDirector) {
                throw new System.InvalidOperationException("Could not set Director: the pool already has an entity with DirectorComponent. Use pool.ReplaceDirector() instead.");
            }
            var entity = CreateEntity();
            entity.AddDirector(newStanzas);
            return entity;
        }

        public Entity ReplaceDirector(LorveRo.Game.Features.Director.StanzaSequence newStanzas) {
            var entity = directorEntity;
            // If there is no holder yet, this falls through to SetDirector; otherwise it updates
            // the existing holder. Either way it returns that holder.
            if(entity == null) {
                entity = SetDirector(newStanzas);
            } else {
                entity.ReplaceDirector(newStanzas);
            }

            return entity;
        }

        public void RemoveDirector() {
            DestroyEntity(directorEntity);
        }
    }
}
