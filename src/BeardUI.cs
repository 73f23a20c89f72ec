/*
 * Sets the Image's sprite from each Beard value, using that value directly as an index into
 * sprites.
 */
using UnityEngine;
using UnityEngine.UI;
using UniRx;

[RequireComponent(typeof (Image))]
public class BeardUI : MonoBehaviour
{
    public Sprite[] sprites;

    private Image image;

    void Start()
    {
        image = GetComponent<Image>();
        Events.Get().Beard.Subscribe(SetBeard).AddTo(this);
    }

    private void SetBeard(int beard)
    {
        image.sprite = sprites[beard];
    }
}
