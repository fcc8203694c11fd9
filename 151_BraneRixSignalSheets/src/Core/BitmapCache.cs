/*
 * Builds and caches spectrogram or power-band bitmaps for a signal, one piece per stretch of time,
 * and hands back the pieces that overlap a requested period. Pieces are kept in a list sorted by
 * start time; gaps between cached pieces are split into chunks and either rendered at once or
 * queued on the shared BitmapFetcher as work items. In background mode an empty placeholder piece
 * is cached first, and the fetcher thread later reports the finished bitmap through
 * IWorkDone.WorkDone, which copies it into the placeholder and asks the view to repaint. The
 * colormap, or the signal's band descriptions, sets the palette of every piece.
 */
using System;
using System.Collections.Generic;
using Lorvitor.ApplicationModel;
using Lorvitor.ComponentModel;
using System.Drawing;
using System.Drawing.Imaging;
using System.Threading;
using Lorvitor.ComponentModel.UI;
using BraneRix.SignalSheets.UI;

using BraneRix.SignalProcessing;

namespace BraneRix.SignalSheets.Core
{
    /// <summary>
    /// Implements IWorkDone so the fetcher's completion notice for each queued piece is routed back
    /// here.
    /// </summary>
    internal class BitmapCache : IWorkDone
    {
        private readonly IValueAxis _valueAxis;
        private readonly ISignal _signal;
        /// <summary>
        /// Pieces keyed by their From time; being sorted, iterating it yields pieces in time order,
        /// which the gap filling in InternalGetBitmap depends on.
        /// </summary>
        private readonly SortedList<DateTime, BitmapPart> _parts;
        /// <summary>
        /// True by default: chunks are queued as placeholders and rendered on the fetcher thread;
        /// false renders each session range synchronously as one piece.
        /// </summary>
        private bool _calculateInBackground;
        /// <summary>
        /// Looked up from the workspace on the first GetBitmap call, then reused and copied into
        /// every work item.
        /// </summary>
        private INotifyAsynchWorkDone _notifyAsyncLoadDone;
        private readonly ISignalView _parent;
        private readonly BitmapFetcher _fetcher;

        private Color[] _colorMap;
        /// <summary>
        /// Band descriptions of a power-band signal; null selects spectrogram rendering everywhere
        /// in this class.
        /// </summary>
        private readonly PowerbandDescription[] _descriptions;

        public BitmapCache(ISignalView parent, IValueAxis valueAxis, Color[] colormap, ISignal signal, BitmapFetcher fetcher)
        {
            _fetcher = fetcher;
            _parent = parent;
            _colorMap = colormap;
            _calculateInBackground = true;
            _valueAxis = valueAxis;
            _signal = signal;

            // Only signals exposing IPowerbandDescriptions get power-band bitmaps; every other
            // signal is drawn as a spectrogram.
            if (_signal != null && signal is IPowerbandDescriptions)
            {
                _descriptions = ((IPowerbandDescriptions)signal).Descriptions;
            }
            else
            {
                _descriptions = null;
            }
            _parts = new SortedList<DateTime, BitmapPart>();
        }

        public BitmapFetcher Fetcher
        {
            get { return _fetcher; }
        }

        public List<BitmapPart> GetBitmap(DateTime from, DateTime to)
        {
            return GetBitmap(from, to, DateTime.MinValue, DateTime.MinValue);
        }

        /// <summary>
        /// Passing MinValue for low or high skips the pruning step, which is what the two-argument
        /// overload does.
        /// </summary>
        public List<BitmapPart> GetBitmap(DateTime from, DateTime to, DateTime low, DateTime high)
        {
            if (_notifyAsyncLoadDone == null)
            {
                _notifyAsyncLoadDone = _parent.SignalSheet.Workspace.GetService(typeof(INotifyAsynchWorkDone)) as INotifyAsynchWorkDone;
            }

            // Pending pieces lying wholly outside [low, high] are dropped before new ones are
            // queued, so the fetcher does not spend time on pieces for a period that is no longer
            // wanted.
            if (high != DateTime.MinValue && low != DateTime.MinValue)
            {
                ClearNotReadyParts(low, high);
            }

            return InternalGetBitmap(from, to);
        }

        /// <summary>
        /// Works per session because bitmaps are read from one session's samples; each session
        /// range is clipped to the request before any piece is made.
        /// </summary>
        private List<BitmapPart> InternalGetBitmap(DateTime from, DateTime to)
        {

            foreach (ISession session in _signal.Sessions.FromTimeRange(from, to, false))
            {
                DateTime fromInSession = from > session.StartTime ? from : session.StartTime;
                DateTime toInSession = to < session.StopTime ? to : session.StopTime;

                if (_calculateInBackground)
                {
                    // These cached pieces, sorted by start, describe what is already covered,
                    // including placeholders still being rendered, so queued work is not queued
                    // again.
                    List<BitmapPart> parts = GetCachedParts(fromInSession, toInSession);

                    DateTime partFrom = fromInSession;
                    foreach (BitmapPart part in parts)
                    {
                        // A cached piece starting after the cursor leaves a gap, which is filled;
                        // a piece starting at or before the cursor (for example one reaching back
                        // before fromInSession) leaves none.
                        if ((part.From - partFrom).TotalSeconds > 0)
                        {
                            SplitUpAndAddParts(session, partFrom, part.From);
                        }
                        // Moves the cursor to the end of the covered piece, so the next gap is
                        // measured from there.
                        partFrom = part.To;
                    }
                    // Covers the tail between the last cached piece and the end of the session
                    // range, or the whole range when nothing was cached.
                    if (partFrom < toInSession)
                    {
                        SplitUpAndAddParts(session, partFrom, toInSession);
                    }

                }
                else
                {
                    // Synchronous mode makes one piece for the whole clipped range, without
                    // splitting or checking the cache; AddPart(BitmapPart) then keeps an existing
                    // piece with the same start.
                    AddPart(session, fromInSession, toInSession);
                }
            }

            // Returns every cached piece overlapping the request, ready or not, across all
            // sessions.
            return GetCachedParts(from, to);
        }

        // If we do no split up then the painting will hick-up when the canvas is updated
        private void SplitUpAndAddParts(ISession session, DateTime from, DateTime to)
        {
            DateTime partFrom = from;

            // At 2000 or 3000 samples/second the canvas will hick-up due to calculation if we
            // fetch data in large intervals
            TimeSpan totalTime = to - from;
            // The gap is cut into about 40 chunks, but each chunk is held between 10 and 30
            // minutes: a 4 hour gap gives 360 s, raised to 600 s (24 chunks); a 24 hour gap gives
            // 2160 s, lowered to 1800 s (48 chunks).
            double span = totalTime.TotalSeconds / 40.0;
            span = Math.Min(60 * 30, Math.Max(span, 60 * 10));
            TimeSpan sampleSize = TimeSpan.FromSeconds(span);

            while (partFrom < to)
            {
                DateTime partTo = partFrom + sampleSize;
                // Chunks are clipped to the session end rather than to the gap end, so the last
                // chunk can reach past the gap; a 25 minute gap with 10 minute chunks makes three
                // chunks, the third running up to 30 minutes or the session end.
                partTo = partTo > session.StopTime ? session.StopTime : partTo;
                AddPart(session, partFrom, partTo);
                partFrom += sampleSize;
            }
        }

        /// <summary>
        /// Removes only pieces that are not yet ready and that end before from or start after to;
        /// ready pieces stay whatever their time.
        /// </summary>
        private void ClearNotReadyParts(DateTime from, DateTime to)
        {
            // Keys are collected first because the sorted list cannot be changed while it is being
            // enumerated.
            List<DateTime> toRemove = new List<DateTime>();
            foreach (var item in _parts)
            {
                if (item.Value.IsReady == false)
                {
                    if (item.Value.To < from || item.Value.From > to)
                    {
                        toRemove.Add(item.Key);
                    }
                }
            }
            foreach (DateTime time in toRemove)
            {
                // Also withdraws the piece's queued work item, so a piece dropped here is not
                // rendered later.
                _fetcher.RemoveBitmapParts(_parent, _parts[time]);
                _parts.Remove(time);
            }
        }

        /// <summary>
        /// True when no piece has finished, including when the cache holds only placeholders or
        /// nothing at all.
        /// </summary>
        public bool IsEmpty
        {
            get
            {
                foreach (var item in _parts)
                {
                    if (item.Value.IsReady)
                    {
                        return false;
                    }
                }
                return true;
            }
        }

        /// <summary>
        /// Creates one piece for the range, either queued or rendered in place depending on the
        /// background flag.
        /// </summary>
        private void AddPart(ISession session, DateTime from, DateTime to)
        {
            if (_calculateInBackground)
            {
                BitmapCacheWorkItem workItem = new BitmapCacheWorkItem();
                workItem.Owner = _parent;
                workItem.From = from;
                workItem.To = to;
                workItem.Session = session;
                // The value range is copied from the axis at queue time; later axis changes do not
                // reach an already queued item.
                workItem.HighValue = _valueAxis.High;
                workItem.LowValue = _valueAxis.Low;
                workItem.Receiver = this;
                workItem.NotifyDone = _notifyAsyncLoadDone;
                workItem.Colormap = _colorMap;
                workItem.Descriptions = _descriptions;
                // The placeholder is cached before the item is queued, so a repeated request for
                // the same range finds it and does not queue it twice.
                BitmapPart part = new BitmapPart(from, to);
                AddPart(part);
                // The fetcher's result is later copied into this same object in WorkDone, so
                // callers that already hold the placeholder see the finished bitmap.
                workItem.Parent = part;
                _fetcher.AddWorkItem(workItem);
            }
            else
            {
                BitmapPart newPart;
                if (_descriptions == null)
                {
                    // A default token can never be cancelled, so the synchronous build always runs
                    // to completion.
                    newPart = CreateSpectrogramBitmap(session, from, to, _colorMap, _valueAxis.Low, _valueAxis.High, default(CancellationToken));
                }
                else
                {
                    newPart = CreatePowerbandBitmap(session, from, to, _descriptions, default(CancellationToken));
                }
                AddPart(newPart);
            }
        }

        /// <summary>
        /// Creates the spectrogram bitmap of the session for the given period.
        /// </summary>
        internal static unsafe BitmapPart CreateSpectrogramBitmap(ISession session, DateTime from, DateTime to,
            Color[] colormap, double lowValue, double highValue, CancellationToken cancellationToken)
        {
            if (session == null)
            {
                return null;
            }

            // Maps the value range onto 256 palette entries; with low 0 and high 100 the factor is
            // 2.56.
            double factor = 256.0 / (highValue - lowValue);
            long fromIndex = session.DateToIndex(from);
            long toIndex = session.DateToIndex(to);

            // Reads the first sample only to learn how many values a sample holds; that count
            // becomes the width before rotation.
            int bitmapWidth = session.ReadSamples(fromIndex, 1).Length; // Use ordinary index access to determine the number of columns
            int bitmapHeight = (int)(toIndex - fromIndex + 1); // + 1 at the end since we have the toIndex being one more than the last reading index

            // A range that maps to no sample, or to a reversed index order, yields no piece.
            if (toIndex <= fromIndex)
            {
                return null;    // return empty bitmap==> invalid input dates
            }

            // Before rotation each row is one sample in time and each column one value of that
            // sample; every byte is a palette index.
            Bitmap bitmap = new Bitmap(bitmapWidth, bitmapHeight, PixelFormat.Format8bppIndexed);
            BitmapData data = bitmap.LockBits(new Rectangle(0, 0, bitmapWidth, bitmapHeight), ImageLockMode.WriteOnly, PixelFormat.Format8bppIndexed);
            byte* p = (byte*)(void*)data.Scan0;
            int rows = bitmap.Height;

            for (int row = 0; row < rows; row++)
            {
                if (cancellationToken.IsCancellationRequested)
                {
                    return null;
                }
                // Row n reads the sample at fromIndex + n.
                double[] line = session.ReadSamples(fromIndex + row, 1);

                int cols = Math.Min(line.Length, bitmap.Width);
                for (int col = 0; col < cols; col++)
                {
                    // With low 0 and high 100, a value of 50 maps to index 128, and 100 maps to
                    // 256, which the clamp below cuts to 255; values under low become 0.
                    double value = (line[col] - lowValue) * factor;
                    value = Math.Max(0.0, Math.Min(255.0, value));
                    *(p) = (byte)value;
                    p++;
                }
                // Skips the row padding, since a locked row is Stride bytes long and only Width of
                // them are written.
                p += (data.Stride - bitmap.Width);
            }
            if (cancellationToken.IsCancellationRequested)
            {
                return null;
            }

            // Rotate to reflect correct orientation of the signal: time on x axis and frequency on y axis.
            bitmap.UnlockBits(data);
            // Rotating 270 degrees clockwise turns the first sample into the leftmost column and
            // the first value into the bottom pixel.
            bitmap.RotateFlip(RotateFlipType.Rotate270FlipNone);
            SetColorMap(bitmap, colormap);
            return new BitmapPart(bitmap, from, to);
        }

        /// <summary>
        /// Draws each sample as a stacked bar of its bands, each band's length being its share of
        /// the sample's total.
        /// </summary>
        internal static unsafe BitmapPart CreatePowerbandBitmap(ISession session, DateTime from, DateTime to,
            PowerbandDescription[] descriptions, CancellationToken cancellationToken)
        {
            if (session == null || descriptions == null || descriptions.Length == 0)
            {
                return null;
            }
            long fromIndex = session.DateToIndex(from);
            long toIndex = session.DateToIndex(to);

            // Columns stand for percent of the total, so a bar fills at most 100 pixels.
            int bitmapWidth = 100; // max len of bands
            // Each sample takes two rows, so after rotation each sample is two pixels wide.
            int bitmapHeight = 2 * (int)(toIndex - fromIndex + 1); // Create two rows for each sample

            if (toIndex <= fromIndex)
            {
                return null;    // return empty bitmap==> invalid input dates
            }

            Bitmap bitmap = new Bitmap(bitmapWidth, bitmapHeight, PixelFormat.Format8bppIndexed);
            BitmapData data = bitmap.LockBits(new Rectangle(0, 0, bitmapWidth, bitmapHeight), ImageLockMode.WriteOnly, PixelFormat.Format8bppIndexed);
            byte* p = (byte*)(void*)data.Scan0;
            int rows = bitmap.Height;

            // Loops once per sample; the inner loop writes both of its rows.
            for (int row = 0; row < rows / 2; row++)
            {
                if (cancellationToken.IsCancellationRequested)
                {
                    return null;
                }
                double[] line = session.ReadSamples(fromIndex + row, 1);

                // Samples whose band count does not match the descriptions are skipped. Their two
                // rows stay unwritten.
                if (descriptions.Length != line.Length)
                {
                    p += 2 * data.Stride;
                    continue;
                }

                // Sum of all bands of this sample; each band's share is taken against it.
                double normFactor = Maths.Sum(line);

                // Draw twice to make the bitmap higher
                for (int i = 0; i < 2; i++)
                {
                    int col = 0;
                    for (int sample = 0; sample < line.Length; sample++)
                    {
                        // For bands [1, 3] the sum is 4, so band 0 gets 25 pixels and band 1 gets
                        // 75.
                        int norm = (int)(Math.Round(100.0 * line[sample] / normFactor));
                        // The palette index is the band number, matching the palette built from
                        // the descriptions below.
                        byte color = (byte)sample;
                        for (int j = 0; j < norm; j++)
                        {

                            // Rounding can push the total above 100, so writing stops at the last
                            // column.
                            if (col >= 100)
                            {
                                break;
                            }
                            *(p) = color;
                            p++;
                            col++;
                        }
                    }
                    // Jumps to the start of the next row from however many columns were written.
                    p += (data.Stride - col);
                }
            }

            // Rotate to reflect correct orientation of the signal: time on x axis and frequency on y axis.
            bitmap.UnlockBits(data);
            bitmap.RotateFlip(RotateFlipType.Rotate270FlipNone);

            // Palette entry i takes the fore color of band i, so each band shows in its
            // description's color.
            Color[] colors = new Color[descriptions.Length];
            for (int i = 0; i < colors.Length; i++)
            {
                colors[i] = descriptions[i].ForeColor;
            }

            SetColorMap(bitmap, colors);
            return new BitmapPart(bitmap, from, to);
        }

        /// <summary>
        /// Ignores null and keeps the first piece for a given start time; a second piece with the
        /// same From is dropped.
        /// </summary>
        public void AddPart(BitmapPart newPart)
        {
            if (newPart != null && !_parts.ContainsKey(newPart.From))
            {
                _parts.Add(newPart.From, newPart);
            }
        }

        private List<BitmapPart> GetCachedParts(DateTime from, DateTime to)
        {
            List<BitmapPart> parts = new List<BitmapPart>();

            foreach (var part in _parts)
            {
                // A piece counts when it ends at or after from and starts before to, so a piece
                // starting exactly at to is left out while one ending exactly at from is kept.
                if (from <= part.Value.To && to > part.Value.From)
                {
                    parts.Add(part.Value);
                }
            }
            return parts;
        }

        /// <summary>
        /// Disposes every piece before forgetting them, pending placeholders included.
        /// </summary>
        public void Clear()
        {
            foreach (var item in _parts)
            {
                item.Value.Dispose();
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

                // Start of the earliest piece, or MinValue when the cache is empty.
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

                // End of the piece with the latest start, or MinValue when the cache is empty.
                return _parts.Values[_parts.Values.Count - 1].To;
            }
        }

        public bool CalculateInBackground
        {
            get { return _calculateInBackground; }
            set { _calculateInBackground = value; }
        }

        public Color[] Colormap
        {
            get { return _colorMap; }
            // A null value is ignored; otherwise the new palette is applied at once to every
            // finished piece.
            set
            {
                if (value != null)
                {
                    _colorMap = value;
                    foreach (var item in _parts)
                    {
                        if (item.Value.IsReady)
                        {
                            BitmapCache.SetColorMap(item.Value.Bitmap, _colorMap);
                        }
                    }
                }
            }
        }

        internal static void SetColorMap(Bitmap bitmap, Color[] colormap)
        {
            if (bitmap == null || colormap == null)
            {
                return;
            }

            // The Palette property hands out a copy, so entries are changed on that copy and
            // written back below.
            ColorPalette palette = bitmap.Palette;

            // Copies only as many entries as both sides hold; an 8-bit indexed palette has 256
            // entries.
            int palLen = Math.Min(palette.Entries.Length, colormap.Length);
            for (int i = 0; i < palLen; ++i)
            {
                palette.Entries[i] = colormap[i];
            }
            bitmap.Palette = palette;
        }

        #region IWorkDone Member

        /// <summary>
        /// Runs when the fetcher reports a finished item; the argument is the pair of built bitmap
        /// and the work item that produced it.
        /// </summary>
        void IWorkDone.WorkDone(object workItem)
        {
            Pair<BitmapPart, BitmapCacheWorkItem> args = (Pair<BitmapPart, BitmapCacheWorkItem>)workItem;
            BitmapPart bitmap = args.First;
            if (bitmap != null)
            {
                // Fills the placeholder cached for this item; a null bitmap (cancelled or empty
                // range) leaves the placeholder as it was.
                args.Second.Parent.CopyFrom(bitmap);
                Signal3DView signal3DView = (Signal3DView)_parent;
                // Assumes the owner view is a Signal3DView; its pixel bounds are recomputed before
                // they are used for repainting.
                signal3DView.InvalidatePixelBounds();

                // Repaints only when the view is still alive and its sheet is shown; the canvas
                // area covered by the view is invalidated.
                if (!signal3DView.IsDisposed && signal3DView.SignalSheet.IsVisible)
                {
                    SignalCanvas _canvas = signal3DView.Canvas as SignalCanvas;
                    if (_canvas != null) {
                        Rectangle rectangle = signal3DView.PixelBounds;
                        if (_canvas.Display != null)
                        {
                            _canvas.Display.InvalidateArea(rectangle);
                        }
                    }
                }
            }
        }

        #endregion
    }
}
