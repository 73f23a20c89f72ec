using System.Collections;
using UnityEngine;

/// <summary>
/// Coins burst out of config.src, then sink into config.dst, on config.canvas. See
/// <see cref="CoinCascadeConfig"/>.
/// </summary>
public class CoinCascade : MonoBehaviour
{
    /// <summary> One flying coin (a UI image). </summary>
    public GameObject coinPrefab;

    public void Cascade(CoinCascadeConfig config)
    {
        var count = config.count.Next();
        if (config.beforeCallback != null) config.beforeCallback();
        var arrived = 0;
        for (var i = 0; i < count; i++)
        {
            StartCoroutine(Fly(config, () => {
                arrived++;
                if (arrived == 1 && config.firstCallback != null) config.firstCallback();
                if (config.eachCallback != null) config.eachCallback();
                if (arrived == count && config.lastCallback != null) config.lastCallback();
            }));
        }
    }

    /// <summary>
    /// For config.time seconds the coin flies out at its angle (degrees) and velocity, slowing to a
    /// stop; then it falls into dst with sinkGravity, arriving when it gets there.
    /// </summary>
    IEnumerator Fly(CoinCascadeConfig config, System.Action arrive)
    {
        var coin = Instantiate(coinPrefab);
        coin.transform.SetParent(config.canvas);
        coin.transform.localScale = Vector3.one * config.scale.Next();
        Vector3 position = config.src.position;
        coin.transform.position = position;

        var radians = config.angle.Next() * Mathf.Deg2Rad;
        var speed = config.velocity.Next();
        var velocity = new Vector3(Mathf.Cos(radians), Mathf.Sin(radians), 0f) * speed;
        var burst = config.time.Next();
        for (var t = 0f; t < burst; t += Time.deltaTime)
        {
            yield return null;
            position += velocity * (1f - t / burst) * Time.deltaTime;
            coin.transform.position = position;
        }

        var fall = 0f;
        while (true)
        {
            yield return null;
            var toDst = config.dst.position - position;
            fall += config.sinkGravity * Time.deltaTime;
            var step = fall * Time.deltaTime;
            if (step >= toDst.magnitude) break;
            position += toDst.normalized * step;
            coin.transform.position = position;
        }
        Destroy(coin);
        arrive();
    }
}
