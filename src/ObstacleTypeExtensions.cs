/*
 * Maps obstacle enums to game data: a prefab for each listed ObstacleType, a vertical position
 * from game properties for each ObstaclePosition, and whether a type is destructable. Unknown
 * values throw in the first two.
 */
using System;

public static class ObstacleTypeExtensions
{
    public static UnityEngine.GameObject Prefab(this ObstacleType obstacle)
    {
        switch (obstacle)
        {
            case ObstacleType.Boulder:
                return Prefabs.Boulder;
            case ObstacleType.BouncingBoulder:
                return Prefabs.BouncingBoulder;
            case ObstacleType.FallenTree:
                return Prefabs.FallenTree;
            case ObstacleType.Raven:
                return Prefabs.Raven;
            case ObstacleType.Eagle:
                return Prefabs.Eagle;
            case ObstacleType.Coin:
                return Prefabs.Coin;
            default:
                // Bramble has no case here and throws; brambles pick their prefab by length in
                // StanzaBuilder.
                throw new Exception("Unknown obstacle prefab for " + obstacle);
        }
    }

    public static float PositionY(this ObstaclePosition position)
    { 
        // Properties are read from GameController on every call.
        var props = GameController.Instance.properties;
        switch (position)
        {
            case ObstaclePosition.Low:
                return props.positionLow;
            case ObstaclePosition.Mid:
                return props.positionMid;
            case ObstaclePosition.High:
                return props.positionHigh;
            default:
                throw new Exception("Unknown obstacle position " + position);
        }
    }

    public static bool IsDestructable(this ObstacleType obstacle)
    {
        // FallenTree is the only type that returns true.
        switch (obstacle)
        {
            case ObstacleType.FallenTree:
                return true;
            default:
                return false;
        }
    }
}
