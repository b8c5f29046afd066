// Stand-in for the Hammock REST/OAuth library, as Twitter is called with it: a small HTTP client
// that signs OAuth 1.0 requests (HMAC-SHA1, in the Authorization header) and posts form fields.
// Where the environment variable MARATHON_TWITTER_URL is set, it replaces the scheme, host and
// port of the Authority, so that runs and tests reach the Twitter stand-in on this machine.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net;
using System.Security.Cryptography;
using System.Text;
using Hammock.Authentication.OAuth;
using Hammock.Web;

namespace Hammock.Web
{
    /// <summary>
    /// Only GET and POST exist here; Hammock's WebMethod also has Put and Delete.
    /// </summary>
    public enum WebMethod
    {
        Get,
        Post,
    }
}

namespace Hammock.Authentication.OAuth
{
    public enum OAuthType
    {
        RequestToken,
        AccessToken,
        ProtectedResource,
    }

    /// <summary>
    /// Hammock can also carry OAuth parameters in the URL or body; this stub knows only the
    /// Authorization header.
    /// </summary>
    public enum OAuthParameterHandling
    {
        HttpAuthorizationHeader,
    }

    /// <summary>
    /// Only HMAC-SHA1 exists here; Hammock also offers PlainText and RSA-SHA1.
    /// </summary>
    public enum OAuthSignatureMethod
    {
        HmacSha1,
    }

    public class OAuthCredentials
    {
        public string ConsumerKey { get; set; }
        public string ConsumerSecret { get; set; }
        public string Token { get; set; }
        public string TokenSecret { get; set; }
        public string Verifier { get; set; }
        /// <summary>
        /// Type, ParameterHandling and SignatureMethod are stored but never read in this stub,
        /// which always signs with HMAC-SHA1 into the Authorization header; Hammock acts on them.
        /// </summary>
        public OAuthType Type { get; set; }
        public OAuthParameterHandling ParameterHandling { get; set; }
        public OAuthSignatureMethod SignatureMethod { get; set; }

        /// <summary>
        /// The Authorization header for a request: the oauth_ parameters with their HMAC-SHA1
        /// signature over the method, the URL and all parameters (RFC 5849).
        /// </summary>
        public string GetAuthorizationHeader(string method, Uri url, IEnumerable<KeyValuePair<string, string>> fields)
        {
            var oauth = new SortedDictionary<string, string>(StringComparer.Ordinal)
                {
                    { "oauth_consumer_key", ConsumerKey },
                    { "oauth_nonce", Guid.NewGuid().ToString("N") },
                    { "oauth_signature_method", "HMAC-SHA1" },
                    { "oauth_timestamp", ((long)(DateTime.UtcNow - new DateTime(1970, 1, 1)).TotalSeconds).ToString() },
                    { "oauth_version", "1.0" }
                };
            if (!string.IsNullOrEmpty(Token)) oauth.Add("oauth_token", Token);
            if (!string.IsNullOrEmpty(Verifier)) oauth.Add("oauth_verifier", Verifier);

            var parameters = oauth.Concat(fields)
                .Select(p => Encode(p.Key) + "=" + Encode(p.Value))
                .OrderBy(p => p, StringComparer.Ordinal);
            var baseString = method.ToUpperInvariant() + "&" +
                             Encode(url.GetLeftPart(UriPartial.Path)) + "&" + Encode(string.Join("&", parameters.ToArray()));
            var key = Encode(ConsumerSecret) + "&" + Encode(TokenSecret);
            using (var hmac = new HMACSHA1(Encoding.ASCII.GetBytes(key)))
                oauth.Add("oauth_signature", Convert.ToBase64String(hmac.ComputeHash(Encoding.ASCII.GetBytes(baseString))));

            return "OAuth " + string.Join(", ", oauth.Select(p => Encode(p.Key) + "=\"" + Encode(p.Value) + "\"").ToArray());
        }

        /// <summary>
        /// Percent-encoding of RFC 3986: all but unreserved characters, from UTF-8.
        /// </summary>
        public static string Encode(string value)
        {
            var result = new StringBuilder();
            foreach (var b in Encoding.UTF8.GetBytes(value ?? string.Empty))
            {
                var c = (char)b;
                if ((c >= 'A' && c <= 'Z') || (c >= 'a' && c <= 'z') || (c >= '0' && c <= '9') || "-._~".IndexOf(c) >= 0)
                    result.Append(c);
                else
                    result.Append('%').Append(b.ToString("X2"));
            }
            return result.ToString();
        }
    }
}

namespace Hammock
{
    public class RestResponse
    {
        public HttpStatusCode StatusCode { get; set; }
        public string Content { get; set; }
    }

    public class RestClient
    {
        private readonly List<KeyValuePair<string, string>> _fields = new List<KeyValuePair<string, string>>();

        public string Authority { get; set; }
        public string Path { get; set; }
        public WebMethod Method { get; set; }
        public OAuthCredentials Credentials { get; set; }

        public void AddField(string name, string value)
        {
            _fields.Add(new KeyValuePair<string, string>(name, value));
        }

        public Uri Url
        {
            get
            {
                var authority = new Uri(Authority);
                var replacement = Environment.GetEnvironmentVariable("MARATHON_TWITTER_URL");
                if (!string.IsNullOrEmpty(replacement))
                    authority = new Uri(new Uri(replacement), authority.AbsolutePath);
                return new Uri(authority, (Path ?? string.Empty).TrimStart('/'));
            }
        }

        public RestResponse Request()
        {
            var url = Url;
            var body = string.Join("&", _fields.Select(f => OAuthCredentials.Encode(f.Key) + "=" + OAuthCredentials.Encode(f.Value)).ToArray());
            var request = (HttpWebRequest)WebRequest.Create(Method == WebMethod.Post || body.Length == 0 ? url.AbsoluteUri : url.AbsoluteUri + "?" + body);
            request.Method = Method == WebMethod.Post ? "POST" : "GET";
            if (Credentials != null)
                request.Headers[HttpRequestHeader.Authorization] = Credentials.GetAuthorizationHeader(request.Method, url, _fields);
            if (Method == WebMethod.Post)
            {
                request.ContentType = "application/x-www-form-urlencoded";
                var bytes = Encoding.UTF8.GetBytes(body);
                using (var stream = request.GetRequestStream())
                    stream.Write(bytes, 0, bytes.Length);
            }

            HttpWebResponse response;
            try
            {
                response = (HttpWebResponse)request.GetResponse();
            }
            catch (WebException e)
            {
                response = e.Response as HttpWebResponse;
                if (response == null) throw;
            }
            using (response)
            using (var reader = new StreamReader(response.GetResponseStream()))
                return new RestResponse { StatusCode = response.StatusCode, Content = reader.ReadToEnd() };
        }
    }
}
