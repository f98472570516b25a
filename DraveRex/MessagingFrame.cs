/*
 * Drives one ad frame built from three AdImage objects: background, creative and close button.
 * Construction creates the images, hands this frame to each image's game object and queues a data
 * request through the API client. When the JSON reply arrives it becomes AdData, the images are
 * positioned and each image URL is requested. Arriving textures are routed back by URL; once
 * IsFrameReady holds, the frame is marked Loaded and, if show() was already called, drawn and an
 * impression URL queued. Clicks and closes queue tracking URLs and end in Dispose, which tears
 * down at most once and reports the frame id to BrabevikInternal.
 */
using System;
using System.Collections.Generic;
using LitJson;
using UnityEngine;
using DraveRex;

namespace DraveRex
{
	public class MessagingFrame
	{
        internal enum ImageType
		{
		    Background,
            Close,
            Ad
        }

        /// <summary>
        /// Captured once in the constructor from the static instance, so the API client's Awake
        /// must already have run before any frame is built.
        /// </summary>
        private BrabevikApiClient apiClient = null;
        private string frameId = string.Empty;
        /// <summary>
        /// Records that show() was called before the images were ready, so OnImageReceived can draw
        /// the frame when the last image lands.
        /// </summary>
        private bool shouldDraw = false;
        private bool isDisposing = false;
        private readonly object disposingLock = new object();
        private readonly object refreshLock = new object();
        private bool isRefreshing = false;

        /// <summary>
        /// Maps each requested image URL to the AdImage waiting for it. If two images share a URL,
        /// the later LoadImage call overwrites the entry, so only that image receives the texture.
        /// Dispose clears the map so that late downloads are logged and dropped.
        /// </summary>
        private Dictionary<string, AdImage> imageByUrl = new Dictionary<string, AdImage>();

        internal MessagingFrame(string frameId)
        {
            this.frameId = frameId;
            this.shouldDraw = false;

            this.apiClient = BrabevikApiClient.instance;
            this.Background = new AdImage("Background_" + frameId, new Vector3 (0, 0, 0), null);
            this.AdCreative = new AdImage("Ad_" + frameId, new Vector3 (0, 0, 1), this.Background);
            this.CloseButton = new AdImage("Close_" + frameId, new Vector3 (0, 0, 2), this.Background);

            // Passes this frame to whatever component on each image's game object handles
            // setMessage.
            this.Background.GObj.SendMessage("setMessage", this);
            this.AdCreative.GObj.SendMessage("setMessage", this);
            this.CloseButton.GObj.SendMessage("setMessage", this);

            // The data request is queued before the constructor returns; the reply comes back
            // later through the API client's coroutine, which invokes the handler only on success.
            FetchData();
        }

        internal MessagingResponseData AdData { get; private set; }
        internal DateTime LastRefreshStartTime { get; private set; }
        internal DateTime? ExpirationTime { get; set; }
		public bool EnableAdCode { get; set; }
		/// <summary>
		/// Set to Loading by every fetch and to Loaded in OnImageReceived once IsFrameReady holds;
		/// a failed parse leaves it at Loading.
		/// </summary>
		public FrameStateEnum FrameState { get; private set; }

        private bool IsDisposing
        {
            get { lock (this.disposingLock) { return this.isDisposing; } }
            set { lock (this.disposingLock) { this.isDisposing = value; } }
        }

        private bool IsRefreshing
        {
            get { lock (this.refreshLock) { return this.isRefreshing; } }
            set { lock (this.refreshLock) { this.isRefreshing = value; } }
        }

        internal AdImage Background { get; private set; }
        internal AdImage AdCreative { get; private set; }
        internal AdImage CloseButton { get; private set; }

        public enum FrameStateEnum
        {
            Loading,
            Loaded
        }

        /// <summary>
        /// If the images are not ready yet, only the flag is set, and drawing waits for
        /// OnImageReceived.
        /// </summary>
        public void show()
        {
            this.shouldDraw = true;
            if (this.IsFrameReady())
            {
                this.RenderFrameLogImpression();
            }
        }

        private void FetchData()
        {
            this.FrameState = FrameStateEnum.Loading;
            this.LastRefreshStartTime = DateTime.UtcNow;

            var request = new AdRequestEvent(BrabevikInternal.instance.GetGameSessionInfo(), this.frameId, (int)Util.CrossPlatformScreenWidth, (int)Util.CrossPlatformScreenHeight);
            // Completion goes to OnMessageDataReceived; whether the request is cached and retried
            // depends on the event's ShouldPersist.
            this.apiClient.SendEventRequest(request, this.OnMessageDataReceived);
        }

        /// <summary>
        /// Every exception is caught and marks the frame expired immediately. AdData is assigned
        /// before InitPositions runs, so a failure while positioning or loading can leave AdData
        /// set while some images were never requested.
        /// </summary>
        internal void OnMessageDataReceived(string url, WWW httpWebRequest)
        {
            try
            {
                string responseData = httpWebRequest.text;
                var json = LitJson.JsonMapper.ToObject(responseData);
                var resultFrame = MessagingResponseData.CreateFromJson(json);
                this.AdData = resultFrame;

                // Has to follow the AdData assignment, because it reads the sizes and locations
                // from it.
                this.InitPositions();

                // LoadImage skips null or empty URLs, but the creative is always required by
                // IsFrameReady, so without an ad image URL the frame never becomes ready.
                this.LoadImage(Background, AdData.Background.ImageUrl);
                this.LoadImage(AdCreative, AdData.Ad.ImageUrl);
                this.LoadImage(CloseButton, AdData.CloseButton.ImageUrl);
                
            }
            catch (JsonException ex)
            {
                Logger.Log(LogType.Exception, "Can't retrieve this frame {0}. Exception while parsing json : {1}", this.frameId, ex);
                this.ExpirationTime = DateTime.UtcNow;
            }
            catch (ArgumentOutOfRangeException ex)
            {
                    Logger.Log(LogType.Exception, "Can't retrieve this frame {0}. Element not present in the array: {1}", this.frameId, ex);
                    this.ExpirationTime = DateTime.UtcNow;
            }
            catch (Exception ex)
            {
                Logger.Log(LogType.Exception, "Can't retrieve this frame {0}. Unknown exception occurred: {1}", this.frameId, ex);
                this.ExpirationTime = DateTime.UtcNow;
            }
        }

        /// <summary>
        /// Any URL not in imageByUrl, such as a download finishing after Dispose cleared the map,
        /// is logged and ignored. Each arriving image re-runs the readiness check, so the last
        /// required image is the one that flips the state to Loaded.
        /// </summary>
        internal void OnImageReceived(string imageUrl, WWW httpRequest)
        {
            AdImage adImage;
            if (!this.imageByUrl.TryGetValue(imageUrl, out adImage))
            {
                Logger.Log(LogType.Warning, "Image is unavailable or this frame is being destroyed.");
                return;
            }

            adImage.SetTextureBytes(httpRequest.texture);

            if (this.IsFrameReady())
            {
                this.FrameState = FrameStateEnum.Loaded;
                if (this.shouldDraw)
                {
                    this.RenderFrameLogImpression();
                }
            }
        }

        /// <summary>
        /// Requests go out with persistence off, so a failed image download is neither cached nor
        /// retried and its handler is never called.
        /// </summary>
        private void LoadImage(AdImage adImage, string url)
        {
            if (!string.IsNullOrEmpty(url))
            {
                if (this.imageByUrl.ContainsKey(url))
                {
                    this.imageByUrl[url] = adImage;
                }
                else
                {
                    this.imageByUrl.Add(url, adImage);
                }

                this.apiClient.SendUrlRequest(url, false, this.OnImageReceived);
            }
        }
		
		/// <summary>
		/// Turns top-down layout numbers into bottom-up screen Y values. For example, with
		/// Screen.height 800, frame coordinates (10,10) and background height 270, the background Y
		/// is 800-(10+270)=520. An ad at (10,20) with height 240 gets X 20 and Y
		/// 800-(10+20+240)=530. A close button at (290,5) with height 20 gets X 300 and Y 765.
		/// Height is passed before width.
		/// </summary>
		internal void InitPositions()
        {
            Coordinates coords = GetCoordinatesForFrame();

            int backgroundX = coords.X;
            int backgroundY = Screen.height - (coords.Y + this.AdData.Background.Height);
            this.Background.SetOrientation(backgroundX,
                                           backgroundY,
                                           this.AdData.Background.Height,
                                           this.AdData.Background.Width);

            AdCreative.SetOrientation(backgroundX + this.AdData.AdLocation.X,
                                            Screen.height - (coords.Y + this.AdData.AdLocation.Y + this.AdData.AdLocation.Height),
                                          	this.AdData.AdLocation.Height,
                                          	this.AdData.AdLocation.Width);
			CloseButton.SetOrientation(backgroundX + this.AdData.CloseButton.X,
                                             Screen.height - (this.AdData.CloseButton.Y + coords.Y + this.AdData.CloseButton.Height),
                                             this.AdData.CloseButton.Height,
                                             this.AdData.CloseButton.Width);
        }

        /// <summary>
        /// Detect picks landscape only when the width is strictly greater than the height, so a
        /// square screen gets the portrait coordinates. Any orientation other than Detect or
        /// Portrait gets the landscape coordinates.
        /// </summary>
        private Coordinates GetCoordinatesForFrame()
        {
            if (this.AdData.Background.Orientation == OrientationType.Detect)
            {
                return Screen.width > Screen.height ? this.AdData.Background.Landscape : this.AdData.Background.Portrait;
            }
            else if (this.AdData.Background.Orientation == OrientationType.Portrait)
            {
                return this.AdData.Background.Portrait;
            }
            else
            {
                return this.AdData.Background.Landscape;
            }
        }

        /// <summary>
        /// Shows all three images, starts the expiration clock and queues the impression URL as
        /// persisted, so it is cached across quits and retried on failure. The refresh flag is
        /// raised only for the length of this body.
        /// </summary>
        private void RenderFrameLogImpression()
        {
            if (!this.IsRefreshing && !this.IsRefreshing)
            {
                this.IsRefreshing = true;

                // For example, an Expiration of 10 expires the frame ten seconds after it is
                // drawn.
                this.ExpirationTime = DateTime.UtcNow.AddSeconds(this.AdData.Expiration);

				this.AdCreative.Show(true);
				this.Background.Show(true);
				this.CloseButton.Show(true);

                ///After showing the frame, we want to log the impression event.
                this.apiClient.SendUrlRequest(this.AdData.Ad.ImpressionUrl, true);

                this.IsRefreshing = false;
            }
        }

        /// <summary>
        /// Notifies the server that this message has been closed and tears the frame down.
        /// </summary>
        internal void OnMessageClosed()
        {
            // Until the frame is ready, a close is ignored entirely: no close URL is sent and
            // nothing is torn down.
            if (!this.IsFrameReady())
            {
                ////The player can't close this Messaging Frame because it's not ready, yet.
                return;
            }

            ///If the player closes the message...
            this.apiClient.SendUrlRequest(this.AdData.Ad.CloseUrl, true);

            ///Tear it down.
            this.Dispose(true);
        }

		internal void OnMessageClicked(Vector2 relativePosition)
		{
			if (!this.IsFrameReady())
			{
				////The player can't click on this Messaging Frame because it's not ready, yet.
				return;
			}

			if (string.IsNullOrEmpty(this.AdData.Ad.TargetUrl))
			{
				///We have nowhere to send them. Return.
				return;
			}

			if (this.AdData.Ad.TargetUrl.Contains("pna") || this.AdData.Ad.TargetUrl.Contains("pnx" ))
			{
				///This is a call to a method in the app.
				///First strip out the scheme:
				string codeString = this.AdData.Ad.TargetUrl.Substring("pna://".Length);
				
				///Chop off a trailing '()' from the method, too.
				if (codeString.Contains("()"))
				{
					// Once a '()' is found anywhere, the final two characters are removed.
					codeString = codeString.Substring(0, codeString.Length - "()".Length);
				}
				
				// A target without a dot is sent to the object named Brabevik.
				string objectName = "Brabevik";
				string methodName = codeString;
				
				if (codeString.Contains("."))
				{
					// Only the first two dot-separated parts are used.
					var parsedCodeString = codeString.Split('.');
					objectName = parsedCodeString[0];
					methodName = parsedCodeString[1];
				}

				// The pre-execution event carries the click position and is queued before the
				// method is invoked.
				if (!string.IsNullOrEmpty(this.AdData.Ad.PreExecutionUrl))
				{
					this.SendPreExecutionEvent (this.AdData.Ad.PreExecutionUrl, relativePosition.x, relativePosition.y);
				}

				CodeCallbackStatusEnum statusCode = 0;
				// Any target containing 'pna' counts as pna, even if it also contains 'pnx'.
				bool pnaEvent = this.AdData.Ad.TargetUrl.Contains ("pna");
				Exception callbackException = null;
				// pnx targets run only when EnableAdCode is set, while pna targets always run.
				if (!pnaEvent && !this.EnableAdCode)
				{
					statusCode = CodeCallbackStatusEnum.PnxNotEnabled;
				}
				else
				{
					// If GameObject.Find finds no object, the SendMessage call throws a
					// NullReferenceException, which lands in the catch below as a failure.
					try
					{
						// Invoke the callback
						GameObject.Find(objectName).SendMessage(methodName, SendMessageOptions.RequireReceiver);
					
						// Success
						statusCode = (pnaEvent ? CodeCallbackStatusEnum.PnaSuccess : CodeCallbackStatusEnum.PnxSuccess);
					}
					catch (Exception ex)
					{
						Logger.Log(LogType.Warning, "Could not successfully execute this postExecution method: {0}.{1}", objectName, methodName);
						Logger.Log(LogType.Warning, ex);

						// Failure
						callbackException = ex;
						statusCode = (pnaEvent ? CodeCallbackStatusEnum.PnaFailure : CodeCallbackStatusEnum.PnxFailure);
					}
				}

				// Reports the status code and any exception message after the call.
				if (!string.IsNullOrEmpty(this.AdData.Ad.PostExecutionUrl))
				{
					this.SendPostExecutionEvent (this.AdData.Ad.PostExecutionUrl, statusCode, callbackException);
				}
			}
			else
			{
				//Open the url in a browser
				Application.OpenURL(this.AdData.Ad.TargetUrl);
			}
		
			
			// Reached on both the in-app and the browser paths; the frame is torn down after a
			// click only when it has a close button image URL.
			if (!string.IsNullOrEmpty(this.AdData.CloseButton.ImageUrl))
			{
				this.Dispose(true);
			}
		}

        /// <summary>
        /// Passes false because the image objects are already being destroyed, so only the
        /// bookkeeping and the notification remain.
        /// </summary>
        internal void OnImageDestroyed()
        {
            Logger.Log(LogType.Log, "Image object is getting destroyed.");
            this.Dispose(false);
        }

        private void SendPreExecutionEvent(string preExecutionUrl, float x, float y)
        {
            preExecutionUrl += string.Format("{0}x={1}&y={2}", preExecutionUrl.Contains("?") ? "&" : "?", x, y);
            this.apiClient.SendUrlRequest(preExecutionUrl, true);
        }

        private void SendPostExecutionEvent(string postExecuteUrl, CodeCallbackStatusEnum statusCode, Exception ex)
        {
            postExecuteUrl += string.Format("{0}c={1}", postExecuteUrl.Contains("?") ? "&" : "?", (int)statusCode);
            if (ex != null)
            {
                postExecuteUrl += "&e=" + Uri.EscapeDataString(ex.Message);
            }

            this.apiClient.SendUrlRequest(postExecuteUrl, true);
        }

        /// <summary>
        /// The IsDisposing flag makes the teardown run once; later calls only log. Clearing
        /// imageByUrl makes any image still downloading be dropped in OnImageReceived.
        /// </summary>
        private void Dispose(bool removeImageObjects)
        {
            Logger.Log(LogType.Log, "Frame is getting destroyed.");

            if (!this.IsDisposing)
            {
                this.IsDisposing = true;

                if (removeImageObjects)
                {
                    this.AdCreative.Remove();
                    this.Background.Remove();
                    this.CloseButton.Remove();
                }

                this.imageByUrl.Clear();                    
                BrabevikInternal.instance.OnMessageDestroy(this.frameId);
            }
        }

        /// <summary>
        /// Sent as its integer value in the post-execution 'c' parameter.
        /// </summary>
        private enum CodeCallbackStatusEnum
        {
            PnxSuccess = 1,
            PnxFailure = -4,
            PnxNotEnabled = -3,
            PnaSuccess = 2,
            PnaFailure = -6
        }

        /// <summary>
        /// The creative is always required; the background and close button count as ready when
        /// their image URL is null.
        /// </summary>
        private bool IsFrameReady()
        {
            return this.AdCreative.IsReady &&
                   (this.AdData.Background.ImageUrl == null || this.Background.IsReady) &&
                   (this.AdData.CloseButton.ImageUrl == null || this.CloseButton.IsReady);
        }

        /// <summary>
        /// Clears the expiration and runs a new fetch, which resets the state to Loading. Existing
        /// imageByUrl entries are kept, and LoadImage overwrites or adds entries for the new URLs.
        /// </summary>
        internal void RefreshData()
        {
            this.ExpirationTime = null;
            this.FetchData();
        }
    }
}
