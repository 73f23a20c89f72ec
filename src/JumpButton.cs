/*
 * On-screen button that presses Jump while the pointer is down and releases it on pointer up,
 * through the shared GameController's input.
 */
using UnityEngine;
using UnityEngine.EventSystems;

public class JumpButton : MonoBehaviour, IPointerDownHandler, IPointerUpHandler {
    public void OnPointerDown(PointerEventData data) {
        GameController.Instance.input.Jump.PressDown();
    }

    public void OnPointerUp(PointerEventData data) {
        GameController.Instance.input.Jump.PressUp();
    }
}
