/*
 * Declares the SDK's web-request callback and item-mapping delegates, and reads the screen size
 * from Unity's Screen.
 */
using UnityEngine;

namespace DraveRex
{
    internal delegate void WebRequestComplete(string url, WWW request);

    internal delegate U Map<T, U>(T item);

    internal static class Util
    {
        internal static int CrossPlatformScreenWidth { get { return Screen.width; } }
        internal static int CrossPlatformScreenHeight { get { return Screen.height; } }
    }
}
