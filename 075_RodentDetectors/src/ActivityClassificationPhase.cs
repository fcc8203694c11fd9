/*
 * Assigns a stage to each logged epoch, one epoch per Process call, until the index reaches the
 * log's expected count. Initialize must run first: it builds three fuzzy decision sets from the
 * log's delta, ratio and RMS thresholds scaled by settings, and a matrix of weights between the
 * four stages. Process marks each epoch stage 4 and leaves it there when delta power is missing or
 * the epoch has an artifact, saturation or exclusion. It forces stage 1 when spindle density
 * passes the minimum, and otherwise picks the stage with the highest weighted membership score.
 * m_State carries the last assigned stage into the next call.
 */
using System;
using System.Collections.Generic;

using BraneRix.SignalProcessing;
using BraneRix.SignalProcessing.Statistics;
using Lorvitor.ComponentModel;

sealed class ActivityClassificationPhase : AnalysisPhase
{
    const string DeltaKey = "delta";
    const string RatioKey = "ratio";
    const string RmsKey = "rms";

    // percentage complete
    double m_Progress;

    // configuration settings
    SleepDetectorSettings m_Settings;

    // the epochs to classify
    EpochLog m_Log;

    // weights between the states
    StateWeightMatrix m_Weights;

    /// <summary>
    /// The delta and ratio sets get two entries and the RMS set gets three; Process reads
    /// memberships by those entry positions.
    /// </summary>
    FuzzyDecisionSet m_DeltaSet;
    FuzzyDecisionSet m_RatioSet;
    FuzzyDecisionSet m_RmsSet;

    // index of the current epoch
    int m_Index;

    // state of the previous epoch
    int m_State;

    /// <summary>
    /// Constructs a new instance of the Activity Classification Phase class.
    /// </summary>
	public ActivityClassificationPhase(SleepDetectorSettings settings, EpochLog log)
	{
        m_Settings = settings;
        m_Log = log;
	}

    public override PhaseDuration Duration { get { return PhaseDuration.Long; } }

    // Stages the logged epochs; the scorer scores them.
    public override Expression ScoredMarkers { get { return null; } }

    public override bool Initialize()
	{
        double deltaThreshold = m_Log.GetDeltaThreshold();
        double ratioThreshold = m_Log.GetRatioThreshold();
        double rmsThreshold = m_Log.GetRmsThreshold();

        m_DeltaSet = new FuzzyDecisionSet();
        m_DeltaSet.AddEntry(m_Settings.SwsThreshold * deltaThreshold);
        m_DeltaSet.AddEntry(m_Settings.ParadoxicalThreshold * deltaThreshold);

        m_RatioSet = new FuzzyDecisionSet();
        m_RatioSet.AddEntry(m_Settings.WakeThreshold * ratioThreshold);
        m_RatioSet.AddEntry(m_Settings.ArtifactRunSeconds * ratioThreshold);

        m_RmsSet = new FuzzyDecisionSet();
        m_RmsSet.AddEntry(m_Settings.MtThreshold * rmsThreshold);
        m_RmsSet.AddEntry(m_Settings.AlphaBandRatio * rmsThreshold);
        // The third RMS entry is the second times DeltaRatio: with AlphaBandRatio 2, threshold 0.5
        // and DeltaRatio 1.5, the entries after the first are 1 and 1.5.
        m_RmsSet.AddEntry(m_Settings.AlphaBandRatio * rmsThreshold * m_Settings.DeltaRatio);

        m_Weights = new StateWeightMatrix();
        // Each of the twelve ordered pairs of distinct stages gets its own setting; pairs of a
        // stage with itself are not set here.
        m_Weights.SetWeight(0, 1, m_Settings.EpochTransitionWeight);
        m_Weights.SetWeight(0, 2, m_Settings.SwsTransitionWeight);
        m_Weights.SetWeight(0, 3, m_Settings.ParadoxicalTransitionWeight);
        m_Weights.SetWeight(1, 0, m_Settings.MtTransitionWeight);
        m_Weights.SetWeight(1, 2, m_Settings.ArtifactTransitionWeight);
        m_Weights.SetWeight(1, 3, m_Settings.WakeTransitionWeight);
        m_Weights.SetWeight(2, 0, m_Settings.SwsRecoveryFactor);
        m_Weights.SetWeight(2, 1, m_Settings.SpindleRecoveryFactor);
        m_Weights.SetWeight(2, 3, m_Settings.DeltaRecoveryFactor);
        m_Weights.SetWeight(3, 0, m_Settings.MinimumRecoveryFactor);
        m_Weights.SetWeight(3, 1, m_Settings.WakeRecoveryFactor);
        m_Weights.SetWeight(3, 2, m_Settings.MaxRecoveryFactor);

        return true;
	}
	
    public override bool Process()
	{
        EpochLog.EpochFeatures epoch = m_Log.GetEpoch(m_Index);
        Dictionary<string, double[]> memberships = new Dictionary<string, double[]>();
        int state = 0;

        if (epoch != null)
        {
            // Stage 4 is set before any test, so every skipped epoch keeps it, and m_State stays
            // unchanged for them.
            epoch.SetStage(4);

            if (epoch.GetDeltaPower() == null)
            {
                epoch.SetStage(4);
            }
            else if (epoch.HasArtifact() || epoch.IsSaturated() || epoch.IsExcluded())
            {
                epoch.SetStage(4);
            }
            else
            {
                if (epoch.GetDeltaPower() != null)
                    memberships.Add(DeltaKey, m_DeltaSet.Calculate(epoch.GetDeltaPower()[0]));

                if (epoch.GetBandPowers() != null)
                    memberships.Add(RatioKey, m_RatioSet.Calculate(epoch.GetBandPowers()[1] / epoch.GetBandPowers()[0]));

                if (!double.IsNaN(epoch.GetRms()))
                    memberships.Add(RmsKey, m_RmsSet.Calculate(epoch.GetRms()));

                bool spindle = false;
                if (!double.IsNaN(epoch.GetSpindleDensity()))
                    spindle = epoch.GetSpindleDensity() > m_Settings.SpindleMinimum;

                // A spindle skips all scoring and also makes stage 1 the previous stage for the
                // next epoch.
                if (spindle)
                {
                    epoch.SetStage(1);
                    m_State = 1;
                }
                else
                {
                    double[] scores = new double[4];

                    // Delta's second membership feeds only stage 2: with memberships 0.2 and 0.8
                    // and weight 1, the scores become 0.2, 0.2, 0.8, 0.2.
                    if (memberships.ContainsKey(DeltaKey))
                    {
                        double weight = m_Settings.ActiveWakeWeight;
                        double[] delta = memberships[DeltaKey];
                        scores[0] += weight * delta[0];
                        scores[1] += weight * delta[0];
                        scores[2] += weight * delta[1];
                        scores[3] += weight * delta[0];
                    }

                    if (memberships.ContainsKey(RatioKey))
                    {
                        double weight = m_Settings.WakeWeight;
                        double[] ratio = memberships[RatioKey];
                        scores[0] += weight * ratio[0];
                        scores[1] += weight * ratio[0];
                        scores[2] += weight * ratio[0];
                        scores[3] += weight * ratio[1];
                    }

                    // RMS membership 1 feeds stage 0, membership 2 feeds stage 1, and membership 0
                    // feeds stages 2 and 3.
                    if (memberships.ContainsKey(RmsKey))
                    {
                        double weight = m_Settings.SleepWeight;
                        double[] rms = memberships[RmsKey];
                        scores[0] += weight * rms[1];
                        scores[1] += weight * rms[2];
                        scores[2] += weight * rms[0];
                        scores[3] += weight * rms[0];
                    }

                    // The scores pass through ApplyWeights with the previous stage, and then the
                    // index of the largest score becomes the new stage.
                    m_Weights.ApplyWeights(m_State, ref scores);
                    Maths.Max((DoubleVector)scores, out state);
                    epoch.SetStage(state);
                    m_State = state;
                }
            }
        }

        m_Index++;
        // The index advances even for a null epoch; 50 of 200 expected epochs gives progress 0.25.
        m_Progress = (double)m_Index / (double)m_Log.GetExpectedEpochCount();
        return true;
	}

    public override void Finalizing()
    {
    }
    
    public override double Progress { get { return m_Progress; } }
	public override bool IsDone { get { return m_Index >= m_Log.GetExpectedEpochCount(); } }
}
