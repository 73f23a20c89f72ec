// Stand-in for the PlayFab game server/client SDK: the game's server, in memory for the life of the
// process. Accounts by custom id, the title catalog (catalog.txt), each player's BC balance and items,
// purchase orders and player events. One client signs in at a time. The host and the tests read and
// steer it here: Reset, Unreachable, Events, GrantCoins, FindAccount, Catalog.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using PlayFab.ClientModels;

namespace PlayFab {
  public static class PlayFabServer {
    public const string Currency = "BC";

    public class Account {
      public string PlayFabId;
      public int Coins;
      public readonly List<string> Items = new List<string>();
    }

    public class PlayerEvent {
      public string PlayFabId;
      public string EventName;
      public Dictionary<string, object> Body;
    }

    /// <summary>The error a refused call reports to its error callback.</summary>
    public class Refusal : Exception {
      public readonly PlayFabError Error;
      public Refusal(PlayFabErrorCode code, string message) : base(message) {
        Error = new PlayFabError { Error = code, ErrorMessage = message };
      }
    }

    private class Order {
      public Account Buyer;
      public List<string> Items;
      public uint Price;
      public bool Paid;
    }

    private static readonly object gate = new object();
    private static readonly Dictionary<string, Account> accounts = new Dictionary<string, Account>();
    private static readonly Dictionary<string, Order> orders = new Dictionary<string, Order>();
    private static Account player;
    private static int nextOrder;

    /// <summary>While set, every call fails with a connection error, as with no network.</summary>
    public static bool Unreachable;

    /// <summary>The player events written so far, oldest first.</summary>
    public static readonly List<PlayerEvent> Events = new List<PlayerEvent>();

    public static readonly IReadOnlyList<CatalogItem> Catalog = LoadCatalog();

    /// <summary>Forgets every account, order, event and the signed-in player; reachable again.</summary>
    public static void Reset() {
      lock (gate) {
        accounts.Clear();
        orders.Clear();
        Events.Clear();
        player = null;
        Unreachable = false;
      }
    }

    /// <summary>The account of that custom id (such as the device id), or null.</summary>
    public static Account FindAccount(string customId) {
      lock (gate) return accounts.GetValueOrDefault(customId);
    }

    /// <summary>Adds BC to the account of that custom id, creating the account when missing.</summary>
    public static void GrantCoins(string customId, int amount) {
      lock (gate) (accounts.GetValueOrDefault(customId) ?? Create(customId)).Coins += amount;
    }

    internal static LoginResult LoginWithCustomID(LoginWithCustomIDRequest request) => Handle(false, () => {
      if (string.IsNullOrEmpty(request.CustomId)) throw new Refusal(PlayFabErrorCode.InvalidParams, "CustomId is required.");
      var created = false;
      if (!accounts.TryGetValue(request.CustomId, out var account)) {
        if (!request.CreateAccount) throw new Refusal(PlayFabErrorCode.AccountNotFound, "User not found.");
        account = Create(request.CustomId);
        created = true;
      }
      player = account;
      return new LoginResult { PlayFabId = account.PlayFabId, NewlyCreated = created };
    });

    internal static GetCatalogItemsResult GetCatalogItems(GetCatalogItemsRequest request) =>
      Handle(true, () => new GetCatalogItemsResult { Catalog = Catalog.ToList() });

    /// <summary>
    /// Each item comes back with only its ItemId, whereas PlayFab also gives every instance its own
    /// ItemInstanceId.
    /// </summary>
    internal static GetUserInventoryResult GetUserInventory(GetUserInventoryRequest request) => Handle(true, () =>
      new GetUserInventoryResult {
        Inventory = player.Items.Select(i => new ItemInstance { ItemId = i }).ToList(),
        VirtualCurrency = new Dictionary<string, int> { { Currency, player.Coins } }
      });

    /// <summary>
    /// The result here carries nothing, whereas PlayFab's ModifyUserVirtualCurrencyResult reports
    /// the new Balance and the BalanceChange.
    /// </summary>
    internal static ModifyUserVirtualCurrencyResult AddUserVirtualCurrency(AddUserVirtualCurrencyRequest request) => Handle(true, () => {
      if (request.VirtualCurrency != Currency) throw new Refusal(PlayFabErrorCode.InvalidParams, "Unknown currency " + request.VirtualCurrency + ".");
      player.Coins += request.Amount;
      return new ModifyUserVirtualCurrencyResult();
    });

    internal static StartPurchaseResult StartPurchase(StartPurchaseRequest request) => Handle(true, () => {
      var items = new List<string>();
      uint price = 0;
      foreach (var wanted in request.Items ?? new List<ItemPurchaseRequest>()) {
        var item = Catalog.FirstOrDefault(i => i.ItemId == wanted.ItemId);
        if (item == null || !item.VirtualCurrencyPrices.TryGetValue(Currency, out var each))
          throw new Refusal(PlayFabErrorCode.ItemNotFound, "No item " + wanted.ItemId + " for sale in " + Currency + ".");
        items.AddRange(Enumerable.Repeat(item.ItemId, (int) wanted.Quantity));
        price += each * wanted.Quantity;
      }
      var orderId = "order-" + ++nextOrder;
      orders[orderId] = new Order { Buyer = player, Items = items, Price = price };
      // The payment option has no Price and the result has no Contents, unlike PlayFab's
      // StartPurchaseResult, which fills both.
      return new StartPurchaseResult {
        OrderId = orderId,
        PaymentOptions = new List<PaymentOption> {
          new PaymentOption { Currency = Currency, ProviderName = "TitleVirtualCurrency" }
        }
      };
    });

    internal static PayForPurchaseResult PayForPurchase(PayForPurchaseRequest request) => Handle(true, () => {
      var order = OpenOrder(request.OrderId);
      if (order.Paid) throw new Refusal(PlayFabErrorCode.InvalidParams, "Order " + request.OrderId + " is already paid.");
      if (request.Currency != Currency) throw new Refusal(PlayFabErrorCode.InvalidParams, "Pay in " + Currency + ".");
      if (player.Coins < order.Price) throw new Refusal(PlayFabErrorCode.InsufficientFunds, "Insufficient funds.");
      player.Coins -= (int) order.Price;
      order.Paid = true;
      return new PayForPurchaseResult { OrderId = request.OrderId, PurchasePrice = order.Price };
    });

    internal static ConfirmPurchaseResult ConfirmPurchase(ConfirmPurchaseRequest request) => Handle(true, () => {
      var order = OpenOrder(request.OrderId);
      if (!order.Paid) throw new Refusal(PlayFabErrorCode.OrderNotPaid, "Order " + request.OrderId + " is not paid.");
      orders.Remove(request.OrderId);
      player.Items.AddRange(order.Items);
      // Only OrderId is returned here, whereas PlayFab's ConfirmPurchaseResult also lists the
      // granted Items and the PurchaseDate.
      return new ConfirmPurchaseResult { OrderId = request.OrderId };
    });

    internal static WriteEventResponse WritePlayerEvent(WriteClientPlayerEventRequest request) => Handle(true, () => {
      Events.Add(new PlayerEvent { PlayFabId = player.PlayFabId, EventName = request.EventName, Body = request.Body });
      // The response has no EventId in this stub, unlike PlayFab, which returns one for each event
      // written.
      return new WriteEventResponse();
    });

    private static T Handle<T>(bool signedIn, Func<T> handle) {
      lock (gate) {
        if (Unreachable) throw new Refusal(PlayFabErrorCode.ConnectionError, "Cannot reach the server.");
        if (signedIn && player == null) throw new Refusal(PlayFabErrorCode.NotAuthenticated, "Must be logged in to call this method.");
        return handle();
      }
    }

    private static Account Create(string customId) {
      var account = new Account { PlayFabId = Guid.NewGuid().ToString("N").Substring(0, 16).ToUpperInvariant() };
      accounts[customId] = account;
      return account;
    }

    private static Order OpenOrder(string orderId) {
      if (orderId == null || !orders.TryGetValue(orderId, out var order) || order.Buyer != player)
        throw new Refusal(PlayFabErrorCode.OrderNotFound, "No open order " + orderId + ".");
      return order;
    }

    private static List<CatalogItem> LoadCatalog() {
      using var reader = new StreamReader(typeof(PlayFabServer).Assembly.GetManifestResourceStream("PlayFab.catalog.txt"));
      return reader.ReadToEnd().Split('\n')
        .Select(l => l.Trim())
        .Where(l => l.Length > 0 && !l.StartsWith("#"))
        .Select(l => l.Split(';', 6))
        .Select(f => new CatalogItem {
          ItemId = f[0], ItemClass = f[1],
          VirtualCurrencyPrices = new Dictionary<string, uint> { { Currency, uint.Parse(f[2]) } },
          DisplayName = f[3], CustomData = f[4].Length > 0 ? f[4] : null, Description = f[5]
        }).ToList();
    }
  }
}
