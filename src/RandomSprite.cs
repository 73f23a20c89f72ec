/*
 * At Start, gives the SpriteRenderer a random sprite from the catalog set that spriteSet selects.
 */
using UnityEngine;

[RequireComponent(typeof (SpriteRenderer))]
public class RandomSprite : MonoBehaviour
{
    public SpriteSet spriteSet;

    void Start()
    {
        var spriteRenderer = GetComponent<SpriteRenderer>();
        spriteRenderer.sprite = SpriteCatalog.Instance.Get(spriteSet).Random();
    }
}
