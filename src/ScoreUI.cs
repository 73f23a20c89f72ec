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
        Events.Get().Score.Subscribe(SetScore);
    }

    private void SetScore(float score)
    {
        // "#" rounds to a whole number, e.g. 12.6 shows "13 ft".
        text.text = score.ToString("#") + " ft";
    }
}
