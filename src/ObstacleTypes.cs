/// <summary>
/// Enums for obstacle height, obstacle kind (coins included) and scenery kind.
/// </summary>
public enum ObstaclePosition { High, Mid, Low }
public enum ObstacleType { Boulder, BouncingBoulder, Bramble, FallenTree, Raven, Eagle, Coin }
public enum SceneryType { Tree, Greenery, Soil, Cloud }
