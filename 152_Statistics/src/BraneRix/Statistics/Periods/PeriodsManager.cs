/*
 * Keeps the list of periods a user can pick for a recording and tracks which one is active. The
 * list holds the whole recording, dynamic named periods, numbered days and fixed periods. It also
 * turns period-marker edits in the active scoring into marker removals and additions. Initialize
 * sets up the recording, period handler, timeline provider, days, dynamic periods and marker
 * subscriptions, and many members read the fields it sets. The periods list, resolved active
 * period and named-period results are cached; changes clear them and raise
 * AvailablePeriodsChanged, ActivePeriodChanged, AnalysisPeriodsChanged or ValidPeriodsChanged.
 * While the recording is online, a timer refreshes the active period's bounds.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using System.Timers;
using Lorvitor.ComponentModel;
using Lorvitor.ComponentModel.Extensions;
using Lorvitor.ParameterLibrary.Periods;
using Lorvitor.SystemUtilities;

using EventArgs = System.EventArgs;
using Timer = System.Timers.Timer;
using Lorvitor.CommonStrings;

namespace BraneRix.Statistics.Periods
{
    public partial class PeriodsManager : IPeriodsManager, IDisposable
    {
        /// <summary>
        /// Lock for building m_Periods and for the cache clearing in AfterReset and the
        /// FixedPeriods setter.
        /// </summary>
        private readonly object m_Sync = new object();

        /// <summary>
        /// Set only at the end of Initialize; Dispose removes the scoring subscriptions only when
        /// it is true.
        /// </summary>
        private bool m_IsInitialized;
        /// <summary>
        /// Gate read by AnalysisPeriodsChanged_. SetAnalysisPeriodAs turns it off while the handler
        /// rewrites periods, so only one event goes out afterwards.
        /// </summary>
        private bool m_AnalysisPeriodsChangedEnabled;
        private StatisticsManager m_StatisticsManager;

        /// <summary>
        /// Both its Updated and Reset events go to AfterReset, so any change to dynamic periods
        /// clears the cached lists.
        /// </summary>
        private readonly DynamicPeriods dynamicPeriods;
        /// <summary>
        /// Filled only by the FixedPeriods setter, each entry clipped to the timeline's enclosing
        /// period.
        /// </summary>
        private readonly List<RecordingPeriod> fixedPeriods;
        /// <summary>
        /// Numbered day periods rebuilt by StartCalculatingDays; the DaysPeriods getter rebuilds it
        /// when it is empty.
        /// </summary>
        private readonly List<RecordingPeriod> m_DaysPeriods;
        /// <summary>
        /// Combined list cached by the Periods getter; null means it is rebuilt on the next read.
        /// </summary>
        private List<RecordingPeriod> m_Periods;
        /// <summary>
        /// Cleared along with the other caches on active-period and query-source changes; Refresh
        /// raises AnalysisPeriodsChanged only while it is non-null.
        /// </summary>
        private Lorvitor.ComponentModel.Periods m_AnalysisPeriods;
        /// <summary>
        /// Per-name cache filled by the indexer. The "REM" entry alone is dropped on some marker
        /// and analysis changes; elsewhere the whole dictionary is set to null.
        /// </summary>
        private Dictionary<string, Lorvitor.ComponentModel.Periods> namedPeriods;

        /// <summary>
        /// Built from the recording in Initialize and UpdateAndSetWholeRecordingPeriod; it is the
        /// first entry of Periods and the only one returned while online.
        /// </summary>
        private RecordingPeriod wholeRecordingPeriod;
        private IPeriodHandler m_PeriodHandler;
        private IRecording m_Recording;

        /// <summary>
        /// Remembered true active period.
        ///	Needed because we can't rely that active recording period is equal to recording period.
        /// </summary>
        private RecordingPeriod m_TrueActivePeriod;

        /// <summary>
        /// Set through SetIsOnline. It is separate from the recording's IsOnlineRecording flag,
        /// which only drives the timer.
        /// </summary>
        private bool m_IsOnline;
        /// <summary>
        /// Created in Initialize; its timeline is the analysis source while online and the clipping
        /// bound for fixed periods.
        /// </summary>
        private RecordingHolder m_AnalysisPeriodsTimelineProvider;

        /// <summary>
        /// Remembered active period.
        /// </summary>
        private readonly PeriodContext m_ActivePeriod;

        /// <summary>
        /// Timer that updates the active period every 10 seconds while the recording is online.
        /// </summary>
        private Timer timer;

        public PeriodsManager(PeriodInfo activePeriodInfo)
        {
            // The active period starts from the caller's info with no named period; Initialize
            // later updates it with the recording's period.
            m_ActivePeriod = new PeriodContext(activePeriodInfo, null, true);
            m_AnalysisPeriodsChangedEnabled = true;
            fixedPeriods = new List<RecordingPeriod>();
            m_DaysPeriods = new List<RecordingPeriod>();
            dynamicPeriods = new DynamicPeriods();
            // Updated and Reset both end in AfterReset, which clears caches and raises
            // AvailablePeriodsChanged.
            dynamicPeriods.Updated += AvailablePeriodsChanged_;
            dynamicPeriods.Reset += delegate { AfterReset(); };
            // 10000 ms interval with AutoReset, so it keeps firing every 10 seconds once enabled;
            // it stays disabled until Initialize sees an online recording.
            timer = new Timer(10000)
                    {
                        Enabled = false,
                        AutoReset = true
                    };
            // System.Timers.Timer raises Elapsed on a thread-pool thread, so updatePeriodHandler
            // runs off the caller's thread.
            timer.Elapsed += updatePeriodHandler;
        }

        #region Events

        public event EventHandler AvailablePeriodsChanged;

        public event EventHandler ActivePeriodChanged;

        public event EventHandler AnalysisPeriodsChanged;

        public event EventHandler ValidPeriodsChanged;

        public event EventHandler SleepEventAdded;

        private void AvailablePeriodsChanged_(object sender, EventArgs<DynamicPeriodContents[]> e)
        {
            // The payload is ignored; any update only triggers a full cache reset.
            AfterReset();
        }

        #endregion

        /// <summary>
        /// Update active period end time.
        /// </summary>
        private void updatePeriodHandler(object sender, ElapsedEventArgs e)
        {
            // Stretches the remembered active info to the recording's current period, so the
            // active range grows as an online recording records.
            m_ActivePeriod.GetInfo().Update(m_Recording.GetPeriod(), null);
        }

        /// <summary>
        /// Initializes periods manager.
        /// First calculates analysis periods, then calculates available periods
        /// </summary>
        /// <param name="recording">recording to work with</param>
		/// <param name="statisticsManager">statistics of recording</param>
        public async Task Initialize(IRecording recording, StatisticsManager statisticsManager)
        {
            // Subscribe before reading IsOnlineRecording so a later status change still toggles
            // the timer.
            m_Recording = recording;
            m_Recording.OnlineRecordingStatusChanged += OnlineRecordingStatusChanged;
            timer.Enabled = m_Recording.IsOnlineRecording;
            m_StatisticsManager = statisticsManager;
            m_PeriodHandler = recording.PeriodHandler;
            // When SetIsOnline(true) came before Initialize, the handler is not initialized;
            // Analysis then reads the timeline provider instead.
            if (!m_IsOnline)
                await m_PeriodHandler.Initialize();
            // The provider gets the current online flag at once, because SetIsOnline guards it
            // with ?. and may have run earlier.
            m_AnalysisPeriodsTimelineProvider = new RecordingHolder(recording);
            m_AnalysisPeriodsTimelineProvider.SetIsOnline(m_IsOnline);
            // Days are computed before dynamic periods are set up; Periods and SetActivePeriod
            // read m_DaysPeriods.
            m_ActivePeriod.GetInfo().Update(recording.GetPeriod(), null);
            wholeRecordingPeriod = RecordingPeriod.Recording(recording);
            StartCalculatingDays(recording);
            // Statistics are passed as a delegate, so dynamic periods read RecordingStats when
            // needed, not as a copy taken now.
            dynamicPeriods.Initialize(recording, () => statisticsManager.RecordingStats);
            AddAllParametersFor();
            // Set last, so Dispose does not try to unsubscribe handlers that were never attached.
            m_IsInitialized = true;
            return;
        }

        void OnlineRecordingStatusChanged(object sender, EventArgs e)
        {
            // Keeps the 10-second refresh running only while the recording reports it is online.
            timer.Enabled = m_Recording.IsOnlineRecording;
        }

        public void SetIsOnline( bool isOnline )
        {
            // Repeated calls with the same value do nothing and raise no events.
            if (m_IsOnline == isOnline)
                return;

            m_IsOnline = isOnline;
            m_AnalysisPeriodsTimelineProvider?.SetIsOnline(isOnline);
            if ( isOnline )
            {
                // Going online: a resolved active period other than the whole recording is reset
                // to the whole recording. If Active has not yet been read, m_TrueActivePeriod is
                // null and this branch is skipped.
                if (m_TrueActivePeriod != null && !m_TrueActivePeriod.IsWholeRecordingPeriod)
                {
                    m_TrueActivePeriod = null;
                    SetActivePeriod(wholeRecordingPeriod);
                    ActivePeriodChanged?.Invoke(this, new EventArgs());
                }
                // Raised on every switch to online, because Periods now returns only the whole
                // recording.
                AvailablePeriodsChanged?.Invoke(this, new EventArgs());
            }
            else
            {
                // Going offline always falls back to the whole recording, through the public
                // overload, which raises ActivePeriodChanged.
                SetActivePeriod(wholeRecordingPeriod);
            }
        }

        public RecordingPeriod Active
        {
            get
            {
                // Returns null before Initialize; IsActive and the marker methods read Active
                // without checking for it.
                if ( m_Recording == null )
                    return null;

                // Resolves in this order: whole recording, then named definition, then a fixed or
                // day period equal to the enclosing period, and finally the whole recording. The
                // result is cached in m_TrueActivePeriod until SetActivePeriod, AfterReset or
                // SetIsOnline clears it.
                if ( m_TrueActivePeriod == null )
                {
                    // A LiveRecordingPeriod reads its bounds from the recording on each access, so
                    // the cached object stays current while recording continues.
                    if ( m_ActivePeriod.IsWholeRecording() )
                        // Whole recording period can be updated due to online recording.
                        return m_TrueActivePeriod
                            = new LiveRecordingPeriod( wholeRecordingPeriod, m_Recording );
                    if ( ! string.IsNullOrEmpty( m_ActivePeriod.GetNamedPeriodDef() ) )
                    {
                        // If no dynamic period matches the context, resolution moves on to the
                        // enclosing-period checks below.
                        RecordingPeriod namedPeriod = dynamicPeriods.FindPeriod(m_ActivePeriod);
                        if ( namedPeriod != null )
                            return m_TrueActivePeriod = namedPeriod;
                    }
                    if ( m_ActivePeriod.GetInfo().Enclosing != null )
                    {
                        // Fixed periods are searched before day periods, so a fixed period with
                        // the same range as a day wins.
                        RecordingPeriod activeFixedPeriod
                            = FixedPeriods.FirstOrDefault( p => p.CompareTo( m_ActivePeriod.GetInfo().Enclosing ) == 0 );
                        if ( activeFixedPeriod != null )
                            return m_TrueActivePeriod = activeFixedPeriod;

                        RecordingPeriod activePeriod
                            = m_DaysPeriods.FirstOrDefault( o => o.CompareTo( m_ActivePeriod.GetInfo().Enclosing ) == 0 );
                        if ( activePeriod != null )
                            return m_TrueActivePeriod = activePeriod;
                    }
                }
                // Any case that is not resolved above is cached as the whole recording.
                return m_TrueActivePeriod ?? (m_TrueActivePeriod = wholeRecordingPeriod);
            }
        }

        public bool IsActive(RecordingPeriod period)
        {
            // Rules: two whole-recording periods match; a whole period never matches a non-whole
            // one; two named periods match by definition string; a named period never matches an
            // unnamed one; two unnamed periods match by CompareTo. Example: "REM:x" against
            // "REM:x" gives true, and against an unnamed period with the same range gives false.
            if ( period.IsWholeRecordingPeriod && Active.IsWholeRecordingPeriod )
                return true;

            if ( period.IsWholeRecordingPeriod || Active.IsWholeRecordingPeriod )
                return false;

            if (!string.IsNullOrEmpty(period.NamedPeriodDef) && !string.IsNullOrEmpty(Active.NamedPeriodDef))
                return period.NamedPeriodDef.CompareTo(Active.NamedPeriodDef) == 0;

            if (!string.IsNullOrEmpty(period.NamedPeriodDef) || !string.IsNullOrEmpty(Active.NamedPeriodDef))
                return false;
			
            return period.CompareTo(Active) == 0;
        }

        private PeriodInfo ParsePeriodDef(string definition)
        {
            try
            {
                // Definitions have one or two ':'-separated parts; three or more return null. With
                // one part the named period covers the whole recording. With two, the dynamic
                // period whose full definition string equals this one is used as the enclosing
                // period.
                string[] tokens = definition.Split(':');
                if (tokens.Length < 1 || tokens.Length > 2)
                    return null;


                // Any exception here or below, such as from FromContent, is caught and ends in a
                // null result.
                NamedPeriod name = NamedPeriods.FromContent(tokens[0]);
                Period enclosingPeriod = null;
                if (tokens.Length < 2)
                    enclosingPeriod = m_Recording.GetPeriod();
                else
                {
                    // If no dynamic period matches, enclosingPeriod stays null and a PeriodInfo
                    // with a null enclosing period is returned.
                    foreach ( RecordingPeriod tmpPeriod in dynamicPeriods )
                    {
                        if ( tmpPeriod.NamedPeriodDef.CompareTo( definition ) == 0 )
                            return new PeriodInfo( tmpPeriod, name );
                    }
                }

                return new PeriodInfo(enclosingPeriod, name);
            }
            catch (Exception )
            {
            }
            return null;
        }

        public void UpdateAndSetWholeRecordingPeriod()
        {
            // Rebuilt from the recording so an online recording's current bounds are taken before
            // the period is activated.
            wholeRecordingPeriod = RecordingPeriod.Recording(m_Recording);
            SetWholeRecordingPeriod();
        }

        public void SetWholeRecordingPeriod()
        {
            SetActivePeriod(wholeRecordingPeriod);
        }

        public void SetActivePeriod(RecordingPeriod period)
        {
            // The private overload always returns true, so caches are always cleared and
            // ActivePeriodChanged always raised.
            if (!SetActivePeriod(period, force: false))
                return;

            m_AnalysisPeriods = null;
            namedPeriods = null;
            // Clearing the resolved period makes the next Active read resolve the new context
            // again.
            m_TrueActivePeriod = null;
            RaiseActivePeriodChanged();
        }

        /// <summary>Force setting active period. We need it because of whole recording.</summary>
        public void ForceSetActivePeriod(RecordingPeriod period)
        {
            // Same as SetActivePeriod but with force set, so an unnamed period is used as given
            // even when it is not in the day or fixed lists.
            if (!SetActivePeriod(period, force: true))
                return;

            m_AnalysisPeriods = null;
            namedPeriods = null;
            m_TrueActivePeriod = null;
            RaiseActivePeriodChanged();
        }

        private bool SetActivePeriod(RecordingPeriod period, bool force)
        {
            // Periods list to update
            Period enclosingPeriod = null;
            NamedPeriod namedPeriod = null;
            string namedPeriodDef = null;
            bool isOnline = false;

            // The whole recording uses the recording's current period and sets the context's
            // online flag.
            if (period.IsWholeRecordingPeriod)
            {
                enclosingPeriod = m_Recording.GetPeriod();
                isOnline = true;
            }
            else if (String.IsNullOrEmpty(period.NamedPeriodDef))
            {
                // Fixed period
                // In FixedPeriods we store only fixed periods
                // Those regular duration periods are stored in daysPeriods
                List<RecordingPeriod> periods = new List<RecordingPeriod>();
                periods.AddRange(m_DaysPeriods);
                periods.AddRange(FixedPeriods);
                // An unnamed period is accepted only if CompareTo finds an equal day or fixed
                // period, or force is set; any other period falls back to the whole recording.
                if( periods.FirstOrDefault(p => p.CompareTo(period) == 0) != null || force )
                {
                    enclosingPeriod = period;
                }
                else
                {
                    enclosingPeriod = m_Recording.GetPeriod();
                    isOnline = true;
                }
            }
            else
            {
                // If parsing fails, the context is set with a null enclosing period and null name
                // and definition.
                PeriodInfo periodInfo = ParsePeriodDef(period.NamedPeriodDef);
                if (periodInfo != null)
                {
                    enclosingPeriod = periodInfo.Enclosing;
                    namedPeriod = periodInfo.Named;
                    namedPeriodDef = period.NamedPeriodDef;
                }
            }
            m_ActivePeriod.SetPeriod(enclosingPeriod, namedPeriod, namedPeriodDef, isOnline);

            return true;
        }

        public Lorvitor.ComponentModel.Periods this[NamedPeriod period]
        {
            get
            {
                // Results are cached by NamedPeriod.Name from the active unfiltered statistics, so
                // m_StatisticsManager must be set by Initialize. Later reads come from the cache
                // until an entry or the dictionary is cleared.
                if (namedPeriods == null)
                    namedPeriods = new Dictionary<string, Lorvitor.ComponentModel.Periods>();
                if (!namedPeriods.ContainsKey(period.Name))
                    namedPeriods[period.Name] = m_StatisticsManager.Active.Unfiltered[period].Periods.Content;

                return namedPeriods[period.Name];
            }
        }

        public Lorvitor.ComponentModel.Periods Analysis
        {
            get
            {
                // Online, the timeline provider supplies the periods, because the period handler
                // may not have been initialized.
                if (m_IsOnline)
                    return m_AnalysisPeriodsTimelineProvider.GetTimeline();
                return m_PeriodHandler.AnalysisPeriods;
            }
        }

        public Lorvitor.ComponentModel.Periods InvalidPeriods
        {
            get
            {
                // Always comes from the period handler, even while online.
                return m_PeriodHandler.InvalidPeriods;
            }
        }

        /// <summary>
        /// Valid Pariods is inverted InvalidPeriods within AnalysisPeriods
        /// </summary>
        public Lorvitor.ComponentModel.Periods ValidPeriods
        {
            get
            {
                // Example: enclosing 0–10 h, invalid 2–3 h, analysis 1–5 h. Inverting gives 0–2 h
                // and 3–10 h, and intersecting with analysis gives 1–2 h and 3–5 h.
                var wholeRecording = m_PeriodHandler.AnalysisPeriods.Enclosing;

                return InvalidPeriods.Inverted(wholeRecording) & m_PeriodHandler.AnalysisPeriods;
            }
        }

        /// <summary>
        /// Syncronizes with <see cref="m_DaysPeriods"/>
        /// </summary>
        public RecordingPeriod[] DaysPeriods
        {
            get
            {
                // An empty list triggers a recount on each read, so a recording with no days is
                // recounted every time; callers get a copy.
                if (m_DaysPeriods?.Count == 0)
                {
                    StartCalculatingDays(m_Recording);
                }
                return m_DaysPeriods.ToArray();
            }
        }

        /// <summary>
        /// Comes from the timeline provider, so it needs Initialize first.
        /// </summary>
        public Lorvitor.ComponentModel.Periods RecordingPeriods => m_AnalysisPeriodsTimelineProvider.GetTimeline();

        public RecordingPeriod[] Periods
        {
            get
            {
                // The list is built in the order whole recording, dynamic periods, day periods,
                // fixed periods. Days equal to the timeline's enclosing period are left out.
                lock (m_Sync)
                {
                    if (m_Periods == null)
                    {
                        m_Periods = new List<RecordingPeriod> { wholeRecordingPeriod };
                        m_Periods.AddRange(dynamicPeriods);
                        m_Periods.AddRange(m_DaysPeriods.Where(p => p.CompareTo(m_AnalysisPeriodsTimelineProvider.GetTimeline().Enclosing) != 0));
                        m_Periods.AddRange(fixedPeriods);
                    }
                    // Online returns only the whole recording, but the cached offline list is
                    // still built and kept.
                    return m_IsOnline ? new[] { wholeRecordingPeriod } : m_Periods.ToArray();
                }
            }
        }

        /// <summary>
        /// List of dynamic pariods to display in combobox.
        /// Includes owerwritten named periods like REM and others
        /// </summary>
        public DynamicPeriods DynamicPeriods => dynamicPeriods;

        /// <summary>
        /// List of calculated/fixed periods to display in combobox as is 
        /// Synchronizes with <see cref="fixedPeriods"/>
        /// </summary>
        public RecordingPeriod[] FixedPeriods
        {
            get
            {
                // Returns a copy so callers cannot change the internal list.
                List<RecordingPeriod> periods = new List<RecordingPeriod>();
                periods.AddRange(fixedPeriods);
                return periods.ToArray();
            }
            set
            {
                // Clipping uses the timeline's enclosing period, so this setter needs Initialize
                // first.
                fixedPeriods.Clear();
                lock ( m_Sync )
                    m_Periods = null;

                foreach (var d in value)
                {
                    // Example: a fixed period 22:00–08:00 with enclosing 23:00–07:00 is kept as
                    // 23:00–07:00; one wholly outside intersects to empty and is dropped. Name and
                    // GroupId carry over.
                    Period intersection = (Period)d & m_AnalysisPeriodsTimelineProvider.GetTimeline().Enclosing;
                    if (!intersection.IsEmpty)
                        fixedPeriods.Add(new RecordingPeriod(intersection, d.Name, d.GroupId));
                }
                // Clears the resolved active period and the caches, then raises
                // AvailablePeriodsChanged for the new list.
                AfterReset();
            }
        }

        /// <summary> Force all caches to reset </summary>
        public void Refresh()
        {
            // Nothing is raised when the analysis cache is already null.
            if( m_AnalysisPeriods != null )
            {
                m_AnalysisPeriods = null;
                AnalysisPeriodsChanged_();
            }
        }

        private void RaiseActivePeriodChanged()
        {
            // Raised with EventArgs.Empty; SetIsOnline raises the same event with a new EventArgs.
            ActivePeriodChanged?.Invoke(this, EventArgs.Empty);
        }

        private void AfterReset()
        {
            // Only the cache clearing is locked; the event is raised after the lock is released.
            lock (m_Sync)
            {
                m_Periods = null;
                m_TrueActivePeriod = null;
                namedPeriods = null;
            }
            AvailablePeriodsChanged?.Invoke(this, EventArgs.Empty);
        }

        #region Change analysis period

        /// <summary>
        ///		Add all parameters to subscription. Mainly: marker changes and analysis period changes
        ///		This is needed to correctly update event periods
        /// </summary>
        private void AddAllParametersFor()
        {
            // Without scorings the method returns early, so the period-handler subscriptions below
            // are skipped too.
            if (m_Recording.Scorings == null)
                return;

            m_Recording.Scorings.Active.QuerySourceChanged += ActiveQuerySourceChanged;

            // Events from active recording
            m_Recording.Scorings.Active.MarkerAdded += OnMarkerChanged;
            m_Recording.Scorings.Active.MarkerDeleted += OnMarkerChanged;

			// Events from analysis periods
			m_PeriodHandler.MarkerModified += OnMarkerChanged;
			// RemoveAllParameters detaches only the scoring subscriptions, not these two handler
			// subscriptions.
			m_PeriodHandler.AnalysisPeriodsChanged += PeriodHandlerAnalysisPeriodsChanged;
        }

        /// <summary>
        ///		Removes subscriptions to the active recording markers.
        ///		See: <see cref="AddAllParametersFor"/>
        /// </summary>
        private void RemoveAllParameters()
        {
            // Null-safe so Dispose works even when the recording never got scorings.
            if (m_Recording?.Scorings == null)
                return;

            m_Recording.Scorings.Active.QuerySourceChanged -= ActiveQuerySourceChanged;

            m_Recording.Scorings.Active.MarkerAdded -= OnMarkerChanged;
            m_Recording.Scorings.Active.MarkerDeleted -= OnMarkerChanged;
        }

        /// <summary>
        /// Handles added, deleted and modified markers and sends <see cref="ValidPeriodsChanged"/>
        /// </summary>
        private void OnMarkerChanged(object sender, MarkerEventArgs e)
        {
            // Order of events: SleepEventAdded for sleep markers, then AnalysisPeriodsChanged for
            // invalidation markers, and ValidPeriodsChanged in every case.
            bool isInvalidationMarker = FullTypes.Signal.Invalid.Matches(e.Marker);
            if (Types.Sleep.Matches(e.Marker))
                AddedNewSleepEvent();
            // If marker is (in)valid
            if (isInvalidationMarker)
            {
                // Reset periods for Analysis
                ResetPeriodsForAnalysis();
            }

            // Only the cached "REM" entry is dropped, and only for invalid, upright, sleep or
            // awake markers; the indexer recomputes it on the next read.
            if (namedPeriods != null && namedPeriods.ContainsKey("REM"))
            {
                if (isInvalidationMarker ||
                    FullTypes.Position.Upright.Matches(e.Marker) ||
                    Types.Sleep.Matches(e.Marker) ||
                    FullTypes.State.Awake.Matches(e.Marker))
                {
                    namedPeriods.Remove("REM");
                }
            }
            SourcePeriodsChanged();
        }

        private void PeriodHandlerAnalysisPeriodsChanged(object sender, EventArgs e)
        {
            // Analysis changes always drop the cached "REM" entry before raising
            // AnalysisPeriodsChanged and ValidPeriodsChanged.
            if (namedPeriods != null && namedPeriods.ContainsKey("REM"))
            {
                namedPeriods.Remove("REM");
            }
            AnalysisPeriodsChanged_();
            SourcePeriodsChanged();
        }

        /// <summary>
        ///  Handles query source change and sends <see cref="AnalysisPeriodsChanged"/>
        /// </summary>
        private void ActiveQuerySourceChanged(object sender, MarkerQuerySourceChangeEventArgs e)
        {
            // A query source change clears every named-period entry, not only "REM".
            m_AnalysisPeriods = null;
            namedPeriods = null;
            AnalysisPeriodsChanged_();
            SourcePeriodsChanged();
        }

        /// <summary>
        /// Reset and send AnalysisPeriodsChanged period <see cref="AnalysisPeriodsChanged"/>
        /// </summary>
        private void ResetPeriodsForAnalysis()
        {
            // Raises nothing while m_AnalysisPeriodsChangedEnabled is false, though the cache is
            // still cleared.
            m_AnalysisPeriods = null;
            AnalysisPeriodsChanged_();
        }

        /// <summary>
        /// Every AnalysisPeriodsChanged raise in this class goes through this gate.
        /// </summary>
        private void AnalysisPeriodsChanged_()
        {
            if (m_AnalysisPeriodsChangedEnabled)
                AnalysisPeriodsChanged?.Invoke(this, EventArgs.Empty);
        }

        /// <summary>
        /// Raised from OnMarkerChanged for each added, deleted or modified sleep marker.
        /// </summary>
        private void AddedNewSleepEvent()
        {
            SleepEventAdded?.Invoke(this, EventArgs.Empty);
        }

        /// <summary>
        ///		Sends <see cref="ValidPeriodsChanged"/>
        /// </summary>
        private void SourcePeriodsChanged()
        {
            // Raised after every marker change, handler analysis change and query source change.
            ValidPeriodsChanged?.Invoke(this, EventArgs.Empty);
        }

        #endregion//change AP

        /// <summary>
        /// Stops and disposes the timer after unsubscribing, so no refresh runs against a detached
        /// recording.
        /// </summary>
        public void Dispose()
        {
            if(m_IsInitialized)
                RemoveAllParameters();
            if (m_Recording != null)
                m_Recording.OnlineRecordingStatusChanged -= OnlineRecordingStatusChanged;
            timer.Stop();
            timer.Dispose();
        }

        /// <summary>
        /// The handler update runs with events off; named periods are then cleared and exactly one
        /// AnalysisPeriodsChanged is raised.
        /// </summary>
        public void SetAnalysisPeriodAs(Period oldPeriod, Period newPeriod)
        {
            m_AnalysisPeriodsChangedEnabled = false;
            m_PeriodHandler.UpdateAnalysisPeriodForNight(oldPeriod, newPeriod);
            namedPeriods = null;
            m_AnalysisPeriodsChangedEnabled = true;

            AnalysisPeriodsChanged_();
        }

        /// <summary>
        /// Get analysis period that contains period
        /// </summary>
        /// <param name="period">Period</param>
        /// <returns>AnalysisPeriod</returns>
        public Period GetAnalysisPeriodIn(Period period)
        {
            // Returns the first handler analysis period that the given period lies within, or null
            // if none; the handler is used even while online.
            return m_PeriodHandler.AnalysisPeriods.FirstOrDefault(p => period.IsRelatedTo(p, Period.Relation.LiesWithin));
        }

        /// <summary>
        /// Get period markers in rec.period optionally distinguished by online mode.
        /// </summary>
        /// <param name="period">Period to get markers in</param>
        /// <param name="isOnline">Term "online mode" means that scorings are updated in another thread right now.
        ///	So we can't use analysispeariodmanager until scorings updated because we don't have created timeline.</param>
        /// <returns>List of period markers</returns>
        public IEnumerable<PeriodMarker> PeriodMarkersIn(Period period, bool isOnline = false)
        {
            // Null gives an empty array. Period-type markers that overlap are mapped to labels
            // through the dynamic groups, and unmatched ones are dropped. The list is sorted by
            // time.
            if (period == null)
                return new PeriodMarker[0];

            List<PeriodMarker> sleepRelatedPeriodMarkers = new List<PeriodMarker>();
            var periods = m_Recording.Scorings.Active.Find(period, Period.Relation.Overlaps, Types.Period).ToMarkers();
            sleepRelatedPeriodMarkers.AddRange(
                                       periods
                                       .Where(m => m.Key.Type.Name != FullTypes.Period.AnalysisStart.Name)
                                       .Select(ToPeriodMarker)
                                       .Where(m => m != null));
            // Online, analysis starts come from scoring markers; offline, start and stop markers
            // are made from Analysis.
            if (isOnline)
            {
                sleepRelatedPeriodMarkers.AddRange(
                                               periods
                                               .Where(m => m.Key.Type.Name == FullTypes.Period.AnalysisStart.Name)
                                               .Select(ToPeriodMarker2)
                                               .Where(m => m != null));
            }
            else
            {
                foreach (PeriodMarker periodMarker in AnalysisPeriodMarkers(period))
                {
                    // A marker made from Analysis is skipped when one with the same type and time
                    // is already in the list.
                    if (!sleepRelatedPeriodMarkers.Any(m => m.MarkerType.Equals(periodMarker.MarkerType) && m.Time == periodMarker.Time))
                        sleepRelatedPeriodMarkers.Add(periodMarker);
                }
            }

            sleepRelatedPeriodMarkers.Sort((a, b) => a.Time.CompareTo(b.Time));

            return sleepRelatedPeriodMarkers;
        }

        /// <summary>
        /// Get analysis period markers in period
        /// </summary>
        public IEnumerable<PeriodMarker> AnalysisPeriodMarkers(Period period)
        {
            // Each analysis period gives a start marker at From and a stop marker at To. Example:
            // analysis 1–5 h queried over 0–3 h returns only the start at 1 h.
            List<PeriodMarker> result = new List<PeriodMarker>();
            foreach (Period p in Analysis)
            {
                result.Add(new PeriodMarker(Strings.AnalysisStart, FullTypes.Period.AnalysisStart, p.From));
                result.Add(new PeriodMarker(Strings.AnalysisStop, FullTypes.Period.AnalysisStop, p.To));
            }

            // The filter is lazy, so the Contains checks run when the caller enumerates the
            // result.
            return result.Where(p => period.Contains(p.Time));
        }

        #region events periods processing
        
        /// <summary>
        /// Dynamic period can be named, e.g. REM
        /// </summary>
        private PeriodMarker ToPeriodMarker(MarkerType type, DateTime time)
        {
            // The first group whose match is not None decides the label: From uses FromInfo.Label
            // and any other match uses ToInfo.Label. The result is null when no group matches.
            PeriodMarker result = null;
            foreach ( NamedPeriodTemplateGroup group in dynamicPeriods.Groups )
            {
                switch ( group.CheckMatch(type) )
                {
                    case NamedPeriodTemplateGroup.MatchResult.None: continue;
                    case NamedPeriodTemplateGroup.MatchResult.From: 
                        result = new PeriodMarker(group.FromInfo.Label, type, time); break;
                    default: 
                        result = new PeriodMarker(group.ToInfo.Label, type, time); break;
                }
                break;
            }
            return result;
        }

        private PeriodMarker ToPeriodMarker(Marker t)
        {
            // Uses the marker's start time as the event time.
            return ToPeriodMarker(t.Key.Type, t.Period.From);
        }

        /// <summary>
        /// Same mapping as ToPeriodMarker.
        /// </summary>
        private PeriodMarker ToPeriodMarker2(Marker t)
        {
            return ToPeriodMarker(t.Key.Type, t.Period.From);
        }
        
        private bool IsForDynamicPeriods(DateTime time)
        {
            // True only offline and outside every analysis timeline period; Move and Add then
            // refuse the marker. Online it is always false.
            return !m_IsOnline && !m_AnalysisPeriodsTimelineProvider.GetTimeline().Contains(time);
        }

        /// <summary>
        /// This function moves event marker (REM start, Awakening stop etc) to another place in timeline. None periods.
        /// </summary>
        /// <param name="type">Event type</param>
        /// <param name="from">From</param>
        /// <param name="to">To</param>
        /// <returns>True of marker was moved</returns>
        public bool MovePeriodMarker(MarkerType type, DateTime from, DateTime to)
        {
            // Offline, from and to must both fall in the same timeline period, or nothing moves.
            if (IsForDynamicPeriods(to))
                return false;
            if (!m_IsOnline)
            {
                Period period1 = m_AnalysisPeriodsTimelineProvider.GetTimeline().FirstOrDefault(p => p.Contains(from));
                Period period2 = m_AnalysisPeriodsTimelineProvider.GetTimeline().FirstOrDefault(p => p.Contains(to));
                if (period1 == null || period2 == null || period1.CompareTo(period2) != 0)
                    return false;
            }
            var hasChanges = false;
            // The type check comes after the timeline checks, so a wrong type can return false
            // without throwing.
            if (!Types.Period.Equals(type.Name))
            {
                throw new ArgumentException("Marker type is wrong", "type");
            }

            // The first group that accepts the marker handles it, and the loop stops after one
            // change.
            var groups = dynamicPeriods.GetGroupsForMarker(type);
            foreach (var group in groups)
            {
                if (group.Templates.Length == 0)
                    continue;
                if (group.Templates.Length == 1)
                {
                    // The analysis group is moved through the period handler within the active
                    // period, not by editing scoring markers directly.
                    if (group == NamedPeriodTemplateGroups.Analysis)
                    {
                        bool isMoved;
                        NamedPeriodTemplateGroup.MatchResult result = group.CheckMatch(type);
                        switch (result)
                        {
                            case NamedPeriodTemplateGroup.MatchResult.From:
                                m_PeriodHandler.MoveAnalysisPeriodStart((Period)Active, from, to);
                                isMoved = true;
                                break;
                            case NamedPeriodTemplateGroup.MatchResult.To:
                                m_PeriodHandler.MoveAnalysisPeriodStop((Period)Active, from, to);
                                isMoved = true;
                                break;
                            default:
                                isMoved = false;
                                break;
                        }
                        if (!isMoved)
                            continue;
                    }
                    else if (!SingleMarker(type, from, to, group))
                        continue;
                }
                else
                {
                    // Groups with several templates use range handling; groups with one template
                    // use SingleMarker.
                    if (!RangeMarker(type, from, to, group))
                        continue;
                }
                hasChanges = true;
                break;
            }

            // AnalysisPeriodsChanged is raised only when a group actually changed markers.
            if (hasChanges)
                AnalysisPeriodsChanged_();

            return hasChanges;
        }

        private bool RangeMarker(MarkerType type, DateTime from, DateTime to, NamedPeriodTemplateGroup group)
        {
            // A group that does not match this type returns false, so the caller tries the next
            // group.
            NamedPeriodTemplateGroup.MatchResult matchResult = group.CheckMatch(type);
            if (matchResult == NamedPeriodTemplateGroup.MatchResult.None)
                return false;

            // end holds the earlier time and start the later one. Example: moving 02:00 to 03:00
            // removes boundary markers from 02:00 to 03:00, including the original.
            DateTime end = to < from ? to : from;
            DateTime start = to < from ? from : to;
            foreach (Marker marker in
                Find(new Expression[] { group.FromInfo.MarkerType, group.ToInfo.MarkerType }).ToMarkers())
            {
                if (marker.Period.From < end)
                    continue;
                // Past the later time, only the first marker is looked at; it is removed only if
                // it is the same boundary side, and the scan stops.
                if (marker.Period.From > start)
                {
                    if (group.CheckMatch(marker.Key.Type) != matchResult)
                        break;

                    m_Recording.Scorings.Active.Remove(marker);
                    break;
                }
                m_Recording.Scorings.Active.Remove(marker);
            }

            // The moved marker is always re-added as a point marker at the target time.
            m_Recording.Scorings.Active.Add(new Marker(new Period(to, to), type));
            return true;
        }

        private bool SingleMarker(MarkerType type, DateTime from, DateTime to, NamedPeriodTemplateGroup group)
        {
            NamedPeriodTemplateGroup.MatchResult matchType = group.CheckMatch(type);
            if (matchType == NamedPeriodTemplateGroup.MatchResult.None)
                return false;

            DateTime to_ = to;
            // The old marker at from is removed only when exactly one marker of that type sits
            // there.
            IFindResult markers = m_Recording.Scorings.Active.Find(new Period(from, from), Period.Relation.Overlaps, type);
            if (markers.ToMarkers().Length == 1)
                m_Recording.Scorings.Active.Remove(markers.First);

            // Moving a start removes end markers earlier than the new time; moving an end removes
            // start markers later than it. This keeps each start before its end.
            if (matchType == NamedPeriodTemplateGroup.MatchResult.From)
            {
                foreach (Marker marker in
                    Find(new Expression[] { group.ToInfo.MarkerType })
                        .ToMarkers()
                        .Where(marker => marker.Period.From < to_))
                {
                    m_Recording.Scorings.Active.Remove(marker);
                }
            }
            else
            {
                foreach (Marker marker in
                    Find(new Expression[] { group.FromInfo.MarkerType })
                        .ToMarkers()
                        .Where(marker => marker.Period.From > to_))
                {
                    m_Recording.Scorings.Active.Remove(marker);
                }
            }

            m_Recording.Scorings.Active.Add(new Marker(new Period(to_, to_), type));
            return true;
        }

        /// <summary>
        /// Check if marker can be added.
        /// </summary>
        /// <param name="type">Type of the marker</param>
        /// <param name="time">Time to add the marker</param>
        /// <returns>True if can be added</returns>
        public bool AddPeriodMarker(MarkerType type, DateTime time)
        {
            // Here the type is checked first, so a wrong type throws before the timeline check.
            if (!Types.Period.Equals(type.Name))
            {
                throw new ArgumentException("Marker type is wrong", "type");
            }
            if (IsForDynamicPeriods(time))
                return false;

            var groups = dynamicPeriods.GetGroupsForMarker(type);
            // Only the first accepting group clears conflicting markers.
            foreach ( NamedPeriodTemplateGroup group in groups )
            {
                if (group.Templates.Length == 0)
                    continue;
                if (group.Templates.Length == 1)
                {
                    if (!SingleMarker(type, time, group))
                        continue;
                }
                else
                {
                    if (!RangeMarker(type, time, group))
                        continue;
                }
                break;
            }

            // The marker is added and true returned even when no group matched the type.
            m_Recording.Scorings.Active.Add(new Marker(new Period(time, time), type));
            return true;
        }

        private bool RangeMarker(MarkerType type, DateTime time, NamedPeriodTemplateGroup group)
        {
            NamedPeriodTemplateGroup.MatchResult matchResult = group.CheckMatch(type);
            if (matchResult == NamedPeriodTemplateGroup.MatchResult.None)
                return false;

            // Adding a start clears neighbouring starts; adding an end clears neighbouring ends.
            switch (matchResult)
            {
                case NamedPeriodTemplateGroup.MatchResult.From:
                    RemoveLeftMarkers(time, group);
                    break;

                default:
                    RemoveRightMarkers(time, group);
                    break;
            }

            return true;
        }

        private BraneRix.ComponentModel.Pair<MarkerBoundary, MarkerBoundary> AdjacentMarkerPair( DateTime time, NamedPeriodTemplateGroup group )
        {
            // HasRight records the side of the stored marker: true for a start-type marker, false
            // once an end-type marker replaces it.
            MarkerBoundary left = new MarkerBoundary();
            left.SetHasLeft(true);
            left.SetHasRight(true);

            MarkerBoundary right = new MarkerBoundary();
            right.SetHasLeft(false);
            right.SetHasRight(true);

            // Start markers: the last one before time goes to left, and the first one at or after
            // time goes to right.
            foreach (Marker marker in
                    Find(new Expression[] {group.FromInfo.MarkerType}).ToMarkers())
            {
                if (marker.Period.From < time)
                {
                    left.SetMarker(marker);
                }
                else
                {
                    right.SetMarker(marker);
                    break;
                }
            }
            // End markers replace left when they are later than left's marker, and replace right
            // when earlier than right's marker; HasRight is then false.
            foreach (Marker marker in
                    Find(new Expression[] {group.ToInfo.MarkerType}).ToMarkers())
            {
                if (marker.Period.From < time)
                {
                    if (left.GetMarker() == null || left.GetMarker().Period.From < marker.Period.From)
                    {
                        left.SetMarker(marker);
                        left.SetHasRight(false);
                    }
                }
                else
                {
                    if (right.GetMarker() == null || right.GetMarker().Period.From > marker.Period.From)
                    {
                        right.SetMarker(marker);
                        right.SetHasRight(false);
                    }
                    break;
                }
            }

            return new BraneRix.ComponentModel.Pair<MarkerBoundary, MarkerBoundary>( left, right );
        }

        private void RemoveLeftMarkers(DateTime time, NamedPeriodTemplateGroup group)
        {
            BraneRix.ComponentModel.Pair<MarkerBoundary, MarkerBoundary> pair = AdjacentMarkerPair( time, group );
			MarkerBoundary left = pair.First;
			MarkerBoundary right = pair.Second;

			// Both neighbours are removed if they are starts. Example: starts at 01:00 and 05:00
			// with no ends, adding a start at 03:00 removes both before the new one is added.
			if (right.GetMarker() != null && right.HasRight())
			{
				m_Recording.Scorings.Active.Remove(right.GetMarker());
			}
			if (left.GetMarker() != null && left.HasRight())
			{
				m_Recording.Scorings.Active.Remove(left.GetMarker());
			}
        }

        private void RemoveRightMarkers(DateTime time, NamedPeriodTemplateGroup group)
        {
            BraneRix.ComponentModel.Pair<MarkerBoundary, MarkerBoundary> pair = AdjacentMarkerPair( time, group );
			MarkerBoundary left = pair.First;
			MarkerBoundary right = pair.Second;

			// The mirror of RemoveLeftMarkers: neighbours that are end markers are removed on both
			// sides.
			if (right.GetMarker() != null && !right.HasRight())
			{
				m_Recording.Scorings.Active.Remove(right.GetMarker());
			}
			if (left.GetMarker() != null && !left.HasRight())
			{
				m_Recording.Scorings.Active.Remove(left.GetMarker());
			}
        }

        private bool SingleMarker(MarkerType type, DateTime time, NamedPeriodTemplateGroup group)
        {
            // No matching template returns false so the caller tries the next group.
            NamedPeriodTemplateGroup.MatchResult matchType = group.CheckMatch(type);
            if (matchType == NamedPeriodTemplateGroup.MatchResult.None)
                return false;

            MarkerType currentType, oppositeType;
            Func<DateTime, DateTime, bool> p;
            if (matchType == NamedPeriodTemplateGroup.MatchResult.From)
            {
                currentType = group.FromInfo.MarkerType; 
                oppositeType = group.ToInfo.MarkerType;
                // p(time, marker) removes end markers before a new start, or start markers after a
                // new end.
                p = (a, b) => a > b;
            }
            else
            {
                currentType = group.ToInfo.MarkerType;
                oppositeType = group.FromInfo.MarkerType;
                p = (a, b) => a < b;
            }

            // Every marker of the same boundary type in the active period is removed, so the group
            // keeps one such marker.
            foreach (Marker marker in Find(new Expression[] { currentType }).ToMarkers())
            {
                m_Recording.Scorings.Active.Remove(marker);
            }

            foreach (Marker marker in Find(new Expression[] { oppositeType }).ToMarkers())
            {
                if (p(time, marker.Period.From))
                    m_Recording.Scorings.Active.Remove(marker);
            }

            return true;
        }

        /// <summary> Find in active period. </summary>
        private IFindResult Find(Expression[] expressions)
        {
            // ReSharper disable once InconsistentNaming
            ExpressionSet ee = null;
            // ReSharper disable once LoopCanBeConvertedToQuery
            foreach (Expression expression in expressions)
            {
                // All expressions are OR-ed into one set, so a single search returns markers of
                // any listed type.
                if (ee == null)
                    ee = new ExpressionSet(expression);
                else ee.Or(expression);
            }
            // The search covers only the active period, so marker edits affect just that range.
            return m_Recording.Scorings.Active.Find((Period)Active, Period.Relation.Overlaps, ee);
        }
        #endregion//events periods processing

        private void StartCalculatingDays( IRecording recording )
        {
            // Clears first, so a recount replaces earlier days rather than adding to them.
            m_DaysPeriods.Clear();
            var index = 1;

            Days days = Days.From(recording.Signals.ToPeriods());
            if ( days.Count == 0 )
                return;

            foreach ( Period p in days )
            {
                // Numbering counts only kept days: for [empty, d1, d2] the labels use 1 and 2.
                if ( p.IsEmpty || p.From == DateTime.MinValue )
                    continue;    // don't add empty periods

                m_DaysPeriods.Add(new RecordingPeriod(p,
                                                      String.Format(Strings.Day_1d__of__2_2t, Strings.Day, index)));
                index++;
            }
        }

        #region Nested types

        private sealed partial class MarkerBoundary
        {
            /// <summary>
            /// Filled by AdjacentMarkerPair: the marker plus flags that record which side it
            /// bounds.
            /// </summary>
            private bool hasLeft;
            private bool hasRight;
            private Marker marker;
        }

        /// <summary>
        /// The base period is copied, but From and To follow the recording, so the cached active
        /// period follows an online recording.
        /// </summary>
        private sealed class LiveRecordingPeriod : RecordingPeriod
        {
            private readonly IRecording m_Recording;

            public LiveRecordingPeriod(RecordingPeriod period, IRecording recording) : base(period)
            {
                m_Recording = recording;
            }

            /// <summary>
            /// Read on each access, so the end moves while recording continues.
            /// </summary>
            public override DateTime To => m_Recording.StopTime;

            public override DateTime From => m_Recording.StartTime;
        }

        #endregion
    }
}
