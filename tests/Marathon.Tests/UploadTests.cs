/*
 * Runs the upload and Twitter flows end to end against a local Server started on a free loopback
 * port. The app's upload service address and Twitter address both point at that server.
 * Authorization downloads the sign-in page the handshake offers and reads the pin from it. Tests
 * then drive the main form or TwitterForm through the Ui and MenuTests helpers, answering dialogs
 * as they open, and check what the server recorded. Global settings are shared and changed by the
 * tests, and Dispose stops the server and resets only the Twitter settings.
 */
using System;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Text.RegularExpressions;
using System.Windows.Forms;
using Marathon.Mobile;
using Marathon.Mobile.Model;
using Marathon.Mobile.Presentation.UserInterface;
using Marathon.Mobile.Services.CalibrationServices;
using Marathon.Mobile.Services.UploadService;
using Marathon.Shared.Utilities;
using Marathon.StandInServer;
using Xunit;

namespace Marathon.Tests
{
    /// <summary>
    /// xUnit builds a new instance for each test, so each test gets its own server and port, and
    /// Dispose runs after each one.
    /// </summary>
    public class UploadTests : IDisposable
    {
        private readonly Server _server;
        private readonly Track _track = new Track { Id = Guid.NewGuid(), Name = "Park" };

        public UploadTests()
        {
            // Listening on port 0 lets the system choose a free port. The probe is stopped before
            // the Server binds that port.
            var probe = new TcpListener(IPAddress.Loopback, 0);
            probe.Start();
            var port = ((IPEndPoint)probe.LocalEndpoint).Port;
            probe.Stop();
            _server = new Server(port);
            _server.Start();
            Global.Settings.OnlineServiceUrl = string.Format("http://127.0.0.1:{0}/Services/UploadServices/WMUploadService.svc", port);
            // The Twitter address comes from this environment variable, so tweets reach the same
            // local server and show up in its Tweets list.
            Environment.SetEnvironmentVariable("MARATHON_TWITTER_URL", string.Format("http://127.0.0.1:{0}/", port));
        }

        public void Dispose()
        {
            _server.Dispose();
            // Clears tokens and Twitter options so they do not carry into the next test; Username,
            // Password and the service URL are not reset here.
            Global.Settings.Twitter = TwitterSettings.Default;
        }

        /// <summary>
        /// RequestApplicationToken raises ShowBrowserAuthentication with the sign-in URL. The page
        /// at that URL carries the pin in an h1 with id pin, and the Complete handler copies the
        /// access token and secret into the global settings.
        /// </summary>
        private void Authorize()
        {
            var handshake = new TwitterHandshakeService();
            string url = null;
            handshake.ShowBrowserAuthentication += (s, e) => url = e.Content;
            handshake.Complete += (s, e) =>
                {
                    Global.Settings.Twitter.AccessToken = e.Content.AccessToken;
                    Global.Settings.Twitter.AccessSecret = e.Content.AccessSecret;
                };
            handshake.RequestApplicationToken();
            var page = new WebClient().DownloadString(url);
            var pin = Regex.Match(page, "<h1 id=\"pin\">(\\d+)</h1>").Groups[1].Value;

            // A wrong pin returns false and the server's pin returns true.
            Assert.False(handshake.ProcessAuthResponse("1"));
            Assert.True(handshake.ProcessAuthResponse(pin));
        }

        [Fact]
        public void UploadSendsTheSprintTweetsItAndDeletesTheLocalCopy()
        {
            Authorize();
            Global.Settings.Twitter.TweetOnUpload = true;
            Global.Settings.Twitter.IncludeLocation = true;
            Global.Settings.Twitter.Template = "Ran [Distance] on [Track] [Url]";
            Global.Settings.Username = "runner@example.org";
            Global.Settings.Password = "c2Z9SUXabHQzlW==";
            // Four points 100 m apart give the 300 m that the tweet's [Distance] shows.
            var sprint = SprintData.Straight(4, 100, 30);
            sprint.TravelMethod = 2;
            // Saves the sprint to the Park track so the upload and the tweet's [Track] have a
            // track name.
            MenuTests.SaveToTrack(sprint, "Park", 2);

            string[] messages;
            using (var main = RecordingTests.OpenMainForm(string.Empty))
            {
                MenuTests.Seed(main, sprint);
                // Opens the Upload form from the menu, ticks delete-local and uploads. Every
                // message box, including the data connection prompt, is answered Yes.
                messages = MenuTests.Use(main, MenuResources.Upload, form =>
                    {
                        Ui.Field<CheckBox>(form, "cbxDeleteLocal").Checked = true;
                        Ui.Click(form, MenuResources.Upload);
                    }, DialogResult.Yes);
                // Deleting the local copy also empties the sprint shown in the main form.
                Assert.Equal(0, main.Sprint.NumberOfNodes);
                main.ExitApp();
            }

            Assert.Contains(messages, m => m.Contains(MainResources.DataConnectionMessage));
            Assert.Contains(messages, m => m.Contains(MiscFormResources.UploadSuccess));
            var stored = _server.Sprints.Single();
            Assert.Equal(sprint.Id, stored.Sprint.Id);
            Assert.Equal(4, stored.Sprint.NumberOfNodes);
            Assert.Equal("runner@example.org", stored.User);
            var tweet = _server.Tweets.Single();
            // The [Url] placeholder becomes the server's link for its first stored sprint, /s/1.
            Assert.Equal("Ran 300 m on Park " + string.Format("http://127.0.0.1:{0}/s/1", _server.Port), tweet.Status);
            // The last point is 300 m north: 59 + 300 / 111194.93 ≈ 59.0027. That text starts with
            // 59.0026.
            Assert.StartsWith("59.0026", tweet.Latitude);
            Global.Settings.Twitter.IncludeLocation = false;
            new TwitterUploadService(Global.Settings.Twitter).SendTweet("No place", 59, 18);
            // With IncludeLocation off, the second tweet carries no longitude even though
            // coordinates were passed to SendTweet.
            Assert.Null(_server.Tweets[1].Longitude);
            // The gzip file the repository kept for the sprint is gone once the upload deletes the
            // local copy.
            Assert.False(System.IO.File.Exists(new Marathon.Mobile.Repository.XmlRepository().MapSettingsPath("Sprint_" + sprint.Id + ".xml.gz")));
        }

        [Fact]
        public void RefusedUploadsBecomeServiceExceptions()
        {
            var sprint = SprintData.Straight(2, 100, 30);
            var manager = new UploadServiceManager();

            // Empty credentials are refused, and the message is the login-failure text filled with
            // the Url resource.
            var login = Assert.Throws<ServiceException>(() => manager.UploadSprint("", "", _track, 2, "", sprint.ToCompressedBytes(), 1, "GPS", false, sprint, false));
            Assert.Equal(string.Format(MiscFormResources.UploadFailed_LoginFailure, MiscFormResources.Url), login.Message);

            // Three bytes that are not a compressed sprint are refused as an invalid sprint.
            var invalid = Assert.Throws<ServiceException>(() => manager.UploadSprint("a", "b", _track, 2, "", new byte[] { 1, 2, 3 }, 1, "GPS", false, sprint, false));
            Assert.Equal(MiscFormResources.UploadFailed_InvalidSprint, invalid.Message);

            Global.Settings.Twitter.AccessToken = "unknown";
            // The upload is asked to tweet with a token the server does not know. That fails with
            // the auth message, and no tweet is recorded.
            var tweet = Assert.Throws<ServiceException>(() => manager.UploadSprint("a", "b", _track, 2, "", sprint.ToCompressedBytes(), 1, "GPS", false, sprint, true));
            Assert.Equal(MiscFormResources.UploadTweetFailedAuth, tweet.Message);
            Assert.Empty(_server.Tweets);
        }

        [Fact]
        public void TweetsAreTrimmedToTheirLengthAroundTheUrl()
        {
            var text = new string('a', 150);
            // A 150-character text trimmed to 140 keeps 137 characters and adds three dots.
            Assert.Equal(new string('a', 137) + "...", TwitterFormatService.TrimMessageNoUrl(text, 140));
            // The [Url] placeholder counts as 20 characters here, so 116 + 3 dots + 1 space + 20 =
            // 140.
            Assert.Equal(text.Substring(0, 116) + "... [Url]", TwitterFormatService.TrimMessage(text + " [Url]", 140, 20));
            // A message already within the limit comes back unchanged.
            Assert.Equal("short [Url]", TwitterFormatService.TrimMessage("short [Url]", 140, 20));
            // A link that would end in the last three characters is moved to the end, not cut.
            Assert.Equal(new string('a', 116) + "... [Url]", TwitterFormatService.TrimMessage(new string('a', 118) + "[Url] " + text, 140, 20));
        }
    
        [Fact]
        public void TwitterFormPreviewsTheTweetAndAuthorizesWithTheServersPin()
        {
            string preview = null;
            var result = DialogResult.None;
            var messages = new System.Collections.Generic.List<string>();
            // The arguments are the sprint, travel method 2, the track name Park and the notes
            // windy, which fill [Distance], [Track] and [Notes].
            using (var form = new TwitterForm(SprintData.Straight(4, 100, 30), 2, "Park", "windy"))
            {
                // Message boxes are answered OK. The Twitter form itself gets the template, the
                // preview read, the pin request and the save.
                Ui.WithDialogs(() => result = form.ShowDialog(), dialog =>
                    {
                        if (Ui.IsMessageBox(dialog))
                        {
                            Ui.Answer(dialog, DialogResult.OK);
                            return;
                        }
                        Ui.Field<TextBox>(dialog, "txtTemplate").Text = "[Distance] on [Track]: [Notes]";
                        preview = Ui.Field<TextBox>(dialog, "txtResult").Text;
                        // No browser opens the sign-in page here, so its address is shown.
                        Ui.Field<Button>(dialog, "btnGetAuthCode").PerformClick();
                        // Waits until WithDialogs records the message box that shows the sign-in
                        // address, since no browser opens here.
                        Ui.PumpUntil(() => messages.Count > 0);
                        var url = Regex.Match(messages[0], "http://\\S+").Value;
                        var page = new WebClient().DownloadString(url);
                        Ui.Field<TextBox>(dialog, "txtPinCode").Text = Regex.Match(page, "<h1 id=\"pin\">(\\d+)</h1>").Groups[1].Value;
                        // Saving with the server's pin makes ShowDialog return Yes and fills the
                        // stored Twitter settings checked below.
                        Ui.Click(dialog, MenuResources.Save);
                    }, messages);
            }

            Assert.Equal("300 m on Park: windy", preview);
            Assert.Equal(DialogResult.Yes, result);
            // The screen name is the one the server hands back for the authorized pin.
            Assert.Equal("runner", Global.Settings.Twitter.ScreenName);
            Assert.False(Global.Settings.Twitter.ContainsEmptyPassword);
        }
    }
}
