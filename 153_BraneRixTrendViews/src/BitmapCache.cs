/*
 * Builds one-minute bitmap tiles for a spectrogram or power-band view of a signal, caches them
 * keyed by start time, and draws them either inline or on a shared background thread. A view calls
 * GetBitmap for a time range. For each overlapping session the cache clamps the range, finds where
 * contiguous cached coverage ends, and for each missing minute adds an empty placeholder part and
 * queues a work item to BitmapFetcher. The fetcher thread serves each view's queue in turn, draws
 * an 8-bit indexed bitmap, and hands it back through the view's INotifyAsynchWorkDone, whose
 * WorkDone copies the pixels into the placeholder and requests a redraw. A new ColorMap clears the
 * cache so tiles are rebuilt, while assigning Colormap repaints finished tiles in place.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Lorvitor.ApplicationModel;
using Lorvitor.ComponentModel;
using System.Drawing;
using System.Threading;
using System.Collections;
using BraneRix.UI.Core;
using Lorvitor.ComponentModel.UI;
using System.Drawing.Imaging;
using System.Drawing.Drawing2D;
using log4net;
using ColorMap = Lorvitor.ApplicationModel.ColorMap;

namespace BraneRix.TrendViews
{
    /// <summary>
    /// Cachar en sammanstÀllning utav bitmappar för visning av BandPower eller Spektrogram.
    /// </summary>
    public class BitmapCache : IWorkDone
    {
        private ITimeAxis _timeAxis;
        private ValueAxis _valueAxis;
        private ISignal _signal;
        /// <summary>
        /// Cached parts keyed by start time; the sorted order lets publicGetBitmap walk coverage
        /// from the earliest start and lets From and To read the first and last entries.
        /// </summary>
        private SortedList<DateTime, BitmapPart> _parts;
        /// <summary>
        /// Set on the first GetBitmap call, before any part is queued, and copied into every work
        /// item as the channel for background results.
        /// </summary>
        private INotifyAsynchWorkDone _notifyAsyncLoadDone;
        private Signal3DView _parent;
        private BitmapFetcher _fetcher;
        /// <summary>
        /// Palette used for spectrogram tiles: byte value i in a tile is shown in colour i.
        /// </summary>
        private Color[] _colorMap;
        /// <summary>
        /// Non-null only when the signal implements IPowerbandDescriptions; a non-null value makes
        /// the fetcher draw power-band tiles instead of spectrogram tiles.
        /// </summary>
        private PowerbandDescription[] _descriptions;
        private string _colorMapLabel;
        /// <summary>
        /// When false, AddPart draws each tile synchronously on the calling thread instead of
        /// queuing it.
        /// </summary>
        private bool _calculateInBackground = true;

        public BitmapCache(Signal3DView parent, ITimeAxis timeAxis, ValueAxis valueAxis, ISignal signal, BitmapFetcher fetcher)
        {
            _fetcher = fetcher;
            _parent = parent;
            _timeAxis = timeAxis;
            _valueAxis = valueAxis;
            _signal = signal;
            if (_signal != null && signal is IPowerbandDescriptions)
            {
                _descriptions = ((IPowerbandDescriptions)signal).Descriptions;
            }
            else
            {
                _descriptions = null;
            }
            this._parts = new SortedList<DateTime, BitmapPart>();
        }

        public void SetColorMap(ColorMap map)
        {
            // The map is sampled at 256 entries, which matches the 256 palette slots of an 8bpp
            // indexed bitmap and the 0-255 byte range the spectrogram scaling produces.
            _colorMap = map.CreateColorMap(256);
            _colorMapLabel = map.Label;
            // Existing tiles are disposed and dropped, so the next GetBitmap regenerates them with
            // the new map.
            Clear();
        }
        public BitmapFetcher Fetcher
        {
            get
            {
                return _fetcher;
            }
        }

        public IList<BitmapPart> GetBitmap(DateTime from, DateTime to)
        {
            if (_notifyAsyncLoadDone == null)
            {
                // Background results are routed through the parent view; this must be set before
                // any work item is built.
                _notifyAsyncLoadDone = this._parent;
            }
            return publicGetBitmap(from, to);
        }
        private IList<BitmapPart> publicGetBitmap(DateTime from, DateTime to)
        {
            //
            // If there is a gap in time between session then there is no spectorgram to show
            // Hence a check of time needs to be made to verify that we have area to draw for between session gaps
            // If we don't have boondaries around nice that does not draw in the gaps

            foreach (ISession session in _signal.Sessions.FromTimeRange(from, to))
            {
                // Example: a request for 10:00–11:00 against a session running 10:20–10:50 gives
                // m_from 10:20 and m_to 10:50.
                DateTime m_from = (from > session.StartTime) ? from : session.StartTime;
                DateTime m_to = (to < session.StopTime) ? to : session.StopTime;

                IList<BitmapPart> parts = _parts.Values;
                DateTime partRealTo = m_from;

                // Parts are sorted by start time, so this moves partRealTo over the cached parts
                // that cover the start of the range; the span after them is filled in.
                foreach (BitmapPart p in parts)
                {
                    if ((p.From <= partRealTo) && (p.To > partRealTo)) partRealTo = p.To;
                }

                // Example: with parts 10:00–10:01 and 10:01–10:02 cached and m_from 10:00,
                // partRealTo ends at 10:02, so only 10:02 to m_to is split; a range that is
                // already covered adds nothing.
                if (partRealTo < m_to)
                {
                    SplitUpAndAddParts(session, partRealTo, m_to);
                }
            }

            // Called after every session has been topped up, so the returned list already contains
            // the placeholders queued above.
            return GetCachedParts(from, to);
        }

        /// <summary>
        /// Denna metoden splittar upp intervallet till delar med längden 1 minut och initierar en BitmapCacheWorkItem per intervall.
        /// </summary>
        /// <param name="session"></param>
        /// <param name="from"></param>
        /// <param name="to"></param>
        private void SplitUpAndAddParts(ISession session, DateTime from, DateTime to)
        {
            DateTime current_position = from;

            TimeSpan one_minute = TimeSpan.FromMinutes(1);

            while (current_position < to)
            {
                DateTime m_to = current_position + one_minute;

                // For a finished session the last tile ends at the session stop time rather than a
                // full minute later; it is not clamped to the requested end.
                if (!session.IsOnline)
                {
                    m_to = m_to > session.StopTime ? session.StopTime : m_to;
                }

                // Felhantering för 3DView med dataset med indelning 100ms
                if (!(to - current_position > one_minute) && session.IsOnline)
                {
                    // For an online session the loop stops once a minute or less remains. Example:
                    // from 10:00:00 to 10:02:30 adds 10:00–10:01 and 10:01–10:02, then stops at
                    // 10:02 with 30 s left. An offline session that stops at 10:02:30 adds a third
                    // tile, 10:02–10:02:30.
                    break;
                }

                AddPart(session, current_position, m_to);

                // Addera till från och stoppa loopen med datum som överskrider sessionens stopptid
                current_position = current_position + one_minute;
            }
        }

        private void ClearNotReadyParts(DateTime from, DateTime to)
        {
        }

        public bool IsEmpty
        {
            get
            {
                // Placeholder parts still waiting for the fetcher are not ready, so a cache that
                // holds only pending tiles counts as empty.
                foreach (var p in _parts)
                {
                    if (p.Value.IsReady)
                    {
                        return false;
                    }
                }
                return true;
            }
        }
        
        private void AddPart(ISession session, DateTime from, DateTime to)
        {
            // The work item captures the current value-axis range, palette reference and band
            // descriptions, so later reassignments do not affect tiles already queued.
            var item = new BitmapCacheWorkItem();
            item.Owner = _parent;
            item.From = from;
            item.To = to;
            item.Session = session;
            item.HighValue = _valueAxis.High;
            item.LowValue = _valueAxis.Low;
            item.Receiver = this;
            item.NotifyDone = _notifyAsyncLoadDone;
            item.Colormap = _colorMap;
            item.Descriptions = _descriptions;

            if (_calculateInBackground)
            {
                // The placeholder is cached at once, so the next GetBitmap treats this minute as
                // covered and does not queue it again; WorkDone fills it in later.
                BitmapPart part = new BitmapPart(from, to);
                AddPart(part);
                item.Parent = part;
                _fetcher.AddWorkItem(item);
            }
            else
            {
                // Synchronous path: the tile is drawn here and cached directly; a null result adds
                // nothing.
                BitmapPart part = BitmapCache.CreateSpectrogramBitmap(item.Session, item.From, item.To, item.Colormap, item.LowValue, item.HighValue);
                AddPart(part);
            }
        }

        /// <summary>
        /// Each sample block in the range becomes one row of byte palette indices, with one column
        /// per frequency bin. Returns null for a null session, for fewer than two blocks, or for
        /// empty sample vectors.
        /// </summary>
        public static unsafe BitmapPart CreateSpectrogramBitmap(ISession session, DateTime from, DateTime to, Color[] colormap, double lowValue, double highValue)
        {
            if (session != null)
            {
                if (from < session.StartTime)
                {
                    from = session.StartTime;
                }
                // Maps lowValue..highValue onto 0..256; for example, low 0 and high 100 give a
                // factor of 2.56, so a sample of 50 becomes byte 128.
                double factor = 256 / (highValue - lowValue);
                long startIndex = session.DateToIndex(from);
                long stopIndex = session.DateToIndex(to);
                // The first block is read here only to learn the number of frequency bins, which
                // fixes the bitmap width.
                long yFreqBinCount = session.ReadSamples(startIndex, 1, ReadOptions.None).Length;
                int numberOfBars = (int)(stopIndex - startIndex + 1); // Number of blocks from startIndex to stopIndex

                if ((stopIndex > startIndex) && (yFreqBinCount > 0))
                {
                    Bitmap bitmap = new Bitmap((int)yFreqBinCount, (int)numberOfBars, PixelFormat.Format8bppIndexed);
                    BitmapData data = bitmap.LockBits(new Rectangle(0, 0, (int)yFreqBinCount, (int)numberOfBars),
                            ImageLockMode.WriteOnly, PixelFormat.Format8bppIndexed);

                    byte* dataPtr = (byte*)data.Scan0;

                    for (int y = 0; y < bitmap.Height; ++y)
                    {
                        double[] yVector = session.ReadSamples(startIndex + y, 1, ReadOptions.None);

                        // Vectors longer than the bin count read from the first block are cut to
                        // the bitmap width.
                        int finalIterationMax = Math.Min(yVector.Length, bitmap.Width);

                        for (int x = 0; x < finalIterationMax; ++x)
                        {
                            *dataPtr = (byte)((yVector[x] - lowValue) * factor);
                            dataPtr++;
                        }

                        // Incrementing this pointer by stride happens at every row start instead of string copy algo
                        dataPtr += data.Stride - bitmap.Width;
                    }
                    bitmap.UnlockBits(data);
                    // After rotation, rows (time) become columns running left to right, and the
                    // first bin lies along the bottom edge.
                    bitmap.RotateFlip(RotateFlipType.Rotate270FlipNone);

                    // The bytes written above are palette indices, so the colour map decides the
                    // rendered colours.
                    SetColorMap(bitmap, colormap);

                    return new BitmapPart(bitmap, from, to);
                }
                return null;
            }
            return null;
        }

        /// <summary>
        /// Draws a stacked band tile 100 columns wide: each block gives two identical rows, and in
        /// each row band i fills a share of the columns proportional to its value, coloured with
        /// palette index i. Returns null without a session, without descriptions, or with fewer
        /// than two blocks.
        /// </summary>
        public static unsafe BitmapPart CreatePowerbandBitmap(ISession session, DateTime from, DateTime to, PowerbandDescription[] descriptions)
        {
            if (session != null && descriptions != null && descriptions.Length > 0)
            {
                long startIndex = session.DateToIndex(from);
                long stopIndex = session.DateToIndex(to);
                int nColumns = 100;
                // Each block takes two pixel rows; for example, start index 0 and stop index 60
                // give 122 rows.
                int nRows = 2 * (int)(stopIndex - startIndex + 1);
                if (stopIndex > startIndex)
                {
                    Bitmap bitmap = new Bitmap(nColumns, nRows, PixelFormat.Format8bppIndexed);
                    BitmapData data = bitmap.LockBits(new Rectangle(0, 0, nColumns, nRows), ImageLockMode.WriteOnly, PixelFormat.Format8bppIndexed);

                    byte* dataPtr = (byte*)data.Scan0;

                    for (int y = 0; y < bitmap.Height / 2; ++y)
                    {
                        double[] yVector = session.ReadSamples(startIndex + y, 1, ReadOptions.None);

                        // Vectors whose length does not match the band count are skipped by two
                        // strides.
                        if (descriptions.Length == yVector.Length)
                        {
                            double sum = yVector.Sum();
                            for (int row = 0; row < 2; row++)
                            {
                                int iColumn = 0;
                                for (int x = 0; x < yVector.Length; ++x)
                                {
                                    // Example: band values 1, 1 and 2 (sum 4) give 25, 25 and 50
                                    // columns. Rounding can overshoot, so writes stop at nColumns;
                                    // an undershoot leaves the rest of the row unwritten.
                                    int width = (int)Math.Round(nColumns * yVector[x] / sum);
                                    // The palette index equals the band index, which matches the
                                    // colormap built from descriptions below.
                                    byte color = (byte)x;

                                    for (int i = 0; i < width; i++)
                                    {
                                        if (iColumn < nColumns)
                                        {
                                            *dataPtr = color;
                                            dataPtr++;
                                            iColumn++;
                                        }
                                    }
                                }

                                // Incrementing this pointer by stride happens at every row start instead of string copy algo
                                dataPtr += data.Stride - iColumn;
                            }
                        }
                        else
                        {
                            dataPtr += 2 * data.Stride;
                        }
                    }
                    bitmap.UnlockBits(data);
                    bitmap.RotateFlip(RotateFlipType.Rotate270FlipNone);

                    // Entry i takes band i's ForeColor; SetColorMap leaves palette entries beyond
                    // the band count unchanged.
                    Color[] colormap = new Color[descriptions.Length];
                    for (int i = 0; i < colormap.Length; ++i)
                    {
                        colormap[i] = descriptions[i].ForeColor;
                    }
                    SetColorMap(bitmap, colormap);

                    return new BitmapPart(bitmap, from, to);
                }
            }
            return null;
        }
        public void AddPart(BitmapPart newPart)
        {
            // Null parts are ignored, and so is any part whose start time is already a key, so the
            // first part cached for a minute is kept.
            if (newPart != null)
            {
                if (!_parts.ContainsKey(newPart.From))
                {
                    _parts.Add(newPart.From, newPart);
                }
            }
        }

        private IList<BitmapPart> GetCachedParts(DateTime from, DateTime to)
        {
            // from and to are unused; SortedList.Values is a live view of the whole cache,
            // placeholders included.
            return _parts.Values;
        }

        public void Clear()
        {
            // Each part is disposed before the list is emptied.
            foreach (var p in _parts)
            {
                p.Value.Dispose();
            }
            _parts.Clear();
        }


        public DateTime From
        {
            get
            {
                if (_parts.Count == 0)
                {
                    return DateTime.MinValue;
                }
                // Entry 0 has the earliest start; To reports the end of the part that starts last;
                // both return DateTime.MinValue when the cache is empty.
                return _parts.Values[0].From;
            }
        }

        public DateTime To
        {
            get
            {
                if (_parts.Count == 0)
                {
                    return DateTime.MinValue;
                }
                return _parts.Values[_parts.Values.Count - 1].To;
            }
        }

        public string ColorMapLabel
        {
            get
            {
                return _colorMapLabel;
            }
        }

        public Color[] Colormap
        {
            get
            {
                return _colorMap;
            }
            set
            {
                // A null value is ignored. Otherwise the new palette is pushed into every finished
                // bitmap, while pending placeholders keep the map their work item captured.
                if (value != null)
                {
                    _colorMap = value;
                    foreach (var p in _parts)
                    {
                        if (p.Value.IsReady)
                        {
                            SetColorMap(p.Value.Bitmap, _colorMap);
                        }
                    }
                }
            }
        }

        static public void SetColorMap(Bitmap bitmap, Color[] colormap)
        {
            if (bitmap != null && colormap != null)
            {
                // Bitmap.Palette returns a copy, so the entries are edited on that copy and it
                // must be assigned back to take effect.
                var palette = bitmap.Palette;
                // Only the overlap is copied: a 256-entry map fills an 8bpp palette, while a
                // three-band map changes entries 0–2 only.
                int len = Math.Min(palette.Entries.Length, colormap.Length);
                for (int i = 0; i < len; i++)
                {
                    palette.Entries[i] = colormap[i];
                }
                bitmap.Palette = palette;
            }
        }

        void IWorkDone.WorkDone(object workItem)
        {
            // The fetcher passes a Pair of the drawn part, which may be null, and its work item;
            // the pixels go into the cached placeholder, so the cached object and its key stay the
            // same.
            var ready = (Pair<BitmapPart, BitmapCacheWorkItem>)workItem;
            BitmapPart part = ready.First;
            if (part != null)
            {
                ready.Second.Parent.CopyFrom(part);
                var parent = _parent;
                // A redraw is requested only while the parent view is visible.
                if (parent.Info.IsVisible)
                {
                    parent.Info.RaiseViewNeedsRedraw(parent);
                }
            }
        }

        public bool CalculateInBackground
        {
            get
            {
                return _calculateInBackground;
            }
            set
            {
                _calculateInBackground = value;
            }
        }
    }

    /// <summary>
    /// Holds everything one background tile needs; Parent is the placeholder to fill and is also
    /// what RemoveBitmapParts matches on.
    /// </summary>
    public class BitmapCacheWorkItem
    {
        public Signal3DView Owner;
        public BitmapPart Parent;
        public DateTime From, To;
        public double LowValue, HighValue;
        public DateTime TimeAxisMin;
        public ISession Session;
        public INotifyAsynchWorkDone NotifyDone;
        public IWorkDone Receiver;
        public Color[] Colormap;
        public PowerbandDescription[] Descriptions;
    }

    /// <summary>
    /// Keeps a queue of work items per view and drains them on one background thread created by the
    /// first AddWorkItem; every access to _items takes _itemsLock.
    /// </summary>
    public class BitmapFetcher
    {
        static ILog _logger = LogManager.GetLogger(typeof(BitmapFetcher));
        private object _itemsLock = new object();
        private Dictionary<Signal3DView, List<BitmapCacheWorkItem>> _items;
        private EventWaitHandle _waitHandle;
        private Thread _fetcherThread;

        public BitmapFetcher()
        {
            _items = new Dictionary<Signal3DView, List<BitmapCacheWorkItem>>();
        }

        /// <summary>
        /// Denna metoden startar en egen separat tråd som kollar om en BitmapCacheWorkItem finns i queue
        /// </summary>
        private void InitializeFetcherThead()
        {
            // The event starts signalled, so the first WaitOne returns at once; each Set releases
            // one wait and then resets.
            _waitHandle = new AutoResetEvent(true);
            _logger.Debug("Starting thread");
            _fetcherThread = new Thread(this.Run);
            // As a background thread it does not keep the process alive.
            _fetcherThread.IsBackground = true;
            _fetcherThread.Priority = ThreadPriority.Normal;
            _fetcherThread.Start();
        }

        public void RemoveViewEntries(Signal3DView sheet)
        {
            lock (_itemsLock)
            {
                if (_items.ContainsKey(sheet))
                {
                    _items.Remove(sheet);
                }
            }
        }

        /// <summary>
        /// Drops the pending item whose placeholder is part, and the view's queue as well if that
        /// leaves it empty; an item the thread has already taken is not affected.
        /// </summary>
        public void RemoveBitmapParts(Signal3DView sheet, BitmapPart part)
        {
            if (part != null)
            {
                lock (_itemsLock)
                {
                    if (_items.ContainsKey(sheet))
                    {
                        var viewEntries = _items[sheet];
                        BitmapCacheWorkItem item = viewEntries.Find(cacheItem => cacheItem.Parent == part);
                        if (item != null)
                        {
                            viewEntries.Remove(item);
                            if (viewEntries.Count == 0)
                            {
                                _items.Remove(sheet);
                            }
                        }
                    }
                }
            }
        }

        public void AddWorkItem(BitmapCacheWorkItem item)
        {
            if (_fetcherThread == null)
            {
                InitializeFetcherThead();
            }
            // Items are queued per owning view so that Run can alternate between views instead of
            // draining one view first.
            lock (_itemsLock)
            {
                if (!_items.ContainsKey(item.Owner))
                {
                    _items[item.Owner] = new List<BitmapCacheWorkItem>();
                }
                _items[item.Owner].Add(item);
            }

            // signalera att lådan är fylld med jobb
            _waitHandle.Set();
        }
        private void Run()
        {
            // Index, in dictionary key order, of the view to serve next; it persists across
            // passes, so each pass moves on to the next view.
            int position = 0;
            while (true)
            {
                BitmapCacheWorkItem item = null;
                lock (_itemsLock)
                {
                    int xoxo = 0;

                    // Wraps back to the first view after the last one, or after views were
                    // removed.
                    if (position >= _items.Keys.Count)
                    {
                        position = 0;
                    }

                    List<Signal3DView> forRemoval = new List<Signal3DView>();

                    foreach (Signal3DView view in _items.Keys)
                    {
                        // xoxo counts views skipped until the one at position is reached, so at
                        // most one item is taken per pass.
                        if (xoxo == position)
                        {
                            position++;
                            var workItems = _items[view];
                            if (workItems.Count > 0)
                            {

                                item = workItems[0];
                                workItems.RemoveAt(0);
                                if (workItems.Count == 0)
                                {
                                    // Emptied views are removed after the loop, because the
                                    // dictionary cannot be changed while it is being enumerated.
                                    forRemoval.Add(view);
                                }
                                break;
                            }
                            else
                            {
                                // Queuen med workitems was empty
                                forRemoval.Add(view);
                                break;
                            }
                        }
                        else
                        {
                            // Wrong viewe
                            xoxo++;
                            continue;
                        }
                    }
                    foreach (var view in forRemoval)
                    {
                        _items.Remove(view);
                    }
                }

                if (item != null)
                {
                    // Any exception from drawing or notifying is swallowed so the thread keeps
                    // serving later items; the affected placeholder stays unfilled.
                    try
                    {
                        // Placeholders marked Invalid are skipped without drawing or notifying.
                        if (!item.Parent.Invalid)
                        {
                            BitmapPart part = null;
                            // Null descriptions mean a spectrogram item; any descriptions mean a
                            // power-band item.
                            if (item.Descriptions == null)
                            {
                                // Denna producerar Ett minutblock med spektrogram som BitmapPart
                                part = BitmapCache.CreateSpectrogramBitmap(item.Session, item.From, item.To, item.Colormap, item.LowValue, item.HighValue);
                            }
                            else
                            {
                                part = BitmapCache.CreatePowerbandBitmap(item.Session, item.From, item.To, item.Descriptions);
                            }
                            // The result is handed to NotifyDone rather than applied here, so
                            // WorkDone runs wherever that notifier dispatches it.
                            item.NotifyDone.NotifyWorkDone(item.Receiver, new Pair<BitmapPart, BitmapCacheWorkItem>(part, item));
                        }
                    }
                    catch (Exception)
                    {
                        // do nothing
                    }
                }
                else
                {
                    // The thread sleeps only when a pass found no item; Set in AddWorkItem wakes
                    // it.
                    _waitHandle.WaitOne();
                }
            }
        }

        public void Dispose()
        {
            // Acts only on a thread that was started and is still running: it ends the thread,
            // waits for it to finish, then releases the event.
            if (_fetcherThread != null && _fetcherThread.IsAlive)
            {
                _fetcherThread.Abort();
                _fetcherThread.Join();
                _waitHandle.Close();
            }
        }
    }
}
