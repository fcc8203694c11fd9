/*
 * Runs activity detection as a single movement phase, built from the detector's own
 * ActivitySettings and added during Initialize.
 */
namespace BraneRix.PSGDetectors
{
 using BraneRix.ComponentModel;
 using BraneRix.CommonStrings;
 using System.Windows.Forms;


	public class ActivityDetector : DetectorBase<ActivitySettings>
	{
		public ActivityDetector()
		{
		}

		protected override void Initialize()
		{
			base.AddPhase(new MovementDetector(base.Settings));
		}
	}
}
