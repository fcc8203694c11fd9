/*
 * Builds limb-movement detection phases for whichever LM, LM2 and PLM streams are present, all
 * sharing one LimbMovementState. It can also add a final phase that joins the results into
 * periodic scoring.
 */
using System;
using Lorvitor.ComponentModel;
using System.Linq;
using Lorvitor.Detectors;

namespace Lorvitor.Detectors.LimbMovement
{
    public class LimbMovementDetector : DetectorBase<LimbMovementSettings>
    {
        public LimbMovementDetector()
        {
        }

        protected override void Initialize()
        {
            LimbMovementState artifactsContext = new LimbMovementState();

            // When none of the three streams is present, no phase is added and FailCondition is
            // left at its base value.
            if (Streams.Contains("LM") == false && Streams.Contains("LM2") == false && Streams.Contains("PLM") == false)
            {
                return;
            }

            FailCondition = FailCondition.AllPhasesFail;
            bool isMarkerStream = false;
            if (Streams.Contains("LM") == true)
            {
                AddPhase(new LimbMovementPhase("LM", Settings, artifactsContext, "Detector detected LMs on LM channels."));
                isMarkerStream = true;

            }
            if (Streams.Contains("LM2") == true)
            {
                AddPhase(new LimbMovementPhase("LM2", Settings, artifactsContext, "Detector detected LMs on LM2 channels."));
                isMarkerStream = true;
            }
            // PLM is used only as a fallback: when LM and PLM are both present, only the LM phase
            // runs, plus the scoring phase if JoinToOnePLM is set.
            if (isMarkerStream == false && Streams.Contains("PLM") == true)
            {
                AddPhase(new LimbMovementPhase("PLM", Settings, artifactsContext, string.Empty));
            }
            if (Settings.JoinToOnePLM == true)
            {
                AddPhase(new LimbMovementScoringPhase(Settings, artifactsContext));
            }
        }

        /// <summary>
        /// This returns false regardless of the settings or the streams present.
        /// </summary>
        public override bool CreateScoring
        {
            get
            {
                return false;
            }
        }

    }
}
