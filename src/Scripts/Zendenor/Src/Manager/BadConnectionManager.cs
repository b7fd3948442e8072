/*
 * Shows connection-problem panels for the GameSparks connection and queues failed server requests
 * so they can be resent. A single instance is kept through a static reference; extra copies
 * destroy their own GameObject. The no-connection panel follows availability changes only for a
 * logged-in player and while neither suppression flag is set. Failed requests are queued, Update
 * raises the retry panel while any are waiting, and Retry resends them in arrival order once
 * GameSparks is available.
 */
using System;
using System.Collections.Generic;

using GameSparks.Api.Requests;
using GameSparks.Api.Responses;
using GameSparks.Core;
using UnityEngine;
using UnityEngine.EventSystems;

namespace BriroTia
{
    public class BadConnectionManager : MonoBehaviour
    {
        [SerializeField]
        private GameObject badConnectionRoot;
        [SerializeField]
        private GameObject requestFailedRoot;
        [SerializeField]
        private GameObject requestSlowRoot;

        private bool ignoreConnectionFailure;
        public bool IgnoreConnectionFailure
        {
            get { return ignoreConnectionFailure; }
            set
            {
                // Turning suppression off immediately re-evaluates the current availability, so a
                // connection lost while suppressed still shows the panel.
                ignoreConnectionFailure = value;
                
                if(!ignoreConnectionFailure)
                    OnServerAvailable(GS.Available);
            }
        }
        
        public ServerModel ServerModel { get; set; }
        public bool UnityAdsHack { get; set; }

        private class FailedRequest
        {
            /// <summary>
            /// A request that failed to send and the callback to use when it is resent.
            /// </summary>
            public GameSparksServerRequest request;
            public Action<GameSparksServerResponse> callback;
        }

        private Queue<FailedRequest> failedRequests;

        private bool hasFailedAtStart;
        public bool HasFailedAtStart { get { return hasFailedAtStart; } }

        #region Singleton
        
        static BadConnectionManager instance = null;

        public static BadConnectionManager Instance { get { return instance; } }
        
        private void Awake()
        {
            if (instance == null)
            {
                // Both panels start hidden and suppression starts off before any event can arrive.
                instance = this;
                                
                badConnectionRoot.SetActive(false);
                requestFailedRoot.SetActive(false);
                failedRequests = new Queue<FailedRequest>();
                IgnoreConnectionFailure = false;   
            }
            else
            {
                Destroy(gameObject);
            }
        }
        #endregion
        
        public void OnServerAvailable(Ref<bool> available)
        {
            // Nothing changes unless a player is logged in and neither suppression flag is set;
            // when it applies, the slow-request panel is closed and the no-connection panel
            // mirrors availability.
            if (ServerModel != null && ServerModel.IsLoggedIn && !IgnoreConnectionFailure && !UnityAdsHack)
            {
                if (available == false)
                {
                    requestSlowRoot.SetActive(false);
                    Debug.LogWarning("No connection available");
                }
                badConnectionRoot.SetActive(!(bool)available);
            }
        }

        public void OnConnectionFailedAtStart()
        {
            Show();
            // Marks a start-up failure so that Retry only hides the panel instead of resending
            // queued requests.
            hasFailedAtStart = true;
        }

        public void OnServerRequestSucceed()
        {
            requestSlowRoot.SetActive(false);
        }

        public void OnServerRequestSlow()
        {
            if (!IgnoreConnectionFailure && !UnityAdsHack)
                requestSlowRoot.SetActive(true);
        }

        public void OnServerRequestFailed(GameSparksServerRequest failedRequest, Action<GameSparksServerResponse> failedCallback)
        {
            Debug.LogWarning("Failed to send : " + failedRequest.ServiceId);
            failedRequests.Enqueue(new FailedRequest()
            {
                request = failedRequest,
                callback = failedCallback
            });
        }

        public void OnRetryClicked()
        {
            // After a start-up failure Retry only hides the panel and resends nothing; with
            // GameSparks unavailable the click does nothing.
            if (hasFailedAtStart)
            {
                Hide();
            }
            else if (GS.Available)
            {
                Hide();
                // Requests are resent in the order they failed and are removed from the queue
                // before sending.
                while (failedRequests.Count > 0)
                {
                    FailedRequest request = failedRequests.Dequeue();
                    request.request.Send(request.callback);
                }
            }
        }

        public void Hide()
        {
            // Clears the start-up failure flag but not the queue, so Update reopens the panel
            // while requests remain queued.
            hasFailedAtStart = false;
            requestSlowRoot.SetActive(false);
            requestFailedRoot.SetActive(false);
        }

        private void Show()
        {
            requestSlowRoot.SetActive(false);
            requestFailedRoot.SetActive(true);

            // Re-enables a disabled EventSystem so the Retry button can receive input.
            var eventSystem = FindObjectOfType<EventSystem>();
            if (eventSystem != null && !eventSystem.enabled)
            {
                eventSystem.enabled = true;
            }
        }

        private void Update()
        {
            // Runs every frame so the panel reappears as soon as a failure is queued while it is
            // closed.
            if ((failedRequests.Count > 0) && !requestFailedRoot.activeSelf)
            {
                Show();
            }
        }
    }
}
