/*
 * Reads the connected recording streams one epoch at a time, turns each epoch into a feature
 * vector, and hands the normalized set to the shared stage store. Initialize must succeed before
 * anything else runs. It checks the required signals, builds the epoch reader and the feature
 * calculator, and records the reader's start time in the store. Each Process call consumes one
 * epoch and appends a (read index, features) pair, unless a stream has invalid samples or the
 * calculator returns null. Finalizing normalizes all collected vectors together, so it has to
 * follow the last Process call.
 */
using Lorvitor.ComponentModel;
using Lorvitor.SleepScoringDetectorV1Plugin;
using System;
using System.Linq;
using System.Collections.Generic;
using BraneRix.DetectorLibrary.Components;

internal sealed partial class FeatureExtractionPhase : SignalAnalysisPhase
{
    /// <summary>
    /// Epoch reader created in Initialize; Process, IsDone and the warning times all read from it.
    /// </summary>
    SynchronousStreamReader reader = null;
    readonly SleepScoringDetectorSettings settings = null;
    StageStore stageStore;
    SleepScoringFeatureCalculator calculator;

    /// <summary>
    /// Handed to the calculator in Initialize and cleared first, so a repeated Initialize starts
    /// the calculator with an empty list.
    /// </summary>
    List<string> featuresNames = new List<string>();
    /// <summary>
    /// Each entry pairs the reader's index at the start of an epoch with that epoch's raw features;
    /// Finalizing replaces the list with its normalized form.
    /// </summary>
    List<Tuple<int, double[]>> extractedFeatures = new List<Tuple<int, double[]>>();

    public FeatureExtractionPhase(SleepScoringDetectorSettings settings, StageStore stageStore)
    {
        this.settings = settings;
        this.stageStore = stageStore;
    }

    public override bool Initialize()
    {
        if (settings == null)
            return false;

        featuresNames.Clear();

        bool valid = true;

        bool EKG = true;

        // Every check below runs before the single early return, so one call logs a warning for
        // each missing signal rather than only the first.
        if (!SignalNameIsValid(new string[] { "ECG" }))
        {
            LogWarning("Scoring process requires EKG signal");
            valid = false;
            EKG = false;
        }

        // This test only fires when ECG is also missing; with ECG present, a missing EEG signal
        // logs nothing and does not fail.
        if (!SignalNameIsValid(new string[] { "PZ_F4_M1", "PZ_F4_M2" }) && (!EKG))
        {
            LogWarning("Scoring process requires EEG signal");
            valid = false;
        }

        if (!SignalNameIsValid(new string[] { "Activity" }))
        {
            LogWarning("Scoring process requires ACT signal");
            valid = false;
        }

        if (!SignalNameIsValid(new string[] { "Thorax", "Abdomen" }))
        {
            LogWarning("Scoring process requires Breathing Inductance signal");
            valid = false;
        }

        if (!SignalNameIsValid(new string[] { "Saturation" }))
        {
            LogWarning("Scoring process requires Oximetry signal");
            valid = false;
        }

        if (!valid)
            return false;

        ConnectStreams();

        // Without a period the reader is given DateTime.MinValue to DateTime.MaxValue, so time
        // places no limit on the range read.
        if (Period != null)
        {
            reader = SynchronousStreamReader.CreateFromStreams(Streams, settings.EpochDuration, Period.From, Period.To);
        }
        else
        {
            reader = SynchronousStreamReader.CreateFromStreams(Streams, settings.EpochDuration, DateTime.MinValue, DateTime.MaxValue);
        }

        // The values are each stream's SamplingRate, keyed by stream name.
        var durationsInSeconds = Streams.Names.ToDictionary(n => n, n => Streams[n].SamplingRate);
        calculator = new SleepScoringFeatureCalculator(durationsInSeconds, featuresNames, 1);

        ConnectSessionEvents();

        stageStore.SetStartTime(reader.StartTime);

        return true;
    }

    public override bool Process()
    {

        double[] features;
        // Captured before ReadSamples advances the reader, so the stored index identifies the
        // epoch being read.
        int readIndex = reader.ReadIndex;
        var samples = reader.ReadSamples();

        if (samples.Any())
        {
            // The return inside the loop drops the whole epoch and logs at most one warning for
            // it; the range is one EpochDuration back from the reader's time after the read, e.g.
            // a 30 s epoch ending at 00:10:30 reports 00:10:00 to 00:10:30.
            foreach (string name in Streams.Names.Where(n => HasInvalidSamples(samples, n)))
            {
                LogWarning(name + " has invalid samples between " + reader.CurrentTime.Add(-settings.EpochDuration).ToString()
                    + " and " + reader.CurrentTime.ToString());
                return !reader.IsAtEnd;
            }

            features = calculator.Calculate(samples);
            if (features != null)
            {
                extractedFeatures.Add(new Tuple<int, double[]>(readIndex, features));
            }
        }

        // An empty read adds nothing; the return value reports whether epochs remain.
        return !reader.IsAtEnd;
    }


    public override bool IsDone
    {
        get { return reader.IsAtEnd; }
    }

    public override Expression ScoredMarkers
    {
        get
        {
            return null;
        }
    }

    public override void Finalizing()
    {
        // Normalization sees all collected vectors at once; ModelInferencePhase later reads the
        // stored list by index through GetFeature.
        extractedFeatures = calculator.NormalizeFeatures(extractedFeatures);
        stageStore.SetFeatures(extractedFeatures);
    }

}
