/*
 * Gives game entities a Unity GameObject view. AddViewSystem reacts when a Prefab or SceneObject
 * component is added and passes each entity to AddViewForEntity, with the "Views" object found at
 * Initialize as the fallback parent. The helper either instantiates the prefab under its parent or
 * looks up an existing object by scene path, spawning a fallback prefab if the path is absent. It
 * then adds a View component and points the EntityHandles in the object's hierarchy at the entity.
 * Each failure is logged and leaves the entity without a view.
 */
using System.Collections.Generic;
using Entitas;
using UnityEngine;

public static class EntityViewHelper {
    public static Entity AddViewForEntity(this Entity entity, GameObject backupParent) {
        // Having both components is rejected rather than resolved by picking one, and the entity
        // is returned unchanged.
        if (entity.hasPrefab && entity.hasSceneObject) {
            Debug.LogError("Entities should not have both prefab and scene object components. (" + entity + ")");
            return entity;
        }

        GameObject gameObject = null;
        if (entity.hasPrefab) {
            // A null prefab parent falls back to the shared container passed in by the caller.
            var parent = entity.prefab.parent ?? backupParent;
            gameObject = InstantiatePrefab(entity.prefab.gameObject, parent, GetPosition(entity), entity.prefab.scale);
        } else if (entity.hasSceneObject) {
            gameObject = FindSceneObject(entity, backupParent);
        }

        if (gameObject == null) {
            Debug.LogError("Could not create view for entity " + entity);
            return entity;
        }

        // Both AddView and SetEntityHandle return the entity, so the whole call chains back to the
        // caller.
        return entity.AddView(gameObject).SetEntityHandle(gameObject);
    }

    public static Entity AddViewForPrefab(this Entity entity, GameObject prefab, GameObject parent, Vector3 scale) {
        var view = InstantiatePrefab(prefab, parent, GetPosition(entity), scale);
        if (view == null) {
            Debug.LogError("Could not create view for prefab.");
            return entity;
        }
        return entity.AddView(view).SetEntityHandle(view);
    }

    private static GameObject InstantiatePrefab(GameObject prefab, GameObject parent, Vector3 position, Vector3 scale) {
        var go = Object.Instantiate(prefab);
        // The parent is set before the local position, so the entity's position is read relative
        // to the parent.
        go.transform.parent = parent.transform;
        go.transform.localPosition = position;
        // Reparenting through the parent property keeps world rotation, so this uses the
        // instance's original rotation as its local rotation.
        go.transform.localRotation = go.transform.rotation;
        go.transform.localScale = scale;
        return go;
    }

    private static GameObject FindSceneObject(Entity e, GameObject backupParent) {
        var go = GameObject.Find(e.sceneObject.path);
        if (go != null) {
            return go;
        } else if (e.sceneObject.orCreate != null) {
            return InstantiatePrefab(e.sceneObject.orCreate, backupParent, GetPosition(e), Vector3.one);
        } else {
            Debug.LogError("Could not locate view at scene path '" + e.sceneObject.path + "' (" + e + ")");
            return null;
        }
    }

    private static Entity SetEntityHandle(this Entity entity, GameObject obj) {
        // GetComponentsInChildren includes the object itself. If no handle exists, one is added to
        // the root; otherwise every existing handle is repointed and none is added.
        var handles = obj.GetComponentsInChildren<EntityHandle>();
        if (handles.Length == 0) {
            var handle = obj.AddComponent<EntityHandle>();
            handle.Entity = entity;
        } else {
            foreach (var handle in handles) {
                handle.Entity = entity;
            }
        }

        return entity;
    }

    private static Vector3 GetPosition(Entity entity) {
        // An entity without Position is placed at its parent's local origin.
        if (!entity.hasPosition) {
            return Vector3.zero;
        }

        var pos = entity.position;
        return new Vector3(pos.x, pos.y, pos.z);
    }
}

[Game]
public class AddViewSystem : IReactiveSystem, ISystem, IInitializeSystem {
    GameObject viewContainer;

    public TriggerOnEvent trigger {
        get {
            return Matcher.AnyOf(
                GameMatcher.Prefab,
                GameMatcher.SceneObject
            ).OnEntityAdded();
        }
    }

    public void Initialize() {
        // The container is looked up once by name and reused for every entity this system handles.
        viewContainer = GameObject.Find("Views");
    }

    public void Execute(List<Entity> entities) {
        foreach (var e in entities) {
            e.AddViewForEntity(viewContainer);
        }
    }
}
