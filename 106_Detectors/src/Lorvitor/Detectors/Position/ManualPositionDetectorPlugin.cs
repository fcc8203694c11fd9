/*
 * Plugin entry for manual position detection in the movement category; it returns fixed metadata
 * and creates new detector and settings objects, and it overrides no Description, so the base
 * class value applies.
 */
using System;

using Lorvitor.ComponentModel;
using Lorvitor.CommonStrings;
using Lorvitor.DetectorLibrary;

namespace Lorvitor.Detectors.Position
{
	public class ManualPositionDetectorPlugin : DetectorPlugin
	{
		#region DetectorPlugin Overrides

		public override String Category {
			get { return Strings.Movement; }
		}

		/// <summary>
		/// Returns a new ManualPositionDetector on every call; callers that need one shared
		/// instance must keep it themselves.
		/// </summary>
		public override IDetector CreateDetector () {
			return new ManualPositionDetector();
		}

		public override DetectorSettings CreateSettings () {
			return new ManualPositionDetectorSettings();
		}

		public override String ID { get { return Neuro.Lib.DetectorLibrary.ManualPosition; } }

		public override String Name { get { return Strings.Position_ManualPosition; } }

		public override Version Version { get { return new Version (1, 0, 0); } }
		#endregion

	}
}
