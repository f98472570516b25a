/*
 * Builds canned MessagingResponseData for test frame ids. Each call starts from a default frame
 * with a detected-orientation background, a close button, a web target and a ten-second
 * expiration, then swaps one part when the id equals a TestCases constant. Unknown ids and BadData
 * get the default unchanged. A static counter makes the valid ad image alternate between two
 * assets from call to call.
 */
using UnityEngine;
using DraveRex;

namespace DraveRex
{
    internal static class TestMessageResponseFactory
    {
        /// <summary>
        /// Frame ids that Create compares with ==; each one selects a single variant of the default
        /// frame.
        /// </summary>
        private static class TestCases
        {
            public const string NoCloseButton = "NoCloseButton";
            public const string CloseButton = "CloseButton";
            public const string NoBackground = "NoBackground";
            public const string BadData = "BadData";
            public const string BadBackgroundImage = "BadBackgroundImage";
            public const string BadAdImage = "BadAdImage";
            public const string BadCloseButtonImage = "BadCloseButtonImage";
            public const string GoodPNA = "GoodPNA";
            public const string BadPNA = "BadPNA";
            public const string GoodPNX = "GoodPNX";
            public const string BadPNX = "BadPNX";
            public const string NoTargetUrl = "NoTargetUrl";
            public const string FixedPortrait = "FixedPortrait";
            public const string FixedLandscape = "FixedLandscape";
        }

        /// <summary>
        /// Fixed tracking URLs shared by every generated ad; the frame queues them on render and on
        /// close.
        /// </summary>
        private const string impressionUrl = "https://test.ads.example/v1/impression?a=3&b=4491464577382170140&d=20121019&i=7861628744956845208&r=201210190001&s=GusysoT0lOfJXp-Bp-d6QcSegzVa-OYa3dFtpmyzvxE%3D&u=testUserId";
        private const string closeUrl = "https://test.ads.example/v1/closeImpression?a=3&b=4491464577382170140&d=20121019&i=7861628744956845208&r=201210190001&s=ixDNt0akWB1M0ctorrKh1HsCfvje4UURN9ct8KThM-s%3D&u=testUserId";
        private const string targetWebUrl = "http://www.facebook.com";
        /// <summary>
        /// Targets in the in-app scheme that OnMessageClicked splits into object 'UI' and a method
        /// name; each good and bad pair differs only in the method name.
        /// </summary>
        private const string goodPNA = "pna://UI.myGoodMethod";
        private const string goodPNX = "pnx://UI.myGoodMethod";
        private const string badPNA = "pna://UI.myBadMethod";
        private const string badPNX = "pnx://UI.myBadMethod";
        /// <summary>
        /// Shared by all calls and advanced only when a valid ad image is requested.
        /// </summary>
        private static int requestCount = 0;

        public static MessagingResponseData Create(string frameId)
        {
            // Runs before the case check, so cases that replace the Ad advance the counter twice.
            // For example, if the first call uses value 0 and gets m3p, a following GoodPNA call
            // discards m3r at value 1 and keeps m3p at value 2.
            var adUrl = GetRotatedAdImage(true);

            // In this default layout, the ad right edge is 10+300=310 and the close button right
            // edge is 290+20=310, both inside the 320-wide background. The ad bottom is
            // 20+240=260, within the height of 270.
            var frame = new MessagingResponseData
            {
                Background = GetBackground(OrientationType.Detect, true),
                CloseButton = GetCloseButton(true),
                AdLocation = new Location() { X = 10, Y = 20, Height = 240, Width = 300 },
                Ad = new Ad()
                {
                    ImageUrl = adUrl,
                    TargetUrl = targetWebUrl,
                    ImpressionUrl = impressionUrl,
                    CloseUrl = closeUrl,
                },
                Expiration = 10,
                Status = "Ok"
            };

            // An else-if chain, so exactly one variant applies per id.
            if (frameId == TestCases.FixedPortrait)
            {
                frame.Background = GetBackground(OrientationType.Portrait, true);
            }
            else if (frameId == TestCases.FixedLandscape)
            {
                frame.Background = GetBackground(OrientationType.Landscape, true);
            }
            else if (frameId == TestCases.NoCloseButton)
            {
                // With a null close image URL, the frame does not wait for that image, and a click
                // does not tear the frame down.
                frame.CloseButton = GetCloseButtonNoImage();
            }
            else if (frameId == TestCases.NoBackground)
            {
                // The background image URL is left unset, so IsFrameReady skips it and LoadImage
                // requests nothing.
                frame.Background = GetBackgroundNoImage(OrientationType.Detect);
            }
            else if (frameId == TestCases.BadAdImage)
            {
                // The creative is always required, and failed image downloads are not retried, so
                // this frame never becomes ready.
                frame.Ad = new Ad()
                {
                    ImageUrl = GetRotatedAdImage(false),
                    TargetUrl = targetWebUrl,
                    ImpressionUrl = impressionUrl,
                    CloseUrl = closeUrl,
                };
            }
            else if (frameId == TestCases.NoTargetUrl)
            {
                // A click on this frame returns early without opening anything or tearing down.
                frame.Ad.TargetUrl = null;
            }
            else if (frameId == TestCases.BadBackgroundImage)
            {
                // The URL is non-null, so readiness waits on a download that fails and is not
                // retried.
                frame.Background = GetBackground(OrientationType.Detect, false);
            }
            else if (frameId == TestCases.BadCloseButtonImage)
            {
                // Same as above for the close button.
                frame.CloseButton = GetCloseButton(false);
            }
            else if (frameId == TestCases.BadData)
            {
                // Return defaults.
            }
            else if (frameId == TestCases.GoodPNA)
            {
                // Both the pre- and post-execution URLs are set, so a click queues an event before
                // and after the method call.
                frame.Ad = new Ad()
                {
                    ImageUrl = GetRotatedAdImage(true),
                    TargetUrl = goodPNA,
                    PostExecutionUrl = "http://www.nytimes.com",
                    PreExecutionUrl = "http://www.google.com",
                    ImpressionUrl = impressionUrl,
                    CloseUrl = closeUrl,
                };
            }
            else if (frameId == TestCases.BadPNA)
            {
                frame.Ad = new Ad()
                {
                    ImageUrl = GetRotatedAdImage(true),
                    TargetUrl = badPNA,
                    PostExecutionUrl = "http://www.nytimes.com",
                    PreExecutionUrl = "http://www.google.com",
                    ImpressionUrl = impressionUrl,
                    CloseUrl = closeUrl,
                };
            }
            else if (frameId == TestCases.GoodPNX)
            {
                // The method is invoked only when the frame's EnableAdCode is set; otherwise the
                // post event reports the not-enabled status.
                frame.Ad = new Ad()
                {
                    ImageUrl = GetRotatedAdImage(true),
                    TargetUrl = goodPNX,
                    PostExecutionUrl = "http://www.nytimes.com",
                    PreExecutionUrl = "http://www.google.com",
                    ImpressionUrl = impressionUrl,
                    CloseUrl = closeUrl,
                };
            }
            else if (frameId == TestCases.BadPNX)
            {
                frame.Ad = new Ad()
                {
                    ImageUrl = GetRotatedAdImage(true),
                    TargetUrl = badPNX,
                    PostExecutionUrl = "http://www.nytimes.com",
                    PreExecutionUrl = "http://www.google.com",
                    ImpressionUrl = impressionUrl,
                    CloseUrl = closeUrl,
                };
            }

            return frame;
        }

        /// <summary>
        /// GetCoordinatesForFrame chooses between the landscape offset (10,10) and the portrait
        /// offset (50,50).
        /// </summary>
        private static Background GetBackground(OrientationType orientation, bool validImage)
        {
            var url = validImage
                   ? "http://assets-development.example/manual/mBack.png"
                   : "http://assets-development.example/manual/invalidImage.png";
            return new Background
            {
                Height = 270,
                Width = 320,
                Landscape = new Coordinates { X = 10, Y = 10 },
                Portrait = new Coordinates { X = 50, Y = 50 },
                ImageUrl = url,
                Orientation = orientation
            };
        }

        /// <summary>
        /// Identical to GetBackground except that ImageUrl is never assigned.
        /// </summary>
        private static Background GetBackgroundNoImage(OrientationType orientation)
        {
            return new Background
            {
                Height = 270,
                Width = 320,
                Landscape = new Coordinates { X = 10, Y = 10 },
                Portrait = new Coordinates { X = 50, Y = 50 },
                Orientation = orientation
            };
        }

        private static string GetRotatedAdImage(bool validImage)
        {
            if (!validImage)
            {
                return "https://assets-development.example/manual/badImage.png";
            }

            // The postfix increment compares the old value: 0 gives m3p, 1 gives m3r, 2 gives m3p
            // again.
            return requestCount++ % 2 == 0 ? "https://assets-development.example/manual/m3p.png" : "https://assets-development.example/manual/m3r.png";
        }

        private static CloseButton GetCloseButton(bool validImage)
        {
            var closeImageUrl = validImage
                             ? "http://assets-development.example/manual/mClose.png"
                             : "http://assets-development.example/manual/brokenClose.png";
            return new CloseButton
            {
                X = 290,
                Y = 5,
                Width = 20,
                Height = 20,
                ImageUrl = closeImageUrl
            };
        }

        /// <summary>
        /// Keeps the same size and position as GetCloseButton, so only the missing image changes
        /// readiness and click behaviour.
        /// </summary>
        private static CloseButton GetCloseButtonNoImage()
        {
            return new CloseButton
            {
                X = 290,
                Y = 5,
                Width = 20,
                Height = 20,
                ImageUrl = null
            };
        }
    }
}
