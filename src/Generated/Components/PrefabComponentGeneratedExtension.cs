/*
 * Gives Entity typed access to a PrefabComponent holding a GameObject, a parent GameObject and a
 * Vector3 scale. It offers a presence check and Add, Replace and Remove methods that each store a
 * newly built component.
 */
namespace Entitas {
    public partial class Entity {
        public PrefabComponent prefab { get { return (PrefabComponent)GetComponent(GameComponentIds.Prefab); } }

        public bool hasPrefab { get { return HasComponent(GameComponentIds.Prefab); } }

        /// <summary>
        /// The two GameObjects are stored as references. Vector3 is a struct, so scale is copied,
        /// and later edits to the caller's variable do not reach the component.
        /// </summary>
        public Entity AddPrefab(UnityEngine.GameObject newGameObject, UnityEngine.GameObject newParent, UnityEngine.Vector3 newScale) {
            var component = new PrefabComponent();
            component.gameObject = newGameObject;
            component.parent = newParent;
            component.scale = newScale;
            return AddComponent(GameComponentIds.Prefab, component);
        }

        public Entity ReplacePrefab(UnityEngine.GameObject newGameObject, UnityEngine.GameObject newParent, UnityEngine.Vector3 newScale) {
            var component = new PrefabComponent();
            component.gameObject = newGameObject;
            component.parent = newParent;
            component.scale = newScale;
            return ReplaceComponent(GameComponentIds.Prefab, component);
        }

        public Entity RemovePrefab() {
            return RemoveComponent(GameComponentIds.Prefab);
        }
    }
}
