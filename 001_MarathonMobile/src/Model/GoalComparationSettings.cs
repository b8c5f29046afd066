using System;
using System.Xml.Serialization;
using Marathon.Mobile.Model.Enums;

namespace Marathon.Mobile.Model
{
    /// <summary>
    /// Important object that stores info about how to compare a goal's distance and/or time to others
    /// </summary>
    [Serializable]
    public class GoalComparationSettings
    {
        /// <summary>
        /// Initializes a new GoalComparationSettingsObject
        /// </summary>
        public GoalComparationSettings()
        {
            // A modifier of 1.0 leaves the compared time unchanged; a zero default would scale
            // every time to zero.
            PercentageTimeModifier = 1.0;
        }

        /// <summary>
        /// Gets/sets the Mode property determining how the goal will be compared against others
        /// </summary>
        public GoalComparationMode Mode { get; set; }

        /// <summary>
        /// Gets/sets the distance used for comparation
        /// </summary>
        public double GenericDistance { get; set; }

        /// <summary>
        /// Gets/sets the seconds for comparation
        /// </summary>
        [XmlIgnore]
        public TimeSpan GenericTime
        {
            get
            {
                // Stored as ticks because XmlSerializer cannot write TimeSpan; this property is
                // ignored and GenericTimeTicks carries the value.
                return new TimeSpan(GenericTimeTicks);
            }
            set
            {
                GenericTimeTicks = value.Ticks;
            }
        }

        ///<summary>
        /// Gets/set the seconds for comparation to long
        ///</summary>
        public long GenericTimeTicks { get; set; }

        /// <summary>
        /// Gets/sets the time modifier (in percentage)
        /// </summary>
        public double PercentageTimeModifier { get; set; }

        /// <summary>
        /// Gets/sets the Sprint reference used for the time comparation
        /// </summary>
        public SprintReference SprintReference { get; set; }
    }
}
