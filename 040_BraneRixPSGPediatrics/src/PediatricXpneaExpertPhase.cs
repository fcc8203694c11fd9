/*
 * Scores pediatric breathing events in batches. Apneas queued by PediatricXpneaManager are
 * classified by effort and scored first, at most 50 per Process call. Once that queue is drained,
 * the phase walks the linked desat (and optionally arousal) periods and scores the hypopnea and
 * held-back central candidates that link to them. Each scored apnea or hypopnea is recorded in the
 * manager, so later overlapping candidates are refused and Finalizing can search the scored set
 * for runs of centrals. Those runs return through the PeriodicFound event and are scored as
 * periodic breathing.
 */
using System;
using System.Collections.Generic;
using Lorvitor.ComponentModel;
using Lorvitor.ApplicationModel;
using Lorvitor.SystemUtilities;
using BraneRix.DetectorLibrary.Components;
using BraneRix.DetectorLibrary.Phases;

namespace BraneRix.PSGPediatrics
{
    public class PediatricXpneaExpertPhase : AnalysisPhase
    {
        /// <summary>
        /// Batch size for both passes: a Process call handles at most this many apneas, or at most
        /// this many linked events, before returning.
        /// </summary>
        private const int MaxAtATime = 50;
        // Scores apneas (by type), hypopneas and periodic breathing.
        public override Expression ScoredMarkers => FullTypes.Apnea.Any | FullTypes.Hypopnea.Default | FullTypes.Breathing.Periodic;
        readonly PediatricApneaHypopneaSettings _settings;
        /// <summary>
        /// Counts every apnea dequeued, whether it was scored, dropped for an artifact or held back
        /// as a short central. It is added to the linked iterator's counter for progress.
        /// </summary>
        private long _unlinkedCounter = 0;
        /// <summary>
        /// -1 marks the total as not yet computed; see TotalCount.
        /// </summary>
        private long _totalCount = -1;
        private PeriodsIterator _linkedEvents = null;
        /// <summary>
        /// Built lazily from the candidate lists; see PendingXpneas for why its first access has to
        /// come after the apnea pass.
        /// </summary>
        private XpneaListForwardSearch<XpneaWithType> _pendingXpneas;

        public PediatricXpneaExpertPhase(PediatricApneaHypopneaSettings settings, IMarkerQuery active)
        {
            _settings = settings;

            BreathManager = new BreathManager();
            XpneaLinkManager = new XpneaLinkManager(active);
            EffortManager = new EffortManager();
            ArtifactManager = new ArtifactManager();
            XpneaManager = new PediatricXpneaManager();

            // Periodic runs found in Finalizing come back through OnPeriodicFound so that this
            // phase emits them.
            XpneaManager.PeriodicFound += OnPeriodicFound;

            // Keeps the manager's SpO2IsMissing flag in step with the value the link manager
            // reports.
            XpneaLinkManager.SpO2MissingValueSet +=
                (sender, e) => XpneaManager.SpO2IsMissing = e.Data;
        }

        public BreathManager BreathManager { get; private set; }
        public XpneaLinkManager XpneaLinkManager { get; private set; }
        public EffortManager EffortManager { get; private set; }
        public ArtifactManager ArtifactManager { get; private set; }
        public PediatricXpneaManager XpneaManager { get; private set; }

        public override bool Initialize()
        {
            return true;
        }

        public override bool Process()
        {
            // ScorePendingApneas returns false only when the apnea queue was already empty. So the
            // linking pass starts only after every apnea has been classified, which lets
            // PendingXpneas include all short centrals.
            if (!ScorePendingApneas())
            {
                ScorePendingHypopneas();
            }
            return IsInProgress;
        }

        public override void Finalizing()
        {
            // Periodic breathing is searched for only here, once, over the full set of markers
            // scored by both passes.
            XpneaManager.FlushPeriodic();
        }

        public override double Progress
        {
            get
            {
                // With no apneas and no linked events, progress reports complete instead of
                // dividing by zero.
                if (TotalCount == 0) return 1;
                return (_unlinkedCounter + LinkedEvents.Counter) / (double)TotalCount;
            }
        }

        public override bool IsDone { get { return _unlinkedCounter + LinkedEvents.Counter >= TotalCount; }}

        private PeriodsIterator LinkedEvents
        {
            get
            {
                // The iterator is chosen on first access and cached, so LinkToArousal must be
                // settled before progress is read or processing starts. Its Counter tracks how
                // many linked events have been consumed.
                return _linkedEvents ?? (_linkedEvents = _settings.LinkToArousal
                                                            ? XpneaLinkManager.DesatsAndArousalsIterator
                                                            : XpneaLinkManager.DesatsIterator);
            }
        }

        private XpneaListForwardSearch<XpneaWithType> PendingXpneas
        {
            get
            {
                // The list is built once. Candidates added to either source list after this first
                // access are never searched. Process reaches this only after the apnea queue is
                // empty.
                if (_pendingXpneas != null) return _pendingXpneas;
                var combined = new List<XpneaWithType>();
                combined.AddRange(XpneaManager.HypopneaCandidates);
                combined.AddRange(XpneaManager.CentralApneaCandidates);
                // The forward search receives the candidates ordered by the start of their display
                // period.
                combined.Sort((a, b) => a.Display.From.CompareTo(b.Display.From));
                _pendingXpneas = new XpneaListForwardSearch<XpneaWithType>(combined);
                return _pendingXpneas;
            }
        }

        private void OnPeriodicFound(object sender, EventArgs<Marker> e)
        {
            // Uses ScoreMarker rather than Score, so periodic breathing markers are not added to
            // the scored periods. They therefore neither block later overlap checks nor feed back
            // into periodic detection.
            ScoreMarker(e.Data);
        }

        private void ScorePendingHypopneas()
        {
            // batch events at a time...
            for (int i = MaxAtATime; i > 0; i--)
            {
                // Next returns null once the linked events are exhausted, which ends the batch
                // early.
                var desat = LinkedEvents.Next;
                if (desat == null) return;

                // The winning candidate before the desat is tried first, so it already counts as
                // scored when candidates inside the desat are checked for overlap.
                ScoreWinningXpneasLinkedTo(desat);
                ScoreXpneasContainedWithin(desat);
            }
        }

        private void ScoreXpneasContainedWithin(Period desat)
        {
            // The LiesWithin test below keeps only those results that sit fully inside the desat,
            // and each of them is still refused if it overlaps a scored event.
            var unscored = PendingXpneas.FindIn(desat);

            foreach (var xpnea in unscored)
            {
                var isRelated = xpnea.Display.IsRelatedTo(desat, Period.Relation.LiesWithin);
                if (isRelated)
                {
                    ScoreLinkedXpnea(xpnea);
                }
            }
        }

        private void ScoreWinningXpneasLinkedTo(Period desat)
        {
            // The window runs back from the desat start by the link manager's maximum distance.
            // For example, a desat starting at 300 s with a 30 s maximum searches 270–300 s.
            var searchWindow = new Period(desat.From - XpneaLinkManager.MaxDurationFromEndToLink, desat.From);
            var scored = XpneaManager.FindScoredXpneasIn(searchWindow);
            // A pending candidate can only win if it ends after this scored event.
            var last = scored.Count > 0 ? scored.Last : null;

            var pending = PendingXpneas.FindIn(searchWindow);
            if (pending.Count <= 0) return;

            // Candidates are tried from the last one in the window backward, so the one closest to
            // the desat is tried first. For example, if a scored event ends at 285 s, a candidate
            // ending at 295 s is tried, and one ending at 280 s stops the loop.
            for (int i = pending.Count - 1; i>= 0; i--)
            {
                var isLast = last == null || last.To < pending[i].Display.To;
                if (!isLast) return;

                var scoredLink = ScoreLinkedXpnea(pending[i]);
                // This is also true when an artifact blocked the candidate, so an artifact-covered
                // candidate still uses up this desat's link. False means the candidate overlapped
                // a scored event, and the next earlier one is tried.
                if (scoredLink)
                {
                    // only score one Xpnea no matter how long the desat is.
                    PendingXpneas.AdvanceTo(searchWindow.From);
                    return;
                }
            }
        }

        private bool ScorePendingApneas()
        {
            // Counting down from MaxAtATime lets the return value tell whether anything was
            // dequeued: i is unchanged only when the queue was empty on entry.
            var i = MaxAtATime;
            for (; XpneaManager.Apneas.Count > 0 && i > 0; i--)
            {
                var xpnea = XpneaManager.Apneas.Dequeue();

                var classType = Classify(xpnea);
                // Artifacts are looked up on the apnea signal channel, and an apnea overlapping
                // one is dropped without a marker.
                var artifacts = ArtifactManager.ArtifactsIn(XpneaManager.ApneaSignalType.ToString());
                var overlaps = artifacts.Overlap(xpnea.Display);

                if (!overlaps)
                {
                    var marker = new Marker(xpnea.Display, classType, XpneaManager.ApneaSignalType);
                    if (ReferenceEquals(classType, FullTypes.Apnea.Central))
                    {
                        // Short centrals are held back only when the minimum-duration setting is
                        // on; with it off, every central is scored here.
                        var tooShort = _settings.CentralHasMinimumDuration &&
                                       (marker.Period.Duration < _settings.ShortestCentralDuration);

                        if (tooShort)
                        {
                            // When linking is on, a short central becomes a candidate that is
                            // scored later only if it links to a desat; otherwise it is discarded.
                            if (_settings.IsLinked)
                                XpneaManager.CentralApneaCandidates.Add(
                                    new XpneaWithType(XpneaWithType.XpneaType.Apnea, xpnea));
                            // Ignore!
                        }
                        else
                        {
                            Score(marker);
                        }
                    }
                    else
                    {
                        Score(marker);
                    }
                }
                // Counted for every dequeued apnea, dropped or not, so that progress can reach the
                // queue length captured in TotalCount.
                _unlinkedCounter++;
            }
            return i != MaxAtATime;
        }

        private MarkerType Classify(Apnea2 current)
        {
            MarkerType classType;
            // Any ApneaType other than the three effort classes falls back to the generic apnea
            // type.
            switch (EffortManager.ClassifyApnea(current))
            {
                case ApneaType.Obstructive:
                    classType = FullTypes.Apnea.Obstructive;
                    break;
                case ApneaType.Central:
                    classType = FullTypes.Apnea.Central;
                    break;
                case ApneaType.Mixed:
                    classType = FullTypes.Apnea.Mixed;
                    break;
                default:
                    classType = FullTypes.Apnea.Default;
                    break;
            }
            return classType;
        }

        /// <summary>
        /// The manager record is what the later overlap checks and the periodic search read.
        /// </summary>
        private void Score(Marker marker)
        {
            ScoreMarker(marker);
            XpneaManager.AddScoredXpnea(marker);
        }

        private bool ScoreLinkedXpnea(XpneaWithType xpnea)
        {
            return ScoreLinkedXpnea(xpnea, xpnea.Type);
        }

        private bool ScoreLinkedXpnea(Apnea2 xpnea, XpneaWithType.XpneaType xpneaType)
        {
            var window = xpnea.Display;

            // Apnea-typed candidates come only from held-back short centrals, so they are scored
            // as central apneas on the apnea signal; hypopneas use the hypopnea signal.
            var type = xpneaType == XpneaWithType.XpneaType.Hypopnea ? XpneaManager.HypopneaSignalType :
                                                                        XpneaManager.ApneaSignalType;
            var markType = xpneaType == XpneaWithType.XpneaType.Hypopnea ? FullTypes.Hypopnea.Default :
                                                                            FullTypes.Apnea.Central;

            var isNotScored = !XpneaManager.ScoredXpneasOverlap(window);
            // An overlap with an already scored event returns false without scoring, which lets
            // the caller try another candidate.
            if (!isNotScored) return isNotScored;

            var artifacts = ArtifactManager.ArtifactsIn(type.ToString());
            // Returns true without emitting a marker, so the candidate counts as handled.
            if (artifacts.Overlap(window)) return true;

            var marker = new Marker(window, markType, type);
            Score(marker);
            return isNotScored;
        }

        private long TotalCount
        {
            get
            {
                if (_totalCount < 0)
                    _totalCount = XpneaManager.UnlinkedCount + LinkedEvents.TotalCount;
                return _totalCount;
            }
        }

        /// <summary>
        /// Both the unlinked count and the linked iterator count are checked against the total.
        /// </summary>
        private bool IsInProgress { get { return _unlinkedCounter + LinkedEvents.Counter < TotalCount; } }
    }

    /// <summary>
    /// Holds the apnea queue and candidate lists that the detector events fill. It also keeps the
    /// scored periods used for overlap checks and the scored markers from which FlushPeriodic
    /// builds periodic breathing runs.
    /// </summary>
    public class PediatricXpneaManager
    {
        private Periods _scored;
        private List<Marker> _periodicCandidates;

        public PediatricXpneaManager()
        {
            _scored = new Periods();
            _periodicCandidates = new List<Marker>();

            Apneas = new Queue<Apnea2>();
            HypopneaCandidates = new List<XpneaWithType>();
            CentralApneaCandidates = new List<XpneaWithType>();
        }

        /// <summary>
        /// The current queue length, so it falls as the phase dequeues apneas.
        /// </summary>
        public int UnlinkedCount { get { return Apneas.Count; } }

        public event EventHandler<EventArgs<Marker>> PeriodicFound;

        public bool SpO2IsMissing { get; set; }

        public SignalType ApneaSignalType { get; set; }
        public SignalType HypopneaSignalType { get; set; }

        public Queue<Apnea2> Apneas { get; private set; }
        /// <summary>
        /// Hypopneas and held-back centrals wait in these lists until the linking pass claims them.
        /// </summary>
        internal List<XpneaWithType> CentralApneaCandidates { get; private set; }
        internal List<XpneaWithType> HypopneaCandidates { get; private set; }

        public string ApneaInputType { get; set; }
        public string HypopneaInputType { get; set; }

        public void AddScoredXpnea(Marker marker)
        {
            // Every scored marker of any type becomes a periodic candidate, and non-central ones
            // break runs in FlushPeriodic.
            _periodicCandidates.Add(marker);
            _scored.Add(marker.Period);
        }

        internal void FlushPeriodic()
        {
            // Sorts the list in place so runs are built over markers in period order.
            _periodicCandidates.Sort((x,y) => x.Period.CompareTo(y.Period));

            var count = 0;
            Period periodic = null;
            SignalType location = null;
            for (int i = 0; i < _periodicCandidates.Count; i++)
            {
                var isPeriodic = false;
                var current = _periodicCandidates[i];
                if (IsValidCentralInPeriodic(current))
                {
                    // A central longer than 3 s joins the open run if it starts no more than 20 s
                    // after the run's end, and opens a run when none is open.
                    isPeriodic = CentralContinuesPeriodic(periodic, current);
                }

                if (isPeriodic)
                {
                    if (periodic == null)
                    {
                        periodic = current.Period;
                        location = current.Key.Location;
                    }
                    else
                    {
                        // The run stretches from its first central to the end of the latest one,
                        // and its location stays that of the first central.
                        periodic = new Period(periodic.From, current.Period.To);
                    }
                    count++;
                }
                else
                {
                    // Any other event, including a short central or obstructive, closes the run
                    // and the count starts again; a valid central past the gap starts a new run.
                    RaiseIfValid(periodic, count, location);
                    // A valid central reaches this branch only when it starts more than 20 s past
                    // the run, so it opens a new run of one.
                    var startsNew = IsValidCentralInPeriodic(current);
                    periodic = startsNew ? current.Period : null;
                    location = startsNew ? current.Key.Location : null;
                    count = startsNew ? 1 : 0;
                }
            }

            // Closes the run still open when the list ends.
            RaiseIfValid(periodic, count, location);
        }

        private void RaiseIfValid(Period periodic, int count, SignalType location)
        {
            if (PeriodicIsValid(periodic, count))
            {
                var marker = new Marker(periodic, FullTypes.Breathing.Periodic, location);
                RaisePeriodic(marker);
            }
        }

        private void RaisePeriodic(Marker marker)
        {
            if (PeriodicFound != null)
                PeriodicFound(this, new EventArgs<Marker>(marker));
        }

        private bool PeriodicIsValid(Period periodic, int count)
        {
            // At least four centrals are needed. For example, centrals at 0–5, 15–20, 30–35 and
            // 45–50 s give one periodic marker over 0–50 s, while only the first three give none.
            return periodic != null && count > 3;
        }

        private bool CentralContinuesPeriodic(Period periodic, Marker central)
        {
            // The gap is measured from the run's end to this central's start, so a central that
            // overlaps the run gives a negative gap and also continues it.
            return periodic == null || (central.Period.From - periodic.To <= TimeSpan.FromSeconds(20));
        }

        private bool IsValidCentralInPeriodic(Marker candidate)
        {
            // Compares by reference against the central type instance; a duration of exactly 3 s
            // does not count.
            return ReferenceEquals(candidate.Key.Type, FullTypes.Apnea.Central) &&
                candidate.Period.Duration > TimeSpan.FromSeconds(3);
        }

        public Periods FindScoredXpneasIn(Period period)
        {
            return _scored.FindOverlapping(period);
        }

        public bool ScoredXpneasOverlap(Period period)
        {
            return _scored.AnyIsRelatedTo(Period.Relation.Overlaps, period);
        }

        public void OnHypopneaFound(object sender, XpneaEventArgs e)
        {
            // Hypopneas are never scored on detection; they wait as candidates for the linking
            // pass.
            HypopneaCandidates.Add(new XpneaWithType(XpneaWithType.XpneaType.Hypopnea, e.Xpnea));
        }

        public void OnApneaFound(object sender, XpneaEventArgs e)
        {
            // Apneas are queued for the phase's batched scoring.
            Apneas.Enqueue(e.Xpnea);
        }
    }

    /// <summary>
    /// Tags a candidate as apnea or hypopnea so that ScoreLinkedXpnea can choose its signal and
    /// marker type.
    /// </summary>
    class XpneaWithType : Apnea2
    {
        public enum XpneaType
        {
            Apnea,
            Hypopnea
        }

        public XpneaWithType(XpneaType type, Apnea2 xpnea)
            : base(xpnea)
        {
            Type = type;
        }

        public XpneaType Type { get; private set; }
    }
}
