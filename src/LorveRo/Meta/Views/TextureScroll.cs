/*
 * Scrolls the material's main texture each frame by game speed times frame time times
 * scrollFactor. The result is converted from world units to UV units using pixels per unit over
 * the texture's size.
 */
using UnityEngine;

namespace LorveRo.Meta.Views
{
    [RequireComponent(typeof (MeshRenderer))]
    public class TextureScroll : MonoBehaviour
    {
        public Vector2 scrollFactor;

        private MeshRenderer meshRenderer;
        private Vector2 offset;
        private Vector2 uvPerWorldUnit;

        void Awake()
        {
            meshRenderer = GetComponent<MeshRenderer>();

            offset = Vector2.zero;
            var texture = meshRenderer.material.mainTexture;

            uvPerWorldUnit = new Vector2(GameProperties.ppu / texture.width, GameProperties.ppu / texture.height);
        }

        void Update()
        {
            var context = Pools.game;
            // Skips the frame while game time is stopped.
            if (context.time.delta == 0)
            {
                return;
            }

            var velocity = context.speed.value * context.time.delta * scrollFactor;
            var horizontalDelta = velocity.x * uvPerWorldUnit.x;
            var verticalDelta = velocity.y * uvPerWorldUnit.y;

            horizontalDelta += offset.x;
            verticalDelta += offset.y;

            // Wrapping keeps each offset component within (-1, 1) so it never grows without bound;
            // for example, 0.95 plus 0.1 becomes 0.05.
            horizontalDelta %= 1f;
            verticalDelta %= 1f;

            offset = new Vector2(horizontalDelta, verticalDelta);
            meshRenderer.material.mainTextureOffset = offset;
        }
    }
}
