using System.IO;
using System.Media;
using Marathon.Mobile.Services.GraphicsService;

namespace Marathon.Mobile.Services.AnnouncementServices.Instructions
{
    /// <summary>
    /// This class contains a simple instruction to play a file
    /// </summary>
    public class PlayFileInstruction : IPlayInstruction
    {
        readonly string _filename;
        private readonly string _language;
        private readonly string _voice;

        /// <summary>
        /// Initializes a new PlayFileInstruction
        /// </summary>
        /// <param name="filename">path to the filename to be played by Execute</param>
        public PlayFileInstruction(string filename)
        {
            _filename = filename;
            // This overload captures the language and voice in effect when the instruction is
            // built, not when it plays.
            _language = Global.Settings.Announcements.Language;
            _voice = Global.Settings.Announcements.Voice;
        }

        /// <summary>
        /// Initializes a new PlayFileInstruction
        /// </summary>
        /// <param name="filename">path to the filename to be played by Execute</param>
        /// <param name="language">the language of the voice</param>
        /// <param name="voice">the voice to be used</param>
        public PlayFileInstruction(string filename, string language, string voice)
        {
            _filename = filename;
            _language = language;
            _voice = voice;
        }

        /// <summary>
        /// Called by the Announcement Engine to play the desired sound
        /// </summary>
        public void Execute()
        {
            // Resolves to ApplicationFolder\Voices\language\voice\filename, so ApplicationFolder
            // must end with a separator. With language "en", voice "male" and "1.wav" this is
            // "...Voices\en\male\1.wav".
            string filename = string.Format("{0}Voices\\{1}\\{2}\\{3}", Global.ApplicationFolder, _language, _voice, _filename);
            // A missing file is skipped silently, so an absent voice pack gives no sound and no
            // error.
            if (File.Exists(filename))
            {
                using (SoundPlayer player = new SoundPlayer(filename))
                {
                    // PlaySync blocks until the clip ends, keeping announcements in sequence.
                    player.PlaySync();
                }
            }
        }

        /// <summary>
        /// Returns the filename of the sound being played
        /// </summary>
        public override string ToString()
        {
            return _filename;
        }

        /// <summary>
        /// The filename of the sound being played
        /// </summary>
        public string Filename
        {
            get { return _filename; }
        }
    }
}
