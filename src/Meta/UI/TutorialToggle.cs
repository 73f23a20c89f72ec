/*
 * Keeps a Toggle in step with the tutorialOn setting in both directions. Setting changes update
 * the toggle, user changes save a settings copy with the new flag, and the subscription ends with
 * this component.
 */
using DG.Tweening;
using UniRx;
using UnityEngine;
using UnityEngine.UI;

namespace Meta.UI
{
	[RequireComponent(typeof(Toggle))]
	public class TutorialToggle : MonoBehaviour
	{
		Toggle toggle;

		void Awake()
		{
			toggle = GetComponent<Toggle>();
		}

		void Start()
		{
			var broker = AppCon.Instance.SettingsBroker;
			broker.Current.Subscribe(s => toggle.isOn = s.tutorialOn).AddTo(this);
			toggle.onValueChanged.AddListener(
				on => broker.Save(broker.Current.Value.Transform(c => c.SetTutorialOn(on))));
		}
	}
}
