/*
 * Fits a trigger box to the camera view. Objects on the ballistic layer, such as a launched bird,
 * are flagged for destruction once they leave it.
 */
using LorveRo.Meta;
using Meta;
using UnityEngine;

namespace LorveRo.Game.Views {
	[RequireComponent(typeof(BoxCollider2D))]
	public class CameraPhysics : MonoBehaviour {

		private void Start(){
			CameraProperties camProps = AppCon.Instance.CamProps;
			base.transform.position = camProps.center;
			base.GetComponent<BoxCollider2D>().size = camProps.size;
		}

		private void OnTriggerExit2D(Collider2D other){
			if (UnityUtils.IsLayer(other.gameObject, Layers.Ballistic)){
				other.gameObject.GetEntityHandle().ForEach(delegate(EntityHandle handle){
					handle.Entity.IsDestroy(true);
				});
			}
		}
	}
}
