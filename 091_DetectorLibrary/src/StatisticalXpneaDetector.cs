/*
 * Declares two detectors that subscribe, at construction, to a reference processor's input and
 * finalized events. The processor then drives each detector through ProcessXpneaInput and
 * ProcessXpneaProcessorFinalized. XpneaDetector also keeps the candidate just before the current
 * one and applies a second threshold and duration to what follows. XpneaTimingDetector instead
 * uses an antecedent duration with a shorter minimum. Each detector also stores a delegate that
 * turns positions into times.
 */
using System;
using BraneRix.DetectorLibrary.Components;

internal sealed partial class XpneaDetector
{
    private readonly double percentThreshold;
    private readonly double percentThresholdConsequent;
    private TimeSpan durationConsequent;
    private TimeSpan durationSuppression;
    private PositionToTimeDelegate PositionToTimeDelegateInstance;
    private XpneaCandidate xpneaCandidate;
    private XpneaCandidate immediatePreviousXpneaCandidate;
    private EventHandler<XpneaEventArgs> XpneaResultFound;
    private EventHandler<XpneaEventArgs> XpneaCandidateProcessorFinalized;

    public XpneaDetector(double percentThreshold, double percentThresholdConsequent,
                         TimeSpan durationConsequent, TimeSpan durationSuppression,
                         XpneaReferenceProcessor xpneaProcessor, PositionToTimeDelegate pTTDelegate)
    {
        // Stored as the complement of the given fraction: 0.3 becomes 0.7, and the consequent
        // threshold is handled the same way.
        this.percentThreshold = 1 - percentThreshold;
        this.percentThresholdConsequent = 1 - percentThresholdConsequent;
        this.durationConsequent = durationConsequent;
        this.durationSuppression = durationSuppression;
        // The handlers are attached here, so input arriving from the processor reaches this
        // detector only after construction.
        xpneaProcessor.XpneaInputFound += ProcessXpneaInput;
        xpneaProcessor.Finalized += ProcessXpneaProcessorFinalized;
        PositionToTimeDelegateInstance = pTTDelegate;
    }
}

internal sealed partial class XpneaTimingDetector
{
    private readonly double percentThreshold;
    private TimeSpan durationSuppression;
    private TimeSpan durationAntecedent;
    private TimeSpan durationMinimumAntecedent;
    private PositionToTimeDelegate PositionToTimeDelegateInstance;
    private XpneaCandidate xpneaCandidate;
    private EventHandler<XpneaEventArgs> xpneaCandidatePreprocessorFeedback;

    public XpneaTimingDetector(double percentThreshold, TimeSpan durationAntecedent, TimeSpan durationSuppression,
                               XpneaReferenceProcessor xpneaProcessor, PositionToTimeDelegate pTTDelegate)
    {
        // Stored as a complement, so 0.25 becomes 0.75.
        this.percentThreshold = 1 - percentThreshold;
        this.durationAntecedent = durationAntecedent;
        // The minimum antecedent is 60% of the antecedent: 10 s gives 6 s.
        durationMinimumAntecedent = TimeSpan.FromSeconds(0.6 * this.durationAntecedent.TotalSeconds);
        this.durationSuppression = durationSuppression;
        xpneaProcessor.XpneaInputFound += ProcessXpneaInput;
        xpneaProcessor.Finalized += ProcessXpneaProcessorFinalized;
        PositionToTimeDelegateInstance = pTTDelegate;
    }
}
