/*
 * Plain data classes that Json.NET fills from the ads server's frame response: a background with a
 * position per orientation, the ad's location, a close button and the ad's urls.
 */
using Newtonsoft.Json.Linq;

namespace DraveRex
{
    internal enum OrientationType
    {
        Detect,
        Portrait,
        Landscape
    }

    internal class Coordinates
    {
        public int X;
        public int Y;
    }

    internal class Location : Coordinates
    {
        public int Width;
        public int Height;
    }

    /// <summary>
    /// CloseButton inherits X, Y, Width and Height, so one json object carries its position, size
    /// and image url together.
    /// </summary>
    internal class CloseButton : Location
    {
        public string ImageUrl;
    }

    internal class Background
    {
        public string ImageUrl;
        public int Width;
        public int Height;
        public OrientationType Orientation;
        public Coordinates Portrait;
        public Coordinates Landscape;
    }

    internal class Ad
    {
        public string ImageUrl;
        public string TargetUrl;
        public string ImpressionUrl;
        public string CloseUrl;
        public string PreExecutionUrl;
        public string PostExecutionUrl;
    }

    ///A messaging frame as the ads server sends it (json named as these members); Expiration is in seconds.
    internal class MessagingResponseData
    {
        public string Status;
        public int Expiration;
        public Background Background;
        public Location AdLocation;
        public CloseButton CloseButton;
        public Ad Ad;

        internal static MessagingResponseData CreateFromJson(JToken json)
        {
            // ToObject matches json properties to these public fields by name; fields the json
            // leaves out keep their defaults, null or 0.
            return json.ToObject<MessagingResponseData>();
        }
    }
}
