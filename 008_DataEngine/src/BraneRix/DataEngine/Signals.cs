using System;
using System.Collections.Generic;
using System.Collections;
using System.Linq;
using System.Xml;

using BraneRix.ApplicationModel;
using BraneRix.ComponentModel;
using BraneRix.DataEngine.DerivedSignals;

using log4net;
using Newtonsoft.Json.Linq;

namespace BraneRix.DataEngine
{
    public class Signals : IEnumerable<ISignal>, ISignals
    {
        #region Constructor

        public Signals()
        {
            AllowDuplicateSignalTypes = true;
            DefineRecordingPeriodFromSignals = true;
            AutomaticallyCreateRereferenceSignals = false;
            _signals = new List<ISignal>();
            _cachedReferencableTypes.AddRange(SignalUtility.GetReferencableMainTypes());
            _internalSupportTypes = SignalUtility.GetStandardReferenceDerivations();
        }

        #endregion

        #region Events

        public event SignalChangeHandler SignalAdded;

        public event SignalChangeHandler SignalRemoved;

        public event EventHandler OnlineStatusChanged;

        public event EventHandler SessionCreated;

        #endregion

        #region Properties and Indexers

        private List<ISignal> _signals;
        private IDerivedSignalsFactory _signalFactory;
        private bool _isRecording;
        private SignalType[] _internalSupportTypes;
        private Periods _periodCache;
        private DateTime? _cachedStartTime;
        private Object _DerivedSignals;

        private object _padlock = new object();
        private SortedList<string, Int32> _signalTypeCount = new SortedList<string, int>();
        
        private bool _globalRecordingPeriodDirty = true;
        private List<string> _cachedReferencableTypes = new List<string>();
        private object _globalRecordingPeriodPadlock = new object();
        
        /// <summary>
        /// Returns an array of all signals currently stored.
        /// </summary>
        public ISignal[] ToArray()
        {
            ISignal[] ret;
            lock (_padlock)
                ret = _signals.ToArray();
            return ret;
        }

        public ISignal this[Int32 index]
        {
            get
            {
                ISignal ret;
                lock (_padlock)
                    ret = _signals[index];
                return ret;
            }
        }

        /// <summary>
        /// Access items by their data description.  If dataDescription is null, empty string, or not parsable will return null.
        /// </summary>
        public ISignal this[String dataDescription]
        {
            get
            {
                ISignal ret = null;

                if (!String.IsNullOrEmpty(dataDescription))
                {
                    if (IsXmlDescription(dataDescription))
                    {
                        ret = Create(dataDescription, true);
                    }
                    else
                    {
                        ret = this[SignalType.Parse(dataDescription)];
                    }
                }

                return ret;
            }
        }

        public ISignal this[String type, String label]
        {
            get
            {
                foreach (ISignal signal in ToArray())
                {
                    if (String.Compare(type, signal.Type.ToString(), StringComparison.CurrentCultureIgnoreCase) == 0
                        && String.Compare(label, signal.Label, StringComparison.CurrentCultureIgnoreCase) == 0)
                    {
                        return signal;
                    }
                }

                return null;
            }
        }

        /// <summary>
        /// If true (the default), signals of the same type are added unchanged.
        /// If false, a count is appended to the SubType of a signal whose type has already been added.
        /// </summary>
        public bool AllowDuplicateSignalTypes { get; set; }

        /// <summary>
        /// If true, signal types that are missing a standard reference, but with the non-standard reference are being used elsewhere,
        /// will be referenced to that reference signal.  For example "EOG-LOC" could be referenced to "EOG-LOC-M1" if both
        /// "EOG" and "M1" are available.  Likewise, a "Derived" signal type with a non-standard reference that is not available, 
        /// will be derived to a standard reference that is available.  For instance "EEG-C4-A99" could be derived if "EEG-C4-A1" 
        /// and "EEG-A99" were both available.  This is false by default.
        /// </summary>
        public bool AutomaticallyCreateRereferenceSignals { get; set; }

        /// <summary>
        /// If true, the recording start and stop time are taken from the raw signals stored, as long as any raw signal has sessions.
        /// If false, the minimum start and maximum stop time of all signals stored define the recording period.  This is true by default.
        /// </summary>
        public bool DefineRecordingPeriodFromSignals { get; set; }

        public ISignal this[SignalType type]
        {
            get
            {
                ISignal ret = HasSignalType(type);

                // A missing type is created on demand: first as a re-referenced signal, then as an
                // impedance signal. A successful creation adds the result to this set as a side
                // effect of the lookup.
                if (ret == null && IsReferencableType(type))
                {
                    ret = CreateReferencedSignal(type);
                }
                else if (ret == null && IsImpedanceType(type))
                {
                    ret = CreateImpedanceSignal(type);
                }

                return ret;
            }
        }

        private ISignal HasSignalType(SignalType type) 
        {
            return this.ToArray().FirstOrDefault(signal => signal.Type == type);
        }

        public ISignal this[SignalType[] types]
        {
            get
            {
                if (types == null)
                    return null;

                ISignal ret = null;
                
                foreach(SignalType type in types)
                {
                    ISignal currRet = this[type];
                    if (currRet != null)
                    {
                        ret = currRet;
                        break;
                    }
                }

                return ret;
            }
        }

        public ISignal this[ISignalGroup group]
        {
            get
            {
                if (group == null)
                    return null;
                else
                {
                    List<SignalType> types = new List<SignalType>(group);
                    return this[types.ToArray()];
                }
            }
        }

        public ISignal[] GetSignalFromMainOrSubType(string type)
        {
            List<ISignal> signalList = new List<ISignal>();

            foreach (ISignal signal in this.ToArray())
            {
                if (signal.Type.MainType.CompareTo(type) == 0 || signal.Type.SubType.CompareTo(type) == 0)
                {
                    signalList.Add(signal);
                }
            }

            return signalList.ToArray();
        }

        private ISignal CreateReferencedSignal(SignalType type)
        {
            if (AutomaticallyCreateRereferenceSignals == false)
                return null;

            // Both a SubType and a Reference are needed to build the pair. For example,
            // "EEG-C4-A2" looks for "EEG-C4" as the base, and for "EEG-A2" or else the same-as
            // reference of "A2".
            if (String.IsNullOrEmpty(type.SubType)
                || String.IsNullOrEmpty(type.Reference))
                return null;

            if (!IsReferencableType(type))
                return null;
            
            SignalType baseTypeToFind = new SignalType(type.MainType, type.SubType, String.Empty);

            // if the reference is a main-type we can find "sameAs" signals quite easily
            SignalType referencedBaseTypeToFind = new SignalType(type.MainType, type.Reference, String.Empty); // Preferred reference
            SignalType anySameAsRefTypeToFind = new SignalType(Constants.SameAsReference, type.Reference, String.Empty); // Second choice reference

            // test for both the base and the reference in the signal list
            // We are looking for subType (e.g. C4) and reference (e.g. A2), or
            // the "sameAs" (M2) and reference (e.g. A2)
            ISignal baseSignal = HasSignalType(baseTypeToFind);
            ISignal referenceSignal = HasSignalType(referencedBaseTypeToFind);

            if (referenceSignal == null)
            {
                referenceSignal = HasSignalType(anySameAsRefTypeToFind);
            }

            if (baseSignal != null && referenceSignal != null)
            {
                // if we found both, Add a ReferencedDerivedSignal to the list
                RereferenceSignal ret = new RereferenceSignal();
                ret.Add(baseSignal);
                ret.Add(referenceSignal);
                ret.Initialize();
                Add(ret);
                return ret;
            }

            // couldn't fulfill the requested signal at all
            return null;
        }

        private ISignal CreateImpedanceSignal(SignalType type)
        {
            String main = type.MainType;
            String sub = type.SubType;
            String reference = type.Reference;

            SignalType baseTypeToFind = SignalType.Parse(main, sub);
            SignalType refTypeToFind = SignalType.Parse(main, reference);
            SignalType testBaseTypeToFind = SignalType.Parse(Constants.TestImpedanceType, sub);
            SignalType testRefTypeToFind = SignalType.Parse(Constants.TestImpedanceType, reference);

            ISignal baseSignal = HasSignalType(baseTypeToFind);

            // Test-impedance signals stand in for the main-type electrode when the main-type one
            // is absent. This is done separately for the base and the reference.
            if (baseSignal == null)
                baseSignal = HasSignalType(testBaseTypeToFind);

            ISignal refSignal = HasSignalType(refTypeToFind);

            if (refSignal == null)
                refSignal = HasSignalType(testRefTypeToFind);

            if (baseSignal == null || refSignal == null)
                return null;

            // Create Impedance Signal...
            ImpedanceSignal ret = new ImpedanceSignal();
            ret.Add(baseSignal);
            ret.Add(refSignal);
            ret.Initialize();

            Add(ret);

            return ret;
        }

        private bool IsReferencableType(SignalType type)
        {
            // The lookup is lower-cased, so this relies on the referencable type list holding
            // lower-case names.
            return _cachedReferencableTypes.Contains(type.MainType.ToLower());
        }

        private bool IsImpedanceType(SignalType type)
        {
            return type.MainType.StartsWith(Constants.ImpedanceType, StringComparison.OrdinalIgnoreCase);
        }

        static bool IsWaveformXmlNode(XmlNode node)
        {
            if (node.Name == Constants.WaveformXmlElement)
                return true;

            return false;
        }

        static bool IsImageXmlNode(XmlNode node)
        {
            if (node.Name == Constants.ImageXmlElement)
                return true;

            return false;
        }

        static bool IsXmlDescription(String text)
        {
            if (!String.IsNullOrEmpty(text) &&
                text.Contains(Constants.SignalXmlElement) &&
                text.Contains(Constants.SignalXmlTypeTag))
                return true;

            return false;
        }

        public void AddRange(IEnumerable<ISignal> signals)
        {
            foreach (ISignal signal in signals)
            {
                this.Add(signal);
            }
        }

        public void Add(ISignal signal)
        {
            if (signal == null)
                return;

            // Okay, this signal passes some basic tests, lets add it...
            Boolean contains = false;

            lock (_padlock)
            {
                // Raw and dynamic signals are only rejected if they are the same instance. Other
                // signals are rejected if IsMatch finds an equivalent one, which keeps duplicate
                // derived signals out.
                if (signal.SourceType == SourceType.Raw || signal.SourceType == SourceType.Dynamic)
                    contains = _signals.Contains(signal);
                else
                    contains = this.Contains(signal);
            }

            if (!contains)
            {
                String key = signal.Type.FullType;

                // The counter is keyed by the full type before renaming. For example, the first
                // "EEG-C4" is added as is, the second gets SubType "C41", and the third gets
                // "C42".
                if (AllowDuplicateSignalTypes == false)
                {
                    if (_signalTypeCount.ContainsKey(key))
                    {
                        // +1 to SubType tolabel and add back in modified form...
                        signal.Type.SubType = signal.Type.SubType + _signalTypeCount[key].ToString();
                        _signalTypeCount[key] = _signalTypeCount[key] + 1;
                    }
                    else
                    {
                        _signalTypeCount.Add(key, 1);
                    }
                }

                lock (_padlock)
                {
                    _signals.Add(signal);
                }

                // Any addition invalidates the period cache, so the next ToPeriods merges sessions
                // again.
                lock (_globalRecordingPeriodPadlock)
                {
                    _periodCache = null;
                    _globalRecordingPeriodDirty = true;
                }

                signal.OnlineStatusChanged += OnSignalOnlineStatusChanged;
                signal.SessionCreated += OnSignalSessionCreated;

                // A newly added signal whose online state differs from the set's recorded state
                // forces a recount. This way an online signal added to an offline set raises
                // OnlineStatusChanged.
                if (signal.IsOnline != _isRecording)
                    OnSignalOnlineStatusChanged();

                if (SignalAdded != null)
                    SignalAdded(this, new SignalEventArgs(signal));

                // Update can call Add again for derived signals. Their own Add returns early
                // through the Contains check, so the recursion stops once every derived signal is
                // present.
                Update();
            }
        }

        private void OnSignalOnlineStatusChanged(Object sender, EventArgs eventArgs)
        {
            OnSignalOnlineStatusChanged();
        }

        private void OnSignalSessionCreated(Object sender, EventArgs eventArgs)
        {
            OnSignalSessionCreated();
        }

        private ISignal CreateSourceSignal(XmlNode sourceNode)
        {
            IDerivedSignal ret = null;

            if (_signalFactory != null)
            {
                try
                {
                    // Any failure while loading the description, resolving its type or wiring its
                    // inputs yields null instead of an exception.
                    String type = sourceNode.Attributes[Constants.SignalXmlElement].InnerText;
                    ret = _signalFactory.GetDerivedSignal(type);

                    if (ret != null)
                    {
                        IPersistsXML persistent = ret as IPersistsXML;
                        if (persistent != null)
                            persistent.Load(sourceNode);

                        // A derived signal whose inputs cannot all be resolved is dropped, so a
                        // partly wired signal is never initialized.
                        if (SetSourceSignals(ret, sourceNode))
                        {
                            ret.Initialize();
                        }
                        else
                        {
                            ret = null;
                        }
                    }
                }
                catch (Exception) { ret = null; }
            }

            return ret;
        }

        private bool SetSourceSignals(ISignal signal, XmlNode node)
        {
            ISignal temp;
            ISourceSignal sourceSignal = signal as ISourceSignal;

            if (sourceSignal != null)
            {
                if (node[Constants.InputsXmlElement] != null)
                {
                    XmlNode inputs = node[Constants.InputsXmlElement];
                    // The first input that cannot be resolved stops the loop. Inputs already added
                    // to the source signal stay there.
                    foreach (XmlNode child in inputs.ChildNodes)
                    {
                        temp = null;

                        if (IsWaveformXmlNode(child))
                        {
                            temp = CreateSourceSignal(child);
                        }
                        else
                        {
                            // The sub-type text is passed as the type and the main-type text as
                            // the label, in that order, for the indexer lookup.
                            var main = child[Constants.MainTypeXmlElement].InnerText;
                            var sub = child[Constants.SubTypeXmlElement].InnerText;

                            temp = this[sub, main];
                        }

                        if (temp != null)
                        {
                            sourceSignal.Add(temp);
                        }
                        else
                        {
                            // IN this case consider the input source signal...missing
                            return false;
                        }
                    }
                }
            }

            return true;
        }

        private void OnSignalOnlineStatusChanged()
        {
            // All signals, derived ones included, count toward the set being online.
            bool newStatus = IsOnline(false);

            if (_isRecording != newStatus)
            {
                _isRecording = newStatus;

                if (OnlineStatusChanged != null)
                    OnlineStatusChanged(this, EventArgs.Empty);
            }
        }

        private void OnSignalSessionCreated()
        {
            // SessionCreated is forwarded only while the set is recording.
            if (_isRecording && SessionCreated != null)
                SessionCreated(this, EventArgs.Empty);
        }

        public bool IsRecording
        {
            get { return _isRecording; }
        }

        public bool IsOnline(bool onlyCheckRawSignals)
        {
            foreach (var signal in this.ToArray())
            {
                if (signal.IsOnline)
                {
                    if (onlyCheckRawSignals)
                    {
                        // If its a derived type skip it
                        if (signal is IDerivedSignal)
                            continue;
                        else
                            return true;
                    }
                    else
                    {
                        return true;
                    }
                }
            }

            return false;
        }

        public DateTime StartTime
        {
            get
            {
                Int32 count = 0;

                lock (_padlock)
                    count = _signals.Count;

                // An empty set returns DateTime.MinValue without filling the cache, so a later Add
                // still gets a fresh start time.
                if (count == 0)
                    return DateTime.MinValue;

                // The start time is computed once and then reused. Adding or removing signals does
                // not reset it; only ResetStartTimeCache does.
                if (!_cachedStartTime.HasValue)
                    _cachedStartTime = LoadStartTime();

                return _cachedStartTime.Value;
            }
        }

        private DateTime LoadStartTime()
        {
            DateTime minValue = DateTime.MaxValue;
            DateTime minValueExclSameAs = DateTime.MaxValue;

            foreach (var signal in this.ToArray())
            {
                if (signal != null && signal.Sessions.Count > 0)
                {
                    DateTime signalStart = signal.StartTime;

                    if (signal.SourceType == SourceType.Raw && signalStart < minValueExclSameAs)
                        minValueExclSameAs = signalStart;

                    if (signalStart < minValue)
                        minValue = signalStart;
                }
            }

            // With DefineRecordingPeriodFromSignals set, the earliest raw signal with sessions
            // wins. Otherwise, or if no raw signal has sessions, the earliest start over all
            // signals with sessions is used. DateTime.MaxValue is returned if no signal has
            // sessions.
            if (DefineRecordingPeriodFromSignals && minValueExclSameAs != DateTime.MaxValue)
                return minValueExclSameAs;
            else
                return minValue;
        }

        public DateTime StopTime
        {
            get
            {
                Int32 count = 0;

                lock (_padlock)
                    count = _signals.Count;

                if (count == 0)
                    return DateTime.MinValue;

                DateTime minValue = DateTime.MinValue;
                DateTime minValueExclSameAs = DateTime.MinValue;

                foreach (var signal in this.ToArray())
                {
                    if (signal != null && signal.Sessions.Count > 0)
                    {
                        DateTime signalStop = signal.StopTime;

                        if (signal.SourceType == SourceType.Raw && signalStop > minValueExclSameAs)
                            minValueExclSameAs = signalStop;

                        if (signalStop > minValue)
                            minValue = signalStop;
                    }
                }

                // This mirrors LoadStartTime but takes the latest stop. DateTime.MinValue means no
                // raw signal was found. If no signal has sessions at all, the result is
                // DateTime.MinValue.
                if (DefineRecordingPeriodFromSignals && minValueExclSameAs != DateTime.MinValue)
                    return minValueExclSameAs;
                else
                    return minValue;
            }
        }

        public ISignal Create(String description)
        {
            return Create(description, false);
        }

        public ISignal Create(String description, Boolean addToRecording)
        {
            ISignal ret = null;
            XmlDocument document = new XmlDocument();
            // Clearing the resolver stops the XML parser from fetching external entities or DTDs
            // named in the description.
            document.XmlResolver = null;
            document.LoadXml(description);
            XmlNode node = document.DocumentElement;

            if (IsWaveformXmlNode(node))
            {
                ret = CreateSourceSignal(node);

                if (ret != null)
                {
                    // An existing signal with the same type and label is returned instead of the
                    // new one, even when addToRecording is false.
                    ISignal existingSignal = this[ret.Type.ToString(), ret.Label];

                    // Already have a signal with this main,sub,reference,label
                    // so it must be a duplicate reject new signal being created (use exising)
                    if (existingSignal != null)
                    {
                        return existingSignal;
                    }
                    else
                    {
                        if (addToRecording && ret != null)
                        {
                            if (existingSignal == null)
                                // the new signal is unique, add it and add's to the overall List<>
                                this.Add(ret);
                            else
                                // The new signal is a duplicate, use existing
                                ret = existingSignal;
                        }
                    }
                }
            }
            else if (IsImageXmlNode(node))
            {
                var main = node[Constants.MainTypeXmlElement].InnerText;
                var sub = node[Constants.SubTypeXmlElement].InnerText;

                ret = this[sub, main];
            }

            return ret;
        }

        /// <summary>
        /// Creates a signal from a description that includes more than just the Signal Type (i.e. full description).  If not
        /// unable to create signal from full description, will create from SignalType alone.  If unable to create from either 
        /// signature returns null.
        /// </summary>
        /// <param name="description"></param>
        /// <param name="addToSignaList"></param>
        /// <param name="useStrictDescription"></param>
        /// <returns></returns>
        public ISignal Create(String description, Boolean addToSignaList, Boolean useStrictDescription)
        {
            ISignal ret = Create(description, addToSignaList);

            // In non-strict mode, the type alone is used to find or derive a signal. The
            // description's waveform input is then rewritten to point at that signal, and creation
            // is tried again.
            if (ret == null && !useStrictDescription)
            {
                // Just parse the signal type from the description regardless of other parameters about the signal...
                SignalType type = SignalType.FromXmlDescription(description);
                if (type != null)
                {
                    ret = this[type];

                    if (ret != null)
                    {
                        // Use type from source signal and create a fresh signal from the description
                        XmlDocument doc = new XmlDocument();
                        doc.XmlResolver = null;
                        doc.LoadXml(description);
                        XmlNode sourcesNode = doc.DocumentElement[Constants.InputsXmlElement];

                        if (sourcesNode != null)
                        {
                            XmlNode waveFormNode = sourcesNode[Constants.WaveformXmlElement];

                            if (waveFormNode != null)
                            {
                                XmlNode subTypeNode = waveFormNode[Constants.SubTypeXmlElement];
                                if (subTypeNode != null)
                                {
                                    subTypeNode.InnerText = ret.Type.ToString();
                                }

                                XmlNode mainTypeNode = waveFormNode[Constants.MainTypeXmlElement];
                                if (mainTypeNode != null)
                                {
                                    mainTypeNode.InnerText = ret.Label;
                                }
                            }
                        }

                        description = doc.InnerXml;

                        ISignal newSignal = Create(description, addToSignaList);
                        // If the rewritten description still fails, the signal found by type is
                        // returned.
                        if (newSignal != null)
                            ret = newSignal;
                    }
                }
            }

            return ret;
        }

        public IDerivedSignalsFactory Factory
        {
            get { return _signalFactory; }
            set
            {
                // The handler is moved from the old factory to the new one, so only the current
                // factory triggers Update.
                if (_signalFactory != null)
                    _signalFactory.FactoryUpdated -= new EventHandler(InitializeFactory);

                _signalFactory = value;
                _signalFactory.FactoryUpdated += new EventHandler(InitializeFactory);
            }
        }
        
        private void InitializeFactory(object sender, EventArgs e)
        {
            this.Update();
        }
        #endregion

        #region Method(s)

        public void Clear()
        {
            foreach (var signal in this.ToArray())
            {
                signal.OnlineStatusChanged -= OnSignalOnlineStatusChanged;
            }

            // Only the online-status handler is detached. No SignalRemoved events are raised, and
            // the start cache is left as it is.
            lock (_padlock)
                _signals.Clear();

            lock (_globalRecordingPeriodPadlock)
            {
                _periodCache = null;
                _globalRecordingPeriodDirty = true;
            }
        }

        public Boolean Contains(ISignal signal)
        {
            return (HasSignal(signal) != null);
        }

        public Int32 Count
        {
            get { return _signals.Count; }
        }

        public Boolean IsReadOnly
        {
            get { return false; }
        }

        public Boolean Remove(ISignal signal)
        {
            Boolean contains = false;

            lock (_padlock)
                contains = _signals.Contains(signal);

            if (contains)
            {
                signal.OnlineStatusChanged -= OnSignalOnlineStatusChanged;

                Boolean removed = false;

                lock (_padlock)
                    removed = _signals.Remove(signal);

                if (removed)
                {
                    lock (_globalRecordingPeriodPadlock)
                    {
                        _periodCache = null;
                        _globalRecordingPeriodDirty = true;
                    }

                    if (SignalRemoved != null)
                        SignalRemoved(this, new SignalEventArgs(signal));
                }

                return removed;
            }
            else
            {
                return false;
            }
        }

        public IEnumerator<ISignal> GetEnumerator()
        {
            List<ISignal> ret = new List<ISignal>();

            lock (_padlock)
                ret.AddRange(_signals);

            return ret.GetEnumerator();
        }

        IEnumerator IEnumerable.GetEnumerator()
        {
            return ToArray().GetEnumerator();
        }

        public ISignal HasSignal(ISignal newSignal)
        {
            foreach (ISignal theSignal in this.ToArray())
            {
                if (theSignal.IsMatch(newSignal))
                    return theSignal;
            }

            return null;
        }

        public void SetRecordingPath(string recordingFolder)
        {
        }

        public void UpdateSessions()
        {
            foreach (var res in _signals.OfType<MultipleInputSignal>())
            {
                res.UpdateSessions();
            }
        }

        /// <summary>
        /// Call this method when the location of recording signals changed and we want 
        /// to modify or delete the signals associated with the recording...
        /// </summary>
        public void Update()
        {
            if (_signalFactory != null)
            {
                // First we initialize signals with ISignalsProvider implemented 
                // because this will set recordings and enable future dependency injection...
                foreach (IDerivedSignal signal in _signalFactory.ListAutomaticallyDerivedSignals())
                {
                    // See if the provider is already matched to a signal in recording, and if we already
                    // have it then don't recreate it...
                    if (signal is ISignalsProvider && !this.Contains(signal) && this[signal.Type] == null)
                    {
                        // Check if the signal has been initalized with an ISignalsProvider object, we 
                        // may not have all the signals it needs for it to work...
                        if ((signal as ISignalsProvider).SetSignals(this))
                        {
                            try
                            {
                                // OK, looks like we've got all the signals we need, so now we initialize the signal...
                                if (signal.Initialize())
                                    this.Add(signal);
                            }
                            catch { }
                        }
                    }
                }
            }

            // Further initialize regardless of whether they are ingredient signal providers or not...
            UpdateAutomaticReferenceSignals();

            // Also add to recordings some special internal "support" signals.  These signals aren't derived
            // by the factory, but still need to be available...
            foreach (SignalType special in _internalSupportTypes)
            {
                // Reading the indexer for a missing support type is what creates it. The result is
                // discarded because the indexer adds it to the set.
                if (HasSignalType(special) == null)
                {
                    ISignal cache = this[special];
                }
            }
        }

        private void UpdateAutomaticReferenceSignals()
        {
            // Don't perform if recording isn't set to derive new signals automatically
            if (AutomaticallyCreateRereferenceSignals == false)
                return;

            // Only need to derive a new base signal if there's not already an M1 or an M2 available...
            if (this[SignalType.Parse(Constants.SameAsReference, Constants.M1MainType)] == null
                && this[SignalType.Parse(Constants.SameAsReference, Constants.M2MainType)] == null)
            {
                // Look for A1 and A2 and create a derived actual derived signal from them...
                SignalType refType1 = SignalType.Parse(Constants.SameAsReference, Constants.A1DerivedType);
                SignalType baseRef1 = SignalType.Parse(Constants.SameAsReference, Constants.M1DerivedType);
                SignalType refType2 = SignalType.Parse(Constants.SameAsReference, Constants.A2DerivedType);
                SignalType baseRef2 = SignalType.Parse(Constants.SameAsReference, Constants.M2DerivedType);

                Rereference(refType1, baseRef1);
                Rereference(refType2, baseRef2);
            }
        }

        private void Rereference(SignalType reference, SignalType target)
        {
            ISignal existingReference = this[reference];
            ISignal existingTarget = this[target];

            // A baseline is added only when both the reference and the target resolve. Each lookup
            // may itself derive and add a signal.
            if (existingReference != null && existingTarget != null)
            {
                BaselineSignal signal = new BaselineSignal();
                signal.Add(existingReference);
                signal.Add(existingTarget);
                signal.Initialize();

                this.Add(signal);
            }
        }

        public void ResetStartTimeCache()
        {
            Update();
            // Update can add derived signals, so it runs before the cache is cleared. The next
            // StartTime read then sees them.
            _cachedStartTime = null;
        }

        public Object MultipleInputSignals
        {
            get { return _DerivedSignals; }
            set { _DerivedSignals = value; }
        }

        public Periods ToPeriods(TimeSpan minimumDuration)
        {
            Periods ret;

            lock (_globalRecordingPeriodPadlock)
            {
                // The cache is rebuilt when it is missing, empty, or marked dirty. Dirty stays
                // true while any raw signal is online, so a live recording is re-merged on every
                // call.
                if (_periodCache == null || _periodCache.Count == 0 || _globalRecordingPeriodDirty)
                {
                    _periodCache = new Periods();
                    
                    // Add in sessions...
                    List<ISignal> signalsWithMonsterSessionLists = new List<ISignal>();
                    // Only raw and dynamic signals contribute sessions. Derived signals are left
                    // out, so their periods never widen the recording.
                    foreach (ISignal signal in _signals.ToArray())
                    {
                        if (signal.SourceType == SourceType.Dynamic || signal.SourceType == SourceType.Raw)
                        {
                            // Enumerating very long session lists is way too slow
                            // so such signals are only used as a fallback...
                            if (signal.Sessions.Count > 100)
                            {
                                signalsWithMonsterSessionLists.Add(signal);
                            }
                            else
                            {
                                AddSessions(_periodCache, signal);
                            }
                        }
                    }

                    // if no sessions were found, we start with the one with 
                    // the monster session list to fill up session gaps...
                    if (_periodCache.IsEmpty && signalsWithMonsterSessionLists.Count > 0)
                        AddSessions(_periodCache, signalsWithMonsterSessionLists[0]);

                    // Keep recalculating while raw signals are online...
                    _globalRecordingPeriodDirty = IsOnline(true);
                }

                // A zero minimum duration copies the cache unfiltered. Any other value keeps only
                // periods at least that long. For example, a minimum of 5 minutes drops a 3-minute
                // period and keeps a 5-minute one.
                if (minimumDuration == TimeSpan.Zero)
                    ret = new Periods(_periodCache, null);
                else
                    ret = new Periods(_periodCache, p => p.Duration >= minimumDuration);
            }

            return ret;
        }

        public Periods ToPeriods()
        {
            // The setting is read in minutes. For example, a value of 10 becomes a 10-minute
            // minimum, so shorter periods are filtered out.
            return ToPeriods(TimeSpan.FromMinutes(Constants.Settings.MinimumAnalysisRegionDuration));
        }

        private static void AddSessions(Periods periodCache, ISignal signal)
        {
            foreach (Period period in signal.Sessions.ToPeriods())
            {
                // Periods starting at DateTime.MinValue are skipped. Each kept period is cloned
                // before being merged, so the cache never holds the signal's own period objects.
                if (period.From != DateTime.MinValue)
                {
                    periodCache.OrWith(period.Clone());
                }
            }
        }

        #endregion
    }
}
