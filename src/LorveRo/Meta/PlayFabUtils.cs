using System;
using PlayFab;
using UniRx;

namespace LorveRo.Meta {
  public static class PlayFabUtils {
    /// <summary>
    /// Makes the call at once, so a caller that ignores the result still reaches the server, and
    /// gives its one result to every subscriber. A PlayFabError arrives as a PlayFabException; a
    /// subscription made after a failure (a retry) makes the call again.
    /// </summary>
    public static IObservable<TResult> Call<TRequest, TResult>(
        Action<TRequest, Action<TResult>, Action<PlayFabError>> api, TRequest request) {
      return new PlayFabCall<TRequest, TResult>(api, request);
    }

    private class PlayFabCall<TRequest, TResult> : IObservable<TResult> {
      private readonly Action<TRequest, Action<TResult>, Action<PlayFabError>> api;
      private readonly TRequest request;
      private AsyncSubject<TResult> attempt;
      private bool failed;

      public PlayFabCall(Action<TRequest, Action<TResult>, Action<PlayFabError>> api, TRequest request) {
        this.api = api;
        this.request = request;
        Send();
      }

      private void Send() {
        var current = attempt = new AsyncSubject<TResult>();
        failed = false;
        api(request, result => {
          current.OnNext(result);
          current.OnCompleted();
        }, error => {
          failed = true;
          current.OnError(new PlayFabException(error));
        });
      }

      public IDisposable Subscribe(IObserver<TResult> observer) {
        if (failed) Send();
        return attempt.Subscribe(observer);
      }
    }
  }

  public class PlayFabException : Exception {
    public PlayFabException(PlayFabError error) : base(error.Error + ": " + error.ErrorMessage) {
    }
  }
}
