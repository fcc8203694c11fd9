/*
 * Renders cached bitmap pieces on one background thread, taking work from queues kept per signal
 * view. AddWorkItem starts the thread on first use, appends to the owner's queue under a lock and
 * wakes the thread; RemoveViewEntries and RemoveBitmapParts withdraw queued work. The thread
 * serves views in turn, one item at a time, builds the bitmap outside the lock and passes the
 * result to the item's notifier. Dispose cancels rendering, wakes the thread and waits for it to
 * stop.
 */
using System;
using System.Collections.Generic;
using System.Threading;
using log4net;
using Lorvitor;
using Lorvitor.ApplicationModel;
using Lorvitor.ComponentModel.UI;
using Lorvitor.Utils;
using Lorvitor.ComponentModel;

namespace BraneRix.SignalSheets.Core
{
    /// <summary>
    /// Carries everything the fetcher thread needs to build one piece, so the thread reads only
    /// this item and the session.
    /// </summary>
    public class BitmapCacheWorkItem
    {
        public ISignalView Owner;
        /// <summary>
        /// Placeholder piece cached by the requesting BitmapCache; its Invalid flag lets the thread
        /// skip it, and it is returned with the result.
        /// </summary>
        public BitmapPart Parent;
        public DateTime From, To;
        /// <summary>
        /// Value range for spectrogram color scaling, copied from the value axis when the item was
        /// queued.
        /// </summary>
        public double LowValue, HighValue;
        public DateTime TimeAxisMin;
        public Lorvitor.ComponentModel.ISession Session;
        /// <summary>
        /// The notifier that delivers the result to Receiver.
        /// </summary>
        public INotifyAsynchWorkDone NotifyDone;
        public IWorkDone Receiver;
        public System.Drawing.Color[] Colormap;
        /// <summary>
        /// Null selects a spectrogram; otherwise a power-band bitmap is built.
        /// </summary>
        public Lorvitor.ComponentModel.PowerbandDescription[] Descriptions;
    }

    public class BitmapFetcher
    {
        private static ILog _logger = LogManager.GetLogger(typeof(BitmapFetcher));

        /// <summary>
        /// One first-in-first-out queue per view; every access is made under _itemsLock, and views
        /// with empty queues are removed.
        /// </summary>
        private readonly Dictionary<ISignalView, List<BitmapCacheWorkItem>> _items;
        private readonly object _itemsLock = new object();
        private bool _running = true;
        /// <summary>
        /// Auto-reset event; each Set lets one wait return, waking the thread for new work or for
        /// shutdown.
        /// </summary>
        private EventWaitHandle _waitHandle;
        private Thread _fetcherThread;
        private CancellationTokenSource _cancellationTokenSource = new CancellationTokenSource();

        public BitmapFetcher()
        {
            _items = new Dictionary<ISignalView, List<BitmapCacheWorkItem>>();
        }

        private void InitializeFetcherThead()
        {
            // Created signalled, so the thread's first wait returns at once.
            _waitHandle = new AutoResetEvent(true);
            _logger.Debug("Starting thread");
            _fetcherThread = new Thread(new ThreadStart(Run));
            _fetcherThread.IsBackground = true;
            _fetcherThread.Priority = ThreadPriority.Normal;
            _fetcherThread.Start();
        }

        /// <summary>
        /// Drops every queued item for the view; an item already taken by the thread still
        /// completes.
        /// </summary>
        public void RemoveViewEntries(ISignalView sheet)
        {
            lock (_itemsLock)
            {
                if (_items.ContainsKey(sheet))
                {
                    _items.Remove(sheet);
                }
            }
        }

        public void RemoveBitmapParts(ISignalView sheet, BitmapPart part)
        {
            if (part != null)
            {
                lock (_itemsLock)
                {
                    if (_items.ContainsKey(sheet))
                    {
                        List<BitmapCacheWorkItem> list = _items[sheet];

                        // Matches by placeholder object; only the first matching item is removed.
                        BitmapCacheWorkItem cacheItem = list.Find(
                            delegate(BitmapCacheWorkItem workItem)
                                {
                                    return workItem.Parent == part;
                                });

                        if (cacheItem != null)
                        {
                            list.Remove(cacheItem);
                            // The view's entry is dropped once its queue is empty, keeping the map
                            // free of empty queues.
                            if (list.Count == 0)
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
            // The thread is started lazily by the first item.
            if (_fetcherThread == null)
            {
                InitializeFetcherThead();
            }

            lock (_itemsLock)
            {
                if (!_items.ContainsKey(item.Owner))
                {
                    _items[item.Owner] = new List<BitmapCacheWorkItem>();
                }
                _items[item.Owner].Add(item);
            }
            // Signalled after the lock is released, so the woken thread can take the item at once.
            _waitHandle.Set();
        }

        private void Run()
        {
            var cancellationToken = _cancellationTokenSource.Token;

            // Position of the view to serve next; it moves on one view per pass, so each view gets
            // one item in turn.
            int selectedViewIndex = 0;
            while (_running && !cancellationToken.IsCancellationRequested)
            {
                BitmapCacheWorkItem cacheWorkItem = null;
                lock (_itemsLock)
                {
                    int currentIndex = 0;

                    // Wraps to the first view once the position passes the end, for instance after
                    // views have been removed.
                    if (selectedViewIndex >= _items.Keys.Count)
                    {
                        selectedViewIndex = 0;
                    }


                    List<ISignalView> toRemove = new List<ISignalView>();
                    foreach (ISignalView view in _items.Keys)
                    {
                        // Walks the keys until it reaches the selected position; with views A, B
                        // and C the passes serve A, B, C, then A again.
                        if (currentIndex != selectedViewIndex)
                        {
                            currentIndex++;
                            continue;
                        }

                        selectedViewIndex++;
                        List<BitmapCacheWorkItem> collection = _items[view];

                        if (collection.Count > 0)
                        {
                            // Takes the oldest item of the selected view and drops the view when
                            // its queue runs dry.
                            cacheWorkItem = collection[0];
                            collection.RemoveAt(0);
                            if (collection.Count == 0)
                            {
                                toRemove.Add(view);
                            }
                            break;
                        }

                        // A view with an empty queue is removed and nothing is taken on this pass.
                        toRemove.Add(view);
                        break;
                    }

                    foreach (var remove in toRemove)
                    {
                        _items.Remove(remove);
                    }
                }

                // get bitmaps
                if (cacheWorkItem != null)
                {
                    try
                    {
                        // Items whose placeholder has been marked invalid are dropped without
                        // rendering.
                        if (!cacheWorkItem.Parent.Invalid)
                        {
                            BitmapPart bitmap;
                            if (cacheWorkItem.Descriptions == null)
                            {
                                bitmap = BitmapCache.CreateSpectrogramBitmap(cacheWorkItem.Session, cacheWorkItem.From, cacheWorkItem.To,
                                    cacheWorkItem.Colormap, cacheWorkItem.LowValue, cacheWorkItem.HighValue, cancellationToken);
                            }
                            else
                            {
                                bitmap = BitmapCache.CreatePowerbandBitmap(cacheWorkItem.Session, cacheWorkItem.From, cacheWorkItem.To,
                                      cacheWorkItem.Descriptions, cancellationToken);
                            }

                            // After Dispose no result is reported, even if rendering finished.
                            if (_running)
                            {
                                cacheWorkItem.NotifyDone.NotifyWorkDone(cacheWorkItem.Receiver,
                                                                        new Pair<BitmapPart, BitmapCacheWorkItem>(bitmap, cacheWorkItem));
                            }
                        }
                    }
                    catch (Exception)
                    {
                        // WorkItem may become invalid if we switch recordings, so if it is
                        // invalid we just sit tight and let the loop fetch the next work item
                    }
                }
                else
                {
                    // Sleeps only when this pass found no item; AddWorkItem or Dispose wakes it.
                    _waitHandle.WaitOne();
                }
            }
        }

        /// <summary>
        /// Stops the thread: cancels the token so a bitmap under construction stops at its next row
        /// check, clears the running flag and wakes the wait.
        /// </summary>
        public void Dispose()
        {
            _cancellationTokenSource.Cancel();
            _running = false;
            if (_waitHandle != null)
            {
                _waitHandle.Set();
            }
            
            if (_fetcherThread != null && _fetcherThread.IsAlive)
            {
                // Allows up to 100 ms for the thread to finish before aborting it and waiting for
                // it to end.
                if (!_fetcherThread.Join(100))
                {
                    _fetcherThread.Abort();
                    _fetcherThread.Join();
                }

                if (_waitHandle != null)
                {
                    _waitHandle.Close();
                }
            }
        }
    }
}
