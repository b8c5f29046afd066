/*
 * Posts a status update to Twitter's statuses/update endpoint through Hammock. The request is
 * OAuth-signed with HMAC-SHA1 using the application consumer credentials and the user's access
 * token and secret from TwitterSettings. Latitude and longitude are attached only when the
 * settings include location. The HTTP response is mapped to a TweetResult, and any exception is
 * logged and reported as Failed.
 */
using System;
using System.Linq;
using Hammock;
using Hammock.Authentication.OAuth;
using Hammock.Web;
using System.Net;
using Marathon.Mobile.Model;
using System.Globalization;
using Marathon.Shared.Services.LogServices;

namespace Marathon.Mobile.Services.UploadService
{
    public class TwitterUploadService
    {                
        public TwitterUploadService(TwitterSettings settings)
        {
            Settings = settings;
        }

        public TwitterSettings Settings { get; private set; }

        public bool ShouldGenerateUrl
        {
            get
            {
                // True only when a template is set and contains the literal "[Url]"; a null
                // template yields false.
                return (Settings.Template != null && Settings.Template.Contains("[Url]"));
            }
        }

        public TweetResult SendTweet(string message, double latitude, double longitude)
        {
            // Stops .NET from sending an "Expect: 100-continue" header and waiting before posting
            // the form body. The setting is process-wide through ServicePointManager.
            ServicePointManager.Expect100Continue = false;
            
            // ProtectedResource with header handling signs the request with the stored access
            // token and sends the OAuth parameters in the Authorization header rather than in the
            // form fields.
            var credentials = new OAuthCredentials
                {
                    ConsumerKey = "YOUR_CONSUMER_KEY",
                    ConsumerSecret = "YOUR_CONSUMER_SECRET",
                    Token = Settings.AccessToken,
                    TokenSecret = Settings.AccessSecret,
                    Type = OAuthType.ProtectedResource,
                    ParameterHandling = OAuthParameterHandling.HttpAuthorizationHeader,
                    SignatureMethod = OAuthSignatureMethod.HmacSha1
                };

            var client = new RestClient
            {
                Authority = "http://twitter.com/",
                Path = "/statuses/update.xml",
                Method = WebMethod.Post,
                Credentials = credentials
            };

            // The message is always sent; coordinates are added as separate form fields only when
            // location sharing is on.
            client.AddField("status", message);
            if (Settings.IncludeLocation)
            {
                client.AddField("lat", GetGeoCoord(latitude));
                client.AddField("long", GetGeoCoord(longitude));
            }

            try
            {
                var response = client.Request();
                // The response body is logged at Error level for any status other than 200.
                var respLevel = DeviceLogLevel.Verbose;
                if (response.StatusCode != HttpStatusCode.OK)
                    respLevel = DeviceLogLevel.Error;

                LogService.Get().WriteLine(DeviceLogLevel.Verbose, "Tweet sent with response " + response.StatusCode);
                LogService.Get().WriteLine(respLevel, "Twitter Response: " + response.Content);

                // 200 means Success and 401 means Unauthorized. A 403 whose body says "Status is a
                // duplicate." also counts as Success, because the same text is already posted.
                // Every other response is Failed.
                if (response.StatusCode == HttpStatusCode.OK)
                    return TweetResult.Success;
                else if (response.StatusCode == HttpStatusCode.Unauthorized)
                    return TweetResult.Unauthorized;
                else if (response.StatusCode == HttpStatusCode.Forbidden && response.Content != null && response.Content.Contains("Status is a duplicate."))
                    return TweetResult.Success;
                else
                {
                    return TweetResult.Failed;
                }
            }
            catch (Exception exc)
            {                
                LogService.Get().WriteLine(DeviceLogLevel.Error, "Failed to send tweet: " + exc);                
                return TweetResult.Failed;
            }
        }

        /// <summary>
        /// Formats with invariant culture, so the decimal separator is always a dot. Up to eight
        /// decimals are kept and trailing zeros are dropped: 52.5 gives "52.5", and 12.345678912
        /// rounds to "12.34567891".
        /// </summary>
        private static string GetGeoCoord(double coord)
        {
            //See http://en.wikipedia.org/wiki/Geotagging#Reference:_Geographic_coordinate_conversion
            return coord.ToString("0.########", CultureInfo.InvariantCulture);
        }
    }              
}
