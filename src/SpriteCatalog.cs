/*
 * Maps each SpriteSet value to a sprite array assigned in the inspector, reachable through
 * Instance once Awake has run.
 */
using UnityEngine;

public class SpriteCatalog : MonoBehaviour
{
    public Sprite[] trees;
    public Sprite[] smallTrees;
    public Sprite[] clouds;

    public static SpriteCatalog Instance { get; private set; }

    void Awake()
    {
        Instance = this;
    }

    public Sprite[] Get(SpriteSet set)
    {
        switch (set)
        {
            case SpriteSet.Tree:
                return trees;
            case SpriteSet.SmallTree:
                return smallTrees;
            case SpriteSet.Cloud:
                return clouds;
        }

        // Any set value not listed above gets an empty array, not null.
        return new Sprite[0];
    }
}
