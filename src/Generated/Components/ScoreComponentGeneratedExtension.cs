/*
 * Gives typed access to a ScoreComponent with two floats, value and multiplier, on each entity and
 * as a single-holder shortcut on Pool. Pool finds the holder through the GameMatcher.Score group.
 * SetScore creates it and refuses a second one, ReplaceScore updates or creates it, and
 * RemoveScore destroys the holder entity.
 */
namespace Entitas {
    public partial class Entity {
        public ScoreComponent score { get { return (ScoreComponent)GetComponent(GameComponentIds.Score); } }

        public bool hasScore { get { return HasComponent(GameComponentIds.Score); } }

        public Entity AddScore(float newValue, float newMultiplier) {
            var component = new ScoreComponent();
            component.value = newValue;
            component.multiplier = newMultiplier;
            return AddComponent(GameComponentIds.Score, component);
        }

        public Entity ReplaceScore(float newValue, float newMultiplier) {
            var component = new ScoreComponent();
            component.value = newValue;
            component.multiplier = newMultiplier;
            return ReplaceComponent(GameComponentIds.Score, component);
        }

        public Entity RemoveScore() {
            return RemoveComponent(GameComponentIds.Score);
        }
    }

    public partial class Pool {
        public Entity scoreEntity { get { return GetGroup(GameMatcher.Score).GetSingleEntity(); } }

        /// <summary>
        /// Dereferences scoreEntity directly, so it throws NullReferenceException when no holder
        /// exists; test hasScore first.
        /// </summary>
        public ScoreComponent score { get { return scoreEntity.score; } }

        public bool hasScore { get { return scoreEntity != null; } }

        public Entity SetScore(float newValue, float newMultiplier) {
            if(hasScore) {
                throw new System.InvalidOperationException("Could not set Score: the pool already has an entity with ScoreComponent. Use pool.ReplaceScore() instead.");
            }
            var entity = CreateEntity();
            entity.AddScore(newValue, newMultiplier);
            return entity;
        }

        /// <summary>
        /// Both fields are replaced together. To add points while keeping the multiplier, pass the
        /// current one back; for example, ReplaceScore(s.value + 10f, s.multiplier) turns value 40
        /// into 50.
        /// </summary>
        public Entity ReplaceScore(float newValue, float newMultiplier) {
            var entity = scoreEntity;
            if(entity == null) {
                entity = SetScore(newValue, newMultiplier);
            } else {
                entity.ReplaceScore(newValue, newMultiplier);
            }

            return entity;
        }

        public void RemoveScore() {
            DestroyEntity(scoreEntity);
        }
    }
}
