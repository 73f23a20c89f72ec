/*
 * Reports trigger contacts to the entity system by creating a collision from this object's tag,
 * the other object's entity and the stanza that entity belongs to.
 */
using UnityEngine;
using LorveRo.Meta;

public class EntityCollision : MonoBehaviour {
	private Tag myTag;

	public EntityCollision(){
	}

	private void Awake(){
		// The tag is read only once, so retagging the object later does not change what collisions
		// report.
		this.myTag = Tags.ForName(base.gameObject.tag);
	}

	private void OnTriggerEnter2D(Collider2D coll){
    	EntityHandle otherHandle = coll.gameObject.GetComponent<EntityHandle>();

    	if (otherHandle == null) {
    		Debug.LogWarning("Collision detected but the other object doesn't have an EntityHandle");
    		return;
    	}

    	// Contacts with entities that have no stanza are logged and dropped.
    	Entitas.Entity otherStanza = otherHandle.Entity.hasInStanza ? otherHandle.Entity.inStanza.stanza : null;

    	if (otherStanza == null) {
    		Debug.LogWarning("Collision detected but can't find the other object's stanza");
    		return;
    	}

		Pools.game.CreateCollision(this.myTag, otherHandle.Entity, otherStanza);
	}
}
