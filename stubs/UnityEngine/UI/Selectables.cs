// Stand-in for the Unity engine's UI controls (UnityEngine.UI): Selectable, Button, Slider, Toggle, InputField,
// and CanvasGroup. Button and Toggle take clicks as IPointerClickHandlers (Engine.Click).
using System;
using UnityEngine.Events;
using UnityEngine.EventSystems;

namespace UnityEngine.UI
{
	public class Selectable : UIBehaviour
	{
		public bool interactable { get; set; } = true;

		protected bool IsInteractable() => interactable && enabled && gameObject.activeInHierarchy;

		public virtual void Select() { }
	}

	public class Button : Selectable, IPointerClickHandler
	{
		[Serializable] public class ButtonClickedEvent : UnityEvent { }

		public ButtonClickedEvent onClick { get; set; } = new ButtonClickedEvent();

		public virtual void OnPointerClick(PointerEventData eventData) {
			if (IsInteractable()) onClick.Invoke();
		}
	}

	public class Toggle : Selectable, IPointerClickHandler
	{
		[Serializable] public class ToggleEvent : UnityEvent<bool> { }

		public ToggleEvent onValueChanged = new ToggleEvent();
		bool on;

		/// <summary>Setting a different value raises onValueChanged.</summary>
		public bool isOn {
			get => on;
			set { if (on == value) return; on = value; onValueChanged.Invoke(value); }
		}

		public virtual void OnPointerClick(PointerEventData eventData) {
			if (IsInteractable()) isOn = !isOn;
		}
	}

	public class Slider : Selectable
	{
		[Serializable] public class SliderEvent : UnityEvent<float> { }

		public SliderEvent onValueChanged = new SliderEvent();
		public bool wholeNumbers;
		float max = 1f, val;

		public float maxValue { get => max; set { max = value; this.value = val; } }

		/// <summary>Clamped to [0, maxValue] (rounded if wholeNumbers); a change raises onValueChanged.</summary>
		public float value {
			get => val;
			set {
				var v = Mathf.Clamp(wholeNumbers ? Mathf.Round(value) : value, 0f, max);
				if (v == val) return;
				val = v;
				onValueChanged.Invoke(v);
			}
		}
	}

	public class InputField : Selectable
	{
		[Serializable] public class SubmitEvent : UnityEvent<string> { }

		public SubmitEvent onEndEdit = new SubmitEvent();
		public string text { get; set; } = "";

		public void ActivateInputField() { }

		/// <summary>The host's typing: sets the text and ends the edit, raising onEndEdit.</summary>
		public void EndEdit(string typed) {
			text = typed;
			onEndEdit.Invoke(text);
		}
	}
}

namespace UnityEngine
{
	public class CanvasGroup : Behaviour
	{
		public float alpha { get; set; } = 1f;
	}
}
