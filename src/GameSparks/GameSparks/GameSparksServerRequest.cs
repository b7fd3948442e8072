/*
 * Sends a game service call to GameSparks as a LogEventRequest under the event key "ServiceR",
 * carrying the service id and request data as attributes. Send first checks availability: when
 * GameSparks is down and neither BadConnectionManager flag allows going ahead, it fires the failed
 * signal with this request and its callback instead of sending. Otherwise it sends with a timeout
 * of 15 and starts a coroutine that fires the slow signal once if no response arrives within the
 * configured threshold; the response callback sets isDone, which ends that coroutine.
 */
using Zendenor;
using GameSparks.Api.Requests;
using GameSparks.Core;
using System.Collections;
using UnityEngine;

namespace BriroTia
{
    public class GameSparksServerRequest : ServerRequest<GameSparksServerRequest, GameSparksServerResponse>
    {
        private const int REQUEST_TIMEOUT = 15;
        private const float REQUEST_SLOW_DEFAULT_THRESHOLD = 2f;

        private LogEventRequest logEventRequest;
        private GameDataModel gameDataModel;
        private ServerSignal.ServerRequestFailedSignal serverRequestFailedSignal;
        private ServerSignal.ServerRequestSlowSignal serverRequestSlowSignal;
        private ServerSignal.ServerRequestDone serverRequestDone;
        /// <summary>
        /// Shared between the response callback and the slow-request coroutine; true once the
        /// response has arrived.
        /// </summary>
        private bool isDone;

        public GameSparksServerRequest()
        {
            logEventRequest = new LogEventRequest().SetEventKey("ServiceR");
        }

        public GameSparksServerRequest(string serviceId, ServerSignal.ServerRequestFailedSignal serverRequestFailedSignal, ServerSignal.ServerRequestSlowSignal serverRequestSlowSignal, ServerSignal.ServerRequestDone serverRequestDone, GameDataModel gameDataModel) : this()
        {
            ServiceId = serviceId;
            this.serverRequestFailedSignal = serverRequestFailedSignal;
            this.serverRequestDone = serverRequestDone;
            this.serverRequestSlowSignal = serverRequestSlowSignal;
            this.gameDataModel = gameDataModel;
        }

        public override void Send(System.Action<GameSparksServerResponse> response)
        {
            logEventRequest.SetEventAttribute("ServiceId", ServiceId);
            GSRequestData requestData = new GSRequestData(Data.Data);
            logEventRequest.SetEventAttribute("Data", requestData);

            if (!GS.Available &&
                !BadConnectionManager.Instance.IgnoreConnectionFailure &&
                !BadConnectionManager.Instance.UnityAdsHack)
            {
                // The request and its callback travel with the signal, so the callback is not run
                // here.
                serverRequestFailedSignal.Fire(this, response);
            }
            else
            {
                // Reset before each send so a reused request gets a fresh slow-request watch.
                isDone = false;
                logEventRequest.Send((gameSparksResponse) =>
                {
                    isDone = true;
                    // The done signal fires on every response, success or error, before the
                    // optional callback.
                    serverRequestDone.Fire();

                    if (response != null)
                    {
                        response(new GameSparksServerResponse(gameSparksResponse));
                    }
                }, REQUEST_TIMEOUT);
                CoroutineHelper.Instance.StartCoroutine(StartSlowRequestWatcher());
            }
        }

        IEnumerator StartSlowRequestWatcher()
        {
            // set default in case gameDataModel is missing some value
            float requestSlowThreshold = REQUEST_SLOW_DEFAULT_THRESHOLD;

            if (gameDataModel != null && gameDataModel.GameConfigs != null)
                requestSlowThreshold = gameDataModel.GameConfigs.SlowRequestTreshold ?? REQUEST_SLOW_DEFAULT_THRESHOLD;

            float t = 0;
            // timer until request becomes slow
            while (!isDone)
            {
                // Counts frame time, so with 0.5-second frames and a threshold of 2 the signal
                // fires on the fifth frame at 2.5, not at exactly 2.
                t += Time.deltaTime;

                if (t > requestSlowThreshold)
                {
                    serverRequestSlowSignal.Fire();
                    break;
                }

                yield return null;
            }
        }
    }
}
