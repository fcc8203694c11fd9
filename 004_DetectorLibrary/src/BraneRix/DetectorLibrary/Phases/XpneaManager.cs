/*
 * Gathers apnea and hypopnea detection results: each On... handler matches a detector event
 * signature and files the reported event into a queue or list by kind. Apneas, unlinked hypopneas
 * and increased-drop hypopneas are queued in arrival order. Hypopnea candidates and the extra
 * candidates from XtraHypopneaDetectorPhase, which attaches OnXtraHypopneasFound, are kept in
 * lists. Already scored event periods are kept privately and can be queried by overlap.
 * SpO2IsMissing is read by XtraHypopneaDetectorPhase.Initialize to decide whether that phase runs
 * at all.
 */
using System;
using System.Collections.Generic;

using Lorvitor.ComponentModel;
using Lorvitor.SystemUtilities;
using BraneRix.DetectorLibrary.Components;

namespace BraneRix.DetectorLibrary.Phases
{
    public class XpneaManager
    {
        #region Initialization
        /// <summary>
        /// Every collection is created here and has a private setter, so callers can fill or drain
        /// it but never replace it or set it to null.
        /// </summary>
        public XpneaManager()
        {
            scoredXpneas = new Periods();
            Apneas = new Queue<Apnea2>();
            HypopneasUnlinked = new Queue<Apnea2>();
            HypopneasIncreasedDrop = new Queue<Apnea2>();
            HypopneaCandidates = new List<Apnea2>();
            XtraHypopneaCandidates = new List<XpneaWithDrop>();
        }
        #endregion

        #region UnlinkedCount
        /// <summary>
        /// Apneas count as unlinked along with unlinked hypopneas; for example, 4 queued apneas and
        /// 3 unlinked hypopneas give 7. Increased-drop hypopneas and candidates are not included.
        /// </summary>
        public int UnlinkedCount
        {
            get { return Apneas.Count + HypopneasUnlinked.Count; }
        }
        #endregion

        #region IncreasedDropCount
        public int IncreasedDropCount
        {
            get
            {
                return HypopneasIncreasedDrop.Count;
            }
        }
        #endregion

        #region SpO2IsMissing
        private bool spO2IsMissing;
        public bool SpO2IsMissing
        {
            get { return spO2IsMissing; }
            set { spO2IsMissing = value; }
        }
        #endregion

        #region ApneaSignalType
        private SignalType apneaSignalType;
        public SignalType ApneaSignalType
        {
            get { return apneaSignalType; }
            set { apneaSignalType = value; }
        }
        #endregion

        #region HypopneaSignalType
        private SignalType hypopneaSignalType;
        public SignalType HypopneaSignalType
        {
            get { return hypopneaSignalType; }
            set { hypopneaSignalType = value; }
        }
        #endregion

        #region Apneas
        private Queue<Apnea2> apneas;
        public Queue<Apnea2> Apneas
        {
            get { return apneas; }
            private set { apneas = value; }
        }
        #endregion

        #region HypopneasUnlinked
        private Queue<Apnea2> hypopneasUnlinked;
        public Queue<Apnea2> HypopneasUnlinked
        {
            get { return hypopneasUnlinked; }
            private set { hypopneasUnlinked = value; }
        }
        #endregion

        #region HypopneasIncreasedDrop
        private Queue<Apnea2> hypopneasIncreasedDrop;
        public Queue<Apnea2> HypopneasIncreasedDrop
        {
            get { return hypopneasIncreasedDrop; }
            private set { hypopneasIncreasedDrop = value; }
        }
        #endregion

        #region HypopneaCandidates
        private List<Apnea2> hypopneaCandidates;
        public List<Apnea2> HypopneaCandidates
        {
            get { return hypopneaCandidates; }
            private set { hypopneaCandidates = value; }
        }
        #endregion

        #region XtraHypopneaCandidates
        private List<XpneaWithDrop> xtraHypopneaCandidates;
        public List<XpneaWithDrop> XtraHypopneaCandidates
        {
            get { return xtraHypopneaCandidates; }
            private set { xtraHypopneaCandidates = value; }
        }
        #endregion

        #region ApneaInputType
        private string apneaInputType;
        public string ApneaInputType
        {
            get { return apneaInputType; }
            set { apneaInputType = value; }
        }
        #endregion

        #region HypopneaInputType
        private string hypopneaInputType;
        public string HypopneaInputType
        {
            get { return hypopneaInputType; }
            set { hypopneaInputType = value; }
        }
        #endregion

        /// <summary>
        /// Only the marker's period is kept, and a null marker throws NullReferenceException.
        /// </summary>
        public void AddScoredXpnea(Marker marker)
        {
            scoredXpneas.Add(marker.Period);
        }

        public Periods FindScoredXpneasIn(Period period)
        {
            return scoredXpneas.FindOverlapping(period);
        }

        /// <summary>
        /// An empty collection gives false for any period.
        /// </summary>
        public bool ScoredXpneasOverlap(Period period)
        {
            //  This will return true if and only if the specified period overlaps with
            //  any of the Periods in the scored xpneas periods collection...
            return scoredXpneas.AnyIsRelatedTo(Period.Relation.Overlaps, period);
        }

        /// <summary>
        /// Adds the whole batch in array order. A null Data array makes AddRange throw
        /// ArgumentNullException, and an empty array adds nothing.
        /// </summary>
        public void OnXtraHypopneasFound(object sender, EventArgs<XpneaWithDrop[]> e)
        {
            XtraHypopneaCandidates.AddRange(e.Data as XpneaWithDrop[]);
        }

        /// <summary>
        /// The queued handlers keep events in the order they are raised, so dequeuing returns them
        /// oldest first.
        /// </summary>
        public void OnUnlinkedHypopneaFound(object sender, XpneaEventArgs e)
        {
            HypopneasUnlinked.Enqueue(e.Xpnea);
        }

        public void OnHypopneasIncreasedDropFound(object sender, XpneaEventArgs e)
        {
            HypopneasIncreasedDrop.Enqueue(e.Xpnea);
        }

        /// <summary>
        /// Candidates go to a list rather than a queue, so they can be indexed or removed in any
        /// order.
        /// </summary>
        public void OnHypopneaFound(object sender, XpneaEventArgs e)
        {
            HypopneaCandidates.Add(e.Xpnea);
        }

        public void OnApneaFound(object sender, XpneaEventArgs e)
        {
            Apneas.Enqueue(e.Xpnea);
        }

        #region Fields
        private readonly Periods scoredXpneas;
        #endregion
    }
}
