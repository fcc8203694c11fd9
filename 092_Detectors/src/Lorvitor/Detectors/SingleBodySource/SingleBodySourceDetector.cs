/*
 * Adds one phase that receives RecordingInfo directly. CreateScoring returns false and
 * ModifyRecordingInfo returns true, so this detector reports through the recording info instead of
 * producing scoring.
 */
namespace Lorvitor.Detectors.SingleBodySource
{
    using Lorvitor.ComponentModel;
    using Lorvitor.CommonStrings;
    using Lorvitor.DetectorLibrary;

    public class SingleBodySourceDetector : DetectorBase<SingleBodySourceDetectorSettings>
    {
        protected override void Initialize()
        {
            this.AddPhase(new SingleBodySourceDetectorPhase(this.RecordingInfo));
        }

        public override bool CreateScoring
        {
            get
            {
                return false;
            }
        }

        public override bool ModifyRecordingInfo
        {
            get
            {
                return true;
            }
        }
    }
}
