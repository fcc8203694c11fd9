/*
 * Chooses the phases of a limb movement run from the streams present, passing one shared
 * ScoringContext to every phase it adds. With no left, right or generic limb stream it adds
 * nothing and returns. Otherwise an optional threshold-locating phase comes first, then one
 * LimbMovementPhase2 per side found, then an optional phase that joins candidates into one PLM.
 */
#region Using Directives

using System;
using BraneRix.ComponentModel;

#endregion

namespace BraneRix.PSGDetectors
{
    public class LimbMovementDetector : DetectorBase<LimbMovementSettings>
    {
        #region Methods (1) 

        // Protected Methods (1) 

        protected override void Initialize()
        {
            ScoringContext movementChannels = new ScoringContext();

            if (!Streams.Contains(KnownInputs.LeftArmLeg.ID)
                && !Streams.Contains(KnownInputs.RightArmLeg.ID)
                && !Streams.Contains(KnownInputs.GenericArmLeg.ID))
            {
                // Returning here also skips setting FailCondition.
                return;
            }

            FailCondition = FailCondition.MissingInput;

            if (Settings.ExcludeMovement)
            {
                AddPhase(new ThresholdLocatorPhase(movementChannels));
            }

            bool foundStream = false;
            if (Streams.Contains(KnownInputs.LeftArmLeg.ID))
            {
                // The last argument tags each side's phase as L or R; the generic phase gets an
                // empty string.
                AddPhase(new LimbMovementPhase2(KnownInputs.LeftArmLeg.ID, Settings, movementChannels, "L"));
                foundStream = true;
            }

            if (Streams.Contains(KnownInputs.RightArmLeg.ID))
            {
                AddPhase(new LimbMovementPhase2(KnownInputs.RightArmLeg.ID, Settings, movementChannels, "R"));
                foundStream = true;
            }

            // The generic stream is used only when neither side stream is present: with left and
            // generic streams, only the L phase is added.
            if (!foundStream && Streams.Contains(KnownInputs.GenericArmLeg.ID))
            {
                AddPhase(new LimbMovementPhase2(KnownInputs.GenericArmLeg.ID, Settings, movementChannels, String.Empty));
            }

            //
            // Join PLM candidates into one PLM
            //
            if (Settings.JoinToOnePLM)
            {
                AddPhase(new LimbMovementPhase(Settings, movementChannels));
            }
        }
        #endregion Methods 
        #region Properties (1)
        /// <summary>
        /// Should use scoring
        /// </summary>
        public override bool CreateScoring
        {
            get
            {
                return false;
            }
        }
        #endregion
    }
}
