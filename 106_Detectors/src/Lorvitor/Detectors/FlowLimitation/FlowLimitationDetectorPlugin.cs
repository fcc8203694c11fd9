/*
 * Describes a respiratory detector plugin with a fixed category, ID, name, version and
 * description, plus factory methods that build a detector and its settings type.
 */
using System;

using Lorvitor.ComponentModel;
using Lorvitor.CommonStrings;

namespace Lorvitor.Detectors.FlowLimitation {
	public class FlowLimitationDetectorPlugin : DetectorPlugin {

		#region DetectorPlugin Overrides

		public override String Category {
			get { return Strings.Respiratory; }
		}

		public override IDetector CreateDetector () {
			return new FlowLimitationDetector();
		}

		/// <summary>
		/// Returns a fresh settings object on each call, of the settings type paired with the
		/// detector built above.
		/// </summary>
		public override DetectorSettings CreateSettings () {
			return new FlowLimitationDetectorSettings();
		}

		public override String ID { get { return Neuro.Lib.DetectorLibrary.FlowLimitation; } }

		public override String Name { get { return Strings.FlowLimitation; } }

		/// <summary>
		/// Reports version 1.0.0, building a new Version object on each read.
		/// </summary>
		public override Version Version { get { return new Version (1, 0, 0); } }

		public override String Description { get { return Strings.ParadoxicalBreathingDescription; } }

		#endregion
	}
}
