/*
 * A play instruction that, when executed, blocks the calling thread for a fixed number of
 * milliseconds and reports that length as its text.
 */
using System;

namespace Marathon.Mobile.Services.AnnouncementServices.Instructions {
    public class PauseInstruction : IPlayInstruction {
        private readonly int _ms;

        public PauseInstruction(int ms) {
            _ms = ms;
        }

        public override string ToString() {
            return String.Format("{0} ms pause", _ms);
        }



        public void Execute() {
            // Thread.Sleep treats 0 as yielding the time slice and -1 as waiting forever, and
            // throws on other negative values.
            System.Threading.Thread.Sleep(_ms);
        }
    }
}
