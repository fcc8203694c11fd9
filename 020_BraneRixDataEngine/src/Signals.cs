/*
 * Keeps a lock-guarded list of ISignal objects and finds signals by index, type, type and label,
 * group or XML description. Lookups by type can create missing rereference and impedance signals
 * on demand and add them. Add skips matches, subscribes to each signal's online and session
 * events, raises SignalAdded and calls Update. Update runs on a background task and coalesces
 * repeat requests; it adds the factory's automatic derived signals, baselines and standard
 * rereferences. Start and stop times come from non-derived signals, and the start time is cached
 * until the next update. ToPeriods merges the session periods of raw signals.
 */
#region Using

using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using System.Xml;

using Lorvitor.ComponentModel;
using Lorvitor.ComponentModel.Extensions;

using BraneRix.DataEngine.DerivedSignals;

using log4net;

#endregion // Using

namespace BraneRix.DataEngine
{
    /// <summary>
    /// Shared state is the _signals list, guarded by _syncRoot, and the update flags, guarded by
    /// _updateSyncRoot; most readers take a snapshot with ToArray and iterate outside the lock.
    /// </summary>
    public class Signals : ISignals
    {
        /// <summary>
        /// By default the recording period comes from raw signals, signals are not rereferenced
        /// automatically, and duplicate types are allowed. CanReReferenceMainType lowercases the
        /// main type before it searches _referencableMainTypes, so only lower-case entries in that
        /// list can ever match.
        /// </summary>
        public Signals()
        {
            DefineRecordingPeriodFromSignals = true;
            AutomaticallyCreateRereferenceSignals = false;
            _signals = new List<ISignal>();
            AllowDuplicateSignalTypes = true;
            _referencableMainTypes.AddRange(SignalTypeUtilities.GetReferencableMainTypes());
            _standardRereferences = SignalTypeUtilities.GetStandardReferenceDerivations();
        }

        /// <summary>
        /// Chains to the default constructor so the lists and defaults exist before AddRange runs.
        /// Each signal passes through Add, so matching signals are skipped and every accepted
        /// signal triggers Update.
        /// </summary>
        public Signals(IEnumerable<ISignal> signals) : this()
        {
            AddRange(signals);
        }




        /// <summary>
        /// Guards every read and write of _signals; Add calls Contains while holding this lock, and
        /// Monitor locks are reentrant on the same thread, so the nested lock taken by ToArray does
        /// not deadlock.
        /// </summary>
        private readonly object _syncRoot = new object();

        /// <summary>
        /// Returns a copy taken under the lock, so callers can iterate while other threads add or
        /// remove signals.
        /// </summary>
        public ISignal[] ToArray()
        {
            ISignal[] array;
            lock (_syncRoot)
            {
                array = _signals.ToArray();
            }
            return array;
        }

        #region Events

        /// <summary>
        /// Raised after a signal has been appended to the list, outside the lock.
        /// </summary>
        public event SignalChangeHandler SignalAdded;

        public event SignalChangeHandler SignalRemoved;

        /// <summary>
        /// Raised only when the combined online state of all signals flips, not on every member
        /// signal's status change.
        /// </summary>
        public event EventHandler OnlineStatusChanged;

        /// <summary>
        /// Forwarded from member signals, but only while the cached combined state is online.
        /// </summary>
        public event SessionEventHandler SessionCreated;

        #endregion

        #region indexers
        /// <summary>
        /// A bad index throws from the underlying List, as with any list index.
        /// </summary>
        public ISignal this[int index]
        {
            get
            {
                ISignal source;
                lock (_syncRoot)
                {
                    source = _signals[index];
                }
                return source;
            }
        }

        /// <summary>
        /// Null or empty input gives null. Text that looks like XML goes to Create with
        /// addToRecording true, so a described derived signal may be built and added as a side
        /// effect. Any other text is parsed as a SignalType and goes through the type indexer,
        /// which can also create signals.
        /// </summary>
        public ISignal this[string dataDescription]
        {
            get
            {
                ISignal signal = null;
                if (!string.IsNullOrEmpty(dataDescription))
                {
                    signal = IsXML(dataDescription) ? Create(dataDescription, true) : this[SignalType.Parse(dataDescription)];
                }
                return signal;
            }
        }

        /// <summary>
        /// Compares the full type string and the label with current-culture, case-insensitive rules
        /// and returns the first match in list order, or null.
        /// </summary>
        public ISignal this[string type, string label]
        {
            get
            {
                foreach (ISignal signal in ToArray())
                {
                    if (string.Equals(type, signal.Info.Type.ToString(), StringComparison.CurrentCultureIgnoreCase) &&
                        string.Equals(label, signal.Info.Label, StringComparison.CurrentCultureIgnoreCase))
                    {
                        return signal;
                    }
                }
                return null;
            }
        }

        /// <summary>
        /// When false, Add renames later signals of an already seen full type by appending a
        /// counter to their subtype.
        /// </summary>
        public bool AllowDuplicateSignalTypes { get; set; }

        /// <summary>
        /// Gates both CreateReferenceSignal and CreateBaseLines; while it is false, neither creates
        /// anything.
        /// </summary>
        public bool AutomaticallyCreateRereferenceSignals { get; set; }

        /// <summary>
        /// When true, StartTime and StopTime prefer the raw signals' bounds over those of other
        /// primary signals.
        /// </summary>
        public bool DefineRecordingPeriodFromSignals { get; set; }

        /// <summary>
        /// Returns an existing signal that matches through IsMatch. If none matches, it tries to
        /// build one: a rereference signal when the main type is referencable, otherwise an
        /// impedance signal when the main type starts with "Imp.". Built signals are added to the
        /// collection. A referencable type never falls through to the impedance path, even when the
        /// rereference build returns null.
        /// </summary>
        public ISignal this[SignalType type]
        {
            get
            {
                ISignal signal = InternalGetSignal(type);
                if (signal == null)
                {
                    if (CanReReferenceMainType(type))
                    {
                        signal = CreateReferenceSignal(type);
                    }
                    else if (IsImpedanceType(type))
                    {
                        signal = CreateImpedanceSignal(type);
                    }
                }
                return signal;
            }
        }

        /// <summary>
        /// Searches without building anything, which lets the creation methods look up their inputs
        /// without recursing into the type indexer.
        /// </summary>
        private ISignal InternalGetSignal(SignalType type)
        {
            return ToArray().FirstOrDefault(signal => signal.Info.Type.IsMatch(type));
        }

        /// <summary>
        /// Select is lazy and FirstOrDefault stops at the first non-null result, so types after a
        /// hit are never resolved and cause no creation side effects. A null array gives null.
        /// </summary>
        public ISignal this[SignalType[] types]
        {
            get
            {
                return types?.Select(type => this[type]).FirstOrDefault(signal => signal != null);
            }
        }

        /// <summary>
        /// Copies the group's types in enumeration order and resolves them through the array
        /// indexer, so earlier types take priority.
        /// </summary>
        public ISignal this[ISignalGroup group]
        {
            get
            {
                if (group == null)
                {
                    return null;
                }
                List<SignalType> validSubTypes = new List<SignalType>(group);
                return this[validSubTypes.ToArray()];
            }
        }

        /// <summary>
        /// Uses string.CompareTo, which is culture-sensitive, and collects every signal whose main
        /// type or subtype equals the text. Returns an empty array when nothing matches.
        /// </summary>
        public ISignal[] GetSignalFromMainOrSubType(string type)
        {
            List<ISignal> result = new List<ISignal>();
            foreach (var s in ToArray())
            {
                if (s.Info.Type.MainType.CompareTo(type) == 0 || s.Info.Type.SubType.CompareTo(type) == 0)
                {
                    result.Add(s);
                }
            }
            return result.ToArray();
        }

        #endregion

        #region Methods

        #region Dynamic ReReferencing

        /// <summary>
        /// Combines an existing signal with its reference into a RereferenceSignal. For main type
        /// "EEG", subtype "C3" and reference "M2", it looks up EEG with subtype C3 and EEG with
        /// subtype M2. If the reference is missing it tries EEG and then EOG with the reference as
        /// subtype. The result is added to the collection, so later lookups find it without
        /// rebuilding it.
        /// </summary>
        private ISignal CreateReferenceSignal(SignalType type)
        {
            // Only adds and calculates the rereferenced signal if AutomaticallyCreateReReferenceSignals is set to true
            if (!AutomaticallyCreateRereferenceSignals)
            {
                return null;
            }

            // Both a subtype and a reference are needed: the first names the original signal and
            // the second names the reference signal.
            if (string.IsNullOrEmpty(type.SubType) || string.IsNullOrEmpty(type.Reference))
            {
                return null;
            }

            if (!CanReReferenceMainType(type))
            {
                return null;
            }

            SignalType orgType = new SignalType(type.MainType, type.SubType, string.Empty);
            SignalType refType = new SignalType(type.MainType, type.Reference, string.Empty);
            SignalType EEGref = new SignalType("EEG", type.Reference, string.Empty);
            SignalType EOGref = new SignalType("EOG", type.Reference, string.Empty);
            ISignal orgSignal = InternalGetSignal(orgType);
            ISignal refSignal = InternalGetSignal(refType);
            if (refSignal == null)
            {
                refSignal = InternalGetSignal(EEGref);
            }
            if (refSignal == null)
            {
                refSignal = InternalGetSignal(EOGref);
            }
            // Nothing is created unless both inputs exist; a missing input gives null, and the
            // indexer then returns null too.
            if (orgSignal != null && refSignal != null)
            {
                RereferenceSignal result = new RereferenceSignal();
                result.Add(orgSignal);
                result.Add(refSignal);
                result.Initialize();
                Add(result);
                return result;
            }
            return null;
        }

        /// <summary>
        /// For a type such as "Imp.EEG" with subtype S and reference R, it looks up impedance
        /// signals for S and R under the same main type, falling back to "Imp.EEG". Both inputs are
        /// needed, and the combined ImpedanceSignal is added to the collection.
        /// </summary>
        private ISignal CreateImpedanceSignal(SignalType type)
        {
            string mainType = type.MainType;
            string subType = type.SubType;
            string refType = type.Reference;

            SignalType org = SignalType.Parse(mainType, subType);
            SignalType refSig = SignalType.Parse(mainType, refType);

            SignalType orgAlt = SignalType.Parse("Imp.EEG", subType);
            SignalType refAlt = SignalType.Parse("Imp.EEG", refType);

            ISignal orgSignal = InternalGetSignal(org) ?? InternalGetSignal(orgAlt);
            ISignal refSignal = InternalGetSignal(refSig) ?? InternalGetSignal(refAlt);
            // Substring(4) removes the "Imp." prefix, so "Imp.EEG" becomes "EEG". IsImpedanceType
            // has already checked that prefix, so the substring cannot go out of range. The parent
            // signal supplies base and reference types, which are then looked up with "Imp." put
            // back in front.
            if (orgSignal == null && refSignal == null)
            {
                // Neither signal was found, check if there is
                // a derivation of the parent signal available.

                var parentType = SignalType.Parse(
                    mainType.Substring("Imp".Length + 1),
                    type.SubType,
                    type.Reference);

                var parentSignal = InternalGetSignal(parentType) as IHiddenReferenceSignal;

                if (parentSignal != null)
                {
                    var parentOrgType = SignalType.Parse("Imp." + parentSignal.BaseSignalType.MainType, parentSignal.BaseSignalType.SubType);
                    var parentRefType = SignalType.Parse("Imp." + parentSignal.ReferenceSignalType.MainType, parentSignal.ReferenceSignalType.SubType);

                    orgSignal = InternalGetSignal(parentOrgType);
                    refSignal = InternalGetSignal(parentRefType);
                }
            }

            // The combined E3E4 reference can be built from the separate Imp.EOG E3 and E4
            // signals. That helper ImpedanceSignal is only used as an input and is never added to
            // the collection. The comparison is case-sensitive.
            if (refSignal == null && refType == "E3E4")
            {

                var refOrgAlt = SignalType.Parse("Imp.EOG", "E3");
                var refRefAlt = SignalType.Parse("Imp.EOG", "E4");
                var refOrgAltSignal = InternalGetSignal(refOrgAlt);
                var refRefAltSignal = InternalGetSignal(refRefAlt);
                if (refOrgAltSignal != null && refRefAltSignal != null)
                {
                    ImpedanceSignal t = new ImpedanceSignal();
                    t.Add(refOrgAltSignal);
                    t.Add(refRefAltSignal);
                    t.Initialize();
                    refSignal = t;
                }
            }

            if (orgSignal == null || refSignal == null)
            {
                return null;
            }
            var result = new ImpedanceSignal();
            result.Add(orgSignal);
            result.Add(refSignal);
            result.Initialize();
            Add(result);
            return result;
        }

        /// <summary>
        /// Filled once in the constructor and only read afterwards.
        /// </summary>
        private readonly List<string> _referencableMainTypes = new List<string>();
        private bool CanReReferenceMainType(SignalType type)
        {
            return _referencableMainTypes.Contains(type.MainType.ToLower());
        }

        /// <summary>
        /// The prefix check ignores case, unlike the "Imp.EEG" and "Imp.EOG" names used in the
        /// lookups.
        /// </summary>
        private bool IsImpedanceType(SignalType type)
        {
            return type.MainType.StartsWith("Imp.", StringComparison.OrdinalIgnoreCase);
        }
        #endregion

        /// <summary>
        /// The element name must match exactly, including case; other roots are ignored by Create.
        /// </summary>
        private static bool IsDerivedSignal(XmlNode node)
        {
            return node.Name == "DerivedSignal";
        }

        private static bool IsRawSignal(XmlNode node)
        {
            return node.Name == "RawSignal";
        }

        /// <summary>
        /// A loose test: any text containing both "&lt;" and "&lt;/" counts as XML, and LoadXml in
        /// Create throws an XmlException if the text is not well-formed.
        /// </summary>
        private static bool IsXML(string dataDescription)
        {
            return !string.IsNullOrEmpty(dataDescription) && dataDescription.Contains("<") && dataDescription.Contains("</");
        }

        public void AddRange(IEnumerable<ISignal> signals)
        {
            foreach (ISignal signal in signals)
            {
                Add(signal);
            }
        }

        /// <summary>
        /// Null is ignored. Raw device and playback signals count as duplicates only when the list
        /// already holds an equal object. Other signals count as duplicates when any existing
        /// signal matches through IsMatch.
        /// </summary>
        public void Add(ISignal signal)
        {
            if (signal == null)
            {
                return;
            }
            bool contains;
            lock (_syncRoot)
            {
                if (signal.Info.SourceType == SourceType.RawDevice || signal.Info.SourceType == SourceType.RawPlayback)
                {
                    contains = _signals.Contains(signal);
                }
                else
                {
                    contains = Contains(signal);
                }
            }

            if (contains)
            {
                return;
            }
            // fullType is read before any renaming, so every duplicate of one type shares a single
            // counter. With three signals of the same full type, the first keeps its subtype, the
            // second gets ".1" and the third ".2".
            string fullType = signal.Info.Type.FullType;
            if (!AllowDuplicateSignalTypes)
            {
                if (_existingTypes.ContainsKey(fullType))
                {
                    signal.Info.Type.SubType = signal.Info.Type.SubType + "." + _existingTypes[fullType];
                    _existingTypes[fullType]++;
                }
                else
                {
                    _existingTypes.Add(fullType, 1);
                }
            }
            lock (_syncRoot)
            {
                _signals.Add(signal);
            }
            lock (_cacheSyncRoot)
            {
                _lastWasOnline = true;
            }
            // Remove detaches both handlers again; Clear detaches only the online handler.
            signal.OnlineStatusChanged += SignalOnlineStatusChanged;
            signal.SessionCreated += SignalSessionCreated;
            // RaiseOnlineStatusChanged recomputes the combined state and raises the event only if
            // it changed, so this call is harmless when nothing flips.
            if (signal.IsOnline != _isOnline)
            {
                RaiseOnlineStatusChanged();
            }
            if (SignalAdded != null)
            {
                SignalAdded(this, new SignalEventArgs(signal));
            }
            // Every add schedules a background update, which can itself add derived signals and so
            // call Add and Update again; while a task runs, _needsUpdate collapses these calls
            // into one rerun.
            Update();
        }

        /// <summary>
        /// Wraps one signal in a TestImpedanceSignal, initializes it, and adds it unless a matching
        /// signal is already present.
        /// </summary>
        private void CreateAndAddImpedanceTestSignal(ISignal signal)
        {
            TestImpedanceSignal impedanceTestSignal = new TestImpedanceSignal();
            impedanceTestSignal.Add(signal);
            impedanceTestSignal.Initialize();
            if (!Contains(impedanceTestSignal))
            {
                Add(impedanceTestSignal);
            }
        }

        /// <summary>
        /// Maps a full type to the next suffix number to append; it is only consulted while
        /// AllowDuplicateSignalTypes is false.
        /// </summary>
        private readonly SortedList<string, int> _existingTypes = new SortedList<string, int>();

        private void SignalOnlineStatusChanged(object sender, EventArgs e)
        {
            RaiseOnlineStatusChanged();
        }

        private void SignalSessionCreated(object sender, SessionEventArgs e)
        {
            RaiseSessionCreated(e.Session);
        }

        /// <summary>
        /// Needs a factory; without one the result is null. The "ID" attribute picks the derived
        /// signal, IPersistsXML signals load their settings from the node, and inputs are resolved
        /// before Initialize is called. Any exception, such as a missing ID attribute, gives null.
        /// The returned signal is not added here.
        /// </summary>
        private ISignal CreateFromNode(XmlNode node)
        {
            IDerivedSignal signal = null;
            if (_derivedSignalsFactory != null)
            {
                try
                {
                    string str = node.Attributes["ID"].InnerText;
                    signal = _derivedSignalsFactory.GetDerivedSignal(str);
                    if (signal != null)
                    {
                        var persistsXml = signal as IPersistsXML;
                        persistsXml?.Load(node);
                        if (AddSignalSources(signal, node))
                        {
                            signal.Initialize();
                        }
                        else
                        {
                            signal = null;
                        }
                    }
                }
                catch (Exception)
                {
                    signal = null;
                }
            }
            return signal;
        }

        /// <summary>
        /// Non-source signals, or nodes without InputSignals, succeed with no inputs. A nested
        /// DerivedSignal child is built recursively but not added to the collection. Any other
        /// child is looked up among existing signals by its Type and Label elements, and a child
        /// lacking either element throws, which CreateFromNode catches. The first unresolved input
        /// returns false; inputs already attached stay on the signal, but the caller discards it.
        /// </summary>
        private bool AddSignalSources(ISignal result, XmlNode node)
        {
            ISourceSignal resultSource = result as ISourceSignal;
            if (resultSource != null && (node["InputSignals"] != null))
            {
                foreach (XmlNode childNode in node["InputSignals"].ChildNodes)
                {
                    ISignal signalFromInputSignal;
                    if (IsDerivedSignal(childNode))
                    {
                        signalFromInputSignal = CreateFromNode(childNode);
                    }
                    else
                    {
                        var label = childNode["Label"].InnerText;
                        var type = childNode["Type"].InnerText;
                        signalFromInputSignal = this[type, label];
                    }
                    if (signalFromInputSignal != null)
                    {
                        resultSource.Add(signalFromInputSignal);
                    }
                    else
                    {
                        return false;
                    }
                }
            }
            return true;
        }

        /// <summary>
        /// Counts derived signals as well, and stores the new state before raising the event, so
        /// handlers that read IsRecording see the updated value.
        /// </summary>
        private void RaiseOnlineStatusChanged()
        {
            bool isOnline = IsOnline(false);
            if (_isOnline != isOnline)
            {
                _isOnline = isOnline;
                if (OnlineStatusChanged != null)
                {
                    OnlineStatusChanged(this, EventArgs.Empty);
                }
            }
        }

        private void RaiseSessionCreated(ISession session)
        {
            if (_isOnline)
            {
                SessionCreated?.Invoke(this, new SessionEventArgs(session));
            }
        }

        #endregion

        #region Status and Timing

        /// <summary>
        /// Reflects the cached flag, which changes only inside RaiseOnlineStatusChanged.
        /// </summary>
        public bool IsRecording => _isOnline;

        /// <summary>
        /// True while an update task is running or a rerun has been requested during one.
        /// </summary>
        public bool IsUpdatingOrPendingUpdate => _isUpdating || _needsUpdate;

        /// <summary>
        /// Returns true at the first online signal; with onlyCheckRawSignals, online derived
        /// signals are ignored. An empty collection gives false.
        /// </summary>
        public bool IsOnline(bool onlyCheckRawSignals)
        {
            ISignal[] signals = ToArray();
            foreach (var s in signals)
            {
                if (s.IsOnline)
                {
                    if (onlyCheckRawSignals)
                    {
                        if (!(s is IDerivedSignal))
                        {
                            return true;
                        }
                    }
                    else
                    {
                        return true;
                    }
                }
            }
            return false;
        }

        /// <summary>
        /// An empty list gives DateTime.MinValue. The count includes derived signals, so a
        /// collection holding only derived signals calculates DateTime.MaxValue. MaxValue is
        /// treated like "not cached", so the value is recalculated on each read until some primary
        /// signal has sessions.
        /// </summary>
        public DateTime StartTime
        {
            get
            {
                int count;
                lock (_syncRoot)
                {
                    count = _signals.Count;
                }
                if (count == 0)
                {
                    return DateTime.MinValue;
                }

                // Reads the cached field once into a local, so a concurrent reset by an update
                // task cannot leave a null value to dereference.
                var startTime = _startTime;
                if (!startTime.HasValue || startTime == DateTime.MaxValue)
                {
                    _startTime = startTime = CalculateStartTime();
                }
                return startTime.Value;
            }
        }

        /// <summary>
        /// Lazy filter over the snapshot made by GetEnumerator; each enumeration takes a fresh
        /// copy.
        /// </summary>
        private IEnumerable<ISignal> PrimarySignals
        {
            get
            {
                return this.Where(s => !(s is IDerivedSignal));
            }
        }

        /// <summary>
        /// Only primary signals with at least one session count. When
        /// DefineRecordingPeriodFromSignals is set and any raw device or playback signal qualifies,
        /// the earliest raw start wins. With a raw signal at 100 s and another primary at 98 s, the
        /// result is 100 s when the flag is set and 98 s when it is not.
        /// </summary>
        private DateTime CalculateStartTime()
        {
            DateTime startTime = DateTime.MaxValue;
            DateTime definedStartTime = DateTime.MaxValue;
            var signals = PrimarySignals.ToArray();

            foreach (var signal in signals)
            {
                if (signal != null && signal.Sessions.Count > 0)
                {
                    DateTime signalStart = signal.StartTime;
                    if (signal.Info.SourceType == SourceType.RawDevice || signal.Info.SourceType == SourceType.RawPlayback)
                    {
                        if (signalStart < definedStartTime)
                        {
                            definedStartTime = signalStart;
                        }
                    }

                    if (signalStart < startTime)
                    {
                        startTime = signalStart;
                    }
                }
            }

            if (DefineRecordingPeriodFromSignals && definedStartTime != DateTime.MaxValue)
            {
                return definedStartTime;
            }

            return startTime;
        }

        /// <summary>
        /// Not cached and recalculated on every read. The count covers primary signals only. Unlike
        /// the start time, only RawDevice signals define the preferred bound, not playback ones. If
        /// no primary signal has sessions, the result is DateTime.MinValue.
        /// </summary>
        public DateTime StopTime
        {
            get
            {
                int count;
                lock (_syncRoot)
                {
                    count = PrimarySignals.Count();
                }
                if (count == 0)
                {
                    return DateTime.MinValue;
                }

                DateTime stopTime = DateTime.MinValue;
                DateTime definedStopTime = DateTime.MinValue;
                var signals = PrimarySignals.ToArray();
                foreach (var signal in signals)
                {
                    if (signal != null && signal.Sessions.Count > 0)
                    {
                        DateTime signalStop = signal.StopTime;
                        if (signal.Info.SourceType == SourceType.RawDevice)
                        {
                            if (signalStop > definedStopTime)
                            {
                                definedStopTime = signalStop;
                            }
                        }
                        if (signalStop > stopTime)
                        {
                            stopTime = signalStop;
                        }
                    }
                }
                if (DefineRecordingPeriodFromSignals && definedStopTime != DateTime.MinValue)
                {
                    return definedStopTime;
                }

                return stopTime;
            }
        }

        #endregion

        #region Create
        public ISignal Create(string description)
        {
            return Create(description, false);
        }

        /// <summary>
        /// A DerivedSignal root is built through the factory, but if a signal with the same type
        /// string and label already exists, that one is returned and the new build is dropped.
        /// Otherwise the new signal is added only when addToRecording is true. A RawSignal root is
        /// only looked up by its Type and Label, and any other root gives null.
        /// </summary>
        public ISignal Create(string description, bool addToRecording)
        {
            ISignal signal = null;
            XmlDocument document = new XmlDocument();
            document.LoadXml(description);
            if (IsDerivedSignal(document.DocumentElement))
            {
                signal = CreateFromNode(document.DocumentElement);
                if (signal != null)
                {
                    ISignal existing = this[signal.Info.Type.ToString(), signal.Info.Label];
                    if (existing != null)
                    {
                        return existing;
                    }
                    if (addToRecording)
                    {
                        Add(signal);
                    }
                }
            }
            else if (IsRawSignal(document.DocumentElement))
            {
                XmlElement documentElement = document.DocumentElement;
                string label = documentElement["Label"].InnerText;
                string type = documentElement["Type"].InnerText;
                signal = this[type, label];
            }
            return signal;
        }

        /// <summary>
        /// Without strict matching, a failed build falls back to the type taken from the
        /// description and then, once, to the entry for that type in SignalTypeFallbackDictionary.
        /// </summary>
        public ISignal Create(string description, bool addToSignalList, bool useStrictDescription)
        {
            ISignal signal = Create(description, addToSignalList);
            if (signal != null || useStrictDescription)
            {
                return signal;
            }

            SignalType type = SignalType.FromXmlDescription(description);
            signal = CreateFromSignalType(type, description, addToSignalList);

            if (signal != null)
            {
                return signal;
            }

            if (SignalTypes.SignalTypeFallbackDictionary.ContainsKey(type) == false)
            {
                return null;
            }

            SignalType alternativeType = SignalTypes.SignalTypeFallbackDictionary[type];
            signal = CreateFromSignalType(alternativeType, description, addToSignalList);

            return signal;
        }


        /// <summary>
        /// Resolves the type through the indexer, which may build the signal, and points the first
        /// InputSignals/Signal element at that signal's actual type and label. It then rebuilds
        /// through Create. If that build fails, the resolved input signal itself is returned rather
        /// than a derived one.
        /// </summary>
        public ISignal CreateFromSignalType(SignalType type, string description, bool addToSignalList)
        {
            if (type == null)
            {
                return null;
            }

            var signal = this[type];
            if (signal == null)
            {
                return null;
            }

            XmlDocument document = new XmlDocument();
            document.LoadXml(description);

            if (document.DocumentElement != null)
            {
                var input = document.DocumentElement["InputSignals"]?["Signal"];
                if (input != null)
                {
                    XmlNode typeNode = input["Type"];
                    if (typeNode != null)
                    {
                        typeNode.InnerText = signal.Info.Type.ToString();
                    }

                    XmlNode labelNode = input["Label"];
                    if (labelNode != null)
                    {
                        labelNode.InnerText = signal.Info.Label;
                    }
                }
            }
            description = document.InnerXml;

            var newSignal = Create(description, addToSignalList);
            if (newSignal != null)
            {
                signal = newSignal;
            }

            return signal;
        }
        #endregion

        #region Factory

        /// <summary>
        /// Moves the FactoryUpdated subscription from the old factory to the new one. Setting the
        /// factory does not itself start an update; only a later FactoryUpdated event or another
        /// Update call does.
        /// </summary>
        public IDerivedSignalsFactory Factory
        {
            set
            {
                if (_derivedSignalsFactory != null)
                {
                    _derivedSignalsFactory.FactoryUpdated -= OnFactoryUpdated;
                }
                _derivedSignalsFactory = value;
                _derivedSignalsFactory.FactoryUpdated += OnFactoryUpdated;
            }
            get { return _derivedSignalsFactory; }
        }

        private void OnFactoryUpdated(object sender, EventArgs e)
        {
            Update();
        }

        #endregion

        #region Collection

        /// <summary>
        /// Removes the online handlers and empties the list, but raises no SignalRemoved events and
        /// leaves the counters in _existingTypes as they were.
        /// </summary>
        public void Clear()
        {
            foreach (ISignal signal in ToArray())
            {
                signal.OnlineStatusChanged -= SignalOnlineStatusChanged;
            }
            lock (_syncRoot)
            {
                _signals.Clear();
            }
        }

        /// <summary>
        /// Matches through IsMatch, not object identity, so a different instance describing the
        /// same signal counts as contained.
        /// </summary>
        public bool Contains(ISignal signal)
        {
            return HasSignal(signal) != null;
        }

        public int Count => _signals.Count;

        public bool IsReadOnly => false;

        /// <summary>
        /// Membership here uses list equality. The check and the removal take the lock separately,
        /// so the returned value reflects the actual removal. Removing a signal neither triggers
        /// Update nor rechecks the combined online state.
        /// </summary>
        public bool Remove(ISignal signal)
        {
            bool contains;
            lock (_syncRoot)
            {
                contains = _signals.Contains(signal);
            }

            if (contains)
            {
                signal.OnlineStatusChanged -= SignalOnlineStatusChanged;
                signal.SessionCreated -= SignalSessionCreated;
                bool result;
                lock (_syncRoot)
                {
                    result = _signals.Remove(signal);
                }
                if (result)
                {
                    lock (_cacheSyncRoot)
                    {
                        _lastWasOnline = true;
                    }
                    SignalRemoved?.Invoke(this, new SignalEventArgs(signal));
                }
                return result;
            }
            return false;
        }

        /// <summary>
        /// Enumerates a copy taken under the lock, so changes made during enumeration do not affect
        /// the loop.
        /// </summary>
        public IEnumerator<ISignal> GetEnumerator()
        {
            List<ISignal> allSignals = new List<ISignal>();
            lock (_syncRoot)
            {
                allSignals.AddRange(_signals);
            }
            return allSignals.GetEnumerator();
        }

        System.Collections.IEnumerator System.Collections.IEnumerable.GetEnumerator()
        {
            return ToArray().GetEnumerator();
        }

        /// <summary>
        /// Returns the first existing signal whose IsMatch accepts the new one, so the result may
        /// be an older instance rather than the argument.
        /// </summary>
        public ISignal HasSignal(ISignal newSignal)
        {
            foreach (var signal in ToArray())
            {
                if (signal.IsMatch(newSignal))
                {
                    return signal;
                }
            }
            return null;
        }

        public void SetRecordingPath(string recordingFolder)
        {
        }

        /// <summary>
        /// Only stops factory signals from being added in UpdateInternal; baselines and standard
        /// rereferences are still created.
        /// </summary>
        public void SuspendAutomaticSignals()
        {
            _suspendAutomaticSignalAdding = true;
        }

        /// <summary>
        /// Calls Update so that signals skipped while suspended are added now.
        /// </summary>
        public void ResumeAutomaticSignals()
        {
            _suspendAutomaticSignalAdding = false;
            Update();
        }

        /// <summary>
        /// Holds _syncRoot while each multi-input signal refreshes its sessions, so Add and Remove
        /// on other threads wait until this loop finishes.
        /// </summary>
        public void UpdateSessions()
        {
            lock (_syncRoot)
            {
                var vals = _signals.OfType<MultipleInputSignal>();
                foreach (var val in vals)
                {
                    val.UpdateSessions();
                }
            }
        }
        #endregion

        #region Updating
        private static readonly ILog _logger = LogManager.GetLogger(typeof(ISignals));

        private IDerivedSignalsFactory _derivedSignalsFactory;
        private bool _isOnline;
        private bool _suspendAutomaticSignalAdding;
        private readonly SignalType[] _standardRereferences;

        /// <summary>
        /// Volatile, because both flags are read and written by the calling thread and by the
        /// update task and its continuation.
        /// </summary>
        private volatile bool _isUpdating;
        private volatile bool _needsUpdate;
        private readonly object _updateSyncRoot = new object();

        /// <summary>
        /// If an update is running, only sets _needsUpdate and returns. Otherwise it marks itself
        /// running and starts a task that clears the start-time cache and runs UpdateInternal. The
        /// continuation runs even when the task faults and reruns Update once if requested, so many
        /// requests during one run collapse into one rerun. The catch only covers failure to create
        /// the task.
        /// </summary>
        public void Update()
        {
            lock (_updateSyncRoot)
            {
                if (_isUpdating)
                {
                    _needsUpdate = true;
                    return;
                }
                _isUpdating = true;
            }
            try
            {
                Task.Factory.StartNew(
                    () =>
                        {
                            try
                            {
                                _isUpdating = true;
                                this._startTime = null;
                                UpdateInternal();
                            }
                            finally
                            {
                                lock (_updateSyncRoot) _isUpdating = false;
                            }
                        })
                    .ContinueWith(
                        t =>
                            {
                                if (_needsUpdate)
                                {
                                    _needsUpdate = false;
                                    Update();
                                }
                            });
            }
            catch (Exception ex)
            {
                _logger.Error("Failed to create task for updating", ex);
                _isUpdating = false;
            }
        }

        /// <summary>
        /// Runs three independent steps: factory signals, baselines and standard rereferences. The
        /// factory step is skipped when there is no factory, adding is suspended, or the factory
        /// calculates after download while raw signals are online.
        /// </summary>
        private void UpdateInternal()
        {
            if (_derivedSignalsFactory != null && !_suspendAutomaticSignalAdding)
            {
                if (!_derivedSignalsFactory.CalculateAfterDownload || !IsOnline(true))
                {
                    IEnumerable<IDerivedSignal> autoSignals = _derivedSignalsFactory.ListAutomaticallyDerivedSignals();
                    foreach (var signal in autoSignals)
                    {
                        // A signal is added only if it can take its inputs and neither it nor its
                        // type is already present. The type lookup may itself build a rereference
                        // or impedance signal as a side effect.
                        if (signal is ISignalsProvider && !Contains(signal) && this[signal.Info.Type] == null)
                        {
                            ISignalsProvider signalsProvider = signal as ISignalsProvider;
                            if (signalsProvider.SetSignals(this))
                            {
                                try
                                {
                                    // Each successful Add schedules a further update, which the
                                    // _needsUpdate flag merges into one rerun.
                                    if (signal.Initialize())
                                    {
                                        _logger.DebugFormat("Created automatic derived signal: {0}", signal.Info.Label);
                                        Add(signal);
                                    }
                                }
                                catch (Exception ex)
                                {
                                    _logger.Error("Error initializing signal :", ex);
                                }
                            }
                        }
                    }
                }
            }

            // Each later step has its own catch, so a baseline failure still lets the standard
            // rereferences run.
            try
            {
                CreateBaseLines();
            }
            catch (Exception ex)
            {
                _logger.Error("Error creating base lines", ex);
            }
            try
            {
                // Each missing standard type is requested through the indexer only for its side
                // effect of building and adding the signal; the returned value is discarded.
                foreach (var s in _standardRereferences)
                {
                    var sig = InternalGetSignal(s);
                    if (sig == null)
                    {
                        ISignal signal = this[s];
                    }
                }
            }
            catch (Exception ex)
            {
                _logger.Error("Error creating signal", ex);
            }
        }

        /// <summary>
        /// Mastoid and ear baselines are built only when neither combined M1M2 nor A1A2 signal can
        /// be resolved; the EOG baseline is built only when E3E4 is missing.
        /// </summary>
        private void CreateBaseLines()
        {
            if (!AutomaticallyCreateRereferenceSignals)
            {
                return;
            }
            if (this[SignalTypes.EEG_M1M2] == null && this[SignalTypes.EEG_A1A2] == null)
            {
                CreateBaseline(SignalTypes.EEG_M1, SignalTypes.EEG_M2);
                CreateBaseline(SignalTypes.EEG_A1, SignalTypes.EEG_A2);
            }
            if (this[SignalTypes.EOG_E3E4] == null)
            {
                CreateBaseline(SignalTypes.EOG_E3, SignalTypes.EOG_E4);
            }
        }

        /// <summary>
        /// Both references are resolved through the indexer and may be built on the way. The
        /// baseline is added only when both exist, and Add skips it if a matching baseline is
        /// already present.
        /// </summary>
        private void CreateBaseline(SignalType ref1, SignalType ref2)
        {
            var signalRef1 = this[ref1];
            var signalRef2 = this[ref2];
            if (signalRef1 != null && signalRef2 != null)
            {
                BaselineSignal bSignal = new BaselineSignal();
                bSignal.Add(signalRef1);
                bSignal.Add(signalRef2);
                bSignal.Initialize();
                Add(bSignal);
            }
        }
        #endregion

        /// <summary>
        /// The scheduled task also clears the cache when it runs; clearing it here as well makes
        /// the next StartTime read recalculate even before the task starts.
        /// </summary>
        public void ResetStartTimeCache()
        {
            Update();
            _startTime = null;
        }

        #region Internal

        // ReSharper disable InconsistentNaming
        private readonly object _cacheSyncRoot = new object();
        private readonly List<ISignal> _signals;
        /// <summary>
        /// Null means not yet calculated; DateTime.MaxValue means calculated while no primary
        /// signal had sessions, and both cause a recalculation.
        /// </summary>
        private DateTime? _startTime;
        private bool _lastWasOnline = true;
        // ReSharper restore InconsistentNaming

        #endregion

        #region Experimental
        public object MultipleInputSignals { get; set; }
        #endregion

        #region Periods
        /// <summary>
        /// Merges the session periods of raw playback and device primary signals under
        /// _cacheSyncRoot. Signals with more than 100 sessions are held back, and only the first of
        /// them is used, and only when no other signal added a period. With one raw signal of 5
        /// sessions and another of 150, only the first contributes. A zero minimum passes no
        /// predicate; otherwise the predicate keeps periods of at least minimumDuration.
        /// </summary>
        public Periods ToPeriods(TimeSpan minimumDuration)
        {
            lock (_cacheSyncRoot)
            {
                Periods totalPeriods = new Periods();
                List<ISignal> delayedSignals = new List<ISignal>();
                var signals = PrimarySignals.ToArray();
                foreach (var signal in signals)
                {
                    if (signal.Info.SourceType == SourceType.RawPlayback || signal.Info.SourceType == SourceType.RawDevice)
                    {
                        if (signal.Sessions.Count > 100)
                        {
                            // possibly slow one, do it last
                            delayedSignals.Add(signal);
                        }
                        else
                        {
                            AddSignalPeriods(totalPeriods, signal);
                        }
                    }
                }
                if (totalPeriods.IsEmpty && delayedSignals.Count > 0)
                {
                    AddSignalPeriods(totalPeriods, delayedSignals[0]);
                }
                _lastWasOnline = IsOnline(true);
                if (minimumDuration == TimeSpan.Zero)
                {
                    return new Periods(totalPeriods, null);
                }
                return new Periods(totalPeriods, p => p.Duration >= minimumDuration);
            }
        }


        /// <summary>
        /// Same as ToPeriods with a zero minimum, so no duration predicate is passed.
        /// </summary>
        public Periods ToPeriods()
        {
            return ToPeriods(TimeSpan.Zero);
        }

        /// <summary>
        /// Periods that start at DateTime.MinValue are skipped. OrWith receives a clone rather than
        /// the signal's own period object.
        /// </summary>
        private static void AddSignalPeriods(Periods totalPeriods, ISignal signal)
        {
            var periods = signal.Sessions.ToPeriods();
            foreach (var period in periods)
            {
                if (period.From != DateTime.MinValue)
                {
                    totalPeriods.OrWith(period.Clone());
                }
            }
        }
        #endregion
    }
}
