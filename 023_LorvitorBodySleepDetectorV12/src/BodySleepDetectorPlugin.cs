/*
 * Describes the body sleep detector as a plugin: it reports a fixed category, ID, name and version
 * 1.2.0, and returns a new detector and a new settings object on each call.
 */
using System;

using Lorvitor.CommonStrings;
using Lorvitor.ComponentModel;

namespace Lorvitor.BodySleepDetectorV1_2
{
	public class BodySleepDetectorPlugin : DetectorPlugin
	{
		public BodySleepDetectorPlugin()
		{
		}

		public override string Category => Strings.CategorySleep;
		public override string ID => "ai.lorvitor.detector.sleep.bodysleep-v1_2";
		public override string Name => Strings.BodySleepDetectorName;

		public override Version Version => new Version(1, 2, 0);

		public override IDetector CreateDetector()
		{
			return new BodySleepDetector();
		}

		public override DetectorSettings CreateSettings()
		{
			return new BodySleepDetectorSettings();
		}
	}
}
