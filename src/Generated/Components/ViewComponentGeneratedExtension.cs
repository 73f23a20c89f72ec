/*
 * Links an entity to a Unity GameObject by holding it in a ViewComponent, with add, replace, read
 * and remove under GameComponentIds.View.
 */
namespace Entitas {
    public partial class Entity {
        public ViewComponent view { get { return (ViewComponent)GetComponent(GameComponentIds.View); } }

        public bool hasView { get { return HasComponent(GameComponentIds.View); } }

        public Entity AddView(UnityEngine.GameObject newGameObject) {
            var component = new ViewComponent();
            component.gameObject = newGameObject;
            return AddComponent(GameComponentIds.View, component);
        }

        public Entity ReplaceView(UnityEngine.GameObject newGameObject) {
            var component = new ViewComponent();
            component.gameObject = newGameObject;
            return ReplaceComponent(GameComponentIds.View, component);
        }

        /// <summary>
        /// Removes only the component that holds the reference; nothing here destroys the
        /// GameObject.
        /// </summary>
        public Entity RemoveView() {
            return RemoveComponent(GameComponentIds.View);
        }
    }
}
