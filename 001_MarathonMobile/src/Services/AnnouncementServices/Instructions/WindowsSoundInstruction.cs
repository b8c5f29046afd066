/*
 * Plays a named WAV file from the device's \Windows folder and blocks until playback ends. Nothing
 * happens if the file is missing.
 */
using System.IO;
using System.Media;

namespace Marathon.Mobile.Services.AnnouncementServices.Instructions
{
    public class WindowsSoundInstruction : IPlayInstruction{
        private readonly string _sound; //WAV without file extension
        public WindowsSoundInstruction(string file)
        {
            _sound = file;
        }
        public void Execute()
        {
            // For example, "alarm" becomes "\Windows\alarm.wav".
            var wavPath = "\\Windows\\" + _sound + ".wav";
            if (File.Exists(wavPath))
                using (var snd = new SoundPlayer(wavPath))
                {
                    snd.PlaySync();
                }
        }
    }
}
