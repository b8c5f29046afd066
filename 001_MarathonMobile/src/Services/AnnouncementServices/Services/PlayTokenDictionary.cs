using System.Collections.Generic;
using Marathon.Mobile.Services.AnnouncementServices.Instructions;

namespace Marathon.Mobile.Services.AnnouncementServices.Services
{
    /// <summary>
    /// The instructions a service offers for its template's tokens; Valid is false when the
    /// service has nothing to announce.
    /// </summary>
    public class PlayTokenDictionary : Dictionary<string, IPlayInstruction>
    {
        /// <summary>
        /// A service that does not say otherwise always has something to announce.
        /// </summary>
        public PlayTokenDictionary()
        {
            Valid = true;
        }

        public bool Valid { get; set; }
    }
}
