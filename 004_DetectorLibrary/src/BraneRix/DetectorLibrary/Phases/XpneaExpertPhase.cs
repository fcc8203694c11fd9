/*
 * Turns the candidates collected in XpneaManager into scored apnea and hypopnea markers, handling
 * at most 50 items per step on each Process call. It owns the link, effort, artifact and xpnea
 * managers that the detector phases fill. Apneas come first, typed by EffortManager and dropped
 * when they overlap an artifact. Hypopneas are then either linked to desaturations (optionally
 * also arousals) and followed by stand-alone increased-drop hypopneas, or scored unlinked, as
 * XpneaSettings chooses. Each scored marker is recorded in XpneaManager so that later overlapping
 * hypopneas are rejected, and progress counts handled items against a total fixed on first use.
 */
using System.Linq;
using Lorvitor.ComponentModel;
using BraneRix.DetectorLibrary.Components;
using BraneRix.DetectorLibrary.Settings;

namespace BraneRix.DetectorLibrary.Phases
{
    public partial class XpneaExpertPhase : AnalysisPhase
    {
        private readonly XpneaSettings m_XpneaSettings;
        /// <summary>
        /// Stays -1 until totalLength first runs; the cached total ignores counts that change
        /// afterwards.
        /// </summary>
        private long m_CurrentTotalLength = -1;
        private long m_LinkedXpneasCounter;
        private PeriodsIterator m_PeriodsIterator;
        private XpneaListForwardSearch<Apnea2> m_HypopneaCandidatesSearcher;
        private XpneaListForwardSearch<XpneaWithDrop> m_XtraHypopneaCandidatesSearcher;

        public XpneaExpertPhase(
            XpneaSettings settings,
            IMarkerQuery active)
        {
            m_XpneaSettings = settings;
            XpneaLinkManager = new XpneaLinkManager(active);
            EffortManager = new EffortManager();
            ArtifactManager = new ArtifactManager();
            XpneaManager = new XpneaManager();
            // Forwards the missing-SpO2 flag, set by SpO2ArtifactPhase.Initialize, to
            // XpneaManager.
            XpneaLinkManager.SpO2MissingValueSet += (sender, args) => XpneaManager.SpO2IsMissing = args.Data;
        }

        public XpneaLinkManager XpneaLinkManager { get; private set; }

        public EffortManager EffortManager { get; private set; }

        public ArtifactManager ArtifactManager { get; private set; }

        public XpneaManager XpneaManager { get; private set; }

        public override bool Initialize()
        {
            return true;
        }

        public override PhaseDuration Duration
        {
            get { return 0; }
        }

        /// <summary>
        /// Each stage returns as soon as it has done work, so the stages run in order across calls:
        /// all apneas, then desaturation linking, then stand-alone hypopneas. The result is true
        /// while fewer items have been handled than totalLength.
        /// </summary>
        public override bool Process()
        {
            if (TryRemoveApneaMarkers())
                return TotalProgress;

            if (m_XpneaSettings.LinkHypopneasToDesats)
            {
                if (ProcessHypopneaCandidates())
                    return TotalProgress;
                // Reached only once the desaturation iterator is exhausted.
                if (m_XpneaSettings.ScoreHypopneasStandAlone)
                    RemoveDesatedHypopneaMarkers();
            }
            else
                RemoveUnlinkedHypopneaMarkers();
            return TotalProgress;
        }

        // Scores apneas (by type) and hypopneas.
        public override Expression ScoredMarkers { get { return FullTypes.Apnea.Any | FullTypes.Hypopnea.Default; } }

        public override void Finalizing()
        {
        }

        public override double Progress
        {
            get
            {
                // An empty workload reports complete instead of dividing by zero.
                if (totalLength == 0)
                    return 1.0;
                // For example, 30 handled of 120 gives 0.25.
                return m_LinkedXpneasCounter/(double) totalLength;
            }
        }

        public override bool IsDone
        {
            get { return m_LinkedXpneasCounter >= totalLength; }
        }

        private PeriodsIterator DesatsPeriodsIterator
        {
            // Chosen once on first access; LinkHypopneasToArousals is not read again.
            get { return m_PeriodsIterator ?? (m_PeriodsIterator = m_XpneaSettings.LinkHypopneasToArousals ? XpneaLinkManager.DesatsAndArousalsIterator : XpneaLinkManager.DesatsIterator); }
        }

        private XpneaListForwardSearch<Apnea2> HypopneaIterator
        {
            get { return m_HypopneaCandidatesSearcher ?? (m_HypopneaCandidatesSearcher = new XpneaListForwardSearch<Apnea2>(XpneaManager.HypopneaCandidates)); }
        }

        private XpneaListForwardSearch<XpneaWithDrop> XtraHypopneaIterator
        {
            get { return m_XtraHypopneaCandidatesSearcher ?? (m_XtraHypopneaCandidatesSearcher = new XpneaListForwardSearch<XpneaWithDrop>(XpneaManager.XtraHypopneaCandidates)); }
        }

        private void RemoveDesatedHypopneaMarkers()
        {
            int batchLeft;
            // Each dequeued hypopnea counts toward progress whether or not it is scored.
            for (batchLeft = 50; XpneaManager.HypopneasIncreasedDrop.Count > 0 && batchLeft > 0; --batchLeft)
            {
                Apnea2 xpnea = XpneaManager.HypopneasIncreasedDrop.Dequeue();
                TryToScoreHypopnea(xpnea.Display);
                ++m_LinkedXpneasCounter;
            }
        }

        private void RemoveUnlinkedHypopneaMarkers()
        {
            int batchLeft;
            for (batchLeft = 50; XpneaManager.HypopneasUnlinked.Count > 0 && batchLeft > 0; --batchLeft)
            {
                Apnea2 xpnea = XpneaManager.HypopneasUnlinked.Dequeue();
                TryToScoreHypopnea(xpnea.Display);
                ++m_LinkedXpneasCounter;
            }
        }

        private bool ProcessHypopneaCandidates()
        {
            int batchLeft;
            // For each desaturation, first tries the latest candidate ending before it, then
            // scores the linked candidates inside it. Returns false as soon as the iterator runs
            // dry, even part way through a batch, so the stand-alone step runs in the same call.
            // Returns true only after a full batch of 50.
            for (batchLeft = 50; batchLeft > 0; --batchLeft)
            {
                Period place = DesatsPeriodsIterator.Next;
                if (place == null)
                    return false;
                ScoreXpneaWithDrop(place);
                ScoreAndRemoveXpneaMarker(place);
                ++m_LinkedXpneasCounter;
            }
            return batchLeft != 50;
        }

        private void ScoreAndRemoveXpneaMarker(Period a)
        {
            var xpneasScorables = HypopneaIterator.FindIn(a);
            foreach (Apnea2 xpnea in xpneasScorables.Where(xpnea => LinkIteratorBasedOnEventEnd(xpnea, a)))
                TryToScoreHypopnea(xpnea.Display);
        }

        /// <summary>
        /// A desaturation links to an event that ended at most MaxDurationFromEndToLink before it
        /// starts and began at least MinDurationFromStartToLink before it starts.
        /// </summary>
        private bool LinkIteratorBasedOnEventEnd(Apnea2 xpnea, Period desat)
        {
            // With a MaxDurationFromEndToLink of 15 s and a MinDurationFromStartToLink of 10 s, a
            // desaturation starting at 100 s links to an event from 80 to 92 s, since 8 ≤ 15 and
            // 20 ≥ 10.
            return desat.From - xpnea.Period.To <= XpneaLinkManager.MaxDurationFromEndToLink
                && desat.From - xpnea.Period.From >= XpneaLinkManager.MinDurationFromStartToLink;
        }

        private void ScoreXpneaWithDrop(Period place)
        {
            // The window reaches back MaxDurationFromEndToLink from the desaturation start and
            // ends at that start.
            Period xpneasSearchPeriod = new Period(place.From - XpneaLinkManager.MaxDurationFromEndToLink, place.From);

            Periods existingXpneas = XpneaManager.FindScoredXpneasIn(xpneasSearchPeriod);
            // The latest already scored event in the window, or null when there is none.
            Period lastExistingMarker = existingXpneas.Count > 0 ? existingXpneas.Last : null;
            
            var hypopneaCandidates = HypopneaIterator.FindIn(xpneasSearchPeriod);
            // Tries the latest candidate first and stops at the first one that returns true,
            // moving the searcher to the window start.
            if (hypopneaCandidates.Count > 0)
                for (int i = hypopneaCandidates.Count - 1; i >= 0; i--)
                {
                    // Candidates ending at or before the last scored event are skipped; breaking
                    // here still lets the extra candidates below be tried.
                    if (lastExistingMarker != null && lastExistingMarker.To >= hypopneaCandidates[i].Display.To)
                        break;

                    if (TryToScoreHypopnea(hypopneaCandidates[i].Display))
                    {
                        HypopneaIterator.AdvanceTo(xpneasSearchPeriod.From);
                        return;
                    }
                }
            // Extra candidates are tried only when no regular candidate returned true.
            var xtraHypopneaCandidates = XtraHypopneaIterator.FindIn(xpneasSearchPeriod);
            if (xtraHypopneaCandidates.Count <= 0)
                return;

            for (int i = xtraHypopneaCandidates.Count - 1; i >= 0; i--)
            {
                // Unlike the loop above, meeting the last scored event here ends the method.
                if (lastExistingMarker != null && lastExistingMarker.To >= xtraHypopneaCandidates[i].Display.To)
                    return;
                if (TryToScoreHypopnea(xtraHypopneaCandidates[i].Display))
                {
                    XtraHypopneaIterator.AdvanceTo(xpneasSearchPeriod.From);
                    return;
                }                
            }
        }

        private bool TryRemoveApneaMarkers()
        {
            int batchLeft;
            for (batchLeft = 50; XpneaManager.Apneas.Count > 0 && batchLeft > 0; --batchLeft)
            {
                Apnea2 xpnea = XpneaManager.Apneas.Dequeue();
                MarkerType apneaMarkerType = GetApneaMarkerType(xpnea);
                // Artifacts are looked up by the string form of the apnea signal type.
                Periods artifactsIn = ArtifactManager.ArtifactsIn(XpneaManager.ApneaSignalType.ToString());
                // An apnea overlapping an artifact is not scored but still counts toward progress.
                if (!artifactsIn.Overlap(xpnea.Display))
                {
                    Marker marker = new Marker(xpnea.Display, apneaMarkerType, XpneaManager.ApneaSignalType);
                    Score(marker);
                }
                ++m_LinkedXpneasCounter;
            }
            return batchLeft != 50;
        }

        private MarkerType GetApneaMarkerType(Apnea2 xpnea)
        {
            switch (EffortManager.ClassifyApnea(xpnea))
            {
                case ApneaType.Obstructive:
                    return FullTypes.Apnea.Obstructive;
                case ApneaType.Central:
                    return FullTypes.Apnea.Central;
                case ApneaType.Mixed:
                    return FullTypes.Apnea.Mixed;
                default:
                    // Any other classification maps to the generic apnea type.
                    return FullTypes.Apnea.Default;
            }
        }

        private void Score(Marker marker)
        {
            ScoreMarker(marker);
            // Recording the marker lets ScoredXpneasOverlap reject later hypopneas on the same
            // span.
            XpneaManager.AddScoredXpnea(marker);
        }

        private bool TryToScoreHypopnea(Period a)
        {
            // Returns the no-overlap result, so a hypopnea blocked only by an artifact still
            // returns true and ends the caller's search.
            bool scoredToDifferentPosition = (!XpneaManager.ScoredXpneasOverlap(a));
            if(!scoredToDifferentPosition)
            {
                return scoredToDifferentPosition;
            }

            Periods artifacts = ArtifactManager.ArtifactsIn(XpneaManager.HypopneaSignalType.ToString());
            if(artifacts.Overlap(a))
            {
                return scoredToDifferentPosition;
            }
            Marker marker = new Marker(a, FullTypes.Hypopnea.Default, XpneaManager.HypopneaSignalType);
            Score(marker);                

            return scoredToDifferentPosition;
        }


        private long totalLength
        {
            get
            {
                if (m_CurrentTotalLength >= 0L) return m_CurrentTotalLength;
                // With 40 unlinked items, 100 desaturations and 10 increased-drop hypopneas, the
                // total is 150 with both settings on, 140 without stand-alone scoring and 40
                // without linking.
                m_CurrentTotalLength = XpneaManager.UnlinkedCount;
                if (!m_XpneaSettings.LinkHypopneasToDesats)
                {
                    return m_CurrentTotalLength;
                }
                m_CurrentTotalLength += DesatsPeriodsIterator.TotalCount;
                if (!m_XpneaSettings.ScoreHypopneasStandAlone) return m_CurrentTotalLength;
                m_CurrentTotalLength += XpneaManager.IncreasedDropCount;
                return m_CurrentTotalLength;
            }
        }

        private bool TotalProgress
        {
            get { return m_LinkedXpneasCounter < totalLength; }
        }
    }
}
