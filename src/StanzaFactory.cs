/*
 * Turns a stanza's layout string into entities. StanzaFactory reads the characters in order and
 * calls StanzaBuilder for each token. The builder first creates the stanza root entity with a
 * view, a starting x and a run velocity. Each obstacle or coin is then placed at the current line
 * times the foot width, linked to the root by InStanza and StanzaDestructId, and counted toward
 * the widest line span. Build finally adds the Stanza component as Undeveloped with that width.
 */
using System;
using System.Collections.Generic;
using System.Runtime.InteropServices;
using LorveRo.Game.Features.Director;
using Entitas;
using UnityEngine;

public class StanzaFactory
{
    readonly Pool pool;
    readonly GameObject groundAxis;

    public StanzaFactory(Pool pool, GameObject groundAxis)
    {
        this.pool = pool;
        this.groundAxis = groundAxis;
    }

    public Entity Create(Stanza stanza, float startingX)
    {
        var builder = new StanzaBuilder(pool, startingX, groundAxis, stanza);

        // A queue lets a token consume the characters that follow it, as bramble runs and coin '!'
        // marks do.
        var chars = new Queue<char>(stanza.lines);
        while (chars.Count > 0)
        {
            var c = chars.Dequeue();
            switch (c)
            {
                // Boulder
                case 'B':
                    builder.Boulder();
                    break;
                // Eagle
                case 'E':
                    builder.Eagle();
                    break;
                // Raven
                case 'R':
                    builder.Raven();
                    break;
                // Bramble
                // Add consecutive brambles for different length
                case 'M':
                    // A run of consecutive 'M's forms one bramble: "MMM" gives length 3.
                    var length = 1;
                    while (chars.DequeueIfEqual('M'))
                    {
                        length++;
                    }
                    // Lengths without a prefab (1 or 4) create nothing, because Bramble returns
                    // null.
                    builder.Bramble(length);
                    break;
                // Bouncing boulder
                case 'N':
                    builder.BouncingBoulder();
                    break;
                // Fallen Tree
                case 'T':
                    builder.FallenTree();
                    break;
                // Coins
                // 1 Low
                case '1':
                    // A '!' right after a coin digit makes it mandatory and is consumed here, so
                    // the '!' case below never sees it.
                    builder.Coin(ObstaclePosition.Low, chars.DequeueIfEqual('!'));
                    break;
                // 2 Mid
                case '2':
                    builder.Coin(ObstaclePosition.Mid, chars.DequeueIfEqual('!'));
                    break;
                // 3 High
                case '3':
                    builder.Coin(ObstaclePosition.High, chars.DequeueIfEqual('!'));
                    break;
                // Move down a line
                case ',':
                    // ',' is the only character that advances the line; every other token places
                    // at the current line.
                    builder.NextLine();
                    break;
                    // Space/Nothing
                case '_':
                    // '_' creates nothing and does not move to another line.
                    break;
                // Mandatory
                case '!':
                    // A '!' that does not follow a coin digit has no effect.
                    break;
                default:
                    Debug.LogWarning("Ignoring unknown stanza character: " + c);
                    break;
            }
        }

        return builder.Build();
    }
}


public class StanzaBuilder
{
    readonly Pool pool;
    readonly Stanza stanzaDef;
    /// <summary>
    /// This is the stanza root entity; its GameObject is passed when creating each part.
    /// </summary>
    readonly Entity stanza;
    readonly GameObject stanzaObj;
    /// <summary>
    /// The creation index serves as the id that links the parts to this stanza for destruction.
    /// </summary>
    readonly int stanzaInstanceId;
    int currentLine;
    /// <summary>
    /// Counts the lines spanned by the widest obstacle placed so far; Build stores it on the Stanza
    /// component.
    /// </summary>
    int lineWidth;

    public StanzaBuilder(Pool pool, float startingX, GameObject groundAxis, Stanza stanzaDef)
    {
        this.pool = pool;
        this.stanzaDef = stanzaDef;
        // Run velocity factor 1 makes VelocitySystem move the stanza left at the full pool speed.
        stanza = pool.CreateEntity()
            .AddViewForPrefab(Prefabs.Stanza, groundAxis, Vector3.one)
            .AddPosition(startingX, 0, 0)
            .AddRunVelocity(1);
        stanzaObj = stanza.view.gameObject;
        // The view's transform is set to the same x as the Position component right away.
        stanzaObj.transform.localPosition = new Vector3(startingX, 0, 0);
        stanzaInstanceId = stanza._creationIndex;
    }

    readonly List<Entity> obstacles = new List<Entity>();

    public Entity Build()
    {
        return stanza.AddStanza(stanzaDef, StanzaStatus.Undeveloped, stanzaInstanceId, lineWidth);
    }

    public void NextLine()
    {
        currentLine++;
    }

    Entity Create(GameObject prefab, float? offsetY = null)
    {
        var x = prefab.transform.localPosition.x + currentLine * GameController.Instance.properties.foot;
        // Coins pass an explicit height; other parts keep the prefab's y.
        var y = offsetY ?? prefab.transform.localPosition.y;

        return pool.CreateEntity()
            .AddPrefab(prefab, stanzaObj, Vector3.one)
            .AddPosition(x, y, 0)
            .AddInStanza(stanza)
            .AddStanzaDestructId(stanzaInstanceId);
    }

    void AfterCreated(Entity newEntity)
    {
        if (newEntity == null)
        {
            return;
        }
        obstacles.Add(newEntity);

        var blockingWidth = currentLine + 1;
        if (newEntity.hasObstacle)
        {
            blockingWidth += newEntity.obstacle.lines - 1;
        }
        lineWidth = Math.Max(lineWidth, blockingWidth);
    }

    public Entity Boulder()
    {
        var boulder = Create(Prefabs.Boulder)
            .AddObstacle(ObstacleType.Boulder, 1);
        AfterCreated(boulder);
        return boulder;
    }

    public Entity BouncingBoulder()
    {
        var boulder = Create(Prefabs.BouncingBoulder)
            .AddObstacle(ObstacleType.BouncingBoulder, 1);
        AfterCreated(boulder);
        return boulder;
    }

    public Entity Bramble(int length)
    { 
        // Only lengths 2, 3 and 5 have prefabs.
        var prefab = length == 2 ? Prefabs.Bramble2 
            : length == 3 ? Prefabs.Bramble3
            : length == 5 ? Prefabs.Bramble5
            : null;
        if (prefab == null)
        {
            return null;
        }
        var bramble = Create(prefab)
            .AddObstacle(ObstacleType.Bramble, length);
        AfterCreated(bramble);
        return bramble;
    }

    public Entity FallenTree()
    {
        var tree = Create(Prefabs.FallenTree)
            .AddObstacle(ObstacleType.FallenTree, 1);
        AfterCreated(tree);
        return tree;
    }

    public Entity Eagle()
    {
        var eagle = Create(Prefabs.Eagle)
            .AddObstacle(ObstacleType.Eagle, 1);
        AfterCreated(eagle);
        return eagle;
    }

    public Entity Raven()
    {
        var raven = Create(Prefabs.Raven)
            .AddObstacle(ObstacleType.Raven, 1);
        AfterCreated(raven);
        return raven;
    }

    public Entity Coin(ObstaclePosition position, bool mandatory)
    {
        // Create optional coins at a random probability
        if (!mandatory && UnityEngine.Random.value >= GameController.Instance.config.CoinChance())
        {
            // A skipped coin adds nothing and leaves lineWidth unchanged.
            return null;
        }

        var coin = Create(Prefabs.Coin, position.PositionY())
            .AddCoin(1);
        AfterCreated(coin);
        return coin;
    }
}
