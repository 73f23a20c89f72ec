using UnityEngine;

namespace Game.Views
{
    [RequireComponent(typeof (EntityHandle))]
    [RequireComponent(typeof (BoxCollider2D))]
    public class StanzaView : MonoBehaviour
    {
        public const float StanzaHeight = 11.5f;

        void Start()
        {
            var width = GetComponent<EntityHandle>().Entity.stanza.Width();
            var bc = GetComponent<BoxCollider2D>();
            bc.size = new Vector2(width, StanzaHeight);
            // Puts the box's bottom-left at the pivot: a width of 8 gives an x of 4.
            bc.offset = new Vector2(width / 2, StanzaHeight / 2);
        }
    }
}
