/*
 * Sets up position detection as a single PositionPhase built from the detector's settings, with no
 * fail condition or shared state configured here.
 */
using Lorvitor.ComponentModel;
using Lorvitor.Detectors;
using Lorvitor.Detectors.ApneaHypopnea;


namespace Lorvitor.Detectors.Position
{
    public class PositionDetector : DetectorBase<PositionDetectorSettings>
    {
        public PositionDetector()
        {
        }

        #region Public methods


        protected override void Initialize()
        {
            AddPhase(new PositionPhase(Settings));
        }


        #endregion

    }
}
