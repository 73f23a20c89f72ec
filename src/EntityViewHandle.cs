/*
 * Links an Entitas entity to a Unity GameObject and lets listeners act before that object goes
 * away: DoPreDestroy raises PreDestroy with the object and its entity.
 */
using UnityEngine;
using Utils;

public class EntityHandle : MonoBehaviour
{
    public Entitas.Entity Entity { get; set; }

    public void DoPreDestroy()
    {
        PreDestroy?.Invoke(gameObject, Entity);
    }

    public delegate void PreDestroyEvent(GameObject obj, Entitas.Entity entity);

    public event PreDestroyEvent PreDestroy;
}

public static class EntityHandleExtension
{
    public static Maybe<EntityHandle> GetEntityHandle(this GameObject obj)
    {
        var entityHandle = obj.GetComponent<EntityHandle>();
        // A missing handle only logs a warning; the null lookup result is still passed to ToMaybe.
        if (entityHandle == null)
        {
            Debug.LogWarning("Couldn't find entity handle.");
        }
        return entityHandle.ToMaybe();
    }
}
