/*
 * Serializable Twitter account and posting options, with a ContainsEmptyPassword check that looks
 * only at AccessToken and a Default that supplies the resource tweet template.
 */
using System;
using Marathon.Mobile.Presentation.UserInterface;

namespace Marathon.Mobile.Model
{
    [Serializable]
    public class TwitterSettings
    {
        public string AccessToken { get; set; }

        public string AccessSecret { get; set; }

        public string UserId { get; set; }

        public string ScreenName { get; set; }

        public bool IncludeLocation { get; set; }

        public bool TweetOnUpload { get; set; }

        public string Template { get; set; }

        public bool ContainsEmptyPassword
        {
            get { return string.IsNullOrEmpty(AccessToken); }
        }

        /// <summary>
        /// Returns the default values for the twitter settings.
        /// </summary>
        public static TwitterSettings Default
        {
            get
            {
                // Each read builds a new instance, so callers can change the result without
                // affecting later defaults; the flags stay false and the other strings stay null.
                return new TwitterSettings
                           {
                               Template = MiscFormResources.Twitter_DefaultTweetTemplate
                           };
            }
        }
    }
}
