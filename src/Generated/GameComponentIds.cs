/// <summary>
/// Numbers every component type of the game pool so entities can store components in slots indexed
/// by these ids. The generated Entity and Pool members pass these constants to GetComponent,
/// AddComponent and the matchers. Pools.game sizes the pool with TotalComponents and passes
/// componentNames for display. The ids run from 0 with no gaps; each name's position in
/// componentNames equals its id.
/// </summary>
public static class GameComponentIds {
    public const int AddViewSystem = 0;
    public const int AngularVelocity = 1;
    public const int Beard = 2;
    public const int Chopping = 3;
    public const int Coin = 4;
    public const int CoinCount = 5;
    public const int Collision = 6;
    public const int CollisionSystem = 7;
    public const int Damage = 8;
    public const int DamageSystem = 9;
    public const int Dead = 10;
    public const int Decorator = 11;
    public const int DecoratorSystem = 12;
    public const int Destroy = 13;
    public const int DestroyOnGameOver = 14;
    public const int DestroyStanza = 15;
    public const int DestroySystem = 16;
    public const int Director = 17;
    public const int DirectorSystem = 18;
    public const int DontCleanup = 19;
    public const int Floor = 20;
    public const int FloorSystem = 21;
    public const int GameOverSystem = 22;
    public const int Gravity = 23;
    public const int GravitySystem = 24;
    public const int Hurt = 25;
    public const int InStanza = 26;
    public const int Jumping = 27;
    public const int JumpingSystem = 28;
    public const int Lifetime = 29;
    public const int LifetimeSystem = 30;
    public const int Obstacle = 31;
    public const int Parallax = 32;
    public const int Player = 33;
    public const int PlayerHit = 34;
    public const int PlayerState = 35;
    public const int PlayerStateSystem = 36;
    public const int Position = 37;
    public const int Prefab = 38;
    public const int RemoveViewSystem = 39;
    public const int Rolling = 40;
    public const int Rotation = 41;
    public const int RotationSystem = 42;
    public const int RunVelocity = 43;
    public const int SceneObject = 44;
    public const int Scenery = 45;
    public const int Score = 46;
    public const int ScoreSystem = 47;
    public const int SineMove = 48;
    public const int SineMoveSystem = 49;
    public const int Spawn = 50;
    public const int Speed = 51;
    public const int Stanza = 52;
    public const int StanzaDestructId = 53;
    public const int StanzaDestructSystem = 54;
    public const int StanzaUpdateSystem = 55;
    public const int Throwing = 56;
    public const int Time = 57;
    public const int TimeScale = 58;
    public const int Timer = 59;
    public const int UpdateTransformSystem = 60;
    public const int Velocity = 61;
    public const int VelocitySystem = 62;
    public const int View = 63;
    public const int WatchedEntity = 64;
    /// <summary>
    /// StanzaStats breaks the alphabetical order because it comes after WatchedEntity. Its name
    /// also sits last in componentNames, at index 65, so the ids and names still line up.
    /// </summary>
    public const int StanzaStats = 65;

    /// <summary>
    /// Must be one more than the highest id: 65 + 1 = 66. A new component needs the next id, this
    /// count raised by one and its name appended at the same index.
    /// </summary>
    public const int TotalComponents = 66;

    /// <summary>
    /// Indexed by component id, so componentNames[51] is "Speed" and componentNames[65] is
    /// "StanzaStats". Reordering one entry without its constant mislabels every component after it.
    /// </summary>
    public static readonly string[] componentNames = {
        "AddViewSystem",
        "AngularVelocity",
        "Beard",
        "Chopping",
        "Coin",
        "CoinCount",
        "Collision",
        "CollisionSystem",
        "Damage",
        "DamageSystem",
        "Dead",
        "Decorator",
        "DecoratorSystem",
        "Destroy",
        "DestroyOnGameOver",
        "DestroyStanza",
        "DestroySystem",
        "Director",
        "DirectorSystem",
        "DontCleanup",
        "Floor",
        "FloorSystem",
        "GameOverSystem",
        "Gravity",
        "GravitySystem",
        "Hurt",
        "InStanza",
        "Jumping",
        "JumpingSystem",
        "Lifetime",
        "LifetimeSystem",
        "Obstacle",
        "Parallax",
        "Player",
        "PlayerHit",
        "PlayerState",
        "PlayerStateSystem",
        "Position",
        "Prefab",
        "RemoveViewSystem",
        "Rolling",
        "Rotation",
        "RotationSystem",
        "RunVelocity",
        "SceneObject",
        "Scenery",
        "Score",
        "ScoreSystem",
        "SineMove",
        "SineMoveSystem",
        "Spawn",
        "Speed",
        "Stanza",
        "StanzaDestructId",
        "StanzaDestructSystem",
        "StanzaUpdateSystem",
        "Throwing",
        "Time",
        "TimeScale",
        "Timer",
        "UpdateTransformSystem",
        "Velocity",
        "VelocitySystem",
        "View",
        "WatchedEntity",
        "StanzaStats",
    };
}
