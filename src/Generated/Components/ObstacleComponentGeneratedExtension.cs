/*
 * Gives Entity typed access to an ObstacleComponent pairing an ObstacleType with an int count,
 * lines. It offers a casting getter, a presence check, and Add, Replace and Remove methods that
 * each store a new component.
 */
namespace Entitas {
    public partial class Entity {
        public ObstacleComponent obstacle { get { return (ObstacleComponent)GetComponent(GameComponentIds.Obstacle); } }

        public bool hasObstacle { get { return HasComponent(GameComponentIds.Obstacle); } }

        /// <summary>
        /// Neither argument is checked, so a zero or negative lines count is stored unchanged.
        /// </summary>
        public Entity AddObstacle(ObstacleType newType, int newLines) {
            var component = new ObstacleComponent();
            component.type = newType;
            component.lines = newLines;
            return AddComponent(GameComponentIds.Obstacle, component);
        }

        public Entity ReplaceObstacle(ObstacleType newType, int newLines) {
            var component = new ObstacleComponent();
            component.type = newType;
            component.lines = newLines;
            return ReplaceComponent(GameComponentIds.Obstacle, component);
        }

        public Entity RemoveObstacle() {
            return RemoveComponent(GameComponentIds.Obstacle);
        }
    }
}
