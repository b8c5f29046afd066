/*
 * Plays a list of sound files one after another by turning each file name into a
 * PlayFileInstruction that shares one language and voice. The params constructor reads language
 * and voice from the global announcement settings when the instance is built, so later settings
 * changes do not reach an existing instance. The other constructor takes both values explicitly.
 */
using System.Collections.Generic;

namespace Marathon.Mobile.Services.AnnouncementServices.Instructions
{
    public class SequenceFileInstruction : IPlayInstruction
    {
        private readonly string[] _files;
        private readonly string _language;
        private readonly string _voice;

        public SequenceFileInstruction(params string[] files)
        {
            _files = files;
            _language = Global.Settings.Announcements.Language;
            _voice = Global.Settings.Announcements.Voice;
        }

        public SequenceFileInstruction(string[] files, string language, string voice)
        {
            _files = files;
            _language = language;
            _voice = voice;
        }

        public void Execute()
        {
            foreach (var i in Instructions)
            {
                i.Execute();
            }
        }

        /// <summary>
        /// A new list is built on every read, one instruction per file in the array's order, so
        /// each Execute creates fresh instruction objects.
        /// </summary>
        public IEnumerable<PlayFileInstruction> Instructions
        {
            get
            {
                var instructions = new List<PlayFileInstruction>();

                foreach (var s in _files)
                {
                    instructions.Add(new PlayFileInstruction(s, _language, _voice));
                }

                return instructions;
            }
        }

        public override string ToString()
        {
            return string.Join(" - ", Files);
        }

        public string[] Files
        {
            get { return _files; }
        }
    }
}
