using System.Collections.Generic;

namespace DraveRex
{
    /// <summary>
    /// Selects which Brabevik server an event is sent to. Each event type fixes its own through
    /// ServerType.
    /// </summary>
    internal enum ServerTypes
    {
        Events,
        AdMobileX
    }

    ///An event for the Brabevik servers: the url path and query parameters of its request.
    internal abstract class BrabevikEvent
    {
        protected readonly Dictionary<string, object> eventParameters;

        protected BrabevikEvent(Dictionary<string, object> gameSessionInfo)
        {
            // Copies the session info, so keys a subclass adds never reach the caller's dictionary
            // and each event gets its own set.
            this.eventParameters = new Dictionary<string, object>(gameSessionInfo);
        }

        internal abstract ServerTypes ServerType { get; }
        internal abstract string UrlPath { get; }
        internal abstract bool ShouldPersist { get; }

        /// <summary>
        /// Returns the live dictionary, not a copy, so changes made by the caller alter this event.
        /// </summary>
        internal Dictionary<string, object> GetParams()
        {
            return this.eventParameters;
        }
    }

    ///Asks the ads server for the messaging frame frameId, sized for this screen.
    internal class AdRequestEvent : BrabevikEvent
    {
        internal AdRequestEvent(Dictionary<string, object> gameSessionInfo, string frameId, int screenWidth, int screenHeight) : base(gameSessionInfo)
        {
            // Written after the base copy, so these keys replace any session-info keys of the same
            // name.
            this.eventParameters["f"] = frameId;
            this.eventParameters["c"] = screenHeight;
            this.eventParameters["d"] = screenWidth;
        }

        internal override ServerTypes ServerType { get { return ServerTypes.AdMobileX; } }
        internal override string UrlPath { get { return "/v1/ads"; } }
        internal override bool ShouldPersist { get { return false; } }
    }
}
