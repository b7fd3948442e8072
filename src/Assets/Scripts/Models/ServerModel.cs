/*
 * Tracks server time and the current season on the client by extrapolating from the last known
 * server UTC time with the local realtime clock. Init stores the server data, starts a one-second
 * repeating timer that recomputes UTCTime and SeasonRemainingTime, and then fires the ready
 * signal; UpdateUTCTime resyncs the base time. Other models, such as QuestModel, subscribe to
 * UTCTime as a once-per-second tick.
 */
using UnityEngine;
using Zenject;
using System;
using UniRx;

namespace BriroTia
{
    public class ServerModel
    {
        [Inject]
        ModelSignal.ServerModelReadySignal serverModelReady;

        public ServerModel()
        {
            UTCTime = new ReactiveProperty<int>();
            SeasonRemainingTime = new ReactiveProperty<int>();
        }

        public string ServerName { get; set; }
        public bool IsDebug { get; private set; }
        public ServerVO Server { get; private set; }
        public AssetBundleManifestVO Manifest { get; set; }
        public bool IsInit { get; set; }
        public bool IsLoggedIn { get; set; }

        public ReactiveProperty<int> SeasonRemainingTime { get; private set; }
        public ReactiveProperty<int> UTCTime { get; private set; }

        public int SeasonEndTime { get; private set; }
        public int SeasonId { get; private set; }

        /// <summary>
        /// Local realtime at the moment Server.UTCTime was last set; elapsed time is measured from
        /// here.
        /// </summary>
        private float timeReference;

        public void Init(ServerVO server, int seasonEndTime, int seasonId, bool isDebug)
        {
            Server = server;
            timeReference = TimeHelper.realtimeSinceStartup;
            SeasonEndTime = seasonEndTime;
            SeasonId = seasonId;
            IsDebug = isDebug;
            Observable.Repeat(Observable.Timer(new TimeSpan(0, 0, 1))).Subscribe(_ =>
            {
                UpdateTime();

            });
            // Computed once before the ready signal so listeners see a current time rather than
            // the initial zero.
            UpdateTime();
            serverModelReady.Fire();
        }

        public void UpdateUTCTime(int utcTime)
        {
            // Ignored before Init, since there is no ServerVO to hold the time yet.
            if (Server != null)
            {
                Server.UTCTime = utcTime;
                timeReference = TimeHelper.realtimeSinceStartup;
            }
        }

        public bool IsSeasonOver()
        {
            // Refreshes first so the answer does not lag up to a second behind the timer.
            UpdateTime();
            return SeasonRemainingTime.Value <= 0;
        }

        void UpdateTime()
        {
            if (Server != null)
            {
                // Example: Server.UTCTime 1000 and 4.6 seconds since the reference give 1000 + 1 +
                // 5 = 1006.
                UTCTime.Value = Server.UTCTime + 1 + Mathf.RoundToInt(TimeHelper.realtimeSinceStartup - timeReference);
                SeasonRemainingTime.Value = SeasonEndTime - UTCTime.Value;
            }
        }
    }
}
