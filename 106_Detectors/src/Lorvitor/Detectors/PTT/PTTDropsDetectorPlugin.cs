/*
 * Plugin entry for the PTT drops detector, grouped under the PTT category rather than a
 * respiratory one; it supplies identity strings and creates new detector and settings instances.
 */
using System;

using Lorvitor.ComponentModel;
using Lorvitor.CommonStrings;

namespace Lorvitor.Detectors.PTT {
	public class PTTDropsDetectorPlugin : DetectorPlugin {

		#region DetectorPlugin Overrides

		public override String Category {
			get { return Strings.CategoryPTT; }
		}

		public override IDetector CreateDetector () {
			return new PTTDropsDetector();
		}

		public override DetectorSettings CreateSettings () {
			return new PTTDropsSettings();
		}

		/// <summary>
		/// The ID is read from a shared DetectorLibrary constant rather than written here, so it
		/// always equals that constant.
		/// </summary>
		public override String ID { get { return Neuro.Lib.DetectorLibrary.PTTDrops; } }

		public override String Name { get { return Strings.PTTDrops; } }

		public override Version Version { get { return new Version (1, 0, 0); } }

		public override String Description { get { return Strings.LocatesArousalsPTT; } }

		#endregion
	}
}
