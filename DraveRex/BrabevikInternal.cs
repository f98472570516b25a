using System;
using System.Collections.Generic;
using UnityEngine;

namespace DraveRex
{
    public class BrabevikInternal
    {
        private const string deviceIdKey = "_BrabevikDeviceId";
        private readonly Dictionary<string, MessagingFrame> framesById = new Dictionary<string, MessagingFrame>();

        public static BrabevikInternal instance;

        ///In test mode, the requests go to the testing endpoints.
        public bool TestMode { get; set; }

        /// <summary>
        /// Built fresh on every call, so each event carries the current time in epoch milliseconds
        /// under "t" and the device id under "u".
        /// </summary>
        internal Dictionary<string, object> GetGameSessionInfo()
        {
            return new Dictionary<string, object>
            {
                { "u", this.getUniqueIdentifier() },
                { "t", DateTime.UtcNow.ToEpochTimeMilliseconds() }
            };
        }

        internal void ShowFrame(string frameId)
        {
            MessagingFrame frame;
            // One frame object per id is kept until OnMessageDestroy removes it, and repeat calls
            // reuse it.
            if (!this.framesById.TryGetValue(frameId, out frame))
            {
                frame = new MessagingFrame(frameId);
                this.framesById.Add(frameId, frame);
            }
            else if (frame.ExpirationTime.HasValue && frame.ExpirationTime.Value <= DateTime.UtcNow)
            {
                ///The frame is out of date: drop its old pictures and fetch it again; it is drawn once the new ones are in.
                frame.Background.SetTextureBytes(null);
                frame.AdCreative.SetTextureBytes(null);
                frame.CloseButton.SetTextureBytes(null);
                frame.RefreshData();
            }

            frame.show();
        }

        internal void OnMessageDestroy(string frameId)
        {
            this.framesById.Remove(frameId);
        }

        ///The device id; platforms that have their own override this.
        protected virtual string getUniqueIdentifier()
        {
            // The id is made once and kept in PlayerPrefs, so later runs read the same id. Format
            // "N" gives 32 hex digits with no hyphens.
            if (!PlayerPrefs.HasKey(deviceIdKey))
            {
                PlayerPrefs.SetString(deviceIdKey, Guid.NewGuid().ToString("N"));
            }

            return PlayerPrefs.GetString(deviceIdKey);
        }
    }
}
