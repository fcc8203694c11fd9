/*
 * Keeps a cache of polygon parts, each a fixed-width pixel slice of one signal's plot, and can
 * compute them on a shared background thread. PolygonCacheF works out which pixel ranges the
 * current screen needs, drops parts that fall too far outside it, and fills the gaps either at
 * once through PolygonHelper or by queueing work items on a PolygonFetcherF. The fetcher takes
 * queued items in turn from each owner, computes the part, and hands the result back through the
 * item's NotifyDone object, which passes it on to the cache's IWorkDone.WorkDone. There the result
 * is copied into a placeholder part that was already added when the item was queued.
 */
using System;
using System.Linq;
using System.Threading;
using System.Collections.Generic;
using log4net;

using Lorvitor.ApplicationModel;
using Lorvitor.ComponentModel;
using Lorvitor.ComponentModel.UI;

namespace BraneRix.UI.Core.Polygons
{
    /// <summary>
    /// Fetching thread
    /// </summary>
    public class PolygonFetcherF
    {
        /// <summary>
        /// Shared by every fetcher instance; it is only used to log thread creation.
        /// </summary>
        private static ILog _logger = LogManager.GetLogger(typeof(PolygonFetcherF));

        /// <summary>
        /// Pending work per owner, in the order each owner queued it. Every read and write happens
        /// under _itemsLock, because AddWorkItem runs on callers' threads and Run on the fetcher
        /// thread.
        /// </summary>
        private readonly Dictionary<object, List<CacheWorkItemF>> _items;
        /// <summary>
        /// Wakes the fetcher thread when work arrives or on Dispose.
        /// </summary>
        private EventWaitHandle _waitHandle;
        private Thread _fetcherThread;
        private readonly object _itemsLock = new object();
        /// <summary>
        /// Cleared by Dispose; Run checks it once per loop pass.
        /// </summary>
        private bool _run = true;

        public PolygonFetcherF()
        {
            _items = new Dictionary<object, List<CacheWorkItemF>>();
        }

        /// <summary>
        /// Called lazily by the first AddWorkItem. The event starts signalled, so the thread's
        /// first wait returns at once. As a background thread it does not keep the process alive.
        /// </summary>
        private void InitializeFetcherThead()
        {
            _waitHandle = new AutoResetEvent(true);
            _logger.DebugFormat("Creating thread.");
            _fetcherThread = new Thread(Run);
            _fetcherThread.IsBackground = true;
            _fetcherThread.Priority = ThreadPriority.BelowNormal;
            _fetcherThread.Start();
        }

        /// <summary>
        /// Queues the item under its Owner and signals the thread. Items from one owner are handled
        /// in order, and owners take turns.
        /// </summary>
        public void AddWorkItem(CacheWorkItemF item)
        {
            if (_fetcherThread == null)
                InitializeFetcherThead();

            lock (_itemsLock)
            {
                if (!_items.ContainsKey(item.Owner))
                    _items.Add(item.Owner, new List<CacheWorkItemF>());

                _items[item.Owner].Add(item);
            }
            _waitHandle.Set();
        }

        /// <summary>
        /// Fetcher thread loop. Each pass takes at most one item, from the key at position index,
        /// then moves index on. With owners A and B both holding items, the passes go A, B, A, B.
        /// When index runs past the key count it wraps to 0. If no item is taken on a pass, the
        /// thread blocks until AddWorkItem or Dispose sets the event.
        /// </summary>
        private void Run()
        {
            int index = 0;
            while (_run)
            {
                CacheWorkItemF workItem = null;
                lock (_itemsLock)
                {
                    int n = 0;

                    if (index >= _items.Keys.Count)
                        index = 0;

                    // Keys whose lists are empty are collected here and removed after the loop,
                    // since a dictionary cannot change while it is being enumerated.
                    List<object> removalKeys = new List<object>();

                    foreach (object key in _items.Keys)
                    {
                        if (n != index)
                        {
                            ++n;
                            continue;
                        }

                        // The next pass moves on to the next owner, whether or not this one
                        // yielded an item.
                        index++;
                        List<CacheWorkItemF> larr = _items[key];
                        if (larr.Count > 0)
                        {
                            workItem = larr[0];
                            larr.RemoveAt(0);
                            if (larr.Count == 0)
                                removalKeys.Add(key);

                            break;
                        }
                        else
                        {
                            removalKeys.Add(key);
                            break;
                        }
                    }

                    foreach (object key in removalKeys)
                        _items.Remove(key);
                }

                // The lock is released before the polygon is calculated, so callers can keep
                // queueing while the work runs.
                if (workItem != null)
                {
                    // Items whose placeholder part has been marked Invalid since they were queued
                    // are dropped without being calculated.
                    if (!workItem.Parent.Invalid)
                    {
                        PolygonPartF part =
                           PolygonHelper.CalculatePolygonF(false,
                                                           workItem.PixelFrom,
                                                           workItem.PixelTo,
                                                           workItem.PixelsPerSecond,
                                                           workItem.ValueScale,
                                                           workItem.ValueMax,
                                                           workItem.TimeAxisMin,
                                                           workItem.Session,
                                                           workItem.Artifacts);

                        // The result goes back paired with its work item, so the receiver can find
                        // the placeholder part in workItem.Parent.
                        workItem.NotifyDone.NotifyWorkDone(workItem.Receiver,
                                                           new BraneRix.ComponentModel.Pair<PolygonPartF, CacheWorkItemF>(part, workItem));
                    }
                }
                else
                {
                    // wait if there is nothing to do (when we can't get an item)
                    _waitHandle.WaitOne();
                }
            }
        }

        /// <summary>
        /// Stops the loop by clearing _run and waking the thread so it sees the flag. It waits for
        /// the thread to end before closing the event. Nothing happens if the thread was never
        /// started or has already ended.
        /// </summary>
        public void Dispose()
        {
            if (_fetcherThread != null && _fetcherThread.IsAlive)
            {
                _run = false;
                _waitHandle.Set();
                _fetcherThread.Join();
                _waitHandle.Close();
            }
        }
    }

    ///<summary>
    /// Class that handles cache at parent class
    ///</summary>
    public class PolygonCacheF : IWorkDone
    {
        /// <summary>
        /// One cache per signal. It holds parts sorted by Screen.Start, and its pixel coordinates
        /// depend on the time axis's current PixelsPerSeconds.
        /// </summary>
        private readonly ITimeAxis _timeAxis;
        private readonly IValueAxis _valueAxis;
        private readonly ISignal _signal;
        /// <summary>
        /// Sorted by Screen.Start; see InternalAddPart.
        /// </summary>
        private readonly List<PolygonPartF> _parts;
        private bool _calculateInBackground;
        private INotifyAsynchWorkDone _notifyAsyncLoadDone;
        private readonly IPolygonCacheOwnerF _parent;
        /// <summary>
        /// The zoom level the parts were built for. SetScreenRange compares it with the time axis
        /// to detect a zoom change.
        /// </summary>
        private double _pixelsPerSeconds;
        private readonly PolygonFetcherF _fetcher;
        private bool _gatherSampleValues;
        /// <summary>
        /// Width of each part in pixels: 50 in background mode and 100 otherwise. Set by
        /// SetPartDefaultSize.
        /// </summary>
        private int _partDefaultSize;
        /// <summary>
        /// When set, GetCachedParts returns every cached part, not only those overlapping the draw
        /// range.
        /// </summary>
        private bool _slowSignal = false;

        /// <summary>
        /// -1 in both fields means the min/max is not cached yet. GetPolygonMinMax recomputes it,
        /// and a screen change, a zoom change or a finished background part resets it.
        /// </summary>
        private double _cachedMin = -1d;
        private double _cachedMax = -1d;

        public PolygonCacheF(IPolygonCacheOwnerF parent,
                                      ITimeAxis timeAxis,
                                      IValueAxis valueAxis,
                                      ISignal signal,
                                      PolygonFetcherF fetcher)
        {
            _fetcher = fetcher;
            _parent = parent;
            _calculateInBackground = false;
            _timeAxis = timeAxis;
            _valueAxis = valueAxis;
            _signal = signal;
            _parts = new List<PolygonPartF>();
            SetPartDefaultSize();
        }

        public void Close()
        {
        }

        public IEnumerable<PolygonPartF> GetPolygon(Range drawRange)
        {
            return GetCachedParts(drawRange);
        }

        /// <summary>
        /// Snaps the range outward to part boundaries. With size 100, the range 130..370 becomes
        /// 100..400. If the cache is not empty, only one uncovered side is filled. When the start
        /// lies before the cache it is cut to end at the cache start; otherwise, when the end lies
        /// past the cache, it is cut to begin at the cache end. With cache 100..400 and request
        /// 0..600, that gives 0..100. Each session in the period gets its own parts. With no
        /// session, AddPart is called with null.
        /// </summary>
        private void FillCache(Range range, List<(DateTime start, DateTime stop)> artifacts)
        {
            range = new Range(range.Start - (range.Start % _partDefaultSize), range.Stop - (range.Stop % _partDefaultSize) + _partDefaultSize);
            if (!IsEmpty)
            {
                if (range.Start < CacheScreenRange.Start)
                    range = new Range(range.Start, CacheScreenRange.Start);
                if (range.Stop > CacheScreenRange.Stop)
                    range = new Range(CacheScreenRange.Stop, range.Stop);
            }

            DateTime from = _timeAxis.PixelToDate(range.Start);
            DateTime to = _timeAxis.PixelToDate(range.Stop);

            ISession[] searchResult = _signal.Sessions.InPeriod(new Period(from, to));
            if (searchResult.Length == 0)
                AddPart(null, range, null);
            else
            {
                foreach (ISession session in searchResult)
                    AddPart(session, range, artifacts);
            }
        }

        /// <summary>
        /// Spans from the first part's start to the last part's stop. This relies on _parts being
        /// sorted, and it throws on an empty cache, so callers check IsEmpty first.
        /// </summary>
        public Range CacheScreenRange
        {
            get
            {
                return new Range(_parts[0].Screen.Start, _parts[_parts.Count - 1].Screen.Stop);
            }
        }

        /// <summary>
        /// The loop includes range.Stop, so 0..100 with size 50 produces the chunks 0-50, 50-100
        /// and 100-150. In background mode an empty placeholder part is added at once and its work
        /// item queued. This happens for the last session, or with no session, or where the
        /// session's time period overlaps the chunk. In foreground mode parts are computed here,
        /// and a null session adds nothing.
        /// </summary>
        private void AddPart(ISession session, Range range, List<(DateTime start, DateTime stop)> artifacts)
        {
            if (_calculateInBackground)
            {
                // this code is used when only calculating in background. 
                bool isLastSession = session == null || session == _signal.Sessions[_signal.Sessions.Count - 1];
                long from = range.Start;
                for (; from <= range.Stop; from += _partDefaultSize)
                {
                    CacheWorkItemF workItem = new CacheWorkItemF();
                    workItem.PixelFrom = from;
                    workItem.PixelTo = from + this._partDefaultSize;

                    DateTime bdt = _timeAxis.PixelToDate(workItem.PixelFrom);
                    DateTime edt = _timeAxis.PixelToDate(workItem.PixelTo);

                    if (isLastSession || new Period(session.StartTime, session.StopTime).Overlaps(new Period(bdt, edt)))
                    {
                        workItem.Session = session;
                        workItem.Owner = this._parent;
                        workItem.TimeAxisMin = this._timeAxis.Min;
                        workItem.PixelsPerSecond = this._timeAxis.PixelsPerSeconds;
                        workItem.ValueMax = _valueAxis.High;
                        workItem.ValueScale = _valueAxis.Scale;
                        workItem.Receiver = this;
                        workItem.NotifyDone = _notifyAsyncLoadDone;
                        workItem.Artifacts = artifacts;
                        PolygonPartF part = new PolygonPartF(new Range(from, from + this._partDefaultSize));
                        // The placeholder is added before the item is queued, so WorkDone can copy
                        // the result into a part that is already in _parts.
                        InternalAddPart(part);
                        workItem.Parent = part;
                        this._fetcher.AddWorkItem(workItem);
                    }
                }
            }
            else
            {
                if (session != null)
                {
                    long from = range.Start;
                    for (; from <= range.Stop; from += _partDefaultSize)
                    {
                        PolygonPartF part = PolygonHelper.CalculatePolygonF(_gatherSampleValues,
                                                                            from,
                                                                            from + _partDefaultSize,
                                                                            _timeAxis.PixelsPerSeconds,
                                                                            _valueAxis.Scale,
                                                                            _valueAxis.High,
                                                                            _timeAxis.Min,
                                                                            session,
                                                                            artifacts);
                        InternalAddPart(part);
                    }
                }
            }
        }

        /// <summary>
        /// Inserts before the first part that starts later, which keeps the list sorted by
        /// Screen.Start. A part whose start equals an existing start goes after it, and a part that
        /// starts later than all others is appended.
        /// </summary>
        private void InternalAddPart(PolygonPartF part)
        {
            bool added = false;
            for (int index = 0; index < _parts.Count; index++)
            {
                if (part.Screen.Start < _parts[index].Screen.Start)
                {
                    this._parts.Insert(index, part);
                    PolygonPartF succ = this._parts[index];
                    part.SetPrevPart(succ);
                    added = true;
                    break;
                }
            }
            if (!added)
            {
                if (_parts.Count > 0)
                {
                    // reset in the case the added part is next to the last part
                    PolygonPartF last = _parts.Last();
                    if (part.Screen.Start == last.Screen.Stop)
                        part.SetPrevPart(part);
                }
                this._parts.Add(part);
            }
        }

        /// <summary>
        /// True as soon as any part has a non-zero ScaleFactor.
        /// </summary>
        public bool IsScaled
        {
            get
            {
                foreach (PolygonPartF part in _parts)
                {
                    if (part.ScaleFactor != 0f)
                        return true;
                }
                return false;
            }
        }

        public void ScalePolygon(double scale)
        {
            foreach (PolygonPartF part in _parts)
            {
                part.ScalePolygon(scale);
            }
        }

        /// <summary>
        /// Covers only parts whose IsReady is set. The result is stored even when no part is ready;
        /// it is then double.MaxValue/double.MinValue and stays until the next reset.
        /// </summary>
        public void GetPolygonMinMax(out double min, out double max)
        {
            if (_cachedMin != -1 && _cachedMax != -1)
            {
                min = _cachedMin;
                max = _cachedMax;
                return;
            }

            min = double.MaxValue;
            max = double.MinValue;
            foreach (PolygonPartF part in _parts)
            {
                if (part.IsReady)
                {
                    min = Math.Min(min, part.ValueMin);
                    max = Math.Max(max, part.ValueMax);
                }
            }

            _cachedMax = max;
            _cachedMin = min;
        }

        /// <summary>
        /// Call before drawing with the range about to be shown. If the zoom has changed,
        /// everything is discarded. _pixelsPerSeconds is updated before Clear, so
        /// SetPartDefaultSize judges the slow-signal case at the new zoom. Next, parts are trimmed
        /// from both ends until they overlap the screen widened by one part each side. With screen
        /// 200..500 and size 100, parts touching 100..600 survive. Finally, any gap is filled if
        /// the cache no longer contains the screen.
        /// </summary>
        public void SetScreenRange(Range screenRange, List<(DateTime start, DateTime stop)> artifacts)
        {
            // Fetched from the parent only once, before any work item copies it.
            if (_notifyAsyncLoadDone == null && _parent != null)
                _notifyAsyncLoadDone = _parent.NotifyAsynchWorkDone;

            if (_pixelsPerSeconds != _timeAxis.PixelsPerSeconds)
            {
                _cachedMin = -1d;
                _cachedMax = -1d;
                _pixelsPerSeconds = _timeAxis.PixelsPerSeconds;
                Clear();
            }

            Range cleanupRange = new Range(screenRange.Start - _partDefaultSize, screenRange.Stop + _partDefaultSize);
            while (_parts.Count > 0 && !_parts[0].Screen.Overlaps(cleanupRange))
            {
                _parts[0].Dispose();
                _parts.RemoveAt(0);
            }
            while (_parts.Count > 0 && !_parts[_parts.Count - 1].Screen.Overlaps(cleanupRange))
            {
                _parts[_parts.Count - 1].Dispose();
                _parts.RemoveAt(_parts.Count - 1);
            }

            if (IsEmpty || !CacheScreenRange.Contains(screenRange))
            {
                _cachedMin = -1d;
                _cachedMax = -1d;
                FillCache(screenRange, artifacts); 
            }
        }

        /// <summary>
        /// Finds the first and last parts that overlap the range and returns every part between
        /// them, inclusive. In slow-signal mode the overlap test is skipped, so all cached parts
        /// are returned. With no match, both indices stay -1 and nothing is returned.
        /// </summary>
        private IEnumerable<PolygonPartF> GetCachedParts(Range range)
        {
            int idx1 = -1, idx2 = -1;

            for (int i = 0; i < _parts.Count; i++)
            {
                if (!_slowSignal)
                {
                    if (!_parts[i].Screen.Overlaps(range))
                        continue;
                }

                if (idx1 == -1)
                {
                    idx1 = i;
                    idx2 = i;
                }
                else
                    idx2 = i;
            }

            return GetCachedParts(idx1, idx2);
        }

        /// <summary>
        /// Lazy: the bounds are checked while the caller enumerates. An index of -1 yields nothing,
        /// and indices past the end stop the sequence.
        /// </summary>
        public IEnumerable<PolygonPartF> GetCachedParts(int from, int to)
        {
            if (from != -1 && to != -1)
            {
                for (int idx = from; idx <= to; idx++)
                {
                    if (idx >= _parts.Count)
                        break;
                    yield return _parts[idx];
                }
            }
        }

        /// <summary>
        /// Disposes every part, then resets the part size and slow-signal flag for the current mode
        /// and zoom.
        /// </summary>
        public void Clear()
        {
            foreach (PolygonPartF part in _parts)
                part.Dispose();
            _parts.Clear();
            SetPartDefaultSize();
        }

        /// <summary>
        /// Gets or sets if the polygon should be calculated after mouse operations
        /// </summary>
        public bool CalculateInBackground
        {
            get
            {
                return _calculateInBackground;
            }
            set
            {
                // The cache is emptied before the switch, because the two modes use different part
                // sizes (50 and 100).
                if (_calculateInBackground != value)
                {
                    Clear();
                    _calculateInBackground = value;
                    SetPartDefaultSize();
                }
            }
        }

        public bool GatherSampleValues
        {
            get
            {
                return _gatherSampleValues;
            }
            set
            {
                _gatherSampleValues = value;
            }
        }

        public bool IsEmpty
        {
            get
            {
                return _parts.Count == 0;
            }
        }

        /// <summary>
        /// Rebuilds one cached part from current session data and widens its range by one pixel at
        /// the end. Each overlapping session gives a polygon, and the non-empty ones are joined.
        /// The cached part is replaced, and the parent told, only if the result is non-empty and
        /// differs from the old part. A part that is no longer in _parts is ignored.
        /// </summary>
        public void UpdatePartWithNewData(PolygonPartF part, List<(DateTime start, DateTime stop)> artifacts)
        {
            Range range = part.Screen;
            range = new Range(range.Start, range.Stop + 1);
            // find all sessions overlapped with pixel range
            DateTime from = _timeAxis.PixelToDate(range.Start);
            DateTime to = _timeAxis.PixelToDate(range.Stop);
            ISession[] sessions = _signal.Sessions.InPeriod(new Period(from, to));
            int index = _parts.IndexOf(part);
            if (index == -1) // not found
                return;

            PolygonPartF overallPart = null;
            for (int i = 0; i < sessions.Length; i++)
            {
                PolygonPartF part1 = PolygonHelper.CalculatePolygonF(_gatherSampleValues, range.Start, range.Stop,
                                                           _timeAxis.PixelsPerSeconds, _valueAxis.Scale,
                                                           _valueAxis.High, _timeAxis.Min, sessions[i], artifacts);
                if (!part1.IsEmpty)
                {
                    if (overallPart == null)
                        overallPart = part1;
                    else
                        overallPart.Join(part1);
                }
            }

            // now if polygon has something plotted, update cache
            if (overallPart != null && !overallPart.IsEmpty && !overallPart.AreSame(part))
            {
                _parts.RemoveAt(index);
                if (_parts.Count < index)
                    _parts.Add(part);
                else
                    _parts.Insert(index, overallPart);

                if (_parent != null)
                    _parent.UpdatePart(overallPart);
            }
        }

        /// <summary>
        /// Receives the pair built by the fetcher thread. The min/max is reset first, since a new
        /// part may change it. The result is copied into the existing placeholder, not swapped in,
        /// so that list entries and references to it stay the same. It is skipped if the
        /// placeholder was marked Invalid meanwhile. Any exception here is swallowed.
        /// </summary>
        void IWorkDone.WorkDone(object workItem)
        {
            try
            {
                _cachedMin = -1d;
                _cachedMax = -1d;
                BraneRix.ComponentModel.Pair<PolygonPartF, CacheWorkItemF> cacheWorkItem = (BraneRix.ComponentModel.Pair<PolygonPartF, CacheWorkItemF>)workItem;
                // here we get indraw worker's work item
                if (!cacheWorkItem.Second.Parent.Invalid)
                {
                    PolygonPartF part = cacheWorkItem.First;
                    cacheWorkItem.Second.Parent.CopyFrom(part);
                    if (_parent != null)
                        _parent.UpdatePart(part);
                }
            }
            catch { }
        }

        /// <summary>
        /// True when each part starts exactly where the previous one stopped, and also for an empty
        /// cache.
        /// </summary>
        private bool ValidateCache()
        {
            bool first = true;
            Range range = new Range();
            foreach (PolygonPartF part in _parts)
            {
                if (first)
                {
                    range = part.Screen;
                    first = false;
                }
                else if (range.Stop == part.Screen.Start)
                    range = part.Screen;
                else
                    return false;
            }
            return true;
        }

        /// <summary>
        /// Returns a copy, so callers can enumerate while the cache changes.
        /// </summary>
        public IEnumerable<PolygonPartF> Parts
        {
            get
            {
                return _parts.ToArray();
            }
        }

        /// <summary>
        /// Background mode uses 50-pixel parts and leaves _slowSignal as it is. Otherwise parts are
        /// 100 pixels wide and slow-signal mode is on above 100 pixels per sample. For example,
        /// 1000 pixels per second at a 5 Hz sampling rate gives 200, so every part is returned for
        /// drawing.
        /// </summary>
        private void SetPartDefaultSize()
        {
            if (_calculateInBackground)
                _partDefaultSize = 50;
            else
            {
                _partDefaultSize = 100;

                if (_signal != null)
                {
                    if ((float)(_pixelsPerSeconds / _signal.Info.SamplingRate) > 100) // Decimation
                    {
                        _slowSignal = true;
                    }
                    else
                        _slowSignal = false;
                }
            }
        }
    }
}
