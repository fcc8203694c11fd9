using System;

namespace BraneRix.DataEngine.Garrezo2FileFormat
{
    /// <summary>
    /// Contains information about the channel context of an analyzed parameter.
    /// </summary>
    public class Garrezo2ResultsChannelContextInfo
    {
        #region Properties

        public Int64 ChannelParameterId { get; set; }

        public Int64 ParameterId { get; set; }

        public Int64 SubjectChannelId { get; set; }

        public String AlgorithmLabel { get; set; }

        public String ParameterName { get; set; }

        /// <summary>
        /// Null parts become empty, so a missing algorithm label gives "Name - ".
        /// </summary>
        public String Label { get { return String.Format(@"{0} - {1}", ParameterName ?? String.Empty, AlgorithmLabel ?? String.Empty); } }

        #endregion Properties

        #region Methods

        /// <summary>
        /// Returns the <see cref="Label">Label</see>.
        /// </summary>
        public override String ToString()
        {
            return Label;
        }

        #endregion Methods
    }
}
