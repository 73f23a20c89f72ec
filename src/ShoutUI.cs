/*
 * Shows a short shout, either a given phrase or a random one from a fixed list, by moving the text
 * between its authored local position and a hiding spot 3000 units below. DoShout flies the text
 * in, waits, and flies it out sideways. DoShoutPunch pops it in place with a scale punch. Show and
 * Hide move it without animation. Both animated methods return their DOTween sequence so that
 * callers can chain it or wait on it.
 */
using System;
using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;

[RequireComponent(typeof (Text))]
public class ShoutUI : MonoBehaviour
{
    private Vector3 position;
    private Vector3 hidingSpot;
    private Text uiText;

    private readonly string[] shouts =
    {
        "So buff!",
        "Beardly!",
        "Lumberjack-tacular!",
        "Axetacular!",
        "Lookin' pine!",
        "Hatchet real good!",
        "Yukon do it!",
        "Plaid!",
        "Timber!",
        "Larch!",
        "Grizzled!",
        "Jack London!",
        "Hardtack!",
        "Run Home Jack!",
        "Put a beard on it!",
        "Chop to it!",
        "You're okay!",
        "I can see Russia!",
        "Chow time!",
        "Run Forester!",
        "Could and wood!",
        "Timberbeast!",
        "Tundra Tank!",
        "Glacier Racer!"
    };

    void Awake()
    {
        uiText = GetComponent<Text>();
        position = transform.localPosition;
        // The authored position is recorded as the visible spot before the text is moved away, so
        // every later method relies on this Awake having run.
        hidingSpot = new Vector3(position.x, position.y - 3000, position.z);
        transform.localPosition = hidingSpot;
    }

    private Sequence AnimateFlyInOut(float delay)
    {
        // The exit slides 3000 units along x from wherever the text stands; the last callback then
        // snaps it back to the hiding spot, ready for the next shout.
        return DOTween.Sequence()
            .AppendCallback(() => transform.localPosition = hidingSpot)
            .Append(transform.DOLocalMove(position, 0.4f).SetEase(Ease.OutBack))
            .AppendInterval(delay)
            .Append(transform.DOLocalMoveX(3000, 0.4f).SetEase(Ease.InBack).SetRelative())
            .AppendCallback(() => transform.localPosition = hidingSpot);
    }

    private Sequence AnimatePunch(float delay)
    {
        return DOTween.Sequence()
            .AppendCallback(() => transform.localPosition = position)
            .Append(uiText.transform.DOPunchScale(new Vector3(1.15f, 1.15f, 0f), 0.25f, 10))
            .AppendInterval(delay)
            .AppendCallback(() => transform.localPosition = hidingSpot);
    }

    public Sequence DoShout(float delay = 4f, string phrase = null)
    {
        uiText.text = phrase ?? shouts.Random();
        return AnimateFlyInOut(delay);
    }

    public Sequence DoShoutPunch(float delay = 4f, string phrase = null)
    {
        uiText.text = phrase ?? shouts.Random();
        return AnimatePunch(delay);
    }

    public void Show(string phrase = null)
    {
        uiText.text = phrase ?? shouts.Random();
        transform.localPosition = position;
    }

    public void Hide()
    {
        transform.localPosition = hidingSpot;
    }
}
