/*
 * Copies Position and Rotation onto the view's local transform when the trigger reports either
 * component added on an entity with a View. Rotation is applied around z only, as a single angle.
 */
using System.Collections.Generic;
using Entitas;
using UnityEngine;

[Game]
public class UpdateTransformSystem : IReactiveSystem, ISystem, IEnsureComponents {
    IMatcher IEnsureComponents.ensureComponents {
        get {
            return GameMatcher.View;
        }
    }

    public TriggerOnEvent trigger {
        get {
            return Matcher.AnyOf(
                GameMatcher.Position,
                GameMatcher.Rotation
            ).OnEntityAdded();
        }
    }

    public void Execute(List<Entity> entities) {
        foreach (Entity e in entities) {
            var tr = e.view.gameObject.transform;
            
            if (e.hasPosition) {
                var pos = e.position;
                // The position is local, matching AddViewForEntity, which places views at
                // localPosition under their parent.
                tr.localPosition = new Vector3(pos.x, pos.y, pos.z);
            }
            
            if (e.hasRotation) {
                var rot = e.rotation;
                // Quaternion.Euler takes degrees, so angle is treated as degrees about the z axis.
                tr.localRotation = Quaternion.Euler(0, 0, rot.angle);
            }
        }
    }
}
