/*
 * Shows an icon for the player's queued action. It subscribes to the game controller's
 * QueuedAction stream; when an action is present it picks that action's sprite and shows the icon,
 * and when the queue is empty it hides the icon.
 */
using System;
using UnityEngine;
using UnityEngine.UI;
using UniRx;

public class ActionQueueUI : MonoBehaviour
{
    public Image icon;

    public Sprite jump;
    public Sprite roll;
    public Sprite chop;
    public Sprite thro;

    /// <summary>
    /// The icon starts hidden, so nothing shows before the first queued action arrives.
    /// </summary>
    void Awake()
    {
        icon.gameObject.SetActive(false);
    }

    void Start()
    {
        GameController.Instance.events.QueuedAction
            .Subscribe(a => {
                if (a.hasValue)
                {
                    icon.sprite = Select(a.value);
                    icon.gameObject.SetActive(true);
                }
                else
                {
                    icon.gameObject.SetActive(false);
                }
            }).AddTo(this);
    }

    private Sprite Select(PlayerAction action)
    {
        switch (action)
        {
            case PlayerAction.Jump:
                return jump;
            case PlayerAction.Roll:
                return roll;
            case PlayerAction.Chop:
                return chop;
            case PlayerAction.Throw:
                return thro;
            default:
                // Any value other than the four listed actions throws instead of returning a
                // sprite.
                throw new ArgumentOutOfRangeException("action", action, "Invalid PlayerAction value.");
        }
    }
}
