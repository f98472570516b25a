using System;
using System.Collections.Generic;
using System.Runtime;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;
using UnityEngine;
using DraveRex;

namespace DraveRex
{
    internal class BrabevikApiClient : MonoBehaviour
    {
        private const int maxRetryCount = 7;
        private const int futureTaskIncrementMinutes = 2;

        private ConcurrentQueue<ApiRequest> taskQueue;
        public static BrabevikApiClient instance;
        private bool isProcessing = false;
        private string cacheKey = "_BrabevikUnfinishedRequests";

        ///In test mode, these requests go to a testing endpoint instead.
        internal string EventsUrl
        {
            get
            {
                if (BrabevikInternal.instance.TestMode)
                {
                    return "https://test.events.example";
                }

                return "https://events.example";
            }
        }

        ///In test mode, these requests go to a testing endpoint instead.
        internal string AdsUrl
        {
            get
            {
                if (BrabevikInternal.instance.TestMode)
                {
                    return "https://test.ads.example";
                }

                return "https://ads.example";
            }
        }

        private void Awake()
        {
            // Only the first client lives; any later copy destroys its own object, so the static
            // instance never changes.
            if (BrabevikApiClient.instance != null)
            {
                ///If we already have an instance, then delete it and don't recreate it.
                Destroy(gameObject);
                return;
            }

            BrabevikApiClient.instance = this;

            ///This keeps the script alive across different scenes.
            DontDestroyOnLoad(gameObject);
            // Restores requests saved at the last quit; without this the queue stays null and
            // every Send call fails.
            this.taskQueue = this.ReadFromCache();
        }

        private void OnApplicationQuit()
        {
            this.WriteToCache();
        }

        private void Update()
        {
            // Runs every frame; ProcessRequests returns at once when busy or when the queue is
            // empty.
            this.StartCoroutine(this.ProcessRequests());
        }

        public void SendUrlRequest(string url, bool shouldPersistRequest)
        {
            var request = new ApiRequest(url, shouldPersistRequest);
            this.taskQueue.Enqueue(request);
        }

        public void SendUrlRequest(string url, bool shouldPersistRequest, WebRequestComplete requestCompleteHandler)
        {
            var request = new ApiRequest(url, shouldPersistRequest, requestCompleteHandler);
            this.taskQueue.Enqueue(request);
        }

        public void SendEventRequest(BrabevikEvent brabevikEvent, WebRequestComplete requestCompleteHandler)
        {
            string baseUrl = this.GetBaseUrl(brabevikEvent);
            var request = new ApiRequest(baseUrl, brabevikEvent.UrlPath, brabevikEvent.ShouldPersist, requestCompleteHandler, brabevikEvent.GetParams());
            this.taskQueue.Enqueue(request);                
        }

        public void SendEventRequest(BrabevikEvent brabevikEvent)
        {
            string baseUrl = this.GetBaseUrl(brabevikEvent);
            var request = new ApiRequest(baseUrl, brabevikEvent.UrlPath, brabevikEvent.ShouldPersist, brabevikEvent.GetParams());
            this.taskQueue.Enqueue(request);
        }

        public void ClearAllRequests()
        {
            // Drops only queued requests; ones already started still finish and may requeue
            // themselves on failure.
            this.taskQueue.Clear();
        }

        private ConcurrentQueue<ApiRequest> ReadFromCache()
        {
            var urls = LocalCache.instance.GetStringList(this.cacheKey);
            if (urls == null)
            {
                return new ConcurrentQueue<ApiRequest>();
            }

            var requests = urls.MapCollection(new Map<string, ApiRequest>(UrlToBaseRequest));
            return ConcurrentQueue<ApiRequest>.InitFromArray(requests);
        }

        private void WriteToCache()
        {
            // Only queued requests are saved; one whose DoRequest is still running at quit is no
            // longer in the queue and is lost.
            var undoneRequests = this.taskQueue.CopyToArray();
            var urlsToCache = new List<string>();
            foreach (var undoneRequest in undoneRequests)
            {
                // Requests sent without persistence are dropped on quit.
                if (undoneRequest.ShouldPersist)
                {
                    urlsToCache.Add(undoneRequest.Url);
                }
            }

            if (urlsToCache.Count > 0)
            {
                LocalCache.instance.SetStringList(this.cacheKey, urlsToCache.ToArray());
            }
            else
            {
                // With nothing to keep, the key is removed so an old list is not restored at the
                // next launch.
                LocalCache.instance.ClearKey(this.cacheKey);
            }
        }

        internal static ApiRequest UrlToBaseRequest(string url)
        {
            // Restored URLs come back as persistent requests without a completion handler.
            return new ApiRequest(url, true);
        }

        private string GetBaseUrl(BrabevikEvent brabevikEvent)
        {
            // Only AdMobileX events go to the ads endpoint; every other server type uses the
            // events endpoint.
            if (brabevikEvent.ServerType == ServerTypes.AdMobileX)
            {
                return this.AdsUrl;
            }

            return this.EventsUrl;
        }

        private System.Collections.IEnumerator ProcessRequests()
        {
            if (this.isProcessing || this.taskQueue.Count == 0)
            {
                ///If the routine's already excecuting, then don't restart the routine.
                ///Also, if there are no tasks, don't start the routine.
                yield break;
            }

            this.isProcessing = true;
            ///Only dequeue the number of objects that exist in the queue when we begin the coroutine.
            int itemsToProcess = this.taskQueue.Count;
            while (itemsToProcess > 0)
            {
                ApiRequest request = this.taskQueue.Peek();
                if (request.FutureProcessDate.HasValue)
                {
                    // A request waits until its due time has passed; one due exactly now also
                    // waits.
                    if (request.FutureProcessDate.Value >= DateTime.UtcNow)
                    {
                        ///Skip this item by moving it to the back of the queue.
                        /*Note: iterating over the whole queue over and over could create an infinite loop where
                         * the queue size never shrinks and we keep spinning this coroutine. Instead, the routine
                         * only goes through the requests that were available at the beginning of the routine,
                         * so it should never spin infinitely.
                        */
                        this.taskQueue.Enqueue(this.taskQueue.Dequeue());
                        itemsToProcess--;
                        continue;
                    }
                }

                ///Request is not in the queue anymore...
                ///...but it is still in the LocalCache. It will not be removed from the cache
                ///until the request suceeds.
                this.StartCoroutine(this.DoRequest(this.taskQueue.Dequeue()));
                itemsToProcess--;
            }
            this.isProcessing = false;
        }

        private System.Collections.IEnumerator DoRequest(ApiRequest request)
        {
            // Counted before sending, so the first attempt is 1 and the retry delay below starts
            // at 2 minutes.
            request.Attempts++;			
            Logger.Log(LogType.Log, "Starting Request (Attempt {1}) {0}", request.Url, request.Attempts);			
            WWW httpRequest = new WWW(request.Url);

            yield return httpRequest;

            // The completion handler and the last-event time only follow a request with no error.
            if (httpRequest.isDone && string.IsNullOrEmpty(httpRequest.error))
            {
                ///Request succeeded
                if (request.RequestCompleteHandler != null)
                {
                    request.RequestCompleteHandler(request.Url, httpRequest);
                }

                // Any successful request updates this time, ad requests included.
                LocalCache.instance.UpdateLastEventEpochTime(DateTime.UtcNow);
                Logger.Log(LogType.Log, "Request succeeded");
            }
            else
            {
                ///Request failed.
                Logger.Log(LogType.Warning, "Request failed with Error: {0}", httpRequest.error);
                // With a limit of 7, attempts 1 to 6 can fail and retry, so a request is sent at
                // most 7 times; non-persistent requests never retry.
                if (request.ShouldPersist && request.Attempts < BrabevikApiClient.maxRetryCount)
                {

                    ///If we can retry, then simulate a backoff algorithm and chain this request
                    ///to be executed again at some point later.
                    ///
                    ///The backoff algorithm will exponentially backoff so the requests
                    ///go further and further down in line.
                    ///
                    ///The maximum number of attempts is 7. Doing the math:
                    ///We'll retry with 2, 4, 8, 16, 32, 64 minutes
                    
                    double retryMinutes = Math.Pow((double)futureTaskIncrementMinutes, (double)request.Attempts);
                    // For example, after the third failed attempt 2^3 = 8, so the request becomes
                    // due 8 minutes from now.
                    request.FutureProcessDate = DateTime.UtcNow.AddMinutes(retryMinutes);
                    
                    Logger.Log(LogType.Log, "Request failed, but retrying in {0} minutes.", retryMinutes);
                    
                    ///We're not going to remove the request from the cache...
                    this.taskQueue.Enqueue(request);
                }
                else
                {
                    Logger.Log(LogType.Log, "Request failed, not retrying.");
                }
            }
        }
    }
}
