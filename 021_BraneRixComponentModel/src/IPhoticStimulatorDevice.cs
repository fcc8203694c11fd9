#region Namespaces

using System;


#endregion

namespace BraneRix.ComponentModel
{
	/// <summary>
	/// A device that drives a photic stimulator.
	/// </summary>
	public interface IPhoticStimulatorDevice
    {
        /// <summary>
        /// The Photic rate in flashes per minute
        /// </summary>
        int PhoticRate { get; set; }

        /// <summary>
        /// The photic duration in seconds
        /// </summary>
        DateTime PhoticDuration { get; set; }

        /// <summary>
        /// Photic ticks
        /// </summary>
        int PhoticTicks { get; set; }

        /// <summary>
        /// In stimulation
        /// </summary>
        bool IsInStimulation { get; }

        /// <summary>
        /// Start the stimulation
        /// </summary>
        void StartPhoticStimulation();

        /// <summary>
        /// Stop the stimulation
        /// </summary>
        void StopPhoticStimulation();
	}
}
