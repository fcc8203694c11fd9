/*
 * Takes the limb movement periods from a scoring context, sorts them by start, and feeds them one
 * per Process call into a merge locator. The merged periods go on to a second locator that groups
 * them into periodic series. Each series found becomes a periodic limb movement marker on the
 * context's scoring, but only when that scoring is not null. Progress is the share of periods fed
 * so far, and IsDone turns true at 1.0. Finalizing flushes the merge locator before the group
 * locator so that merged periods still pending reach the grouping step.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using BraneRix.ComponentModel;
using BraneRix.DetectorLibrary.Components;
using Lorvitor.ScoringEngine.Core;
using BraneRix.PSGDetectors;

/// <summary>
/// Implements the second phase of periodic limb movements detection
/// </summary>
/// 
/// Merges the limb movements and groups them into periodic series, where intervals are
/// measured from the start of one movement to the start of the next.
internal sealed class LimbMovementPhase : AnalysisPhase
{
    #region Members

    readonly LimbMovementSettings m_Settings;
    readonly ScoringContext m_Reference;
    double m_Progress;

    private MarkerMergeLocator m_LMMergeLocator;
    private MarkerPeriodLocator m_PLMGroupsLocator;

    int m_LMsProcessed;
    private static Comparison<Period> m_Comparison;

    #endregion



    public LimbMovementPhase(LimbMovementSettings settings, ScoringContext reference)
    {
        m_Settings = settings;
        m_Reference = reference;
        m_Progress = 0;
        // Merged movements may last from the minimum duration up to twice the maximum duration.
        // Both locators are built, initialized and subscribed here, before Initialize runs.
        m_LMMergeLocator = new MarkerMergeLocator(
            settings.MinimumLMDuration, 2*settings.MaximumLMDuration, 0.5);
        m_LMMergeLocator.Initialize();
        m_LMMergeLocator.PeriodFound += LMMergeLocator_PeriodFound;
        m_PLMGroupsLocator = new MarkerPeriodLocator(0, -1, settings.MinimumPLMInterval, 
            settings.MaximumPLMInterval, settings.MinimumNumberOfLMs, MarkerPeriodLocator.PeriodLocationMethod.StartToStart);
        m_PLMGroupsLocator.Initialize();
        m_PLMGroupsLocator.PeriodFound += m_PLMGroupsLocator_PeriodFound;
    }

    void m_PLMGroupsLocator_PeriodFound(object sender, PeriodEventArgs e)
    {
        if (m_Reference.GetScoring() != null)
        {
            m_Reference.GetScoring().Add(new Marker(e.Period, FullTypes.LimbMovements.Periodic, m_Reference.GetSignalType(), null));
        }
    }

    void LMMergeLocator_PeriodFound(object sender, PeriodEventArgs e)
    {
        // group the merged limb movements into periodic series
        m_PLMGroupsLocator.Process(e.Period);
    }


    public override double Progress
    {
        get { return m_Progress; }
    }

    public override bool IsDone
    {
        get { return m_Progress >= 1.0; }
    }

    public override bool Initialize()
    {
        List<Period> marks = m_Reference.GetPeriods();
        // The comparison is static, created by the first instance and reused by all later ones.
        // Periods are sorted by start time, earliest first.
        if (m_Comparison == null) m_Comparison = delegate(Period x, Period y) { return x.From.CompareTo(y.From); };
        marks.Sort(m_Comparison);
        
        return true;
    }
   
    public override bool Process()
    {   
        if (m_LMsProcessed > m_Reference.GetPeriods().Count)
        {
            return false;
        }
        if (m_Reference.GetPeriods().Count > 0)
        {
            try
            {
                // The index is taken before the counter advances, so each call feeds one period
                // and moves on even if the locator throws, since any exception is swallowed.
                m_LMMergeLocator.Process(m_Reference.GetPeriods()[m_LMsProcessed++]);
            }
            catch
            {
            }
            // For example, after 3 of 12 periods the progress is 0.25.
            m_Progress = m_LMsProcessed / (double)m_Reference.GetPeriods().Count;
        }
        else
        {
            // With no periods the phase reports itself done at once.
            m_Progress = 1;
        }

        return true;
    }

    public override void Finalizing()
    {
        m_LMMergeLocator.FinalizeAll();
        m_PLMGroupsLocator.FinalizeAll();
    }
}
