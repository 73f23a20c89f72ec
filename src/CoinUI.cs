/*
 * Shows the coin count as text, rewriting its Text component each time the Coins stream emits.
 */
using UnityEngine;
using UnityEngine.UI;
using UniRx;

public class CoinUI : MonoBehaviour
{
    private Text text;

    void Awake()
    {
        text = GetComponent<Text>();
    }

    void Start()
    {
        Events.Get().Coins.Subscribe(SetCoins).AddTo(this);
    }

    private void SetCoins(int coins)
    {
        text.text = coins.ToString();
    }
}
