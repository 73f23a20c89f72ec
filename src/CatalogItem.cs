/*
 * Turns a PlayFab catalog entry into a serializable store item priced in the "BC" currency, and
 * totals what the player still has to pay. Items are equal when their itemId matches.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using PlayFab.ClientModels;
using Assets.Scripts.Utils;

[Serializable]
public struct CatalogItem : IEquatable<CatalogItem> {
  public readonly string itemId;
  public readonly string displayName;
  public readonly string itemClass;
  public readonly string description;
  public readonly int cost;
  public readonly char[] colors;

  public CatalogItem(string itemId, string displayName, string itemClass, string description, int cost, char[] colors) {
    this.itemId = itemId;
    this.displayName = displayName;
    this.itemClass = itemClass;
    this.description = description;
    this.cost = cost;
    this.colors = colors;
  }

  public static CatalogItem From(PlayFab.ClientModels.CatalogItem i) {
    // A missing "BC" price gives a cost of 0.
    var cost = (int) i.VirtualCurrencyPrices.GetOrElse("BC", 0u);
    char[] colors = null;
    // When the custom data text contains "colors", the item gets the fixed four-color list;
    // otherwise colors stays null.
    if (i.CustomData != null && i.CustomData.Contains("colors")) {
      colors = new[] {'R', 'G', 'B', 'P'};
    }
    return new CatalogItem(i.ItemId, i.DisplayName, i.ItemClass, i.Description, cost, colors);
  }

  public static int ComputeTotal(IEnumerable<CatalogItem> items, HashSet<string> owned) {
    // Skips owned ids, removes duplicates and sums costs. Items A costing 10 and B costing 5, with
    // B owned, give 10; no items give 0.
    return items.Where(i => !owned.Contains(i.itemId)).Distinct().Sum(item => item.cost);
  }

  public bool Equals(CatalogItem other) {
    return this.itemId == other.itemId;
  }
}
