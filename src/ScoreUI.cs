using UnityEngine;
using UnityEngine.UI;
using UniRx;

public class ScoreUI : MonoBehaviour
{
    private Text text;

    void Awake()
    {
        text = GetComponent<Text>();
    }

    void Start()
    {
        Events.Get().Score.Subscribe(SetScore).AddTo(this);
    }

    private void SetScore(float score)
    {
        // "0" rounds to a whole number, e.g. 12.6 shows "13 ft" and 0 shows "0 ft".
        text.text = score.ToString("0") + " ft";
    }
}
