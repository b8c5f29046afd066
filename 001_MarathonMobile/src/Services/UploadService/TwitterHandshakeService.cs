/*
 * Runs a two-step OAuth 1.0 sign-in with the Twitter service through the Hammock REST client.
 * RequestApplicationToken fetches a request token and secret, keeps them in fields, and raises
 * ShowBrowserAuthentication with the authorize address. The user reads a PIN on that page, and
 * ProcessAuthResponse must then be called on the same instance to trade the PIN and the stored
 * token for access credentials, which it raises through Complete. Each failure is logged and
 * raised through Error.
 */
using System;
using System.Linq;
using System.Net;
using Hammock;
using Hammock.Authentication.OAuth;
using Hammock.Web;
using Marathon.Mobile.Utilities;
using Marathon.Shared.Services.LogServices;

namespace Marathon.Mobile.Services.UploadService
{
    /// <summary>
    /// The PIN-based OAuth handshake with Twitter: a request token, the sign-in page that shows
    /// the PIN, and the exchange of the PIN for the access token.
    /// </summary>
    public class TwitterHandshakeService
    {
        private const string Authority = "http://twitter.com/";
        private const string ConsumerKey = "YOUR_CONSUMER_KEY";
        private const string ConsumerSecret = "YOUR_CONSUMER_SECRET";

        private string _requestToken;
        private string _requestSecret;

        public event EventHandler<GenericEventArgs<string>> Error;
        public event EventHandler<GenericEventArgs<TwitterAuthEventArgs>> Complete;
        public event EventHandler<GenericEventArgs<string>> ShowBrowserAuthentication;

        public void RequestApplicationToken()
        {
            var values = Call("/oauth/request_token", new OAuthCredentials { Type = OAuthType.RequestToken });
            // Call has already reported the failure, so nothing more is done and no page is shown.
            if (values == null) return;

            _requestToken = values["oauth_token"];
            _requestSecret = values["oauth_token_secret"];
            // The token is escaped so that characters such as + or / survive in the query string.
            var url = new RestClient { Authority = Authority, Path = "/oauth/authorize?oauth_token=" + Uri.EscapeDataString(_requestToken) }.Url.AbsoluteUri;
            try
            {
                if (ShowBrowserAuthentication != null)
                    ShowBrowserAuthentication(this, new GenericEventArgs<string>(url));
            }
            catch (Exception e)
            {
                // Where no browser opens the page, its address is shown instead.
                OnError(e.Message + ": " + url);
            }
        }

        /// <summary>
        /// Uses the token and secret stored by the last RequestApplicationToken, so it must follow
        /// a successful call of that method. It returns false when the exchange fails.
        /// </summary>
        public bool ProcessAuthResponse(string pin)
        {
            var values = Call("/oauth/access_token", new OAuthCredentials
                {
                    Type = OAuthType.AccessToken, Token = _requestToken, TokenSecret = _requestSecret, Verifier = pin
                });
            if (values == null) return false;

            // Complete carries the access token and secret together with the account's id and
            // screen name from the same response.
            if (Complete != null)
                Complete(this, new GenericEventArgs<TwitterAuthEventArgs>(new TwitterAuthEventArgs
                    {
                        AccessToken = values["oauth_token"],
                        AccessSecret = values["oauth_token_secret"],
                        UserId = values["user_id"],
                        ScreenName = values["screen_name"]
                    }));
            return true;
        }

        /// <summary>
        /// Posts a signed request and reads its form-encoded answer; null, after Error, when it
        /// fails.
        /// </summary>
        private System.Collections.Generic.Dictionary<string, string> Call(string path, OAuthCredentials credentials)
        {
            credentials.ConsumerKey = ConsumerKey;
            credentials.ConsumerSecret = ConsumerSecret;
            // The OAuth parameters go in the Authorization header and are signed with HMAC-SHA1,
            // using the consumer secret and, on the second step, the token secret as well.
            credentials.ParameterHandling = OAuthParameterHandling.HttpAuthorizationHeader;
            credentials.SignatureMethod = OAuthSignatureMethod.HmacSha1;
            var client = new RestClient { Authority = Authority, Path = path, Method = WebMethod.Post, Credentials = credentials };
            try
            {
                var response = client.Request();
                if (response.StatusCode == HttpStatusCode.OK)
                {
                    // A body such as oauth_token=ab&oauth_token_secret=cd splits into two pairs. A
                    // part with no = maps to an empty string, and a repeated key makes
                    // ToDictionary throw, which the catch below reports.
                    var values = response.Content.Split('&').Select(p => p.Split('='))
                        .ToDictionary(p => p[0], p => p.Length > 1 ? Uri.UnescapeDataString(p[1]) : string.Empty);
                    // A 200 answer without both token keys counts as a failure and falls through
                    // to the error report below.
                    if (values.ContainsKey("oauth_token") && values.ContainsKey("oauth_token_secret"))
                        return values;
                }
                OnError(response.StatusCode + " " + response.Content);
            }
            catch (Exception e)
            {
                OnError(e.Message);
            }
            return null;
        }

        private void OnError(string message)
        {
            // Every failure is logged, even when nothing is subscribed to Error.
            LogService.Get().WriteLine(DeviceLogLevel.Error, "Twitter handshake failed: " + message);
            if (Error != null)
                Error(this, new GenericEventArgs<string>(message));
        }
    }
}
