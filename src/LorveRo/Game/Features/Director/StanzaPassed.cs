namespace LorveRo.Game.Features.Director
{
    /// <summary> A stanza left the screen; hit tells whether it hit the player. </summary>
    public class StanzaPassed
    {
        public readonly Stanza stanza;
        public readonly bool hit;

        public StanzaPassed(Stanza stanza, bool hit)
        {
            this.stanza = stanza;
            this.hit = hit;
        }
    }
}
