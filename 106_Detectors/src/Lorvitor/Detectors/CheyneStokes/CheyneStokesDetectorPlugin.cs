/*
 * Registers a respiratory detector with the plugin host: it reports a fixed category, ID, name and
 * version, and builds a detector and its matching settings object on request.
 */
using System;

using Lorvitor.ComponentModel;
using Lorvitor.CommonStrings;

namespace Lorvitor.Detectors.CheyneStokes {
	public class CheyneStokesDetectorPlugin : DetectorPlugin {

		#region DetectorPlugin Overrides

		public override String Category {
			get { return Strings.Respiratory; }
		}

		/// <summary>
		/// Each call returns a new detector, so the plugin itself keeps no detector state between
		/// calls.
		/// </summary>
		public override IDetector CreateDetector () {
			return new CheyneStokesDetector();
		}

		public override DetectorSettings CreateSettings () {
			return new CheyneStokesDetectorSettings();
		}

		public override String ID { get { return Neuro.Lib.DetectorLibrary.CheyneStokes; } }

		public override String Name { get { return Strings.CheyneStokes; } }

		public override Version Version { get { return new Version (1, 0, 0); } }

		#endregion
	}
}
