/*
 * Forwards pointer press and release on this UI element to the roll input's PressDown and PressUp.
 */
using UnityEngine;
using UnityEngine.EventSystems;

public class RollButton : MonoBehaviour, IPointerUpHandler, IPointerDownHandler {
	public RollButton(){
	}

	public void OnPointerDown(PointerEventData data){
		GameController.Instance.input.Roll.PressDown();
	}

	public void OnPointerUp(PointerEventData data){
		GameController.Instance.input.Roll.PressUp();
	}
}
