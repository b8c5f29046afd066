/*
 * Builds a status message from the user's template. Bracketed tags are replaced with sprint
 * figures from SprintInfoService, the travel method looked up by id, and the caller's location,
 * track and notes. The result is then shortened to 140 characters. [Url] is skipped during
 * replacement and substituted only after trimming, with the URL's real length reserved. A message
 * that has to be cut therefore still fits with the URL intact.
 */
using System.Linq;
using Marathon.Mobile.Model;
using Marathon.Mobile.Repository;
using Marathon.Mobile.Services.FormatServices;
using Marathon.Shared.Model;
using Marathon.Shared.Services.InfoServices;

namespace Marathon.Mobile.Services.UploadService
{
    public class TwitterFormatService
    {
        private const int MaxTweetLength = 140;

        /// <summary>
        /// Tags are replaced in this order. [Url] is listed but has no branch in the loop, so it
        /// survives until the final step.
        /// </summary>
        public static string[] Tags = new []
            { 
                "[AltitudeGained]", 
                "[AltitudeLost]",
                "[AverageSpeed]",
                "[Calories]", 
                "[Date]", 
                "[Distance]", 
                "[Location]",
                "[Method]",  
                "[Time]", 
                "[Url]", 
                "[Notes]", 
                "[Track]", 
            };


        public TwitterFormatService(TwitterSettings settings)
        {
            Settings = settings;
        }

        public TwitterSettings Settings { get; private set; }


        public string GetCurrentTweet(Sprint sprint, string url, int method, string track, string notes, string location)
        {
            var formatService = new FormatService(Global.Settings);
            var service = new SprintInfoService(formatService.SpeedFormatProvider, formatService.DistanceFormatProvider, sprint);

            string message = Settings.Template;

            // A template that was never set yields an empty message.
            if (message == null) return string.Empty;

            foreach (string tag in Tags)
            {
                if (message.Contains(tag) )
                {
                    if (tag == "[AltitudeGained]")
                    {
                        // Replace substitutes every occurrence of the tag, not only the first.
                        message = message.Replace(tag, service.GetAltitudeGainedValue());
                    }
                    else if (tag == "[AltitudeLost]")
                    {
                        message = message.Replace(tag, service.GetAltitudeLostValue());
                    }
                    else if (tag == "[AverageSpeed]")
                    {
                        message = message.Replace(tag, service.GetAverageSpeedWithUnitValue());
                    }
                    else if (tag == "[Calories]")
                    {
                        message = message.Replace(tag, service.GetCaloriesValue());
                    }
                    else if (tag == "[Date]")
                    {
                        message = message.Replace(tag, service.GetDate());
                    }
                    else if (tag == "[Distance]")
                    {
                        message = message.Replace(tag, service.GetDistanceValue());
                    }
                    else if (tag == "[Location]")
                    {
                        message = message.Replace(tag, location);
                    }
                    else if (tag == "[Method]")
                    {
                        message = message.Replace(tag, GetTravelMethod(method));
                    }
                    else if (tag == "[Time]")
                    {
                        message = message.Replace(tag, service.GetTimeElapsedValue());
                    }
                    else if (tag == "[Track]")
                    {
                        message = message.Replace(tag, track);
                    }
                    else if (tag == "[Notes]")
                    {
                        message = message.Replace(tag, notes);
                    }
                }
            }

            if (message.Contains("[Url]"))
            {
                // Trimming runs before the URL is inserted, so the budget accounts for the URL's
                // actual length rather than the five-character placeholder.
                return TrimMessage(message, MaxTweetLength, url.Length).Replace("[Url]", url);
            }
            
            return TrimMessageNoUrl(message, MaxTweetLength);
        }

        private string GetTravelMethod(int methodId)
        {
            // Travel methods are read from XmlRepository on each call. An id that is not found
            // gives an empty name.
            var repository = new XmlRepository();
            TravelMethod method = repository.GetTravelMethods().FirstOrDefault(x => x.Id == methodId);
            if(method != null)
            {
                return method.Name;
            }
            return string.Empty;
        }


        public static string TrimMessage(string message, int length, int urlLenth)
        {
            // The budget is measured with the placeholder still in the text. With length 140 and a
            // 20-character URL it is 140 + 5 − 20 = 125, so a 124-character message grows to 139
            // once the URL replaces [Url].
            int messageMaxLength = length + "[Url]".Length - urlLenth;
            if (message.Length < messageMaxLength) return message;

            // Only the first [Url] is considered here. For example, with the placeholder at 50 and
            // a 20-character URL, urlEndPosition is 70, which is at most 137, so a 200-character
            // message is cut to 122 + "...". After the URL goes in, that is 140.
            int urlPosition = message.IndexOf("[Url]");
            int urlEndPosition = urlPosition + urlLenth;

            // When the URL would end past the limit, or within the "..." that a plain cut adds, the
            // text is cut to length - 4 - urlLenth characters and "... [Url]" is added, which
            // moves the placeholder to the end.
            if (urlEndPosition > length - 3)
            {
                // For example, with the placeholder at 130 the cut keeps 116 characters. Adding
                // "... [Url]" gives 125, and 140 after the URL is inserted.
                return message.Substring(0, length - 4 - urlLenth) + "... [Url]";
            }

            return TrimMessageNoUrl(message, messageMaxLength);
        }

        /// <summary>
        /// A message over the limit keeps limit − 3 characters plus "...", so it ends exactly at
        /// the limit. A message of exactly the limit is returned unchanged.
        /// </summary>
        public static string TrimMessageNoUrl(string message, int messageMaxLength)
        {
            if (message.Length > messageMaxLength)
            {
                return message.Substring(0, messageMaxLength - 3) + "...";
            }
            return message;
        }

    }
}
