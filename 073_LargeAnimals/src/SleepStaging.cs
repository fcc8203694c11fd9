/*
 * Assigns each epoch of a SleepRecording one of six stages by fuzzy scoring and writes one marker
 * per epoch back into the recording. Initialize must run first: it builds fuzzy sets whose
 * breakpoints are settings factors scaled by the recording's activity, threshold and baseline
 * values. Process is then called repeatedly, and each call handles the epoch at m_EpochIndex and
 * advances it until IsDone. Posture, TDM and movement index each give a six-element vector, one
 * element per stage. These vectors are averaged and weighted by the StageWeightMatrix row for the
 * previous stage, and the largest element picks the stage. Because m_CurrentStage carries over
 * between calls, epochs must be processed in order.
 */
using System;
using System.Collections.Generic;

using Lorvitor.ComponentModel;

using Lorvitor.ApplicationModel;
using BraneRix.SignalProcessing;
using BraneRix.SignalProcessing.Statistics;
using BraneRix.LargeAnimals.Analysis;

internal sealed class SleepStaging : AnalysisPhase
{
    private LargeAnimalSleepDetectorSettings m_Settings;
    private SleepRecording m_ChannelAnalyzer;

    // Stages the epochs into the shared recording; the scoring phase scores them.
    public override Expression ScoredMarkers { get { return null; } }
    /// <summary>
    /// Position of the next epoch to stage; it also locates that epoch's marker time and drives
    /// Progress and IsDone.
    /// </summary>
    private int m_EpochIndex;
    /// <summary>
    /// Counts the recording-wide values that were not NaN during Initialize, at most three.
    /// </summary>
    private int m_StreamCount;

    private FuzzyDecisionSet m_ActigraphyActiveWake;
    private FuzzyDecisionSet m_ActigraphyWake;
    private FuzzyDecisionSet m_CircadianActiveWake;
    private FuzzyDecisionSet m_PositionDetector;

    private StageWeightMatrix m_SleepRulesMatrix = new StageWeightMatrix();

    /// <summary>
    /// Stage chosen for the previous epoch; it selects the rules-matrix row, so the first epoch is
    /// weighted as if following Wake.
    /// </summary>
    private MarkerType m_CurrentStage = FullTypes.Sleep.Wake;

    /// <summary>
    /// These defaults are replaced in the constructor.
    /// </summary>
    private double m_ActigraphyRelevance = 0.6;
    private double m_PositionRelevance = 1.0;
    private double m_CircadianRelevance = 1.0;

    public SleepStaging(LargeAnimalSleepDetectorSettings settings, SleepRecording channelAnalyzer)
        : base()
    {
        this.m_Settings = settings;
        this.m_ChannelAnalyzer = channelAnalyzer;
        this.m_EpochIndex = 0;

        // Relevance For Sleep Detector
        m_CircadianRelevance = GetSensitivityValue(m_Settings.TertiaryMode) * m_Settings.ArtifactWeight;
        // Each relevance is a sensitivity factor times a settings weight, e.g. HighMed (1.25) with
        // a weight of 0.8 gives 1.0.
        m_PositionRelevance = GetSensitivityValue(m_Settings.PrimaryMode) * m_Settings.ParadoxWeight;
        m_ActigraphyRelevance = GetSensitivityValue(m_Settings.SecondaryMode) * m_Settings.ScoreCutoff;
    }

    public override PhaseDuration Duration
    {
        get { return PhaseDuration.Instantaneous; }
    }

    public override bool Initialize()
    {
        // Returning false here leaves every fuzzy set null.
        if (m_Settings == null)
            return false;

        // Membership Functions for sleep/wake and Movement Index (actigraphy)
        if (!Double.IsNaN(m_ChannelAnalyzer.GetActivityValue()))
        {
            m_ActigraphyActiveWake = new FuzzyDecisionSet();
            // Entries are added in the order given, and the Calculate* methods read Calculate's
            // result by position. For example, LightSleepThreshold 1.0 with an activity value of
            // 20 gives the wake breakpoints 20 and 30.
            m_ActigraphyActiveWake.AddEntry(m_Settings.DeepSleepThreshold * m_ChannelAnalyzer.GetActivityValue());
            m_ActigraphyActiveWake.AddEntry(m_Settings.WakeWeight * m_ChannelAnalyzer.GetActivityValue());

            m_ActigraphyWake = new FuzzyDecisionSet();
            m_ActigraphyWake.AddEntry(m_Settings.LightSleepThreshold * m_ChannelAnalyzer.GetActivityValue());
            m_ActigraphyWake.AddEntry((m_Settings.LightSleepThreshold + 0.5) * m_ChannelAnalyzer.GetActivityValue());
            m_StreamCount++;
        }

        // A set is built only when its recording-wide value is a number, so a NaN value leaves
        // that set null.
        if (!Double.IsNaN(m_ChannelAnalyzer.GetThresholdValue()))
        {
            m_CircadianActiveWake = new FuzzyDecisionSet();
            m_CircadianActiveWake.AddEntry(m_Settings.SwsWeight * m_ChannelAnalyzer.GetThresholdValue());
            m_CircadianActiveWake.AddEntry(m_Settings.RemWeight * m_ChannelAnalyzer.GetThresholdValue());
            m_StreamCount++;
        }

        if (!Double.IsNaN(m_ChannelAnalyzer.GetBaselineValue()))
        {
            m_PositionDetector = new FuzzyDecisionSet();
            m_PositionDetector.AddEntry(m_Settings.ArtifactThreshold * m_ChannelAnalyzer.GetBaselineValue());
            m_PositionDetector.AddEntry(m_Settings.WakeThreshold * m_ChannelAnalyzer.GetBaselineValue());
            // This set has four entries, and CalculateCircadian reads four membership positions
            // from it.
            m_PositionDetector.AddEntry(m_Settings.ParadoxicalThreshold * m_ChannelAnalyzer.GetBaselineValue());
            m_PositionDetector.AddEntry(m_Settings.RemThreshold * m_ChannelAnalyzer.GetBaselineValue());
            m_StreamCount++;
        }

        return true;
    }

    public override bool Process()
    {
        // Get Data For Current Epoch
        SleepRecording.Epoch epoch = m_ChannelAnalyzer.GetEpoch(m_EpochIndex);

        // A missing epoch still gets a marker, so the timeline keeps one marker per epoch.
        if (epoch == null)
        {
            AppendMark(FullTypes.Sleep.Artifact);
        }
        else
        {
            double actigraphyLevel = epoch.ActigraphyLevel;
            // An actigraphy level above BaseDuration bypasses fuzzy scoring and forces ActiveWake;
            // a NaN level never takes this shortcut.
            if (!Double.IsNaN(actigraphyLevel) && actigraphyLevel > m_Settings.BaseDuration)
            {
                m_CurrentStage = FullTypes.Sleep.ActiveWake;
                AppendMark(FullTypes.Sleep.ActiveWake);
            }
            else
            {
                List<double[]> decisionVectors = new List<double[]>();
                decisionVectors.Add(CalculateCircadian(epoch));
                decisionVectors.Add(CalculateTDM(epoch));
                decisionVectors.Add(CalculateActigraphy(epoch));
                // A stream that returns null is left out of the average rather than counted as
                // zero.
                double[] decision = AverageDecisions(decisionVectors);

                if (decision == null)
                {
                    AppendMark(FullTypes.Sleep.Artifact);
                }
                else
                {
                    // Apply Sleep Rules - complete the outcome vector
                    ApplySleepRules(decision);
                    Int32 max_index = 0;
                    // Array.IndexOf returns the first match, so a tie goes to the lower index
                    // (e.g. Wake over ActiveWake).
                    max_index = Array.IndexOf(decision, Maths.Max(decision));

                    MarkerType type = DetermineType(max_index);
                    AppendMark(DetermineType(max_index));
                    // Records the pre-flag stage, because AppendMark may rewrite the marker type
                    // but the rules matrix must see the scored stage.
                    m_CurrentStage = type;
                }
            }
        }

        // Advanced only after AppendMark, which reads m_EpochIndex for the marker's start time.
        m_EpochIndex++;
        return (!this.IsDone);
    }

    /// <summary>
    /// Reverses TranslateToIndex for indexes 1 to 5. Index 0 and any value outside 0 to 5 fall back
    /// to Wake.
    /// </summary>
    private MarkerType DetermineType(Int32 index)
    {
        MarkerType type = FullTypes.Sleep.Wake;
        switch (index)
        {
            case 1:
                type = FullTypes.Sleep.ActiveWake;
                break;
            case 2:
                type = FullTypes.Sleep.REM;
                break;
            case 3:
                type = FullTypes.Sleep.N1;
                break;
            case 4:
                type = FullTypes.Sleep.N2;
                break;
            case 5:
                type = FullTypes.Sleep.N3;
                break;
        }

        return type;
    }

    /// <summary>
    /// Average method used to decide on sleep/wake sleep stage
    /// </summary>
    private double[] AverageDecisions(List<double[]> decisions)
    {
        Int32 i;
        double[] average = new double[6];

        for (i = 0; i < 6; i++)
            average[i] = 0;

        // Counts only non-null vectors, so two valid streams [0.6,…] and [0.2,…] average to 0.4
        // whatever the third returned. If no stream is valid, the result is null and the epoch is
        // marked Artifact.
        Int32 n = 0;
        foreach (double[] decision in decisions)
        {
            if (decision != null)
            {
                for (i = 0; i < 6; i++)
                {
                    average[i] += decision[i];
                }
                n++;
            }
        }

        // Average
        if (n > 0)
        {
            for (i = 0; i < 6; i++)
            {
                average[i] /= n;
            }
            return average;
        }

        return null;    // No valid data     
    }

    /// <summary>
    /// Apply sleep rules
    /// </summary>
    private void ApplySleepRules(double[] vector)
    {
        // A stage outside the six scored ones maps to 6, which ApplyWeights rejects, leaving the
        // vector unweighted.
        Int32 index = TranslateToIndex(m_CurrentStage);
        m_SleepRulesMatrix.ApplyWeights(index, ref vector);
    }

    /// <summary>
    /// Convert to index for rules matrix
    /// </summary>
    private int TranslateToIndex(MarkerType stage)
    {
        // The order must match DetermineType and the rows and columns of StageWeightMatrix.
        if (stage == FullTypes.Sleep.Wake)
            return 0;
        else if (stage == FullTypes.Sleep.ActiveWake)
            return 1;
        else if (stage == FullTypes.Sleep.REM)
            return 2;
        else if (stage == FullTypes.Sleep.N1)
            return 3;
        else if (stage == FullTypes.Sleep.N2)
            return 4;
        else if (stage == FullTypes.Sleep.N3)
            return 5;

        return 6;
    }

    private double[] CalculateActigraphy(SleepRecording.Epoch epoch)
    {
        double[] decision = new double[6];

        if (!Double.IsNaN(epoch.MovementIndex))
        {
            // Evaluated on m_CircadianActiveWake at the movement index. Membership[1] feeds Wake,
            // ActiveWake and REM; membership[0] feeds N1 to N3.
            double[] membership = m_CircadianActiveWake.Calculate(epoch.MovementIndex);
            decision[0] = membership[1] * m_ActigraphyRelevance;
            decision[1] = membership[1] * m_ActigraphyRelevance;
            decision[2] = membership[1] * m_ActigraphyRelevance;
            decision[3] = membership[0] * m_ActigraphyRelevance;
            decision[4] = membership[0] * m_ActigraphyRelevance;
            decision[5] = membership[0] * m_ActigraphyRelevance;
            return decision;
        }

        return null;
    }

    private double[] CalculateTDM(SleepRecording.Epoch epoch)
    {
        double[] decision = new double[6];

        if (!Double.IsNaN(epoch.TDM))
        {
            // REM is taken from the second set's first membership; the other stages come from the
            // first set.
            double[] membership = m_ActigraphyActiveWake.Calculate(epoch.TDM);
            double[] membership2 = m_ActigraphyWake.Calculate(epoch.TDM);

            decision[0] = membership[1] * m_CircadianRelevance;
            decision[1] = membership[1] * m_CircadianRelevance;
            decision[2] = membership2[0] * m_CircadianRelevance;
            decision[3] = membership[0] * m_CircadianRelevance;
            decision[4] = membership[0] * m_CircadianRelevance;
            decision[5] = membership[0] * m_CircadianRelevance;
            return decision;
        }

        return null;
    }

    private double GetSensitivityValue(LargeAnimalSleepDetectorSettings.AnalysisMode sensitivity)
    {
        // Medium and any unlisted mode keep 1.0.
        double value = 1.0;

        switch (sensitivity)
        {
            case LargeAnimalSleepDetectorSettings.AnalysisMode.Low:
                value = 0.5;
                break;
            case LargeAnimalSleepDetectorSettings.AnalysisMode.LowMed:
                value = 0.75;
                break;
            case LargeAnimalSleepDetectorSettings.AnalysisMode.HighMed:
                value = 1.25;
                break;
            case LargeAnimalSleepDetectorSettings.AnalysisMode.High:
                value = 1.5;
                break;
        }

        return value;
    }

    private double[] CalculateCircadian(SleepRecording.Epoch epoch)
    {
        double[] decision = new double[6];

        if (epoch.PostureSpan != null)
        {
            // Only the first posture value is scored. The first membership is shared by Wake,
            // ActiveWake and REM, and the next three go to N1, N2 and N3.
            double[] membership = m_PositionDetector.Calculate(epoch.PostureSpan[0]);

            decision[0] = membership[0] * m_PositionRelevance;
            decision[1] = membership[0] * m_PositionRelevance;
            decision[2] = membership[0] * m_PositionRelevance;
            decision[3] = membership[1] * m_PositionRelevance;
            decision[4] = membership[2] * m_PositionRelevance;
            decision[5] = membership[3] * m_PositionRelevance;

            return decision;
        }

        return null;
    }

    private void AppendMark(MarkerType type)
    {
        // The flags run in order, so with the first two both on an Artifact becomes ActiveWake and
        // then Wake.
        if (m_Settings.UseFirstFlag && type == FullTypes.Sleep.Artifact)
        {
            type = FullTypes.Sleep.ActiveWake;
        }

        if (m_Settings.UseSecondFlag && type == FullTypes.Sleep.ActiveWake)
        {
            type = FullTypes.Sleep.Wake;
        }

        // Applied after the other two flags, so it only merges REM and N1 to N3 into the combined
        // types and passes Wake types through.
        if (m_Settings.UseThirdFlag)
            type = CombineSleepStage(type);

        DateTime start = m_ChannelAnalyzer.GetEpochTime(m_EpochIndex);
        // Each marker spans one sample interval starting at the current epoch's time.
        m_ChannelAnalyzer.AddMarker(new Marker(new Period(start, start + m_ChannelAnalyzer.GetSampleInterval()), type));
    }

    private MarkerType CombineSleepStage(MarkerType type)
    {
        if (type == FullTypes.Sleep.REM)
            return FullTypes.Sleep.Paradoxical;
        else if (type == FullTypes.Sleep.N1 || type == FullTypes.Sleep.N2)
            return FullTypes.Sleep.SWS1;
        else if (type == FullTypes.Sleep.N3)
            return FullTypes.Sleep.SWS2;

        return type;
    }

    public override double Progress
    {
        // Ranges from 0 to 1. It is NaN when the recording has no epochs, since 0.0/0.0 is NaN.
        get { return ((Double)m_EpochIndex / (Double)m_ChannelAnalyzer.GetEpochCount()); }
    }

    public override bool IsDone
    {
        // Exact equality, so completion depends on m_EpochIndex stepping by one per Process call.
        get { return m_EpochIndex == m_ChannelAnalyzer.GetEpochCount(); }
    }

    public override void Finalizing()
    {
    }
}

/// <summary>
/// Transition weights for the six stages: the row is the previous stage and the column is the
/// candidate stage. The diagonal is 1, so staying in a stage is never damped. For example, row 0
/// (previous Wake) scales a REM score of 0.9 to 0.18.
/// </summary>
internal sealed class StageWeightMatrix
{
    private Matrix m_rules;

    public StageWeightMatrix()
    {
        // Every cell of the 6×6 table is assigned in CreateRulesMatrix, with indexes matching
        // TranslateToIndex.
        m_rules = new Matrix(6);
        CreateRulesMatrix();
    }

    private void CreateRulesMatrix()
    {
        // Rule Matrix
        m_rules[0, 0] = 1;
        m_rules[1, 1] = 1;
        m_rules[2, 2] = 1;
        m_rules[3, 3] = 1;
        m_rules[4, 4] = 1;
        m_rules[5, 5] = 1;

        m_rules[0, 1] = 1;
        m_rules[0, 2] = 0.2;
        m_rules[0, 3] = 0.7;
        m_rules[0, 4] = 0.6;
        m_rules[0, 5] = 0.5;

        m_rules[1, 0] = 1;
        m_rules[1, 2] = 0.1;
        m_rules[1, 3] = 0.7;
        m_rules[1, 4] = 0.6;
        m_rules[1, 5] = 0.5;

        m_rules[2, 0] = 0.7;
        m_rules[2, 1] = 0.5;
        m_rules[2, 3] = 0.7;
        m_rules[2, 4] = 0.7;
        m_rules[2, 5] = 0.7;

        m_rules[3, 0] = 0.8;
        m_rules[3, 1] = 0.8;
        m_rules[3, 2] = 0.8;
        m_rules[3, 4] = 1;
        m_rules[3, 5] = 0.8;

        m_rules[4, 0] = 0.8;
        m_rules[4, 1] = 0.8;
        m_rules[4, 2] = 0.8;
        m_rules[4, 3] = 0.8;
        m_rules[4, 5] = 0.9;

        m_rules[5, 0] = 0.8;
        m_rules[5, 1] = 0.8;
        m_rules[5, 2] = 0.8;
        m_rules[5, 3] = 0.8;
        m_rules[5, 4] = 1;
    }

    public void ApplyWeights(Int32 index, ref Double[] vector)
    {
        // Leaves the vector unchanged when it is null, shorter than six elements, or the stage
        // index is outside 0 to 5.
        if (vector != null && vector.Length > 5 && index >= 0 && index < 6)
        {
            for (int i = 0; i < vector.Length; i++)
            {
                // Multiplies in place, so the caller's array itself holds the weighted scores
                // afterwards.
                vector[i] = vector[i] * m_rules[index, i];
            }
        }
    }
}
