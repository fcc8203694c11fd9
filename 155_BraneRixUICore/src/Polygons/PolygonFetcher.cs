using System.Collections.Generic;
using System.Threading;
using log4net;
using Lorvitor.ComponentModel.UI;

namespace BraneRix.UI.Core.Polygons
{
    /// <summary>
    /// Every invoker has a list of CacheWorkItems
    /// the run method shift between the list of work items 
    /// so that every invoker gets a share of the work done
    /// </summary>
    public class PolygonFetcher
    {
        private static ILog _logger = LogManager.GetLogger(typeof (PolygonFetcher));

        /// <summary>
        /// One queue per owner; an owner's entry is removed once its queue is found empty.
        /// </summary>
        private readonly Dictionary<object, List<CacheWorkItem>> _items;
        private readonly object _itemsLock = new object();
        private EventWaitHandle _waitHandle;
        private Thread _fetcherThread;
        private bool _running;

        public PolygonFetcher()
        {
             _items = new Dictionary<object, List<CacheWorkItem>>();
        }

        private void InitializeFetcherThead()
        {
            // Starts signalled, so the thread's first wait returns at once.
            _waitHandle = new AutoResetEvent(true);
            _logger.DebugFormat("Creating thread.");
            _fetcherThread = new Thread(Run);
            _fetcherThread.IsBackground = true;
            _fetcherThread.Priority = ThreadPriority.BelowNormal;
            _running = true;
            _fetcherThread.Start();
        }

        /// <summary>
        /// Add WorkItem to a que on a specified invoker
        /// </summary>
        /// <param name="item"></param>
        public void AddWorkItem( CacheWorkItem item)
        {
            if(_fetcherThread == null)
            {
                InitializeFetcherThead();
            }
            lock (_itemsLock)
            {
                if (!_items.ContainsKey(item.Owner))
                {
                    _items[item.Owner] = new List<CacheWorkItem>(); 
                }

                _items[item.Owner].Add(item);
            }
            // An AutoResetEvent stays set until the next wait, so an item added while the thread
            // is busy still wakes it later.
            _waitHandle.Set();
        }

        // Thread running this method.
        private void Run()
        {
            // Index of the owner to serve next. Each pass takes at most one item from that owner
            // and moves on, so owners A, B and C with queued work are served A, B, C, A, and so
            // on.
            var takeFromDictionary = 0;
            while (_running)
            {
                // Fetch work item
                CacheWorkItem takeOne = null;
                lock (_itemsLock)
                {
                    var counter = 0;
                    if (takeFromDictionary >= _items.Keys.Count)
                    {
                        takeFromDictionary = 0;
                    }
                    var removeKeys = new List<object>();
                    foreach (var key in _items.Keys)
                    {
                        if(counter != takeFromDictionary)
                        {
                            counter++;
                            continue;
                        }
                        takeFromDictionary++;
                        var list = _items[key];
                        if (list.Count > 0)
                        {
                            takeOne = list[0];
                            list.RemoveAt(0);
                            if (list.Count == 0)
                            {
                                removeKeys.Add(key);
                            }
                            break;
                        }
                        // An empty queue is removed and nothing is taken this pass.
                        removeKeys.Add(key);
                        break;
                    }
                    foreach (var removeKey in removeKeys)
                    {
                        _items.Remove(removeKey);
                    }
                }

                if (takeOne != null)
                {
                    // Items whose part was marked invalid are dropped without computing.
                    if (takeOne.Parent.Invalid)
                    {
                        continue;
                    }
                    // Computed outside the lock, so AddWorkItem is not blocked; sample values are
                    // never gathered here.
                    var p = PolygonHelper.CalculatePolygon(false, takeOne.PixelFrom, takeOne.PixelTo, takeOne.PixelsPerSecond, 0, takeOne.ValueScale,
                        takeOne.ValueMax, takeOne.TimeAxisMin, takeOne.Session);
                    takeOne.NotifyDone.NotifyWorkDone(takeOne.Receiver, new BraneRix.ComponentModel.Pair<PolygonPart, CacheWorkItem>(p, takeOne));
                }
                else
                {
                    _waitHandle.WaitOne();
                }

            }
        }

        /// <summary>
        /// Close down fetcher thread and return calling thread when the fetcher thread is stopped.
        /// </summary>
        public void Dispose()
        {
            // Returns at once if the thread never started or has already ended.
            if (_fetcherThread == null || !_fetcherThread.IsAlive) return;
            // Clears the flag and wakes the thread so it leaves the loop; Join then blocks until
            // it ends, and only then is the handle it waits on closed.
            _running = false;
            _waitHandle.Set();
            _fetcherThread.Join();
            _waitHandle.Close();
        }
    }
}
