/*
 * Shows the level number as text, rewriting its Text component each time the Level stream emits.
 */
using UnityEngine;
using UnityEngine.UI;
using UniRx;

public class LevelUI : MonoBehaviour
{
    private Text text;

    void Awake()
    {
        text = GetComponent<Text>();
    }

    void Start()
    {
        Events.Get().Level.Subscribe(SetLevel).AddTo(this);
    }

    private void SetLevel(int level)
    {
        text.text = "" + level;
    }
}
