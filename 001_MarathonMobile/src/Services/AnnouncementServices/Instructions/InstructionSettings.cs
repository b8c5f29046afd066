/*
 * Holds one announcement message string per kind. DistanceLeftService returns DistanceLeft as its
 * Message, for example.
 */
namespace Marathon.Mobile.Services.AnnouncementServices.Instructions
{
    public class InstructionSettings
    {
        public InstructionSettings()
        {
            // Every property starts as an empty string, so none is null before it is configured.
            CompareSprint = DistanceLeft = Speed = TimeElapsed = Sample = Percentage = Interval = string.Empty;
        }

        public string CompareSprint { get; set; }

        public string DistanceLeft { get; set; }

        public string Speed { get; set; }

        public string TimeElapsed { get; set; }

        public string Percentage { get; set; }

        public string Interval { get; set; }

        public string Sample { get; set; }
    }
}
