/*
 * Gives Entity typed access to a SceneObjectComponent pairing a string path with a GameObject
 * field named orCreate. It offers a presence check and Add, Replace and Remove methods that each
 * store a newly built component.
 */
namespace Entitas {
    public partial class Entity {
        public SceneObjectComponent sceneObject { get { return (SceneObjectComponent)GetComponent(GameComponentIds.SceneObject); } }

        public bool hasSceneObject { get { return HasComponent(GameComponentIds.SceneObject); } }

        /// <summary>
        /// Both values are stored without checks, so a null or empty path, or a null GameObject, is
        /// kept as given.
        /// </summary>
        public Entity AddSceneObject(string newPath, UnityEngine.GameObject newOrCreate) {
            var component = new SceneObjectComponent();
            component.path = newPath;
            component.orCreate = newOrCreate;
            return AddComponent(GameComponentIds.SceneObject, component);
        }

        public Entity ReplaceSceneObject(string newPath, UnityEngine.GameObject newOrCreate) {
            var component = new SceneObjectComponent();
            component.path = newPath;
            component.orCreate = newOrCreate;
            return ReplaceComponent(GameComponentIds.SceneObject, component);
        }

        public Entity RemoveSceneObject() {
            return RemoveComponent(GameComponentIds.SceneObject);
        }
    }
}
