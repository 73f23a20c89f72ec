/*
 * When an entity with a View gains Destroy, calls DoPreDestroy on each EntityHandle in the view's
 * hierarchy, destroys the GameObject and removes the View component.
 */
using System.Collections.Generic;
using Entitas;
using UnityEngine;

[Game]
public class RemoveViewSystem : IReactiveSystem, ISystem, IEnsureComponents {
    public TriggerOnEvent trigger {
        get {
            return GameMatcher.Destroy.OnEntityAdded();
        }
    }
    public IMatcher ensureComponents {
        get {
            return GameMatcher.View;
        }
    }

    public void Execute(List<Entity> entities) {
        foreach (var e in entities) {
            var handles = e.view.gameObject.GetComponentsInChildren<EntityHandle>();
            foreach (var h in handles) {
                h.DoPreDestroy();
            }
            // Unity defers Destroy to the end of the frame, so the handles' pre-destroy work above
            // runs while the object is still intact.
            Object.Destroy(e.view.gameObject); 
            e.RemoveView();
        }
    }
}
