/*
 * Registers a UI element for pointer down and pointer up events; neither handler has any effect.
 */
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;
using Utils;

public class LevelButton : MonoBehaviour, IPointerUpHandler, IPointerDownHandler {
	public LevelButton(){
	}

	public void OnPointerDown(PointerEventData data){
	}

	public void OnPointerUp(PointerEventData data){
	}
}
