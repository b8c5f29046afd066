// Stand-in for the online service and for Twitter, on this machine: a small HTTP server on
// 127.0.0.1 and the port given on the command line.
// - SOAP 1.1 WMUploadService.svc (SendSprint, SendSprintEx, GetTweetInfo) and
//   DataRestoreService.svc (GetSprintInfoList), in the shapes the program's generated proxies use:
//   LoginFailure for an empty user or password, InvalidSprintData when the bytes are no sprint,
//   else the sprint is stored under the user (in memory) and Success is answered.
// - Twitter's PIN-based OAuth 1.0 (request token, authorize page with the PIN, access token) and
//   statuses/update.xml, which records the status with its position; every request's HMAC-SHA1
//   signature is checked. GET /statuses lists the recorded statuses.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Net;
using System.Security.Cryptography;
using System.Text;
using System.Web;
using System.Xml;
using System.Xml.Serialization;
using Hammock.Authentication.OAuth;
using Marathon.Shared.Model;
using Marathon.Shared.Utilities;

namespace Marathon.StandInServer
{
    public class StoredSprint
    {
        public string User;
        public string TrackName;
        public string Note;
        public int TravelMethod;
        public double CalibrationModifier;
        public int Size;
        public Sprint Sprint;
    }

    public class Tweet
    {
        public string Status;
        public string Latitude;
        public string Longitude;
    }

    public class Server : IDisposable
    {
        private const string ConsumerKey = "YOUR_CONSUMER_KEY";
        private const string ConsumerSecret = "YOUR_CONSUMER_SECRET";
        private const string SoapNamespace = "http://schemas.xmlsoap.org/soap/envelope/";

        private readonly HttpListener _listener = new HttpListener();
        private readonly Dictionary<string, string> _requestTokens = new Dictionary<string, string>();
        private readonly Dictionary<string, string> _pins = new Dictionary<string, string>();
        private readonly Dictionary<string, string> _accessTokens = new Dictionary<string, string>();

        public Server(int port)
        {
            Port = port;
            Sprints = new List<StoredSprint>();
            Tweets = new List<Tweet>();
            _listener.Prefixes.Add(string.Format("http://127.0.0.1:{0}/", port));
        }

        public int Port { get; private set; }
        public List<StoredSprint> Sprints { get; private set; }
        public List<Tweet> Tweets { get; private set; }

        public static void Main(string[] args)
        {
            using (var server = new Server(int.Parse(args[0])))
            {
                server.Start();
                Console.WriteLine("Listening on http://127.0.0.1:{0}/", server.Port);
                System.Threading.Thread.Sleep(System.Threading.Timeout.Infinite);
            }
        }

        public void Start()
        {
            _listener.Start();
            _listener.BeginGetContext(Handle, null);
        }

        public void Dispose()
        {
            _listener.Close();
        }

        private void Handle(IAsyncResult result)
        {
            HttpListenerContext context;
            try
            {
                context = _listener.EndGetContext(result);
                _listener.BeginGetContext(Handle, null);
            }
            catch (Exception)
            {
                return;
            }
            try
            {
                lock (this)
                    Route(context);
            }
            catch (Exception e)
            {
                Console.WriteLine(e);
                Reply(context, 500, "text/plain", e.Message);
            }
        }

        private void Route(HttpListenerContext context)
        {
            var path = context.Request.Url.AbsolutePath;
            Console.WriteLine("{0} {1}", context.Request.HttpMethod, context.Request.Url);
            if (path.EndsWith("WMUploadService.svc") || path.EndsWith("DataRestoreService.svc"))
                Soap(context);
            else if (path.EndsWith("/oauth/request_token"))
                RequestToken(context);
            else if (path.EndsWith("/oauth/authorize"))
                Authorize(context);
            else if (path.EndsWith("/oauth/access_token"))
                AccessToken(context);
            else if (path.EndsWith("/statuses/update.xml"))
                UpdateStatus(context);
            else if (path.EndsWith("/statuses"))
                Reply(context, 200, "text/plain", string.Join("\n", Tweets.Select(t => t.Status + " (" + t.Latitude + ", " + t.Longitude + ")").ToArray()));
            else
                Reply(context, 404, "text/plain", "Not found");
        }

        #region SOAP

        private void Soap(HttpListenerContext context)
        {
            var envelope = new XmlDocument();
            envelope.Load(context.Request.InputStream);
            var manager = new XmlNamespaceManager(envelope.NameTable);
            manager.AddNamespace("s", SoapNamespace);
            var body = (XmlElement)envelope.SelectSingleNode("/s:Envelope/s:Body/*", manager);

            object response;
            switch (body.LocalName)
            {
                case "SendSprint":
                    var plain = Read<SendSprintRequest>(body);
                    response = new SendSprintResponse(Store(plain.username, plain.password, plain.trackName, plain.notes, plain.transportMethod, plain.calibrationModifier, plain.sprintData));
                    break;
                case "SendSprintEx":
                    var request = Read<SendSprintExRequest>(body);
                    response = new SendSprintExResponse(Store(request.username, request.password, request.trackName, request.notes, request.transportMethod, request.calibrationModifier, request.sprintData));
                    break;
                case "GetTweetInfo":
                    response = new GetTweetInfoResponse(TweetInfo(Read<GetTweetInfoRequest>(body)));
                    break;
                case "GetSprintInfoList":
                    var list = Read<GetSprintInfoListRequest>(body);
                    response = new GetSprintInfoListResponse(new SprintInfoList
                        {
                            Info = Sprints.Where(s => s.User == list.username).Select(s => new SprintInfo
                                {
                                    SprintId = s.Sprint.Id.ToString(), TrackName = s.TrackName, Note = s.Note,
                                    TravelMethod = s.TravelMethod, TravelMethodSpecified = true, Size = s.Size, SizeSpecified = true,
                                    CalibrationValue = s.CalibrationModifier, CalibrationValueSpecified = true
                                }).ToArray()
                        });
                    break;
                default:
                    Reply(context, 500, "text/xml", Envelope(w =>
                        {
                            w.WriteStartElement("s", "Fault", SoapNamespace);
                            w.WriteElementString("faultcode", "s:Client");
                            w.WriteElementString("faultstring", "Unknown operation " + body.LocalName);
                            w.WriteEndElement();
                        }));
                    return;
            }
            Reply(context, 200, "text/xml; charset=utf-8", Envelope(w => new XmlSerializer(response.GetType()).Serialize(w, response)));
        }

        private static T Read<T>(XmlElement element)
        {
            using (var reader = new XmlNodeReader(element))
                return (T)new XmlSerializer(typeof(T)).Deserialize(reader);
        }

        private static string Envelope(Action<XmlWriter> writeBody)
        {
            var text = new StringWriter();
            using (var writer = XmlWriter.Create(text, new XmlWriterSettings { OmitXmlDeclaration = true }))
            {
                writer.WriteStartElement("s", "Envelope", SoapNamespace);
                writer.WriteStartElement("s", "Body", SoapNamespace);
                writeBody(writer);
                writer.WriteEndElement();
                writer.WriteEndElement();
            }
            return text.ToString();
        }

        private UploadResult Store(string user, string password, string trackName, string note, int travelMethod, double calibration, byte[] data)
        {
            // Any user with a non-empty password is accepted, and the password itself is never
            // compared with anything.
            if (string.IsNullOrEmpty(user) || string.IsNullOrEmpty(password))
                return new UploadResult { Statusk__BackingField = UploadResultEnum.LoginFailure, Messagek__BackingField = "Unknown user" };
            Sprint sprint;
            try
            {
                sprint = SprintHelper.FromCompressedBytes(data);
            }
            catch (Exception e)
            {
                return new UploadResult { Statusk__BackingField = UploadResultEnum.InvalidSprintData, Messagek__BackingField = e.Message };
            }
            Sprints.RemoveAll(s => s.Sprint.Id == sprint.Id);
            Sprints.Add(new StoredSprint
                {
                    User = user, TrackName = trackName, Note = note, TravelMethod = travelMethod,
                    CalibrationModifier = calibration, Size = data.Length, Sprint = sprint
                });
            Console.WriteLine("Stored sprint {0} of {1}: {2} points on {3}", sprint.Id, user, sprint.NumberOfNodes, trackName);
            return new UploadResult { Statusk__BackingField = UploadResultEnum.Success };
        }

        private TweetInfoResult TweetInfo(GetTweetInfoRequest request)
        {
            var index = Sprints.FindIndex(s => s.Sprint.Id.ToString() == request.usersSprintId);
            if (index < 0)
                return new TweetInfoResult { Statusk__BackingField = TweetResultEnum.InvalidSprintId, StatusMessagek__BackingField = "Unknown sprint" };
            var first = Sprints[index].Sprint.First;
            return new TweetInfoResult
                {
                    Statusk__BackingField = TweetResultEnum.Success,
                    ShortUrlk__BackingField = request.generateUrl ? string.Format("http://127.0.0.1:{0}/s/{1}", Port, index + 1) : null,
                    Locationk__BackingField = first == null ? string.Empty : string.Format(CultureInfo.InvariantCulture, "{0:0.000},{1:0.000}",
                        first.Coordinates.Latitude, first.Coordinates.Longitude)
                };
        }

        #endregion

        #region Twitter

        private void RequestToken(HttpListenerContext context)
        {
            if (Verify(context, null) == null) return;
            var token = NewSecret();
            _requestTokens[token] = NewSecret();
            _pins[token] = new Random().Next(1000000, 9999999).ToString();
            Console.WriteLine("Sign-in page: http://127.0.0.1:{0}/oauth/authorize?oauth_token={1} (PIN {2})", Port, token, _pins[token]);
            Reply(context, 200, "text/plain", "oauth_token=" + token + "&oauth_token_secret=" + _requestTokens[token] + "&oauth_callback_confirmed=true");
        }

        /// <summary>
        /// The PIN is shown at once, with no sign-in and no approval. On Twitter the authorize page
        /// asks the user to sign in and allow the application before it shows the PIN.
        /// </summary>
        private void Authorize(HttpListenerContext context)
        {
            var token = context.Request.QueryString["oauth_token"];
            string pin;
            if (token == null || !_pins.TryGetValue(token, out pin))
            {
                Reply(context, 404, "text/html", "<html><body>Unknown request token</body></html>");
                return;
            }
            Reply(context, 200, "text/html", "<html><body><p>Marathon may use your account. Your PIN:</p><h1 id=\"pin\">" + pin + "</h1></body></html>");
        }

        /// <summary>
        /// The token, secret, user_id and screen_name given here are not tied to any account.
        /// Twitter answers with the id and screen name of the account that approved the request.
        /// </summary>
        private void AccessToken(HttpListenerContext context)
        {
            var parameters = Verify(context, _requestTokens);
            if (parameters == null) return;
            var token = parameters["oauth_token"];
            if (parameters["oauth_verifier"] != _pins[token])
            {
                Reply(context, 401, "text/plain", "Wrong PIN");
                return;
            }
            _requestTokens.Remove(token);
            _pins.Remove(token);
            var access = NewSecret();
            _accessTokens[access] = NewSecret();
            Reply(context, 200, "text/plain", "oauth_token=" + access + "&oauth_token_secret=" + _accessTokens[access] + "&user_id=1001&screen_name=runner");
        }

        private void UpdateStatus(HttpListenerContext context)
        {
            var parameters = Verify(context, _accessTokens);
            if (parameters == null) return;
            string latitude, longitude;
            parameters.TryGetValue("lat", out latitude);
            parameters.TryGetValue("long", out longitude);
            var tweet = new Tweet { Status = parameters["status"], Latitude = latitude, Longitude = longitude };
            Tweets.Add(tweet);
            Console.WriteLine("Tweet: {0} ({1}, {2})", tweet.Status, tweet.Latitude, tweet.Longitude);
            // Only the status text is echoed back. Twitter's status XML also holds the status id,
            // creation time, user and more.
            Reply(context, 200, "text/xml", "<status><text>" + SecurityElement(tweet.Status) + "</text></status>");
        }

        private static string SecurityElement(string text)
        {
            return System.Security.SecurityElement.Escape(text);
        }

        /// <summary>
        /// Checks the request's OAuth signature with the consumer secret and, where tokens are
        /// given, the secret of its known token; answers 401 and returns null when it fails. The
        /// result holds the oauth_ and the form parameters.
        /// </summary>
        private Dictionary<string, string> Verify(HttpListenerContext context, Dictionary<string, string> tokens)
        {
            var header = context.Request.Headers["Authorization"] ?? string.Empty;
            var oauth = header.StartsWith("OAuth ")
                ? header.Substring(6).Split(',').Select(p => p.Trim().Split(new[] { '=' }, 2))
                    .ToDictionary(p => Uri.UnescapeDataString(p[0]), p => Uri.UnescapeDataString(p[1].Trim('"')))
                : new Dictionary<string, string>();
            string body;
            using (var reader = new StreamReader(context.Request.InputStream))
                body = reader.ReadToEnd();
            var form = HttpUtility.ParseQueryString(body);
            var fields = form.AllKeys.Where(k => k != null).ToDictionary(k => k, k => form[k]);

            string tokenSecret = string.Empty, token, signature;
            // Only the consumer key, the token and the signature are checked here. oauth_timestamp
            // and oauth_nonce are accepted whatever they hold, whereas Twitter refuses requests
            // whose timestamp is too far from its clock.
            var known = oauth.TryGetValue("oauth_signature", out signature) && oauth.ContainsKey("oauth_consumer_key") && oauth["oauth_consumer_key"] == ConsumerKey &&
                        (tokens == null || (oauth.TryGetValue("oauth_token", out token) && tokens.TryGetValue(token, out tokenSecret)));
            if (known)
            {
                var parameters = oauth.Where(p => p.Key != "oauth_signature").Concat(fields)
                    .Select(p => OAuthCredentials.Encode(p.Key) + "=" + OAuthCredentials.Encode(p.Value))
                    .OrderBy(p => p, StringComparer.Ordinal).ToArray();
                var url = new Uri(context.Request.Url.GetLeftPart(UriPartial.Path));
                // The base string always starts with POST, whatever the request's method. OAuth
                // 1.0 signs with the method the request was actually sent with.
                var baseString = "POST&" + OAuthCredentials.Encode(url.AbsoluteUri) + "&" + OAuthCredentials.Encode(string.Join("&", parameters));
                using (var hmac = new HMACSHA1(Encoding.ASCII.GetBytes(OAuthCredentials.Encode(ConsumerSecret) + "&" + OAuthCredentials.Encode(tokenSecret))))
                    known = Convert.ToBase64String(hmac.ComputeHash(Encoding.ASCII.GetBytes(baseString))) == signature;
            }
            if (!known)
            {
                Reply(context, 401, "text/plain", "Could not authenticate you.");
                return null;
            }
            foreach (var field in fields)
                oauth[field.Key] = field.Value;
            return oauth;
        }

        private static string NewSecret()
        {
            var bytes = new byte[16];
            using (var random = RandomNumberGenerator.Create())
                random.GetBytes(bytes);
            return BitConverter.ToString(bytes).Replace("-", string.Empty);
        }

        #endregion

        private static void Reply(HttpListenerContext context, int status, string contentType, string text)
        {
            var bytes = Encoding.UTF8.GetBytes(text);
            context.Response.StatusCode = status;
            context.Response.ContentType = contentType;
            context.Response.ContentLength64 = bytes.Length;
            context.Response.OutputStream.Write(bytes, 0, bytes.Length);
            context.Response.Close();
        }
    }
}
