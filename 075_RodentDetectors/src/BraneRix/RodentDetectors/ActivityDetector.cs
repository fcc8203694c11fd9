using System;
using System.ComponentModel;

using BraneRix.SignalProcessing;
using Lorvitor.ComponentModel;
using BraneRix.Licensing;

namespace BraneRix.RodentDetectors
{
    /// <summary>
    /// Defines a Locomotor Activity detector.
    /// </summary>
    [LicenseProvider(typeof(BasicLicenseProvider))]
    public class ActivityDetector : DetectorBase<ActivitySettings>, IDisposable
	{
        // a software license
		License m_License = null;

        /// <summary>
        /// Constructs a new instance of the Activity Detector class.
        /// </summary>
		public ActivityDetector()
		{
            // Validate license
            m_License = LicenseManager.Validate(typeof(ActivityDetector), this);
		}

		#region IDisposable Members

		/// <summary>
		/// Safe to call repeatedly; the license is released once and then cleared.
		/// </summary>
		public void Dispose()
		{
            if (m_License != null)
            {
                m_License.Dispose();
                m_License = null;
            }
		}

		#endregion

		protected override void Initialize()
		{
            // A single detection phase is added, built from this detector's settings.
            AddPhase(new ActivityDetectionPhase(Settings));
        }
	}
}
