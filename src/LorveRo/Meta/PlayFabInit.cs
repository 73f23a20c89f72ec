using System;
using PlayFab;
using PlayFab.ClientModels;
using UniRx;
using UnityEngine;

namespace LorveRo.Meta {
  public static class PlayFabInit {
    private static AsyncSubject<string> playFabId = new AsyncSubject<string>();
    private static bool tried;

    /// <summary>
    /// The signed-in player's id, replayed to late subscribers; an error when PlayFab is disabled
    /// or the sign-in was refused.
    /// </summary>
    public static IObservable<string> PlayFabId => playFabId.AsObservable();

    /// <summary>
    /// Signs in with the device id, creating the account on the first run. Completes either way,
    /// so a failed sign-in leaves the game to start offline.
    /// </summary>
    public static IObservable<Unit> TryLoad(bool enabled) {
      // A second start in the same process signs in afresh.
      if (tried) playFabId = new AsyncSubject<string>();
      tried = true;
      var id = playFabId;
      var done = new AsyncSubject<Unit>();
      Action<string, Exception> settle = (result, error) => {
        if (error == null) {
          id.OnNext(result);
          id.OnCompleted();
        } else {
          Debug.Log("PlayFab sign-in failed, playing offline.\n" + error.Message);
          id.OnError(error);
        }
        done.OnNext(Unit.Default);
        done.OnCompleted();
      };
      if (!enabled) {
        settle(null, new InvalidOperationException("PlayFab is disabled."));
      } else {
        PlayFabUtils.Call(PlayFabClientAPI.LoginWithCustomID, new LoginWithCustomIDRequest {
          CustomId = SystemInfo.deviceUniqueIdentifier,
          CreateAccount = true
        }).Subscribe(r => settle(r.PlayFabId, null), e => settle(null, e));
      }
      return done.AsObservable();
    }
  }
}
