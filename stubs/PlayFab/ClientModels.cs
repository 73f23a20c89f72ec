// Stand-in for the PlayFab game server/client SDK: the request and result models of the client API,
// holding only the members the game and the server stand-in use.
using System.Collections.Generic;

namespace PlayFab.ClientModels {
  public class LoginWithCustomIDRequest {
    public string TitleId;
    public string CustomId;
    /// <summary>
    /// A plain bool here, where the PlayFab SDK declares it nullable, so leaving it unset sends
    /// false rather than no value.
    /// </summary>
    public bool CreateAccount;
  }

  public class LoginResult {
    public string PlayFabId;
    public bool NewlyCreated;
  }

  public class GetCatalogItemsRequest {}

  public class GetCatalogItemsResult {
    public List<CatalogItem> Catalog;
  }

  public class CatalogItem {
    public string ItemId;
    public string ItemClass;
    public string DisplayName;
    public string Description;
    public Dictionary<string, uint> VirtualCurrencyPrices;
    public string CustomData;
  }

  public class GetUserInventoryRequest {}

  public class GetUserInventoryResult {
    public List<ItemInstance> Inventory;
    public Dictionary<string, int> VirtualCurrency;
  }

  public class ItemInstance {
    public string ItemId;
  }

  public class AddUserVirtualCurrencyRequest {
    public string VirtualCurrency;
    public int Amount;
  }

  public class ModifyUserVirtualCurrencyResult {}

  public class StartPurchaseRequest {
    public List<ItemPurchaseRequest> Items;
  }

  public class ItemPurchaseRequest {
    public string ItemId;
    public uint Quantity;
  }

  public class StartPurchaseResult {
    public string OrderId;
    public List<PaymentOption> PaymentOptions;
  }

  public class PaymentOption {
    public string Currency;
    public string ProviderName;
  }

  public class PayForPurchaseRequest {
    public string OrderId;
    public string ProviderName;
    public string Currency;
  }

  public class PayForPurchaseResult {
    public string OrderId;
    public uint PurchasePrice;
  }

  public class ConfirmPurchaseRequest {
    public string OrderId;
  }

  public class ConfirmPurchaseResult {
    public string OrderId;
  }

  public class WriteClientPlayerEventRequest {
    public string EventName;
    public Dictionary<string, object> Body;
  }

  public class WriteEventResponse {}
}
