/*
 * Caches a signal's drawn polygon as fixed-width pixel strips, adding just the ranges the visible
 * area needs and evicting strips that lie more than one strip width off screen. SetScreenRange
 * drives it. A zoom change clears everything, and missing strips are then either computed
 * synchronously per session or added as empty placeholders whose work items go to the
 * PolygonFetcher thread. Results come back through IWorkDone.WorkDone, which copies them into the
 * placeholder, and through UpdatePartWithNewData, which re-splits or merges a part by session.
 * Both report changes to the owner, and min/max over ready parts is cached until data, range or
 * zoom changes.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using log4net;
using Lorvitor.ApplicationModel;
using Lorvitor.ComponentModel;
using Lorvitor.ComponentModel.UI;

namespace BraneRix.UI.Core.Polygons
{
    /// <summary>
    /// Keep part of a polygon based on given range.
    /// </summary>
    public class PolygonCache : IWorkDone
    {
        private static readonly ILog _logger = LogManager.GetLogger(typeof(PolygonCache));
        private readonly ITimeAxis _timeAxis;
        private readonly IValueAxis _valueAxis;
        private readonly ISignal _signal;
        private readonly SortedDictionary<long, PolygonPart> _parts;
        private bool _calculateInBackground;
        /// <summary>
        /// -1 marks min/max as not yet computed; GetPolygonMinMax fills the values in, and new
        /// data, a new range or a new zoom resets them.
        /// </summary>
        private double _cachedMin = -1;
        private double _cachedMax = -1;
        private INotifyAsynchWorkDone _notifyAsyncLoadDone;
        private readonly IPolygonCacheOwner _parent;
        /// <summary>
        /// Zoom seen at the last SetScreenRange; it starts at 0, so the first call counts as a zoom
        /// change and clears the cache unless the axis also reports 0.
        /// </summary>
        private double _pixelsPerSeconds;
        private readonly PolygonFetcher _fetcher;
        private int _partDefaultSize;
        /// <summary>
        /// Set when samples are more than 100 pixels apart, in which case GetCachedParts returns
        /// every part regardless of range.
        /// </summary>
        private bool _slowSignal;

        public PolygonCache(IPolygonCacheOwner parent, ITimeAxis timeAxis, IValueAxis valueAxis, ISignal signal, PolygonFetcher fetcher)
        {
            _fetcher = fetcher;
            _parent = parent;
            _calculateInBackground = false;
            _timeAxis =  timeAxis;
            _valueAxis = valueAxis;
            _signal = signal;
            _parts = new SortedDictionary<long, PolygonPart>();
            SetPartDefaultSize();
          }

        public IEnumerable<PolygonPart> GetPolygon(Range drawRange)
        {
            return GetCachedParts(drawRange);
        }

        public Period ScreenPeriod { get; private set; }
        private void FillCache(Range range)
        {
            // The period uses the requested range before rounding, so the session lookup below
            // covers what is actually on screen.
            ScreenPeriod = new Period(_timeAxis.PixelToDate(range.Start), _timeAxis.PixelToDate(range.Stop));

            // Example with part size 100: range 130..370 becomes 100..400, with the start rounded
            // down and the stop rounded down and then pushed one part further.
            range = new Range(range.Start - (range.Start % _partDefaultSize), range.Stop - (range.Stop % _partDefaultSize) + _partDefaultSize);
            // With parts already cached, only the side that sticks out is fetched; for example,
            // 100..400 against a cache spanning 200..500 becomes 100..200.
            if(!IsEmpty)
            {
                if (range.Start < CacheScreenRange.Start)
                {
                    range = new Range(range.Start, CacheScreenRange.Start);
                }
                if (range.Stop > CacheScreenRange.Stop)
                {
                    range = new Range(CacheScreenRange.Stop, range.Stop);
                }
            }

            var sessions = _signal.Sessions.InPeriod(ScreenPeriod);
            // With no session in view, a null session still lets background mode create
            // placeholders; synchronous mode adds nothing for a null session.
            if (sessions.Length == 0)
            {
                AddPart(null, range);
                return;
            }

            foreach (var session in sessions)
            {
                AddPart(session, range);
            }
        }

        public Range CacheScreenRange
        {
            get
            {
                if (_parts.Count == 0)
                {
                    return new Range(0, 0);
                }
                return new Range(_parts.Values.First().Screen.Start, _parts.Values.Last().Screen.Stop);
            }
        }

        private void AddPart(ISession session, Range range)
        {
            if (_calculateInBackground)
            {
                var start = range.Start;
                // The loop includes range.Stop, so 100..400 with size 50 gives seven strips
                // starting at 100, 150 and so on up to 400, the last one reaching 450.
                while (start <= range.Stop)
                {
                    var workItem = new CacheWorkItem();
                    workItem.PixelFrom = start;
                    workItem.PixelTo = (start + _partDefaultSize);
                    var fromTime = _timeAxis.PixelToDate(workItem.PixelFrom);
                    var toTime = _timeAxis.PixelToDate(workItem.PixelTo);
                    // Strips outside the session's time span are skipped, and a null session
                    // accepts every strip.
                    if ((session == null) || (new Period(session.StartTime, session.StopTime).Overlaps(new Period(fromTime, toTime))))
                    {
                        workItem.Session = session;
                        workItem.Owner = _parent;
                        workItem.TimeAxisMin = _timeAxis.Min;
                        workItem.PixelsPerSecond = _timeAxis.PixelsPerSeconds;
                        workItem.ValueMax = _valueAxis.High;
                        workItem.ValueScale = _valueAxis.Scale;
                        workItem.Receiver = this;
                        workItem.NotifyDone = _notifyAsyncLoadDone;
                        // The empty placeholder goes into the cache right away so the range counts
                        // as covered; WorkDone later copies the computed polygon into this same
                        // object.
                        var part = new PolygonPart(new Range(start, start + _partDefaultSize));
                        InternalAddPart(part);
                        workItem.Parent = part;
                        _fetcher.AddWorkItem(workItem);
                    }
                    start += _partDefaultSize;
                }
            }
            else
            {
                if (session != null)
                {
                    var start = range.Start;
                    while (start <= range.Stop)
                    {
                        // Each strip is computed on the calling thread and ends one pixel past the
                        // next strip's start, so neighbouring strips overlap by one pixel.
                        var subPart = PolygonHelper.CalculatePolygon(GatherSampleValues, start, (start + _partDefaultSize) + 1, _timeAxis.PixelsPerSeconds,
                                                     MinGapBetweenSampleEllipses, _valueAxis.Scale, _valueAxis.High,
                                                     _timeAxis.Min, session);
                        InternalAddPart(subPart);
                        start += _partDefaultSize;
                    }
                }
            }
        }

        private void InternalAddPart(PolygonPart newPart)
        {
            var key = newPart.GetOrderKey();
            // Removing before adding replaces a part with the same key instead of letting
            // SortedDictionary.Add throw on the duplicate.
            _parts.Remove(key);
            _parts.Add(key, newPart);
        }

        public bool IsScaled
        {
            get { return _parts.Values.Any(a=> a.ScaleFactor != 0);}
        }

        public void ScalePolygon(double scale)
        {
            _parts.Values.ToList().ForEach(a => a.ScalePolygon(scale));
        }

        public void GetPolygonMinMax(out double min, out double max)
        {
            // If the real min and max are both -1, they match the sentinel and are recomputed on
            // every call.
            if((_cachedMin != -1) && (_cachedMax != -1))
            {
                min = _cachedMin;
                max = _cachedMax;
                return;
            }

            // When no part is ready, the results stay at double.MaxValue and double.MinValue, and
            // those values are cached as well.
            min = double.MaxValue;
            max = double.MinValue;
            var values = _parts.Values.ToArray();

            foreach(var p in values)
            {
                if (!p.IsReady) continue;
                min = Math.Min(min, p.ValueMin);
                max = Math.Max(max, p.ValueMax);
            }

            _cachedMax = max;
            _cachedMin = min;
        }
        
        public void SetScreenRange(Range screenRange)
        {
            // The owner's notifier is fetched on the first call and then handed to every
            // background work item.
            if (_notifyAsyncLoadDone == null && _parent != null)
            {
                _notifyAsyncLoadDone = _parent.NotifyAsyncWorkDone;
            }

            // If the zoom level change, invalidate the cache and repaint everything.
            if (_pixelsPerSeconds != _timeAxis.PixelsPerSeconds)
            {
                _cachedMin = -1;
                _cachedMax = -1;

                // Remember :-) Recalculate the min/max values for this polygon
                _pixelsPerSeconds = _timeAxis.PixelsPerSeconds;
                // Clear calls SetPartDefaultSize, which reads _pixelsPerSeconds, so the new zoom
                // has to be stored first for the slow-signal test to use it.
                Clear();
            }

            // Takes too long time to testdraw if we include the to pixels not on the screen.
            var throwOutRange = new Range(screenRange.Start - (_partDefaultSize), screenRange.Stop + (_partDefaultSize));
            // Kick out cache objects that are not used, keep a little outside the screen in the movement history.
            _parts.Where(a => !a.Value.Screen.Overlaps(throwOutRange)).ToList().ForEach(a =>
                                                                                            {
                                                                                                // Parts are kept if they overlap the screen widened
                                                                                                // by one part size on each side; for example, with
                                                                                                // size 100 and a screen of 0..800, a part must touch
                                                                                                // -100..900. Evicted parts are disposed, and ToList
                                                                                                // lets the dictionary change during the loop.
                                                                                                a.Value.Dispose();
                                                                                                _parts.Remove(a.Key);
                                                                                            }
                );

            // Start reading from new part off the signal
            if (IsEmpty || !CacheScreenRange.Contains(screenRange))
            {
                _cachedMin = -1;
                _cachedMax = -1;
                // Min/max is reset because new strips will change it, and FillCache adds only the
                // strips outside what the cache already spans.
                FillCache(screenRange);
            }
        }

        /// <summary>
        /// Fill list with polygon from given screen range.
        /// If there are no polygon cached for the given range, create it and store it in the cache.
        /// </summary>
        /// <param name="range"></param>
        private IEnumerable<PolygonPart> GetCachedParts(Range range)
        {
            // Returns the dictionary's own value collection rather than a snapshot, unlike Parts.
            if(_slowSignal)
            {
                // return all
                return _parts.Values;
            }
            // The filter is lazy, so it runs when the caller enumerates and sees the cache as it
            // is at that moment.
            return _parts.Values.Where(a=> a.Screen.Overlaps(range));
        }

        /// <summary>
        /// Clear the polygoncache and the view
        /// the View will be invalidate.
        /// </summary>
        public void Clear()
        {
            _parts.Values.ToList().ForEach(a => a.Dispose());
            _parts.Clear();
            SetPartDefaultSize();
        }

        public Boolean CalculateInBackground
        {
            get { return _calculateInBackground; }
            set
            {
                if (_calculateInBackground == value) return;
                // Switching mode disposes and drops every part; the size is set again after the
                // flag changes because Clear computed it from the old flag.
                Clear();
                _calculateInBackground = value;
                SetPartDefaultSize();
            }
        }

        public Boolean GatherSampleValues { get; set; }

        public Int32 MinGapBetweenSampleEllipses { get; set; }

        public bool IsEmpty
        {
            get { return _parts.Count == 0; }
        }

        /// <summary>
        /// This method is called by the work done thread when work is done.
        /// </summary>
        /// <param name="part"></param>
        public void UpdatePartWithNewData(PolygonPart part)
        {
            try
            {
                var newScreen = part.Screen;
                newScreen = new Range(newScreen.Start, newScreen.Stop);

                var newTimePeriod = new Period(_timeAxis.PixelToDate(newScreen.Start), _timeAxis.PixelToDate(newScreen.Stop));
                var sessions = _signal.Sessions.InPeriod(newTimePeriod);

                var newKey = part.GetOrderKey();

                // A part that was evicted or replaced after its work was queued is no longer in
                // the dictionary, so the result is ignored.
                if (!_parts.ContainsKey(newKey))
                {
                    return;
                }

                // With several sessions in the strip, the part is replaced by one polygon per
                // session, each under its own key; empty ones are skipped and each of the rest is
                // reported to the owner.
                if (sessions.Length > 1)
                {
                    _parts.Remove(newKey);
                    foreach (var session in sessions)
                    {
                        var subPart = PolygonHelper.CalculatePolygon(GatherSampleValues, newScreen.Start, newScreen.Stop, _timeAxis.PixelsPerSeconds, MinGapBetweenSampleEllipses,
                                                                     _valueAxis.Scale, _valueAxis.High, _timeAxis.Min, session);
                        
                        
                        if (subPart.IsEmpty) continue;
                        _parts[subPart.GetOrderKey()] = subPart;

                        if (_parent != null)
                            _parent.UpdatePart(subPart);
                    }
                }
                else
                {
                    // At most one session was found in the part
                    // join all subparts in single part
                    PolygonPart newPart = null;
                    // With zero sessions, newPart stays null and the cache is untouched. With one
                    // session, the result replaces the part only if it is non-empty and differs
                    // from the part.
                    foreach (var session in sessions)
                    {
                        var subPart = PolygonHelper.CalculatePolygon(GatherSampleValues, newScreen.Start, newScreen.Stop, _timeAxis.PixelsPerSeconds,
                                                                     MinGapBetweenSampleEllipses, _valueAxis.Scale, _valueAxis.High, _timeAxis.Min, session);

                        if (subPart.IsEmpty) continue;
                        
                        if (newPart == null)
                        {
                            newPart = subPart;
                        }
                        else
                        {
                            newPart.Join(subPart);
                        }
                    }

                    // all subparts is new... update the part
                    if (newPart != null && (!newPart.IsEmpty && !newPart.AreSame(part)))
                    {
                        _parts.Remove(newKey);
                        // The new part's order key may differ from the old one, so the old entry
                        // is removed explicitly first.
                        _parts[newPart.GetOrderKey()] = newPart;

                        if (_parent != null)
                            _parent.UpdatePart(newPart);
                    }
                }
            }
            catch (Exception e)
            {
                _logger.Error("Error updating polygoncache.", e);
            }
        }

        void IWorkDone.WorkDone(object workItem)
        {
            try
            {
                // Min/max is reset before anything else, so even a dropped result forces a
                // recount.
                _cachedMin = -1;
                _cachedMax = -1;
                // The pair comes from the fetcher: First is the computed polygon and Second is the
                // work item holding the placeholder.
                var fromOtherThread = (BraneRix.ComponentModel.Pair<PolygonPart, CacheWorkItem>)workItem;
                // Results for a placeholder marked Invalid are dropped, so it is neither updated
                // nor reported.
                if (fromOtherThread.Second.Parent.Invalid) return;
                var recieveFromOtherThread = fromOtherThread.First;

                // The placeholder keeps its dictionary entry and key, and only its contents are
                // replaced.
                fromOtherThread.Second.Parent.CopyFrom(recieveFromOtherThread);

                if (_parent != null)
                    _parent.UpdatePart(recieveFromOtherThread);
            }
            catch (Exception)
            {
                // nothing to see here...
            }
        }

        public IEnumerable<PolygonPart> Parts
        {
            // A snapshot array, so callers can enumerate it while the cache changes.
            get { return _parts.Values.ToArray(); }
        }

        public int PartsCount
        {
            get { return _parts.Count ; }
        }

        private void SetPartDefaultSize()
        {
            // In background mode _slowSignal keeps whatever value it had.
            if(_calculateInBackground)
            {
                _partDefaultSize = 50;
                return;
            }
            _partDefaultSize = 100;
            if(_signal != null)
            {
                // Example: at 2000 pixels per second and a 10 Hz signal, samples are 200 pixels
                // apart, which is above 100, so the signal counts as slow.
                if ((float)(_pixelsPerSeconds/_signal.Info.SamplingRate) > 100)
                {
                    _slowSignal = true;
                    return;
                }

                _slowSignal = false;
            }
        }
    }
}
