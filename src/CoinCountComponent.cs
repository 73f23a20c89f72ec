/*
 * Single-entity running coin total. CollectCoins reads the current value, so SetCoinCount must
 * have created it first, then replaces it, e.g. 3 plus 2 gives 5.
 */
using Entitas;
using Entitas.CodeGenerator;
using UnityEngine;

[Game, SingleEntity]
public class CoinCountComponent : IComponent {
	public int value;
}


public static class CoinCountComponentExtensions {
	public static void CollectCoins(this Pool pool, int coins) {
		int current = pool.coinCount.value;
		pool.ReplaceCoinCount(current + coins);
	}
}
