/*
 * Builds a derived signal of the delay between EKG R peaks and pleth pulse points, which the base
 * class caches to file. SetSignals (or the two setters) picks and registers the EKG and pleth
 * sources. OnInitialize then takes the pleth sampling rate. ProcessSession walks the time both
 * sources share in windows of up to 360 seconds. For each window ProcessData fills two timestamp
 * lists, and ProcessTimeStamps pairs them, writes the held delay as output samples and clears the
 * lists. _lastTimeStamp, _lastDiff and _currentStartTime carry state from window to window, so
 * windows must be handled in time order.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using Lorvitor.ComponentModel;
using Lorvitor.ApplicationModel;
using BraneRix.DataEngine;
using BraneRix.DataEngine.DerivedSignals;
using BraneRix.DetectorLibrary.Components;
using BraneRix.DetectorLibrary.SignalProcessors;
using BraneRix.SignalProcessing;
using BraneRix.SignalProcessing.Base;
using BraneRix.SignalProcessing.Filter;
using BraneRix.SignalProcessing.Filter.Designer;
using BraneRix.SignalProcessing.Windowing;
using BraneRix.PSGPTT.Properties;

namespace BraneRix.PSGPTT
{
    internal class PTTDerivedSignal : CachedFileDerivedSignal, ISignalsProvider
    {
        /// <summary>
        /// ApplyProperties reads settings from a PropertyBag under these keys. PopulateProperties
        /// writes the same five names as literal strings, so a renamed key must be changed in both
        /// places.
        /// </summary>
        internal static class Schema
        {
            internal const string MinimumPTT = "MinimumPTT";
            internal const string MaximumPTT = "MaximumPTT";
            internal const string MaximumChange = "MaximumChange";
            internal const string PlethThreshold = "PlethThreshold";
            internal const string PlethTimeOffset = "PlethTimeOffset";
        }

        /// <summary>
        /// Time of the last R peak that was paired with a pleth point. The next block of output
        /// samples starts at this time's sample index. ProcessSession resets it to the session
        /// start.
        /// </summary>
        private DateTime _lastTimeStamp = DateTime.MinValue;
        private ISignal _plethSignal;
        private ISignal _ekgSignal;
        /// <summary>
        /// Accepted pleth-minus-EKG delay in seconds, with both bounds exclusive. With the defaults
        /// a delay of 0.35 s pairs, while 0.1 s or 0.8 s does not.
        /// </summary>
        private double _minimumDifference = 0.1;
        private double _maximumDifference = 0.8;
        /// <summary>
        /// Largest step, in seconds, that _lastDiff may take at a single pairing.
        /// </summary>
        private double _maximumPerSampleChange = 0.1;
        private double _plethThreshold = 0.5;
        /// <summary>
        /// Seconds added to every pleth timestamp; ApplyProperties accepts any double here,
        /// negative values included.
        /// </summary>
        private double _plethTimeOffset;
        /// <summary>
        /// Origin for the pleth timestamps and for the output sample indices; it is set to the
        /// session start.
        /// </summary>
        private DateTime _currentStartTime;
        /// <summary>
        /// Delay value currently being written out. In a fresh instance it is 0 until the first
        /// pairing, and ProcessSession does not reset it.
        /// </summary>
        private double _lastDiff;
        private ISession _sourceSession;

        public override String GetSignalID()
        {
            return "BraneRix.PTTDerivedSignal";
        }

        public double PhysicalMaximum
        {
            get { return 10; }
        }

        public double PhysicalMinimum
        {
            get { return -10; }
        }

        //保存配置信息
        protected void PopulateProperties(PropertyBag properties)
        {
            // A null bag is ignored and nothing is written.
            if (properties == null)
                return;

            properties["MinimumPTT"] = _minimumDifference;
            properties["MaximumPTT"] = _maximumDifference;
            properties["MaximumChange"] = _maximumPerSampleChange;
            properties["PlethThreshold"] = _plethThreshold;
            properties["PlethTimeOffset"] = _plethTimeOffset;
        }

        protected void ApplyProperties(PropertyBag properties)
        {
            if (properties == null)
                return;

            // A stored value is used only when it is a double inside the given inclusive range;
            // otherwise the current field stays. For example, a MinimumPTT of 1.5 leaves 0.1 in
            // place. PlethThreshold is limited to 0.1–0.9.
            _minimumDifference = GetPropertyValue(Schema.MinimumPTT, _minimumDifference, 0, 1, properties);
            _maximumDifference = GetPropertyValue(Schema.MaximumPTT, _maximumDifference, 0, 1, properties);
            _maximumPerSampleChange = GetPropertyValue(Schema.MaximumChange, _maximumPerSampleChange, 0, 1, properties);
            _plethThreshold = GetPropertyValue(Schema.PlethThreshold, _plethThreshold, 0.1, 0.9, properties);
            _plethTimeOffset = GetPropertyValue(Schema.PlethTimeOffset, _plethTimeOffset, double.MinValue, double.MaxValue, properties);
        }

        private double GetPropertyValue(String key, double defaultValue, double minRange, double maxRange, PropertyBag properties)
        {
            var id = defaultValue;
            if (properties.ValueExists(key, typeof(double)))
            {
                var value = (double)properties[key];
                if (value >= minRange && value <= maxRange)
                {
                    id = value;
                }
            }
            return id;
        }

        /// <summary>
        /// Each get builds a new bag from the current fields, so editing the returned bag changes
        /// nothing until it is assigned back through set.
        /// </summary>
        public PropertyBag Properties
        {
            get
            {
                var properties = new PropertyBag();
                PopulateProperties(properties);
                return properties;
            }
            set { ApplyProperties(value); }
        }

        /// <summary>
        /// The setters of Type and Label discard their value, so these properties always report
        /// PTT.
        /// </summary>
        public SignalType Type
        {
            get { return SignalTypes.PTT; }
            set { }
        }

        public String Label
        {
            get { return "PTT"; }
            set { }
        }

        public string Units
        {
            get { return Resources.Second; }
        }

        /// <summary>
        /// Both setters store the source and register it with Add as it is; unlike SetSignals, they
        /// apply no EKG filtering.
        /// </summary>
        public void SetEKGSignal(ISignal signal)
        {
            _ekgSignal = signal;
            Add(signal);
        }

        public void SetPlethSignal(ISignal signal)
        {
            _plethSignal = signal;
            Add(signal);
        }

        /// <summary>
        /// Takes EKG and Pleth, falling back to Pleth2, from the set. It returns false without
        /// registering anything when either one is missing or either one is online, so only
        /// recorded data gets processed.
        /// </summary>
        public bool SetSignals(ISignals signals)
        {
            _ekgSignal = signals[SignalTypes.EKG];
            _plethSignal = signals[SignalTypes.Pleth];
            if (_plethSignal == null) _plethSignal = signals[SignalTypes.Pleth2];
            if (_ekgSignal == null || _plethSignal == null)
                return false;

            if (_ekgSignal.IsOnline || _plethSignal.IsOnline)
                return false;

            // Pleth is registered before the EKG. The EKG is wrapped in a SignalDisplayFilter
            // before it is added, so R-peak detection reads the filtered signal.
            Add(_plethSignal);
            _ekgSignal = new SignalDisplayFilter(_ekgSignal, 0.3, 70, true, false, false, false);
            Add(_ekgSignal);
            return true;
        }

        protected override bool OnInitialize()
        {
            SetSourceType(SourceType.Derived);
            // The output rate follows the pleth rate. _plethSignal must already be set by
            // SetSignals or SetPlethSignal; otherwise this dereference throws.
            SetSamplingRate(_plethSignal.Info.SamplingRate);
            // the newer base keeps the type, label, unit and range in its channel template (a copy of the first source's)
            var info = (ChannelTemplate)Info;
            info.Type = Type;
            info.Label = Label;
            info.Unit = Units;
            return true;
        }

        protected override void ProcessSession(ISession session)
        {
            _lastTimeStamp = session.StartTime;
            _sourceSession = session;
            _currentStartTime = session.StartTime;
            var startOffset = session.StartTime;
            var ekgTimeOffset = TimeSpan.Zero;
            var isDone = true;

            // The locators, the filter and the dropper are created once per session, and every
            // window is fed through the same instances in order.
            var rTopLocator = new RTopLocator(_ekgSignal.Info.SamplingRate, 0, 5e-05);
            var plethLocator = new PlethLocator(_plethThreshold, 0, true);
            var ekgTimeStamps = new List<DateTime>();
            var plethTimeStamps = new List<DateTime>();
            var windowFilter = FIRWindowFilterDesigner.LowPass(_plethSignal.Info.SamplingRate, 1, WindowType.Hamming, 200);
            var sampleDropper = new SampleDropper(100);

            // R-peak offsets are added to the session start, so every EKG timestamp is an absolute
            // time.
            rTopLocator.RTopFound += (sender, args) => ekgTimeStamps.Add(session.StartTime + args.Offset);

            while (isDone)
            {
                // New work is done only while the start point lies more than 20 seconds before the
                // session's current stop time; otherwise control goes to the online check.
                if (startOffset < session.StopTime.AddSeconds(-20))
                {
                    var sessionRange = new Period(startOffset, session.StopTime);
                    var advanced = false;

                    if (!sessionRange.IsEmpty)
                    {
                        if (sessionRange.Duration.TotalSeconds > 1)
                        {
                            // Narrows the pending range with & to the sessions of both sources.
                            var ranges = Sources[0].Sessions.ToPeriods() & sessionRange;
                            ranges = Sources[1].Sessions.ToPeriods() & ranges;
                            foreach (var range in ranges)
                            {
                                // Splits each range into windows of at most 360 seconds and trims
                                // the last one to the range end. For example, 0–800 s gives 0–360,
                                // 360–720 and 720–800.
                                for (var i = range.From; i < range.To; i = i.AddSeconds(360))
                                {
                                    var j = i.AddSeconds(360);
                                    if (j > range.To)
                                        j = range.To;

                                    ProcessData(new Period(i, j), rTopLocator, plethLocator, plethTimeStamps, range.From);
                                    
                                    // Pairing runs after every window, so timestamps do not pile
                                    // up over a whole range.
                                    ProcessTimeStamps(ekgTimeStamps, plethTimeStamps, windowFilter, sampleDropper, ref ekgTimeOffset);

                                    if (Cancel)
                                        return;
                                }
                            }

                            if (!ranges.IsEmpty)
                            {
                                // The next pass starts at the end of the span enclosing the ranges
                                // just processed.
                                startOffset = ranges.Enclosing.To;
                                advanced = true;
                            }

                            if (Cancel)
                            {
                                return;
                            }
                        }
                        // Goes back to the loop start without the online check or sleep when new
                        // data was processed; otherwise falls through to the online check.
                        if (advanced) continue;
                    }
                }

                // While SessionOnline reports true, waits a second and checks for new data again.
                // Once it reports false with nothing new processed, the loop ends.
                if (SessionOnline(session))
                {
                    System.Threading.Thread.Sleep(1000);
                }
                else
                {
                    isDone = false;
                }
            }
        }

        /// <summary>
        /// Reads the period from each source in blocks of up to 10000 samples. EKG blocks go to
        /// rTopLocator, whose RTopFound handler fills the EKG list. The pleth positions that
        /// plethLocator returns are turned into timestamps here.
        /// </summary>
        private void ProcessData(Period period, RTopLocator rTopLocator, PlethLocator plethLocator, List<DateTime> plethTimeStamps, DateTime startTime)
        {
            var ekgSession = _ekgSignal.Sessions.FromTime(period.From);
            var plethSession = _plethSignal.Sessions.FromTime(period.From);

            // Each session converts the period into its own sample indices, so EKG and pleth can
            // have different rates.
            var startIndex = ekgSession.DateToIndex(period.From);
            var stopIndex = ekgSession.DateToIndex(period.To);

            while (startIndex < stopIndex)
            {
                var count = Math.Min(stopIndex - startIndex, 10000);
                var ekgSamples = ekgSession.ReadSamples(startIndex, count, ReadOptions.None);
                rTopLocator.Process(ekgSamples);
                startIndex += count;
            }

            startIndex = plethSession.DateToIndex(period.From);
            stopIndex = plethSession.DateToIndex(period.To);
            while (startIndex < stopIndex)
            {
                var count = Math.Min(stopIndex - startIndex, 10000);
                var plethSamples = plethSession.ReadSamples(startIndex, count, ReadOptions.None);
                var plethTicks = plethLocator.Process(plethSamples);
                foreach (var sampleCount in plethTicks)
                {
                    var ticks = (double)sampleCount;
                    if (double.IsNaN(ticks)) continue;
                    // A position counts as samples since _currentStartTime. At 256 Hz with no
                    // offset, 2560 gives a time 10 s after the session start.
                    plethTimeStamps.Add(_currentStartTime.AddSeconds(_plethTimeOffset + ticks / plethSession.SamplingRate));
                }
                startIndex += count;
            }
        }

        /// <summary>
        /// Pairs each R peak with the first later pleth point inside the accepted delay range. For
        /// each pairing it writes output samples and updates _lastDiff.
        /// </summary>
        private void ProcessTimeStamps(List<DateTime> ekgTimeStamps, List<DateTime> plethTimeStamps, IFilter filter, SampleDropper dropper, ref TimeSpan timeOffset)
        {
            // If either list is empty, both lists are kept as they are, so they can pair with data
            // from the next window.
            if (ekgTimeStamps.Count == 0 || plethTimeStamps.Count == 0) return;
            var plethIndex = 0;
            // plethIndex is not reset for each R peak, so pleth points are consumed in order. A
            // point that lies before an R peak, or less than _minimumDifference after it, is
            // passed over for good.
            foreach (var ekgTimeStamp in ekgTimeStamps)
            {
                for (; (plethIndex < plethTimeStamps.Count); plethIndex++)
                {
                    var diff = plethTimeStamps[plethIndex] + timeOffset - ekgTimeStamp;
                    if (diff.TotalSeconds > _minimumDifference && diff.TotalSeconds < _maximumDifference)
                    {
                        var startSpan = ekgTimeStamp - _currentStartTime;
                        // Fills from the sample of the previous paired R peak up to this one with
                        // the old _lastDiff. At 256 Hz, a last peak at 10 s and this one at 10.8 s
                        // give indices 2560 and 2764, so 204 samples are written. The new delay
                        // only shows up in the next interval.
                        var startIndex = (long)(startSpan.TotalSeconds * Info.SamplingRate);
                        var originalStartIndex = (long)((_lastTimeStamp - _currentStartTime).TotalSeconds * Info.SamplingRate);
                        var originalTime = _currentStartTime.AddSeconds(originalStartIndex / Info.SamplingRate);
                        var sampleCount = startIndex - originalStartIndex;
                        // A count of zero or less writes nothing, but _lastTimeStamp still moves
                        // on.
                        if (sampleCount > 0)
                        {
                            WriteSamplesIfNoneOverlapActive(originalTime, dropper.Process(filter.Process(new DoubleVector((int)sampleCount, _lastDiff))), _sourceSession);
                        }

                        _lastTimeStamp = ekgTimeStamp;
                        // Large jumps are approached in steps. With _lastDiff 0.2, a delay of 0.45
                        // and a limit of 0.1, _lastDiff becomes 0.3, then 0.4 at the next such
                        // pairing.
                        var temp = diff.TotalSeconds - _lastDiff;
                        if (Math.Abs(temp) > _maximumPerSampleChange)
                        {
                            //Gradually allow the window to have a step change no greater than 
                            // 1 sample of change at a time.
                            if (temp > 0)
                            {
                                _lastDiff += _maximumPerSampleChange;
                            }
                            else
                            {
                                _lastDiff -= _maximumPerSampleChange;
                            }
                        }
                        else
                        {
                            _lastDiff = diff.TotalSeconds;
                        }
                        // Consumes the matched pleth point so that it cannot pair with a later R
                        // peak.
                        plethIndex++;
                        break;
                    }
                    else if (diff.TotalSeconds >= _maximumDifference)
                    {
                        // This pleth point is at or past the maximum delay, so it belongs to a
                        // later beat and is left for the next R peak.
                        break;
                    }
                }
            }

            // Both lists are cleared after every window. The last R peak is kept only when it is
            // later than the last pleth point, so it can still pair with pleth from the next
            // window.
            var addLastTimeStamp = false;
            var lastEKG = ekgTimeStamps[ekgTimeStamps.Count - 1];

            if (ekgTimeStamps[ekgTimeStamps.Count - 1] > plethTimeStamps[plethTimeStamps.Count - 1]) addLastTimeStamp = true;

            ekgTimeStamps.Clear();
            plethTimeStamps.Clear();

            if (addLastTimeStamp) ekgTimeStamps.Add(lastEKG);
        }

        /// <summary>
        /// Returns the mean pleth-minus-EKG delay over all delays between 0 and 1 s, and outputs
        /// the mean interval between consecutive R peaks. Each result is zero unless more than 100
        /// values were gathered.
        /// </summary>
        private TimeSpan GetInitialOffset(List<DateTime> ekgTimeStamps, List<DateTime> plethTimeStamps, out TimeSpan averageRRInterval)
        {
            var values = new List<TimeSpan>();
            var plethIndex = 0;
            var sumOfDifferences = TimeSpan.Zero;
            var lastTimeStamp = DateTime.MinValue;
            var averageDivisor = 0;
            var firstTimeStamp = true;
            foreach (var ekgTimeStamp in ekgTimeStamps)
            {
                for (; plethIndex < plethTimeStamps.Count; plethIndex++)
                {
                    var value = plethTimeStamps[plethIndex] - ekgTimeStamp;
                    // A match does not stop the scan: every pleth point 0–1 s after the R peak is
                    // collected, up to the first one at least _maximumDifference later.
                    if (value.TotalSeconds > 0 && value.TotalSeconds < 1.0)
                    {
                        values.Add(value);
                    }
                    else if (value.TotalSeconds >= _maximumDifference)
                    {
                        break;
                    }
                }
                // The first R peak only sets the reference. Each later one adds its gap from the
                // previous peak and counts one interval.
                if (firstTimeStamp)
                {
                    lastTimeStamp = ekgTimeStamp;
                    firstTimeStamp = false;
                }
                else
                {
                    sumOfDifferences += ekgTimeStamp - lastTimeStamp;
                    lastTimeStamp = ekgTimeStamp;
                    averageDivisor++;
                }
            }

            if (averageDivisor > 100)
            {
                averageRRInterval = TimeSpan.FromSeconds(sumOfDifferences.TotalSeconds / averageDivisor);
            }
            else
            {
                averageRRInterval = TimeSpan.Zero;
            }

            // With 100 or fewer delays the offset is zero; otherwise it is their plain mean.
            if (values.Count <= 100) return TimeSpan.Zero;

            var totalSum = TimeSpan.Zero;
            var divisor = 0;
            foreach (var time in values)
            {
                totalSum += time;
                divisor++;
            }
            return TimeSpan.FromSeconds(totalSum.TotalSeconds / divisor);
        }
    }
}
