// Stand-in for the PlayFab game server/client SDK: the client API. Each call is handled at once by the
// in-memory PlayFabServer, and its result or error reaches the callback at the start of the next
// frame, as a network reply would. The calls are delegate fields rather than methods so that the
// game's PlayFabUtils.Call(PlayFabClientAPI.X, request) can infer the result type from them.
using System;
using PlayFab.ClientModels;
using UnityEngine;

namespace PlayFab {
  public static class PlayFabSettings {
    public static string TitleId;
  }

  public enum PlayFabErrorCode {
    ConnectionError,
    NotAuthenticated,
    InvalidParams,
    AccountNotFound,
    ItemNotFound,
    OrderNotFound,
    OrderNotPaid,
    InsufficientFunds
  }

  public class PlayFabError {
    public PlayFabErrorCode Error;
    public string ErrorMessage;

    public override string ToString() => Error + ": " + ErrorMessage;
  }

  public static class PlayFabClientAPI {
    public static readonly Action<LoginWithCustomIDRequest, Action<LoginResult>, Action<PlayFabError>>
      LoginWithCustomID = Api<LoginWithCustomIDRequest, LoginResult>(PlayFabServer.LoginWithCustomID);
    public static readonly Action<GetCatalogItemsRequest, Action<GetCatalogItemsResult>, Action<PlayFabError>>
      GetCatalogItems = Api<GetCatalogItemsRequest, GetCatalogItemsResult>(PlayFabServer.GetCatalogItems);
    public static readonly Action<GetUserInventoryRequest, Action<GetUserInventoryResult>, Action<PlayFabError>>
      GetUserInventory = Api<GetUserInventoryRequest, GetUserInventoryResult>(PlayFabServer.GetUserInventory);
    public static readonly Action<AddUserVirtualCurrencyRequest, Action<ModifyUserVirtualCurrencyResult>, Action<PlayFabError>>
      AddUserVirtualCurrency = Api<AddUserVirtualCurrencyRequest, ModifyUserVirtualCurrencyResult>(PlayFabServer.AddUserVirtualCurrency);
    public static readonly Action<StartPurchaseRequest, Action<StartPurchaseResult>, Action<PlayFabError>>
      StartPurchase = Api<StartPurchaseRequest, StartPurchaseResult>(PlayFabServer.StartPurchase);
    public static readonly Action<PayForPurchaseRequest, Action<PayForPurchaseResult>, Action<PlayFabError>>
      PayForPurchase = Api<PayForPurchaseRequest, PayForPurchaseResult>(PlayFabServer.PayForPurchase);
    public static readonly Action<ConfirmPurchaseRequest, Action<ConfirmPurchaseResult>, Action<PlayFabError>>
      ConfirmPurchase = Api<ConfirmPurchaseRequest, ConfirmPurchaseResult>(PlayFabServer.ConfirmPurchase);
    public static readonly Action<WriteClientPlayerEventRequest, Action<WriteEventResponse>, Action<PlayFabError>>
      WritePlayerEvent = Api<WriteClientPlayerEventRequest, WriteEventResponse>(PlayFabServer.WritePlayerEvent);

    private static Action<TRequest, Action<TResult>, Action<PlayFabError>> Api<TRequest, TResult>(Func<TRequest, TResult> handle) =>
      (request, resultCallback, errorCallback) => {
        TResult result = default;
        PlayFabError error = null;
        try {
          result = handle(request);
        } catch (PlayFabServer.Refusal refusal) {
          error = refusal.Error;
        }
        Engine.Post(() => {
          if (error != null) errorCallback?.Invoke(error);
          else resultCallback?.Invoke(result);
        });
      };
  }
}
