/*
 * Sends gameplay telemetry to PlayFab as player events. On Start it subscribes to game-over
 * session updates and to ad views. Each stream goes through Requiring(PlayFabInit.PlayFabId), and
 * CatchIgnore drops its errors. Each emission becomes a WritePlayerEvent request with an event
 * name and a key-value body. Player errors are sent through a static method that flattens a
 * PlayerErrorLog into the same kind of body.
 */
using System;
using System.Collections.Generic;
using Assets.Scripts.Meta;
using PlayFab;
using PlayFab.ClientModels;
using UniRx;
using UnityEngine;

namespace LorveRo.Meta
{
    public class Analytics : MonoBehaviour
    {
        private void Start()
        {
            var appCon = global::Meta.AppCon.Instance;

            // Item1 of each tuple is the session and Item2 the game record, so the subscription
            // swaps them to match LogGameOver's parameter order.
            appCon.SessionBroker.UpdateFromGameOver
                .Requiring(PlayFabInit.PlayFabId)
                .CatchIgnore()
                .Subscribe(t => LogGameOver(t.Item2, t.Item1)).AddTo(this);

            appCon.Events.ad
                .Requiring(PlayFabInit.PlayFabId)
                .CatchIgnore()
                .Subscribe(LogAd).AddTo(this);
        }

        /// <summary>
        /// PlayTime is the record's end clock minus its start clock; for example, 130 and 40 give
        /// 90.
        /// </summary>
        private static void LogGameOver(GameRecord record, Session session)
        {
            PlayFabUtils.Call<WriteClientPlayerEventRequest, WriteEventResponse>(
                PlayFabClientAPI.WritePlayerEvent,
                new WriteClientPlayerEventRequest
                {
                    EventName = "GameOver",
                    Body = new Dictionary<string, object>
                    {
                        { "Coins", record.coins },
                        { "Score", record.score },
                        { "PlayTime", record.gameEndClock - record.gameStartClock },
                        { "Tutorial", record.tutorial },
                        { "SessionId", session.id },
                        { "SessionStarted", session.started },
                        { "SessionGames", session.gamesCompleted },
                        { "SessionAds", session.adsCompleted },
                        { "Version", session.currentVersion }
                    }
                });
        }

        private static void LogAd(global::Meta.GameOver.AdView adView)
        {
            // The session is read from the broker's current value when the event is sent, not
            // carried with the ad event.
            var session = global::Meta.AppCon.Instance.SessionBroker.Current.Value;
            PlayFabUtils.Call<WriteClientPlayerEventRequest, WriteEventResponse>(
                PlayFabClientAPI.WritePlayerEvent,
                new WriteClientPlayerEventRequest
                {
                    EventName = "AdView",
                    Body = new Dictionary<string, object>
                    {
                        { "Result", adView.result },
                        { "CoinValue", adView.coinValue },
                        { "SessionId", session.id }
                    }
                });
        }

        public static void LogPlayerError(PlayerErrorLog errorLog)
        {
            PlayFabUtils.Call<WriteClientPlayerEventRequest, WriteEventResponse>(
                PlayFabClientAPI.WritePlayerEvent,
                new WriteClientPlayerEventRequest {EventName = "PlayerError", Body = errorLog.ToBody()}
            );
        }
    }

    public struct PlayerErrorLog
    {
        public readonly string errorId;
        public readonly string errorName;
        public readonly Dictionary<string, object> extraInfo;

        public PlayerErrorLog(string errorId, string errorName, Dictionary<string, object> extraInfo)
        {
            this.errorId = errorId;
            this.errorName = errorName;
            this.extraInfo = extraInfo;
        }

        /// <summary>
        /// The copy starts from extraInfo, so a null extraInfo throws ArgumentNullException.
        /// Because the initializer uses Add, an extraInfo that already holds ErrorId or ErrorName
        /// throws ArgumentException.
        /// </summary>
        public Dictionary<string, object> ToBody()
        {
            return new Dictionary<string, object>(extraInfo)
            {
                { "ErrorId", errorId },
                { "ErrorName", errorName }
            };
        }
    }
}
