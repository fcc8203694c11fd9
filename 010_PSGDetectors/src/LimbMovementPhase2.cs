/*
 * Runs limb movement detection on one named input stream. Initialize band-pass filters the stream
 * between 10 and 70, creates a scoring for it and attaches a LimbMovementDetector2. Process and
 * Finalizing then forward to every attached detector. Initialize succeeds only when a detector was
 * added, which needs both the stream and non-null settings.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using BraneRix.ComponentModel;
using BraneRix.PSGDetectors;

internal sealed class LimbMovementPhase2 : SignalAnalysisPhase
{
    private readonly LimbMovementSettings settings;
    private readonly List<LimbMovementDetector2> locators = new List<LimbMovementDetector2>();
    private readonly ScoringContext _DescriptionsContext;
    private readonly String scoringName;
    private readonly string input;

    public LimbMovementPhase2(String input, LimbMovementSettings settings, ScoringContext context, string scoringName)
    {
        this.input = input;
        this.settings = settings;
        _DescriptionsContext = context;
        this.scoringName = scoringName;
    }
    
    public override bool Initialize()
    {
        if (settings == null)
            return false;
        
        if (Streams.Contains(input))
        {
            Streams[input].SetBPFilter(10.0, 70.0, true);
            AddLocator(input);
        }

        return !(locators.Count == 0);
    }

    public override bool Process()
    {
        foreach (LimbMovementDetector2 locator in locators)
        {
            locator.ReadAndProcess();
        }
        
        return !Streams.IsAtEnd;
    }

    public override void Finalizing()
    {
        foreach (LimbMovementDetector2 locator in locators)
        {
            locator.FinalizeDetection();                
        }
    }

    private void AddLocator(string input)
    {
        Streams.Open(input);
        AddLocator(Streams[input]);
    }

    private void AddLocator(IStream lsx)
    {            
        if (lsx == null)
            return;

        string electrode = StringResolver.DecryptString(-1696392335);
        // When scoringName is not empty, it is appended after a separator string, so the electrode
        // label differs for each such name.
        if (!String.IsNullOrEmpty(scoringName))
        {
            electrode = electrode + StringResolver.DecryptString(-1696392291) + scoringName;
        }

        // The new scoring replaces the phase's Scoring property and is the one handed to the
        // detector.
        Scoring = Scorings.New(new ScoringKey(StringResolver.DecryptString(-1696392299), electrode, ScoringType.Cycles));
        
        // Only the first scoring created registers itself and its signal type in the shared
        // context; later scorings leave the context as it is.
        if (_DescriptionsContext.GetScoring() == null)
        {
            _DescriptionsContext.SetScoring(Scoring);
            _DescriptionsContext.SetSignalType(lsx.Type);
        }
        
        LimbMovementDetector2 locator = new LimbMovementDetector2(lsx, Scoring, settings, _DescriptionsContext);
        locators.Add(locator);
    }
}
