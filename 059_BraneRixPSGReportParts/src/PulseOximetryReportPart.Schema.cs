/*
 * Collects the string constants that name the signal groups and channel types for the pulse
 * oximetry report part, kept in a nested static class. Because they are const, their values are
 * fixed at compile time.
 */
using DataDynamics.ActiveReports;
using BraneRix.CommonStrings;
using Lorvitor.ComponentModel;
using Lorvitor.ApplicationModel;
using BraneRix.PSGReportParts.Properties;
using BraneRix.ReportEngine;
using BraneRix.Statistics;
using BraneRix.UI.Forms;

namespace BraneRix.PSGReportParts
{
    public partial class PulseOximetryReportPart : ActiveReport, IReportPart, IReportPeriodsProvider
    {
        #region Schema

        /// <summary>
        /// Nested types default to private, so Schema and its internal constants can be reached
        /// only inside PulseOximetryReportPart.
        /// </summary>
        static class Schema
        {
            internal const string SpO2GroupName = "SpO2";
            internal const string PulseGroupName = "Pulse";

            internal const string SpO2AverageProbeType = "SpO2.Average-Probe";

            /// <summary>
            /// Has the same value as SpO2GroupName, just as PulseType has the same value as
            /// PulseGroupName.
            /// </summary>
            internal const string SpO2Type = "SpO2";
            internal const string SaO2Type = "SaO2";

            internal const string PulseAverageProbeType = "Pulse.Average-Probe";

            internal const string PulseType = "Pulse";

            internal const string FlowType = "Flow";
            internal const string AbdomenType = "Abdomen";
            internal const string ThoraxType = "Thorax";
            internal const string ActivityType = "Activity";
            internal const string PositionType = "Position";
        }

        #endregion Schema
    }
}
