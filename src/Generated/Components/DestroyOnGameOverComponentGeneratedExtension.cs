/*
 * Exposes a DestroyOnGameOver tag on Entity as a readable and settable bool, plus a chainable
 * setter. All tagged entities share one static component instance.
 */
namespace Entitas {
    public partial class Entity {
        static readonly DestroyOnGameOverComponent destroyOnGameOverComponent = new DestroyOnGameOverComponent();

        public bool isDestroyOnGameOver {
            get { return HasComponent(GameComponentIds.DestroyOnGameOver); }
            set {
                // The setter acts only when the value changes. Setting true twice adds the tag
                // once, and setting false on an untagged entity makes no call.
                if(value != isDestroyOnGameOver) {
                    if(value) {
                        AddComponent(GameComponentIds.DestroyOnGameOver, destroyOnGameOverComponent);
                    } else {
                        RemoveComponent(GameComponentIds.DestroyOnGameOver);
                    }
                }
            }
        }

        public Entity IsDestroyOnGameOver(bool value) {
            isDestroyOnGameOver = value;
            return this;
        }
    }
}
