using Entitas;

/// <summary>
/// While Spawn is set and a director exists, builds the director's next stanza on the ground axis,
/// right of the ground bounds and of every stanza already there, after the stanza's respite (in
/// feet), then clears Spawn. With no stanza to give, Spawn stays set and it tries again next frame.
/// </summary>
[Game]
public class DirectorSystem : ISetPool, IInitializeSystem, IExecuteSystem
{
    Pool pool;
    Group stanzas;
    Meta.CameraProperties camProps;
    StanzaFactory factory;

    public void SetPool(Pool pool)
    {
        this.pool = pool;
        stanzas = pool.GetGroup(Matcher.AllOf(GameMatcher.Stanza, GameMatcher.Position));
        camProps = Meta.AppCon.Instance.CamProps;
    }

    /// <summary>
    /// The views exist only once every Awake has run, so the factory is made here.
    /// </summary>
    public void Initialize()
    {
        factory = new StanzaFactory(pool, LorveRo.Game.Views.Views.Instance.groundAxis);
    }

    public void Execute()
    {
        if (!pool.isSpawn || !pool.hasDirector)
        {
            return;
        }
        var next = pool.director.stanzas.Get();
        if (!next.hasValue)
        {
            return;
        }
        var stanza = next.value;
        var x = camProps.groundBounds.right;
        foreach (var e in stanzas.GetEntities())
        {
            x = System.Math.Max(x, e.position.x + e.stanza.Width());
        }
        factory.Create(stanza, x + stanza.respite * GameController.Instance.properties.foot);
        pool.isSpawn = false;
    }
}
