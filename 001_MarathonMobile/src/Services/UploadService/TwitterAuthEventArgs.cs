using System;

namespace Marathon.Mobile.Services.UploadService
{
    /// <summary>
    /// Represents arguments that are sent along with the <see cref="HttpTwitterService.AuthorizeComplete"/> event.
    /// </summary>
    public class TwitterAuthEventArgs : EventArgs
    {
        /// <summary>
        /// Gets or sets the access token.
        /// </summary>
        public string AccessToken { get; set; }

        /// <summary>
        /// Gets or sets the access secret.
        /// </summary>
        public string AccessSecret { get; set; }

        /// <summary>
        /// Gets or sets the Twitter user id of the authenticated user.
        /// </summary>
        public string UserId { get; set; }

        /// <summary>
        /// Gets or sets the Twitter screen name of the authenticated user.
        /// </summary>
        public string ScreenName { get; set; }
    }
}
